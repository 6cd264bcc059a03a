using System;
using System.Diagnostics;
using System.IO;
using Rennofen.IO.FileMap;
using Xunit;

namespace Tests
{
    public class SharedMemoryTests
    {
        /// <summary>Runs the stand-in host (stubs/Host) as a second process.</summary>
        internal static string RunHost(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe");
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            var psi = new ProcessStartInfo(windows ? exe : "mono",
                (windows ? "" : "\"" + exe + "\" ") + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output.TrimEnd('\n', '\r');
            }
        }

        [Fact]
        public void StringWrittenHereIsReadByTheHostProcess()
        {
            string name = "test_" + Guid.NewGuid().ToString("N");
            RunHost("create", name, "8192");
            try
            {
                var mmf = MemoryMappedFile.Open(MapAccess.FileMapWrite, name);
                var writer = new BinaryWriter(mmf.MapView(MapAccess.FileMapWrite, 0, 8192));
                writer.Write("3[0 1 1;1 2 2][1 2.5 3]");
                mmf.Close();

                Assert.Equal("3[0 1 1;1 2 2][1 2.5 3]", RunHost("read", name));
            }
            finally
            {
                File.Delete(Path.Combine("/dev/shm", name));
            }
        }

        [Fact]
        public void OpeningAMissingMapRaisesFileMapIOException()
        {
            Assert.Throws<FileMapIOException>(() => MemoryMappedFile.Open(MapAccess.FileMapWrite, "missing_" + Guid.NewGuid().ToString("N")));
        }
    }
}
