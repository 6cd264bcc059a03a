namespace Rennofen.IO.FileMap {
    /// <summary>
    /// Define the access level for a memory mapping.
    /// </summary>
    public enum MapAccess {
        /// <summary>Provides copy-on-write access.</summary>
        FileMapCopy = 0x00000001,
        /// <summary>Provides read/write access.</summary>
	    FileMapWrite = 0x00000002,
        /// <summary>Provides read-only access.</summary>
	    FileMapRead = 0x00000004,
        /// <summary>Provides the combined access.</summary>
	    FileMapAllAccess = 0x001f,
    }
}
