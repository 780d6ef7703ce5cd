/*
 * Reads and writes scanner settings in the TwainDelo section of an ini file through the Win32
 * private profile functions. Load fills an Options object key by key. It replaces each missing or
 * invalid value with a default and sets ShowUI to true, so a bad file brings up the settings
 * dialog in Form1_Load. Load only ever sets ShowUI to true, never false. Save writes five keys
 * back, and GetShowUIFlag reads the ShowUI key separately from BrirariaEnvironment.PathToIni.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;
using System.Diagnostics;

namespace TwainDelo
{
    internal class OptionsIniWorker
    {
        private const string appName = "TwainDelo";

        /// <summary>
        /// Copies the value of KeyName in section AppName into ReturnedString, at most Size-1
        /// characters, or copies Default when the key or file is missing.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(
          string AppName,
          string KeyName,
          string Default,
          StringBuilder ReturnedString,
          UInt32 Size,
          string FileName);

        [DllImport("kernel32.dll")]
        static extern int WritePrivateProfileString(
            string AppName,
            string KeyName,
            string Str,
            string FileName);

        /// <summary>
        /// Reads UseTwain2, where "1" gives true and any other integer gives false. An empty or
        /// non-numeric value also gives false but sets ShowUI.
        /// </summary>
        public static void LoadUseTwain2(Options options, string pathToIni)
        {
            var sb = new StringBuilder(500);
            GetPrivateProfileString(appName, "UseTwain2", "", sb, (uint)sb.Capacity, pathToIni);
            int showui = 0;
            if (!int.TryParse(sb.ToString(), out showui))
            {
                options.ShowUI = true;
            }
            options.UseTwain2 = showui == 1;
        }

        /// <summary>
        /// Загрузить параметры из .ini файла.
        /// </summary>
        /// <returns>
        /// true при успешной зарузке данных из файла,
        /// если файл не найден или отсутствует возможность прочитать данные,
        /// загружаются параметры по-умолчанию, в случае
        /// обнаружения ошибок в файле, будет использоваться тлько та
        /// часть данных, которая может быть загружнной.
        /// </returns>
        public static bool Load(Options options, string pathToIni)
        {
            Log.Write(".ini file loading...\n", System.Diagnostics.TraceLevel.Verbose);
            StringBuilder sb = new StringBuilder(500);
            GetPrivateProfileString(appName, "DefaultSource", "", sb, (uint)sb.Capacity, pathToIni);
            // An empty value, or a source that CheckSource rejects, falls back to
            // TwainHelper.GetDefaultSource().
            if (sb.Length == 0 || !TwainHelper.CheckSource(sb.ToString()))
            {
                options.ShowUI = true;
                options.DataSource = TwainHelper.GetDefaultSource();
            }
            else
                options.DataSource = sb.ToString();

            sb = new StringBuilder(500);
            GetPrivateProfileString(appName, "Autofeed", "", sb, (uint)sb.Capacity, pathToIni);
            int result = 0;
            // For example, "1" gives AutoFeed true and "0" or "5" give false. "yes" gives false
            // and also sets ShowUI, since TryParse leaves result at 0 on failure.
            if (!int.TryParse(sb.ToString(), out result))
            {
                options.ShowUI = true;
            }
            options.AutoFeed = result == 1;

            sb = new StringBuilder(500);
            GetPrivateProfileString(appName, "Filename", "", sb, (uint)sb.Capacity, pathToIni);
            string errMessage = "";
            // An empty or rejected prefix becomes "IMG".
            if (!TwainHelper.VerifyFilePref(sb.ToString(), out errMessage))
            {
                options.ShowUI = true;
                options.Filename = "IMG";
            }
            else
                options.Filename = sb.ToString();

            sb = new StringBuilder(500);
            // An absent key reads as "JPEG image". The value must equal a format Description
            // exactly, otherwise the third entry of TwainHelper.Formats is used.
            GetPrivateProfileString(appName, "FileFormat", "JPEG image", sb, (uint)sb.Capacity, pathToIni);
            if (TwainHelper.Formats.Count(o => o.Description == sb.ToString()) > 0)
                options.FileFormat = TwainHelper.Formats.FirstOrDefault(o => o.Description == sb.ToString());
            else
            {
                options.ShowUI = true;
                options.FileFormat = TwainHelper.Formats[2];
            }
            Log.Write(".ini file loaded.\n", System.Diagnostics.TraceLevel.Verbose);
            // Returns true on every path, even when defaults replaced every value.
            return true;
        }

        /// <summary>
        /// Сохранить параметры в .ini файле.
        /// </summary>
        public static void Save(Options options, string pathToIni)
        {
            Log.Write(".ini file saving.\n", System.Diagnostics.TraceLevel.Verbose);
            try
            {
                // ShowUI is not written here. The Win32 return values are not checked, so the
                // catch only logs thrown exceptions, such as a null FileFormat at the last call.
                WritePrivateProfileString(appName, "DefaultSource", options.DataSource, pathToIni);
                WritePrivateProfileString(appName, "Autofeed", options.AutoFeed ? "1" : "0", pathToIni);
                WritePrivateProfileString(appName, "UseTwain2", options.UseTwain2 ? "1" : "0", pathToIni);
                WritePrivateProfileString(appName, "Filename", options.Filename, pathToIni);
                WritePrivateProfileString(appName, "FileFormat", options.FileFormat.Description, pathToIni);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex, System.Diagnostics.TraceLevel.Error);
            }
            Log.Write(".ini file saved.\n", System.Diagnostics.TraceLevel.Verbose);
        }

        /// <summary>
        /// Получить признак "Показывать диалоговое окно TWAIN"
        /// </summary>
        /// <returns>true, если диалог нужно показывать, иначе - false.</returns>
        public static bool GetShowUIFlag()
        {
            // The default StringBuilder capacity is 16, so at most 15 characters of ShowUI are
            // read.
            StringBuilder sb = new StringBuilder();
            GetPrivateProfileString(appName, "ShowUI", "", sb, (uint)sb.Capacity, BrirariaEnvironment.PathToIni);
            // A missing key is written to the ini file as "1", so the next read finds it.
            if (sb.ToString() == string.Empty)
                WritePrivateProfileString(appName, "ShowUI", "1", BrirariaEnvironment.PathToIni);
            int result = 1;
            // Anything that does not parse, including an empty value, counts as 1. Only "1"
            // returns true, while "0" or "2" return false.
            if (!int.TryParse(sb.ToString(), out result))
                result = 1;
            return result == 1;
        }
    }
}
