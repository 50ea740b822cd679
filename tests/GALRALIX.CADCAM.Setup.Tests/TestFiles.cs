using System.Diagnostics;
using System.IO;
using Xunit;

// The tests share registry keys, temp files and the process list: they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALRALIX.CADCAM.Setup.Tests
{
    /// <summary>
    /// Writes the small programs that stand for the collector, the licence manager and the
    /// forwarder service.
    /// </summary>
    static class TestFiles
    {
        public static string TelemetryFolder = Path.Combine(Path.GetTempPath(), "DsSetupTelemetry");

        /// <summary>
        /// A shell script that writes its arguments to argsFile and exits with exitCode.
        /// </summary>
        public static void WriteProgram(string path, string argsFile, int exitCode)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "#!/bin/sh\necho \"$@\" > '" + argsFile + "'\nexit " + exitCode + "\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        /// <summary>
        /// Waits up to five seconds for a file that another process writes.
        /// </summary>
        public static string WaitForText(string path)
        {
            for (int i = 0; i < 100 && !File.Exists(path); i++)
                System.Threading.Thread.Sleep(50);
            System.Threading.Thread.Sleep(50);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }
    }
}
