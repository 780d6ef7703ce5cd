namespace VisualComponents1.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VisualComponents1.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AlreadySent {
            get {
                return ResourceManager.GetString("AlreadySent", resourceCulture);
            }
        }
        
        public static string AttachesSaveFiles {
            get {
                return ResourceManager.GetString("AttachesSaveFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap cканирование_256_256 {
            get {
                object obj = ResourceManager.GetObject("cканирование_256_256", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string DataEOSENVIRONMENTReceived {
            get {
                return ResourceManager.GetString("DataEOSENVIRONMENTReceived", resourceCulture);
            }
        }
        
        public static string DocumentNotCreated {
            get {
                return ResourceManager.GetString("DocumentNotCreated", resourceCulture);
            }
        }
        
        public static string BRIRARIAEnwarmentIncorectData {
            get {
                return ResourceManager.GetString("BRIRARIAEnwarmentIncorectData", resourceCulture);
            }
        }
        
        public static string EroorRecognize {
            get {
                return ResourceManager.GetString("EroorRecognize", resourceCulture);
            }
        }
        
        public static string FineReaderNotFound {
            get {
                return ResourceManager.GetString("FineReaderNotFound", resourceCulture);
            }
        }
        
        public static string NoFiles {
            get {
                return ResourceManager.GetString("NoFiles", resourceCulture);
            }
        }
        
        public static string NoOneRecognizePages {
            get {
                return ResourceManager.GetString("NoOneRecognizePages", resourceCulture);
            }
        }
        
        public static string NoSelectedPages {
            get {
                return ResourceManager.GetString("NoSelectedPages", resourceCulture);
            }
        }
        
        public static string OpenDialogName {
            get {
                return ResourceManager.GetString("OpenDialogName", resourceCulture);
            }
        }
        
        public static string RecPreviouslySavedPages {
            get {
                return ResourceManager.GetString("RecPreviouslySavedPages", resourceCulture);
            }
        }
        
        public static string ThereNotOnePage {
            get {
                return ResourceManager.GetString("ThereNotOnePage", resourceCulture);
            }
        }
        
        public static string UnableConnectDataEOSENVIRONMENT {
            get {
                return ResourceManager.GetString("UnableConnectDataEOSENVIRONMENT", resourceCulture);
            }
        }
        
        public static string WarningMB {
            get {
                return ResourceManager.GetString("WarningMB", resourceCulture);
            }
        }
        
        public static string WarningRunApp {
            get {
                return ResourceManager.GetString("WarningRunApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap сканирование_128_128 {
            get {
                object obj = ResourceManager.GetObject("сканирование_128_128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap сканирование_16_16_ver3 {
            get {
                object obj = ResourceManager.GetObject("сканирование_16_16_ver3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap сканирование_32_32_ver3 {
            get {
                object obj = ResourceManager.GetObject("сканирование_32_32_ver3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap сканирование_48_48 {
            get {
                object obj = ResourceManager.GetObject("сканирование_48_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap сканирование_80_80 {
            get {
                object obj = ResourceManager.GetObject("сканирование_80_80", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
