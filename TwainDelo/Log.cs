using System.Diagnostics;
using System.IO;
using Tracer = Briraria.Logging.Tracer;

namespace TwainDelo
{
    /// <summary>Класс логирования.</summary>
    public static class Log
    {
        /// <summary>
        /// Null until InitUpdatingLog and again after CloseUpdatingLog. While it is null, Allowed
        /// builds a switch from the group name on each call.
        /// </summary>
        static TraceSwitch sw;
        static Log() { sw = null; }

        static class CONST
        {
            public const string GROUP_GENERAL = "TwainDelo";

            /// <summary>
            /// Plain messages default to Verbose, exceptions to Error.
            /// </summary>
            public const TraceLevel LEVEL_BASE = TraceLevel.Verbose;
            public const TraceLevel LEVEL_MAX = TraceLevel.Error;
        }

        /// <summary>
        /// Инициализация логирования.
        /// </summary>
        public static void InitUpdatingLog()
        {
            // Written to TwainDelo.log in the user's temp folder.
            var dtl = new TextWriterTraceListener(Path.Combine(Path.GetTempPath(), "TwainDelo.log"));
            sw = new TraceSwitch("General", "General");
            sw.Level = TraceLevel.Verbose;
            // Removing the Default listener stops debugger output, leaving the file as the only
            // target.
            Trace.Listeners.Remove("Default");
            Trace.Listeners.Add(dtl);
            // Flushes after each write so lines reach the file even if the process ends abruptly.
            Trace.AutoFlush = true;
            WriteFormat("IF INIT OK\n");
        }

        /// <summary>
        /// Закрыть логирование.
        /// </summary>
        public static void CloseUpdatingLog()
        {
            // The file listener stays registered. Only the switch is dropped, so later checks use
            // a switch built from the group name.
            sw = null;
        }

        /// <summary>
        /// Проверка возможности логировать.
        /// </summary>
        /// <param name="level">Уровень логирования.</param>
        /// <param name="group">Группа.</param>
        /// <returns>
        /// true, если при данных group и level логирование возможно, иначе - false.
        /// </returns>
        static bool Allowed(TraceLevel level, string group)
        {
            // A switch for a group with no configured level has level Off (0).
            var local = sw ?? new TraceSwitch(group, group);
            // TraceLevel runs Off 0, Error 1, Warning 2, Info 3, Verbose 4, and a message passes
            // when the switch is at its level or above. With the switch at Verbose every level
            // passes. At Error only Error messages pass, and at Off none.
            return (int)local.Level >= (int)level;
        }

        /// <summary>
        /// Логирование по формату.
        /// Метод использует настройки группы по-умолчанию и уровень логирования Verbose.
        /// </summary>
        /// <param name="format">Формат.</param>
        /// <param name="args">Параметры.</param>
        public static void WriteFormat(string format, params object[] args)
        {
            WriteFormatLG(format, CONST.LEVEL_BASE, CONST.GROUP_GENERAL, args);
        }

        /// <summary>
        /// Логирование по формату.
        /// Метод использует настройки группы по-умолчанию и заданный уровень.
        /// </summary>
        /// <param name="format">Формат.</param>
        /// <param name="level">Уровень логирования.</param>
        /// <param name="args">Параметры.</param>
        public static void WriteFormatL(string format, TraceLevel level, params object[] args)
        {
            WriteFormatLG(format, level, CONST.GROUP_GENERAL, args);
        }

        /// <summary>
        /// Логирование по формату.
        /// Метод использует заданую группу формата и уровень логирования Verbose.
        /// </summary>
        /// <param name="format">Формат.</param>
        /// <param name="group">Группа настроек.</param>
        /// <param name="args">Параметры.</param>
        public static void WriteFormatG(string format, string group, params object[] args)
        {
            WriteFormatLG(format, CONST.LEVEL_BASE, group, args);
        }

        /// <summary>
        /// Логирование по формату.
        /// </summary>
        /// <param name="format">Формат.</param>
        /// <param name="level">Уровень логирования.</param>
        /// <param name="group">Группа настроек.</param>
        /// <param name="args">Параметры.</param>
        public static void WriteFormatLG(string format, TraceLevel level, string group, params object[] args)
        {
            // Formatting happens before the level check. Braces in format are always parsed, so a
            // literal brace must be doubled even with no args, or FormatException is thrown.
            Write(string.Format(format, args), level, group);
        }

        /// <summary>
        /// Логирование сообщения.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        public static void Write(string message)
        {
            Write(message, CONST.LEVEL_BASE, CONST.GROUP_GENERAL);
        }

        /// <summary>
        /// Логирование сообщения.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="level">Уровень логирования.</param>
        public static void Write(string message, TraceLevel level)
        {
            Write(message, level, CONST.GROUP_GENERAL);
        }

        /// <summary>
        /// Логирование сообщения.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="group">Группа настроек.</param>
        public static void Write(string message, string group)
        {
            Write(message, CONST.LEVEL_BASE, group);
        }

        /// <summary>
        /// Логирование сообщения.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="group">Группа настроек.</param>
        /// <param name="level">Уровень логирования.</param>
        public static void Write(string message, TraceLevel level, string group)
        {
            if (Allowed(level, group))
            {
                // All message overloads end here, so this is where their level check runs.
                Tracer.Write(message);
            }
        }

        /// <summary>
        /// Логирование исключения.
        /// </summary>
        /// <param name="ex">Исключение, которое будет зарегистророванно.</param>
        public static void WriteException(System.Exception ex)
        {
            WriteException(ex, CONST.LEVEL_MAX, CONST.GROUP_GENERAL, string.Empty);
        }

        /// <summary>
        /// Логирование исключения.
        /// </summary>
        /// <param name="ex">Исключение, которое будет зарегистророванно.</param>
        /// <param name="additional">Сообщение.</param>
        public static void WriteException(System.Exception ex, string additional)
        {
            WriteException(ex, CONST.LEVEL_MAX, CONST.GROUP_GENERAL, additional);
        }

        /// <summary>
        /// Логирование исключения.
        /// </summary>
        /// <param name="ex">Исключение, которое будет зарегистророванно.</param>
        /// <param name="level">Уровень логирования.</param>
        public static void WriteException(System.Exception ex, TraceLevel level)
        {
            WriteException(ex, level, CONST.GROUP_GENERAL, string.Empty);
        }

        /// <summary>
        /// Логирование исключения.
        /// </summary>
        /// <param name="ex">Исключение, которое будет зарегистророванно.</param>
        /// <param name="additional">Сообщение.</param>
        /// <param name="level">Уровень логирования.</param>
        public static void WriteException(System.Exception ex, string additional, TraceLevel level)
        {
            WriteException(ex, level, CONST.GROUP_GENERAL, additional);
        }

        /// <summary>
        /// Логирование исключения.
        /// </summary>
        /// <param name="ex">Исключение, которое будет зарегистророванно.</param>
        /// <param name="additional">Сообщение.</param>
        /// <param name="group">Группа настроек.</param>
        public static void WriteException(System.Exception ex, string additional, string group)
        {
            WriteException(ex, CONST.LEVEL_MAX, group, additional);
        }

        /// <summary>
        /// Логирование исключения.
        /// </summary>
        /// <param name="ex">Исключение, которое будет зарегистророванно.</param>
        /// <param name="group">Группа настроек.</param>
        /// <param name="level">Уровень логирования.</param>
        public static void WriteException(System.Exception ex, TraceLevel level, string group)
        {
            WriteException(ex, level, group, string.Empty);
        }

        /// <summary>
        /// Логирование исключения.
        /// </summary>
        /// <param name="ex">Исключение, которое будет зарегистророванно.</param>
        /// <param name="additional">Сообщение.</param>
        /// <param name="group">Группа настроек.</param>
        /// <param name="level">Уровень логирования.</param>
        public static void WriteException(System.Exception ex, TraceLevel level, string group, string additional)
        {
            // Exceptions pass through the same level test as messages.
            if (Allowed(level, group))
            {
                Tracer.WriteException(ex, additional);
            }
        }
    }
}
