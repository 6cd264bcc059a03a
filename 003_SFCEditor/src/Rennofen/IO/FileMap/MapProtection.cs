using System;

namespace Rennofen.IO.FileMap {
    /// <summary>
    /// Define the protection applied to a memory mapping.
    /// </summary>
    [Flags]
    public enum MapProtection {
        /// <summary>No specific protection required.</summary>
        PageNone = 0x00,
        /// <summary>Specifies that the pages are read only.</summary>
	    PageReadOnly = 0x02,
        /// <summary>Specifies that the pages are read/write.</summary>
	    PageReadWrite = 0x04,
        /// <summary>
        /// Specifies that the pages are copy-on-write.
        /// </summary>
	    PageWriteCopy = 0x08,

        /// <summary>Indicates the file as an executable image.</summary>
    	SecImage = 0x01000000,
        /// <summary>
        /// Specifies that pages are to be reserved and not backed by physical storage.
        /// <para>
        /// Pages that are reserved cannot be used until they are commited.
        /// A process accessing a reserved page receives an access violation.
        /// </para>
        /// </summary>
	    SecReserve = 0x04000000,
        /// <summary>
        /// Specifies that a view of the file should be fully commited in physical storage
        /// as part of the view mapping operation, as opposed
        /// to the default partial commit.
        /// </summary>
	    SecCommit = 0x08000000,
        /// <summary>
        /// Specifies that the pages are non-cacheable.
        /// </summary>
	    SecNoCache = 0x10000000
    }
}
