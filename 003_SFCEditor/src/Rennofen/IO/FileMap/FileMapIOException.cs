using System;
using System.IO;

namespace Rennofen.IO.FileMap {
    /// <summary>
    /// Raised for every failure to open or map a memory mapping.
    /// </summary>
    public class FileMapIOException : IOException {
        public FileMapIOException(string message, Exception inner) : base(message, inner) { }
    }
}
