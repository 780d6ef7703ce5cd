using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;

namespace Tests.TwainDelo
{
    /// <summary>
    /// One host exchange: a TWAIN sources folder (TWAIN 1: Feeder with two pages, Flatbed with one;
    /// TWAIN 2: "Scanner 2" with one), the INI, the temp folder and the host store that hands them over.
    /// </summary>
    class TwainSetup
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "TwainDeloTests", Guid.NewGuid().ToString("N"));
        public string Ini { get { return Path.Combine(Dir, "TwainDelo.ini"); } }
        public string Store { get { return Path.Combine(Dir, "host.store"); } }
        public string Sources { get { return Path.Combine(Dir, "sources"); } }
        public string Out { get { return Path.Combine(Dir, "out"); } }

        public TwainSetup(string ini)
        {
            Page("twain1/Feeder/p1.png", Color.Red);
            Page("twain1/Feeder/p2.png", Color.Blue);
            Page("twain1/Flatbed/a.png", Color.Green);
            Page("twain2/Scanner 2/b.png", Color.Black);
            Directory.CreateDirectory(Out);
            File.WriteAllText(Ini, "[TwainDelo]\n" + ini);
            File.WriteAllText(Store, "value\tini_file\t" + Ini + "\nvalue\ttemppath\t" + Out + "\n");
        }

        void Page(string name, Color color)
        {
            string path = Path.Combine(Sources, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var bitmap = new Bitmap(40, 30))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                bitmap.Save(path, ImageFormat.Png);
            }
        }

        /// <summary>The environment of a start: the host store and the TWAIN sources.</summary>
        public Dictionary<string, string> Environment()
        {
            return new Dictionary<string, string> { { "EOSENVIRONMENT_STORE", Store }, { "TWAIN_SOURCES", Sources } };
        }

        /// <summary>The same for the forms built inside the test process.</summary>
        public void UseHere()
        {
            foreach (var pair in Environment())
                System.Environment.SetEnvironmentVariable(pair.Key, pair.Value);
        }

        public string[] StoreLines()
        {
            return File.ReadAllLines(Store);
        }
    }

    /// <summary>A user at the X display: finds a window by its title and clicks in it.</summary>
    static class Screen
    {
        static string Xdotool(string arguments)
        {
            var process = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Trim();
        }

        /// <summary>The visible windows with this title now, so that a later search finds only new ones.</summary>
        public static List<string> Windows(string title)
        {
            return Xdotool("search --onlyvisible --name .").Split('\n').Where(id => id.Length > 0 && Xdotool("getwindowname " + id) == title).ToList();
        }

        /// <summary>A visible window with this title that is not one of those seen before.</summary>
        public static string FindWindow(string title, ICollection<string> before, int seconds = 60)
        {
            for (int i = 0; i < seconds * 5; i++)
            {
                string id = Windows(title).FirstOrDefault(w => !before.Contains(w));
                if (id != null)
                {
                    Thread.Sleep(500);  // mapped and painted before it is used
                    return id;
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("no window " + title);
        }

        public static void Click(string window, int x, int y)
        {
            Xdotool(string.Format("mousemove --window {0} {1} {2} click 1", window, x, y));
            Thread.Sleep(300);
        }

        public static void Keys(params string[] keys)
        {
            Xdotool("key " + string.Join(" ", keys));
            Thread.Sleep(300);
        }

        /// <summary>Clicks the OK of the program's message box until the program ends.</summary>
        public static void AnswerUntilExit(Process process, ICollection<string> before)
        {
            string ok = FindWindow("OK", before);
            for (int i = 0; i < 60 && !process.WaitForExit(0); i++)
            {
                Click(ok, 20, 10);
                process.WaitForExit(700);
            }
        }

        public static void Type(string text)
        {
            Xdotool("type \"" + text + "\"");
            Thread.Sleep(300);
        }
    }
}
