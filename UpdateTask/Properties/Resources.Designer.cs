namespace UpdateTask.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить условие или изменить этот файл, перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UpdateTask.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, аналогичную %1 не найден(а).
        /// </summary>
        internal static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, аналогичную Ошибка: {0}.
        /// </summary>
        internal static string ProgramError {
            get {
                return ResourceManager.GetString("ProgramError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, аналогичную UpdateTask.exe /?
        ///
        ///  Программа для обновления системы
        ///
        ///Синтаксис:
        ///  UpdateInstaller.exe -binsrc &lt;путь&gt; -Instance &lt;имя&gt; -UpdType &lt;тип обновления&gt;
        ///  -binsrc &lt;путь&gt;         - путь к файлам обновления
        ///  -Instance &lt;имя&gt;        - имя обновляемого экземпляра
        ///Необязательные параметры:
        ///  -LogFile &lt;файл журнала&gt;- имя файла для записи результатов работы модуля обновления
        ///  -pause               -  временно прерывает работу и выводит к консоли сообщение &quot;Нажмите любую клавишу, чтобы продолжить . . .&quot;
        ///  -donoexecute  -  режим, в котор [остаток строки не вместился]&quot;;.
        /// </summary>
        internal static string Usages {
            get {
                return ResourceManager.GetString("Usages", resourceCulture);
            }
        }
    }
}
