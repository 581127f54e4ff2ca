/*
 * Runs the built DhcpLogRotate program in a temporary folder and talks to it only through files.
 * Each dhcptrc.bak dropped in the folder must be taken and shifted into the DhcpLogRotate
 * subfolder, the newest as .1. A stray copy with no number must end the program, with "format"
 * written to exception.log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Toolkit.Tests
{
    public class DhcpLogRotateTests
    {
        [Fact]
        public void RotatesEachDroppedTraceAndStopsOnACopyWithoutNumber()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rotate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppContext.BaseDirectory, "DhcpLogRotate.exe"), Path.Combine(dir, "DhcpLogRotate.exe"));
            Process process = Process.Start(new ProcessStartInfo("mono", "DhcpLogRotate.exe") { WorkingDirectory = dir, UseShellExecute = false });
            try
            {
                string rotated = Path.Combine(dir, "DhcpLogRotate");
                for (int i = 1; i <= 3; i++)
                {
                    File.WriteAllText(Path.Combine(dir, "dhcptrc.bak"), "trace " + i);
                    // Each drop waits until the file is taken before the next is written, so three
                    // separate rotations happen instead of one overwritten file.
                    Assert.True(Wait.Until(() => !File.Exists(Path.Combine(dir, "dhcptrc.bak")), 30), "dhcptrc.bak " + i + " was not taken");
                }
                Assert.Equal("trace 3", File.ReadAllText(Path.Combine(rotated, "dhcptrc.bak.1")));
                Assert.Equal("trace 2", File.ReadAllText(Path.Combine(rotated, "dhcptrc.bak.2")));
                Assert.Equal("trace 1", File.ReadAllText(Path.Combine(rotated, "dhcptrc.bak.3")));

                // The suffix that is not a number is placed before the fourth drop, so the
                // rotation that follows meets it.
                File.WriteAllText(Path.Combine(rotated, "dhcptrc.bak.x"), "stray");
                File.WriteAllText(Path.Combine(dir, "dhcptrc.bak"), "trace 4");
                Assert.True(process.WaitForExit(30000), "the program did not end");
                Assert.Contains("format", File.ReadAllText(Path.Combine(dir, "exception.log")));
            }
            finally
            {
                // The program is killed only while it still runs, as it does when an earlier
                // assertion fails.
                if (!process.HasExited)
                {
                    process.Kill();
                }
                Directory.Delete(dir, true);
            }
        }
    }
}
