// Stand-in for the TWAIN data source manager and its devices (TWAIN_32.dll / TWAINDSM.dll and the
// scanners' drivers), which can't be had here. Not TWAIN: the folder that the environment variable
// TWAIN_SOURCES names (by default "twain" in the temp folder) holds "twain1" and "twain2", the sources
// of each mode, and each source is a folder of images that it hands out in name order as scanned pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace TwainDsm
{
    /// <summary>The source manager, opened in TWAIN 1 or TWAIN 2 mode.</summary>
    public class DataSourceManager
    {
        static string Root
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("TWAIN_SOURCES");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "twain") : root;
            }
        }

        static string ModeFolder(bool twain2)
        {
            return Path.Combine(Root, twain2 ? "twain2" : "twain1");
        }

        public static bool Twain1Available { get { return Directory.Exists(ModeFolder(false)); } }
        public static bool Twain2Available { get { return Directory.Exists(ModeFolder(true)); } }

        public bool IsTwain2Compatible { get; set; }
        public bool IsOpen { get; private set; }

        public void Open()
        {
            if (!Directory.Exists(ModeFolder(IsTwain2Compatible)))
                throw new InvalidOperationException(string.Format("TWAIN {0} source manager is not installed", IsTwain2Compatible ? 2 : 1));
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }

        /// <summary>The sources of the open mode, by name.</summary>
        public IList<string> Sources
        {
            get
            {
                if (!IsOpen)
                    throw new InvalidOperationException("The source manager is not open");
                return Directory.GetDirectories(ModeFolder(IsTwain2Compatible)).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToList();
            }
        }

        /// <summary>The first source, or null when there is none.</summary>
        public string DefaultSource
        {
            get { return Sources.FirstOrDefault(); }
        }

        public DataSource OpenSource(string name)
        {
            if (!Sources.Contains(name))
                throw new ArgumentException("No TWAIN source named " + name);
            return new DataSource(name, Path.Combine(ModeFolder(IsTwain2Compatible), name));
        }
    }

    /// <summary>An open source: its pages are the images of its folder, each handed out once.</summary>
    public class DataSource
    {
        readonly Queue<string> _pages;

        internal DataSource(string name, string folder)
        {
            Name = name;
            _pages = new Queue<string>(Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal));
        }

        public string Name { get; private set; }

        public bool HasMorePages { get { return _pages.Count > 0; } }

        /// <summary>The next page, or null when the source has no more.</summary>
        public Image AcquirePage()
        {
            if (!HasMorePages)
                return null;
            using (var file = Image.FromFile(_pages.Dequeue()))
                return new Bitmap(file);
        }

        /// <summary>Every page left, as with a document feeder.</summary>
        public IList<Image> AcquireAll()
        {
            var pages = new List<Image>();
            while (HasMorePages)
                pages.Add(AcquirePage());
            return pages;
        }
    }
}
