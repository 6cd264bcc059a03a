using System;
using System.Collections.Generic;
using System.IO;
using IOMap = System.IO.MemoryMappedFiles;

namespace Rennofen.IO.FileMap {
    /// <summary>
    /// A named memory mapping created by another process (the host that launched the editor).
    /// <para>
    /// On Windows the name is the name of the mapping object. Elsewhere a named mapping is not
    /// shared between processes, so the name stands for the file-backed mapping /dev/shm/&lt;name&gt;.
    /// </para>
    /// </summary>
    public class MemoryMappedFile : IDisposable {
        private IOMap.MemoryMappedFile map;
        private FileStream file;
        private readonly List<Stream> views = new List<Stream>();

        private MemoryMappedFile() { }

        /// <summary>Opens an existing named mapping.</summary>
        /// <exception cref="FileMapIOException">The mapping does not exist or cannot be opened.</exception>
        public static MemoryMappedFile Open(MapAccess access, string name) {
            MemoryMappedFile mmf = new MemoryMappedFile();
            try {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) {
                    mmf.map = IOMap.MemoryMappedFile.OpenExisting(name, access == MapAccess.FileMapRead
                        ? IOMap.MemoryMappedFileRights.Read : IOMap.MemoryMappedFileRights.ReadWrite);
                } else {
                    mmf.file = new FileStream(Path.Combine("/dev/shm", name), FileMode.Open,
                        access == MapAccess.FileMapRead ? FileAccess.Read : FileAccess.ReadWrite, FileShare.ReadWrite);
                    mmf.map = IOMap.MemoryMappedFile.CreateFromFile(mmf.file, null, 0, ViewAccess(access),
                        null, HandleInheritability.None, true);
                }
                return mmf;
            } catch (Exception ex) {
                mmf.Close();
                throw new FileMapIOException("Cannot open the memory mapping '" + name + "'.", ex);
            }
        }

        /// <summary>Maps a view of the mapping; it is flushed and released by Close.</summary>
        /// <exception cref="FileMapIOException">The view cannot be mapped.</exception>
        public Stream MapView(MapAccess access, long offset, int size) {
            try {
                Stream view = map.CreateViewStream(offset, size, ViewAccess(access));
                views.Add(view);
                return view;
            } catch (Exception ex) {
                throw new FileMapIOException("Cannot map " + size + " bytes at offset " + offset + ".", ex);
            }
        }

        /// <summary>Flushes and releases the views, then the mapping.</summary>
        public void Close() {
            foreach (Stream view in views)
                view.Dispose();
            views.Clear();
            if (map != null)
                map.Dispose();
            if (file != null)
                file.Dispose();
            map = null;
            file = null;
        }

        public void Dispose() {
            Close();
        }

        private static IOMap.MemoryMappedFileAccess ViewAccess(MapAccess access) {
            switch (access) {
                case MapAccess.FileMapRead: return IOMap.MemoryMappedFileAccess.Read;
                case MapAccess.FileMapCopy: return IOMap.MemoryMappedFileAccess.CopyOnWrite;
                default: return IOMap.MemoryMappedFileAccess.ReadWrite;
            }
        }
    }
}
