/*
 * An event argument type that adds no data to EventArgs.
 */
using System;

namespace SFCEditor
{
    public class InEventArgs : EventArgs
    {
    }
}
