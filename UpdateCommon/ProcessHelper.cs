/*
 * Starts a program directly, not through the shell, keeping the current working folder when none
 * is given, and waits for a process to exit to return its exit code.
 */
using System;
using System.Diagnostics;

namespace UpdateCommon
{
    public static class ProcessHelper
    {
        /// <summary>Запускает программу; пустая рабочая папка оставляет текущую.</summary>
        public static Process StartProcess(String path, String arguments, String workingDir)
        {
            var info = new ProcessStartInfo(path, arguments) { UseShellExecute = false };
            if (!String.IsNullOrEmpty(workingDir))
                info.WorkingDirectory = workingDir;
            return Process.Start(info);
        }

        /// <summary>Ждёт завершения процесса и возвращает его код.</summary>
        public static Int32 WaitForExit(Process process)
        {
            // ExitCode can only be read after the process has exited, so the wait must come first.
            process.WaitForExit();
            return process.ExitCode;
        }
    }
}
