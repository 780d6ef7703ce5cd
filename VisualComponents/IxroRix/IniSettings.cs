using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using FREngine;

namespace IxroRix
{
    /// <summary>
    /// Every public field whose name starts with an underscore is stored in the INI file by Load
    /// and Save through reflection, keyed by the name without the underscore; renaming such a field
    /// changes its key and loses the stored value.
    /// </summary>
    public class IniSettings // Класс полностью описывает файл настроек.
    {
        const uint inifieldsize = 500;
        const string appname = "BrirariaFine";
        public string PathAndFileName { get { return addingPath + "\\" + fileName; } }
        public FileExportFormatEnum? fileExportFormat = null;
        public ImageFileFormatEnum? imageFormat = (ImageFileFormatEnum)3;
        public PDFExportModeEnum? pdfExportFormat = null;
        public string addingPath = "";
        public string fileName = ""; // Имя файла без пути и без расширения
        public string exFn = ""; // Расширение файла без точки
        /// <summary>
        /// Splits _ValidFormats on commas and drops entries with no letter or digit, so "pdf,
        /// ,rtf," gives "pdf" and "rtf".
        /// </summary>
        public string[] ValidFormats()
        {
            string[] core = _ValidFormats.Split(new char[] { ',' });
            List<string> lst = new List<string>();
            for (int i = 0; i < core.Length; i++)
            {
                if (IsParam(core[i]))
                    lst.Add(core[i].Trim());
            }
            return lst.ToArray();
        }
        public bool _multiImage = false;
        public bool _selectedPages = false;
        public string _CloseFR;
        public string _ValidFormats = "";
        public bool _ScannerOptionShow = false;
        public string _ScannerSelect = "";

        public int _PictureMode = -1; // 0-2
        public int _Resolution = -1; // 0-2000
        public int _Brightness = -1; // 0-100
        public int _PaperSize = -1; // 0-1000
        public bool _TasksShowTasksDialog = true;
        public string _TasksDefaultDocumentFileName = "";
        public bool _AutoRecognize = false;
        public int _TasksSelectDocumentTipe = 0; // 0 - нет выбора, 1 - все, 2 - заданные //0-2

        // Параметры сканирования
        public int _ScandDialogType = -1; // Тип диалога сканирования 0-3
        public bool _ScanADFPage = false; // устройство подачи страниц
        public bool _ScanDuplex = false; // двусторонняя печать
        public bool _ScanSleepBetweenPage = false;
        public int _ScanSleepSec; // (вычисляется как times_SleepBetweenPage = (integer(SleepBetweenPageEdit.Text)+1) * 1000;)
        public int _ScanResolution = -1; // 0-2000
        public int _ScanBrightness = -1; // 0-100
        public int _ScanModeColor; // 0-2
        public int _ScanPaperSize = -1; // 0-1000
        // Конец данных сканирования

        string filename = "office.ini";
        /// <summary>
        /// Факт такой - в классе не используются никакие свойства, однако свойство все равно нужно! return filename - используется.
        /// </summary>
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// Missing int keys read as -1 and missing bool keys as false, so the checks below treat -1
        /// as "never saved" and fill in defaults.
        /// </summary>
        public void Load() // Загружает данные
        {
            Type type = this.GetType();
            FieldInfo[] fi = type.GetFields();
            foreach (FieldInfo p in fi)
            {
                // Only public fields are seen by GetFields, so private state is never read or
                // written; the first character is indexed, so an empty name cannot occur for a
                // field.
                if (p.Name[0] == '_') // Если имя начантся с _ то, скорее всего
                {
                    if (p.FieldType == typeof(int))
                        p.SetValue(this, GetIntParam(p.Name.Remove(0, 1), -1)); // Если есть значение то присваиваем 
                    else
                        if (p.FieldType == typeof(string))
                            p.SetValue(this, GetStringParam(p.Name.Remove(0, 1), ""));
                        else
                            if (p.FieldType == typeof(bool))
                                p.SetValue(this, GetIntParam(p.Name.Remove(0, 1), 0) == 1);
                }
            } 
            // Any stored value other than exactly "yes" or "no", including an empty one, is reset
            // to "yes".
            if (this._CloseFR != "yes" && this._CloseFR != "no") 
                this._CloseFR = "yes";

            // An unset dialog type marks a first run, so the scan flags get defaults here that no
            // form would otherwise supply.
            if (this._ScandDialogType == -1) // Если это первый запуск, присваиваем значения по умолчанию (иначе не будет работать - т.к. нет формы для заполнения и сохранения)
            {
                this._ScandDialogType = 1;
                this._ScanSleepBetweenPage = true;
                this._ScanADFPage = true;
                this._ScannerOptionShow = true;
                this._TasksShowTasksDialog = true;
            }
            if (this._ScanResolution == -1) this._ScanResolution = 300; // Также инициализация происходит и здесь
            if (this._ScanBrightness == -1) this._ScanBrightness = 50;
            if (this._ScanPaperSize == -1) this._ScanPaperSize = 15;
            // This default only applies when the file held -1, because Load sets every underscore
            // int field to -1 when its key is missing.
            if (this._ScanSleepSec == -1) this._ScanSleepSec = 5;
            if (this._ScanModeColor == -1) this._ScanModeColor = 2;
        }


        /// <summary>
        /// Загрузка строкового параметра из файла ini
        /// </summary>
        /// <param name="key">ключ</param>
        /// <param name="defparam">Параметр по умолчанию</param>
        private string GetStringParam(string key, string defparam)
        {
            // Values longer than the buffer are cut off by GetPrivateProfileString, so strings are
            // limited to about 500 characters.
            StringBuilder b = new StringBuilder((int)inifieldsize);//Параметры чтения .ini файла INI
            SystemFunctions.GetPrivateProfileString(appname, key, defparam, b, inifieldsize, filename);
            return b.ToString();
        }

        /// <summary>
        /// Загрузка целочисленного параметра из файла ini
        /// </summary>
        private int GetIntParam(string key, int defparam)
        {
            // A stored value that is not a number does not fall back to the default here, so the
            // -1 checks in Load only catch missing keys.
            return SystemFunctions.GetPrivateProfileInt(appname, key, defparam, filename);
        }
        /// <summary>
        /// Запись строщечного Параметра в файл ini
        /// </summary>
        private void SetParam(string key, string val)
        {
            SystemFunctions.WritePrivateProfileString(appname, key, val, filename);
        }
        private void SetParam(string key, int val)
        {
            SetParam(key, val.ToString());
        }


        /// <summary>
        /// Сохраняет данные файла настройки
        /// </summary>
        public void Save()
        {
            Type type = this.GetType();
            FieldInfo[] fi = type.GetFields();
            foreach (FieldInfo p in fi)
            {
                // Bools are written as 1 or 0 so that Load, which compares the read int with 1,
                // gets the same value back; any other stored number loads as false.
                if (p.Name[0] == '_') // Если начантся с _ то, скорее всего
                {
                    if (p.FieldType == typeof(int))
                        SetParam(p.Name.Remove(0, 1), (int)p.GetValue(this));

                    // A null string field, such as _CloseFR before Load runs, is passed on to
                    // WritePrivateProfileString unchanged.
                    if (p.FieldType == typeof(string)) SetParam(p.Name.Remove(0, 1), (string)p.GetValue(this));
                    else
                        if (p.FieldType == typeof(bool)) SetParam(p.Name.Remove(0, 1), ((bool)p.GetValue(this)) ? 1 : 0);
                } 
            } 
        }

        /// <summary>
        /// True when the string holds at least one letter or digit; an empty string gives false.
        /// </summary>
        bool IsParam(string st)
        {
            foreach (char c in st)
                if (Char.IsLetterOrDigit(c)) return true;
             
            return false;
        }
    }
}
