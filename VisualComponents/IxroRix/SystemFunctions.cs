/*
 * Declares kernel32 functions that read and write keys in .ini files.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace IxroRix
{
    /// <summary>
    /// Функции Windows для работы с .ini файлами.
    /// </summary>
    public static class SystemFunctions
    {
        /// <summary>
        /// Copies the value, or def when the key is missing, into retVal up to size characters, and
        /// returns the count copied.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, uint size, string filePath);

        [DllImport("kernel32.dll")]
        public static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);

        [DllImport("kernel32.dll")]
        public static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);
    }
}
