using System;

namespace Rennofen.IO.FileMap
{
	/// <summary>
	/// The set of mapping constants we need from the Win32
	/// API.
	/// </summary>
	public enum MapAccess : int {
    	/// <summary>
    	/// Access values are not marked as flags; all-access covers the lower bits.
    	/// </summary>
    	FileMapCopy     = 0x0001,
        FileMapWrite    = 0x0002,
        FileMapRead     = 0x0004,
        FileMapAllAccess= 0x001f
    }

    /// <summary>
    /// Protection values are bit flags and may be combined, such as a page protection with a
    /// section flag.
    /// </summary>
    [Flags]
    public enum MapProtection : int {
    	PageNone        = 0x0000,
        PageReadOnly    = 0x0002,
        PageReadWrite   = 0x0004,
        PageWriteCopy   = 0x0008,
        SecImage        = 0x01000000,
        SecReserve      = 0x04000000,
        SecCommit       = 0x08000000,
        SecNoCache      = 0x10000000,
    }
}
