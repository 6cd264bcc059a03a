using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    internal static class HostProcess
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
    }
}
