/*
 * Runs the built app as a separate dotnet process and checks its console output. One test uses the
 * shipped config and expects an open connection and a version line. The other adds port 1 to the
 * server entry in a copied config and expects a connection error instead. Both expect the output
 * to end with the closed state.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SqlApp.Tests
{
    public class ProgramTests
    {
        // Starts the built program in the given folder, answers its ReadLine and returns what it printed
        static string Run(string folder)
        {
            var start = new ProcessStartInfo("dotnet", "SqlApp.dll")
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using var process = Process.Start(start);
            process.StandardInput.WriteLine();
            // Reading all output before WaitForExit keeps the child from blocking on a full output
            // pipe.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // Trim drops the trailing newline, so EndsWith can match the last printed line.
            return output.Trim();
        }

        [Fact]
        public void PrintsServerVersionAndCloses()
        {
            string output = Run(AppContext.BaseDirectory);

            Assert.Contains("State: Open", output);
            Assert.Matches(@"MySQL version: \d+\.\d+", output);
            Assert.EndsWith("State: Closed", output);
        }

        [Fact]
        public void FailedConnectionPrintsErrorAndCloses()
        {
            // A fresh folder keeps the config edit away from the build output that the other test
            // runs from.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            string config = Path.Combine(folder, "SqlApp.dll.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("server=localhost;", "server=localhost;port=1;"));

            string output = Run(folder);
            // The folder is deleted before the asserts, so a failing assertion does not leave it
            // behind.
            Directory.Delete(folder, true);

            Assert.Contains("Unable to connect", output);
            Assert.DoesNotContain("State: Open", output);
            Assert.EndsWith("State: Closed", output);
        }
    }
}
