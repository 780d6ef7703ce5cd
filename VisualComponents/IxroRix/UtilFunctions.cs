/*
 * Helpers for WinForms list controls filled with IdName<T> items, plus file-name checks, temp
 * folders and output-file naming. SelectFromId and SelectFromName reach SelectedItem,
 * SelectedIndex and Items through reflection, search Items, then select the match or fall back to
 * index 0. ResultFilePathName probes numbered names until one is free, advancing a counter the
 * caller keeps between calls so later files continue the sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using IxroRix.Properties;
using System.IO;

namespace IxroRix
{
    public class UtilFunctions
    {
        public static IdName<T> FindItem<T, C>(C c, T id) where T : IComparable where C : ICollection
        {
            // Each item is cast to IdName<T>, so a list holding any other item type throws; a
            // match is any item whose id compares equal.
            foreach (IdName<T> f in c)
                if (f.id.CompareTo(id) == 0)
                    return f;

            return null;
        }

        public static IdName<T> SelectFromId<T>(Control cont, T id) where T : IComparable
        {
            PropertyInfo pi = cont.GetType().GetProperty("SelectedItem");

            if (pi == null) throw new Exception("Данный объект не поддерживает свойство SelectedItem!");

            PropertyInfo pis = cont.GetType().GetProperty("SelectedIndex");

            if (pis == null) throw new Exception("Данный объект не поддерживает свойство SelectedIndex!");

            PropertyInfo pil = cont.GetType().GetProperty("Items");

            if (pil == null) throw new Exception("Данный объект не поддерживает свойство Items!");

            if (!(pil.GetValue(cont, null) is ICollection)) throw new Exception("Items не реаизует ICollection!");

            ICollection cm = (ICollection)pil.GetValue(cont, null);

            // An empty list returns null and leaves the selection untouched.
            if (cm.Count == 0) return null;

            IdName<T> si = FindItem(cm, id);

            // Without a match the first item is selected yet null is returned, so the control
            // shows an item the caller did not ask for.
            if (si == null)
                pis.SetValue(cont, 0, null);
            else
                pi.SetValue(cont, si, null);

            return si;
        }

        public static IdName<T> SelectFromName<T>(Control cont, string name) where T : IComparable
        {
            PropertyInfo pi = cont.GetType().GetProperty("SelectedItem");

            if (pi == null) throw new Exception("Данный объект не поддерживает свойство SelectedItem!");

            PropertyInfo pis = cont.GetType().GetProperty("SelectedIndex");

            if (pis == null) throw new Exception("Данный объект не поддерживает свойство SelectedIndex!");

            PropertyInfo pil = cont.GetType().GetProperty("Items");

            if (pil == null) throw new Exception("Данный объект не поддерживает свойство Items!");

            if (!(pil.GetValue(cont, null) is ICollection)) throw new Exception("Items не реаизует ICollection!");

            ICollection cm = (ICollection)pil.GetValue(cont, null);

            if (cm.Count == 0) return null;

            IdName<T> si = null;

            // The first item whose name matches exactly, case-sensitively, wins.
            foreach (IdName<T> b in cm)
                if (b.name == name)
                {
                    si = b; break;
                }

            if (si == null)
                pis.SetValue(cont, 0, null);
            else
                pi.SetValue(cont, si, null);

            return si;
        }

        public static IdName<T> GetSelect<T>(Control cont) where T : IComparable
        {
            PropertyInfo pi = cont.GetType().GetProperty("SelectedItem");

            if (pi == null) throw new Exception("Контрол не поддерживает SelectedItem!");

            // An empty selection gives null; a selected item that is not IdName<T> throws on the
            // cast.
            return (IdName<T>)pi.GetValue(cont, null);
        }

        public static string ValidPathFileName(string pfn)
        {
            // Returns an empty string when the name passes, otherwise a resource message; length
            // is checked before characters.
            if (pfn.Length > 128) return Resources.NumberOfCharactersInFileNameExceeds128Characters;
            if (Array.FindIndex<char>(pfn.ToCharArray(), delegate (char ee)
           {
               // Control characters and * " : ? \ / | > < fail, so a value with a directory
               // separator is rejected and only a bare file name passes.
               return
                      (ee == 0) ||
                      (ee == '\t') ||
                      (ee >= 1 && ee <= 31) ||
                      (ee == '*' || ee == '"' || ee == ':' || ee == '?' || ee == '\\' || ee == '/' || ee == '|' || ee == '>' || ee == '<');
           }) != -1) return Resources.ContainsInvalidCharacters;

            return "";
        }

        public static void DeleteFiles(string path)
        {
            foreach (string s in Directory.GetFiles(path))
            {
                try
                {
                    // A file that cannot be deleted is logged and skipped so the rest are still
                    // tried; subfolders are left alone.
                    File.Delete(s);
                }
                catch (Exception ex)
                {
                    Briraria.Logging.Log.WriteException(ex);
                }
            }
        }

        public static string CreateDir(string dir)
        {
            // The folder is created under the temp path if absent, and its full path is returned
            // either way.
            string ss = Path.Combine(Path.GetTempPath(), dir);
            if (!Directory.Exists(ss)) Directory.CreateDirectory(ss);
            return ss;
        }

        /// <summary>
        /// The output folder, name and extension are taken from the settings, and curNum is
        /// advanced just as in the overload below.
        /// </summary>
        public static string ResultFilePathName(IniSettings cf, ref int curNum, bool firstEmpty = false)
        {
            return ResultFilePathName(cf.fileName, cf.exFn, cf.addingPath, ref curNum, firstEmpty);
        }

        /// <summary>
        /// Формирует полное имя выходного файла, не занятого другим файлом
        /// </summary>
        public static string ResultFilePathName(string fileName, string fileExtension, string directoryPath, ref int curNum, bool firstEmpty = false)
        {
            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);

            string num;
            string file;

            do
            {
                // With firstEmpty and curNum 0 the first try is "report.pdf"; otherwise curNum 0
                // is raised to 1, giving "report001.pdf", then "report002.pdf"; past 999 the
                // number grows wider.
                if (firstEmpty && curNum == 0)
                    num = string.Empty;
                else
                {
                    curNum = Math.Max(curNum, 1);
                    num = string.Format("{0:D3}", curNum);
                }

                // curNum ends one past the number used, so the next call starts at the following
                // name.
                curNum++;
                file = string.Format("{0}{1}.{2}", fileName, num, fileExtension);
            }
            while (File.Exists(Path.Combine(directoryPath, file)));

            return Path.Combine(directoryPath, file);
        }
    }
}
