// Stand-in for the host document system's environment COM library (EOSENVIRONMENTLib).
// Not the host's: a plain store kept in one text file that every instance shares, so that a try can put
// the host data in before a program starts and read what it pushed and notified after it ends.
// The file's path is the environment variable EOSENVIRONMENT_STORE, by default eosenvironment.store in
// the temp folder. Each line is "value<TAB>key<TAB>text", "notification<TAB>name<TAB>handle" or
// "notified<TAB>name<TAB>wParam<TAB>lParam<TAB>reserved".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EOSENVIRONMENTLib
{
    public interface IRawData
    {
        bool KeyExists(string key);
        object PopValue(string key);
        void PushValue(string key, object value);
        void Clear();
    }

    public interface INotifications
    {
        int Count { get; }
        int this[string name] { get; }
        void Add(string name, int handle);
        void Clear();
        void Notify(object name, int wParam, int lParam, int reserved);
    }

    static class Store
    {
        public static string FilePath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("EOSENVIRONMENT_STORE");
                return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "eosenvironment.store") : path;
            }
        }

        public static List<string[]> Read()
        {
            if (!File.Exists(FilePath))
                return new List<string[]>();
            return File.ReadAllLines(FilePath).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToList();
        }

        public static void Write(List<string[]> rows)
        {
            File.WriteAllLines(FilePath, rows.Select(r => string.Join("\t", r)));
        }
    }

    /// <summary>Values by key; those pushed under one key come back in the order pushed.</summary>
    public class RawDataClass : IRawData
    {
        public bool KeyExists(string key)
        {
            return Store.Read().Any(r => r[0] == "value" && r[1] == key);
        }

        public object PopValue(string key)
        {
            var rows = Store.Read();
            var row = rows.FirstOrDefault(r => r[0] == "value" && r[1] == key);
            if (row == null)
                throw new ArgumentException("No value under the key " + key);
            rows.Remove(row);
            Store.Write(rows);
            return row[2];
        }

        public void PushValue(string key, object value)
        {
            var rows = Store.Read();
            rows.Add(new[] { "value", key, Convert.ToString(value) });
            Store.Write(rows);
        }

        public void Clear()
        {
            Store.Write(Store.Read().Where(r => r[0] != "value").ToList());
        }
    }

    /// <summary>The host's notifications: a handle by name, and a record of each Notify.</summary>
    public class NotificationsClass : INotifications
    {
        public int Count
        {
            get { return Store.Read().Count(r => r[0] == "notification"); }
        }

        public int this[string name]
        {
            get
            {
                var row = Store.Read().FirstOrDefault(r => r[0] == "notification" && string.Equals(r[1], name, StringComparison.OrdinalIgnoreCase));
                if (row == null)
                    throw new ArgumentException("No notification named " + name);
                return int.Parse(row[2]);
            }
        }

        public void Add(string name, int handle)
        {
            var rows = Store.Read();
            rows.Add(new[] { "notification", name, handle.ToString() });
            Store.Write(rows);
        }

        public void Clear()
        {
            Store.Write(Store.Read().Where(r => r[0] != "notification").ToList());
        }

        /// <summary>A name that is not a string (Type.Missing) notifies them all, recorded as "*".</summary>
        public void Notify(object name, int wParam, int lParam, int reserved)
        {
            var rows = Store.Read();
            rows.Add(new[] { "notified", name as string ?? "*", wParam.ToString(), lParam.ToString(), reserved.ToString() });
            Store.Write(rows);
        }
    }
}
