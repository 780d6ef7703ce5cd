/*
 * Scans pages from a TWAIN source into image files in the temporary folder. Init must run first:
 * it creates Options, reads the TWAIN mode, opens DeviceManager and then loads the remaining
 * options, and every other member reads those two properties. SourceCollection caches the
 * manager's source names until SourceCollectionClear is called. ShowTwain opens or reuses the
 * source named in Options and acquires pages. It saves each page under the next free numbered
 * name, adds the path to Files and updates ScanFinished.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TwainDsm;

namespace TwainDelo
{
    /// <summary>Формат сохраняемого файла.</summary>
    internal class ImageFileFormat
    {
        public ImageFileFormat(string description, string extension, ImageFormat format)
        {
            Description = description;
            Extension = extension;
            Format = format;
        }

        public string Description { get; private set; }
        public string Extension { get; private set; }
        public ImageFormat Format { get; private set; }
    }

    /// <summary>
    /// Работа с TWAIN: менеджер источников, параметры, сканирование страниц в файлы.
    /// </summary>
    internal static class TwainHelper
    {
        /// <summary>
        /// These are the characters Windows forbids in file names; VerifyFilePref checks control
        /// characters separately.
        /// </summary>
        private static readonly char[] InvalidFileNameChars = "\\/:*?\"<>|".ToCharArray();

        private static List<string> sources;
        private static DataSource source;

        /// <summary>Форматы файлов; третий, "JPEG image", - формат по умолчанию.</summary>
        public static readonly List<ImageFileFormat> Formats = new List<ImageFileFormat>
        {
            new ImageFileFormat("BMP image", "bmp", ImageFormat.Bmp),
            new ImageFileFormat("PNG image", "png", ImageFormat.Png),
            new ImageFileFormat("JPEG image", "jpg", ImageFormat.Jpeg),
            new ImageFileFormat("TIFF image", "tif", ImageFormat.Tiff),
        };

        public static Options Options { get; private set; }

        public static DataSourceManager DeviceManager { get; private set; }

        /// <summary>Полные пути сохранённых файлов.</summary>
        public static List<string> Files = new List<string>();

        /// <summary>Источник отдал все страницы.</summary>
        public static bool ScanFinished { get; private set; }

        public static bool Twain1Available { get { return DataSourceManager.Twain1Available; } }
        public static bool Twain2Available { get { return DataSourceManager.Twain2Available; } }

        /// <summary>
        /// Открывает менеджер источников в режиме из .ini файла и загружает параметры. Форма -
        /// окно-владелец TWAIN; менеджеру-заместителю оно не нужно.
        /// </summary>
        public static void Init(Form form)
        {
            Options = new Options();
            Options.ShowUI = OptionsIniWorker.GetShowUIFlag();
            // UseTwain2 is loaded before the manager is built because it decides the mode.
            OptionsIniWorker.LoadUseTwain2(Options, BrirariaEnvironment.PathToIni);
            // Clears the cached names and the cached source, so a repeated Init doesn't reuse
            // those of a previous manager.
            SourceCollectionClear();
            DeviceManager = new DataSourceManager();
            // When both TWAIN versions are present, the .ini choice decides. Otherwise TWAIN 2 is
            // used unless only TWAIN 1 exists: TWAIN 1 alone gives false, while TWAIN 2 alone or
            // neither gives true.
            DeviceManager.IsTwain2Compatible = Twain1Available && Twain2Available ? Options.UseTwain2 : !Twain1Available;
            DeviceManager.Open();
            OptionsIniWorker.Load(Options, BrirariaEnvironment.PathToIni);
        }

        /// <summary>Источники открытого менеджера.</summary>
        public static List<string> SourceCollection
        {
            get
            {
                // The list is filled once, on first read; changes in the manager show only after
                // SourceCollectionClear.
                if (sources == null)
                    sources = DeviceManager.Sources.ToList();
                return sources;
            }
        }

        public static void SourceCollectionClear()
        {
            sources = null;
            source = null;
        }

        public static string GetDefaultSource()
        {
            return DeviceManager.DefaultSource;
        }

        public static bool CheckSource(string name)
        {
            return SourceCollection.Contains(name);
        }

        /// <summary>Проверка префикса имени файла.</summary>
        public static bool VerifyFilePref(string prefix, out string message)
        {
            message = "";
            if (string.IsNullOrEmpty(prefix))
                message = "Не задан префикс имени файла.";
            else if (prefix.IndexOfAny(InvalidFileNameChars) >= 0 || prefix.Any(char.IsControl))
                message = "Префикс имени файла не может содержать символы \\ / : * ? \" < > |";
            // An empty message means the prefix passed both checks.
            return message.Length == 0;
        }

        /// <summary>
        /// Сканирует из Options.DataSource: с автоподачей все страницы, иначе одну, и сохраняет
        /// их в папку временных файлов.
        /// </summary>
        public static void ShowTwain(Form parentForm)
        {
            // The open source is kept between calls. It is reopened only when none is open or when
            // Options.DataSource names a different one.
            if (source == null || source.Name != Options.DataSource)
                source = DeviceManager.OpenSource(Options.DataSource);
            // Without AutoFeed a single page is taken, and a null page is dropped, so the loop may
            // save nothing.
            var pages = Options.AutoFeed ? source.AcquireAll() : new[] { source.AcquirePage() }.Where(p => p != null).ToList();
            foreach (var page in pages)
                using (page)
                {
                    // A name counts as taken only once its file exists, so each page is saved
                    // before the next name is chosen.
                    string file = NextFileName();
                    page.Save(file, Options.FileFormat.Format);
                    Files.Add(file);
                    Log.WriteFormat("Saved {0}\n", file);
                }
            ScanFinished = !source.HasMorePages;
        }

        /// <summary>Первое свободное имя: префикс, номер и расширение формата.</summary>
        private static string NextFileName()
        {
            // Counts up from 1 and returns the first name whose file is missing. With prefix
            // "scan", JPEG, and scan1.jpg and scan2.jpg present, the result is scan3.jpg; if only
            // scan2.jpg exists, the result is scan1.jpg.
            for (int number = 1; ; number++)
            {
                string file = Path.Combine(BrirariaEnvironment.TempPath, Options.Filename + number + "." + Options.FileFormat.Extension);
                if (!File.Exists(file))
                    return file;
            }
        }
    }
}
