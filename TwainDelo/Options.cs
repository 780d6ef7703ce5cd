namespace TwainDelo
{
    /// <summary>
    /// Параметры сканирования, загружаемые из .ini файла.
    /// </summary>
    internal class Options
    {
        /// <summary>Имя источника TWAIN.</summary>
        public string DataSource { get; set; }

        /// <summary>Формат сохраняемых файлов.</summary>
        public ImageFileFormat FileFormat { get; set; }

        /// <summary>Автоподача листов: все страницы за один вызов.</summary>
        public bool AutoFeed { get; set; }

        /// <summary>Работать через TWAIN 2.</summary>
        public bool UseTwain2 { get; set; }

        /// <summary>Префикс имени файла.</summary>
        public string Filename { get; set; }

        /// <summary>Показывать форму вместо немедленного сканирования.</summary>
        public bool ShowUI { get; set; }

        /// <summary>Сохранить параметры в .ini файле.</summary>
        public void SaveToFile(string pathToIni)
        {
            OptionsIniWorker.Save(this, pathToIni);
        }
    }
}
