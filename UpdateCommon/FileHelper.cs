/*
 * Deletes a folder tree without letting a failure stop the caller.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace UpdateCommon
{
    public static class FileHelper
    {
        /// <summary>Удаляет папку с содержимым; ошибка только пишется в журнал (Trace).</summary>
        public static void TryDeleteDirectory(String path)
        {
            // A missing folder is a no-op. Any exception from the recursive delete is written as a
            // Trace warning and not rethrown.
            try
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("Не удалось удалить папку {0}: {1}", path, ex.Message);
            }
        }
    }
}
