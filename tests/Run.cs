using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>Starts one of the built programs as a process, the way its user or host does.</summary>
    static class Run
    {
        public static readonly string Bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));

        public static Process Start(string program, string arguments, IDictionary<string, string> environment = null)
        {
            var info = new ProcessStartInfo(Path.Combine(Bin, program), arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
            };
            if (environment != null)
                foreach (var pair in environment)
                    info.EnvironmentVariables[pair.Key] = pair.Value;
            return Process.Start(info);
        }

        /// <summary>Runs to the end; gives the exit code as the shell sees it (0..255) and the output.</summary>
        public static int Wait(Process process, out string output, int seconds = 120)
        {
            var read = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(seconds * 1000))
            {
                process.Kill();
                throw new TimeoutException("still running after " + seconds + " s");
            }
            output = read.Result;
            return process.ExitCode & 0xFF;
        }
    }
}
