/*
 * Runs a client update for one named instance in two passes: the first run copies its own program
 * files into a work directory and starts that copy with -restarted, and only the copy does the
 * work. The copy reads the database provider, server and owner for the instance from the registry,
 * downloads each module marked 'update' into a Download folder, then starts the first module and
 * relays the status lines it sends back. Parsed arguments, the work directory and the database
 * settings sit in static fields that later steps read, so the order LoadCmdParams, Execute,
 * ReadSettings, Download, CallClientUpdate matters. Main returns 0 on success, 1 on any error and
 * -1 when help is shown.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UpdateCommon;
using UpdateTask.Properties;
using Briraria.Setup.Common;
using Briraria.Setup.Common.DataBase.Common;
using Microsoft.Win32;
using Briraria.Setup.Common.Trace;

namespace UpdateTask
{
    class Program
    {
        //признак рестарта задачи
        private static bool _restarted = false;
        //help key.
        private static bool _showHelp = false;
        //pause on exit key.
        private static bool _pauseOnExit = false;
        /// <summary>Имя канала для межпроцессного взаимодействия.</summary>
        private static String _pipeName = "";

        ///<summary>Рабочая директория для файлов инсталлятора.</summary>
        private static String _workDir = "";
        ///<summary>Имя экземпляра.</summary>
        private static String _instance = "";

        /// <summary>
        /// Stays null unless the restarted run got a -pipe name; ChangeStatus checks for null
        /// before writing to it.
        /// </summary>
        private static PipeClient _pipeClient = null;
        /// <summary>
        /// Filled from the instance's registry key by ReadSettings; a value that is missing or not
        /// a string leaves null here.
        /// </summary>
        private static String _dbProvider = "";
        private static String _dbServer = "";
        private static String _dbOwner = "";
        /// <summary>
        /// Set by Download to the first downloaded module and started by CallClientUpdate, so
        /// Download must run first.
        /// </summary>
        private static String _startModulePath = "";

        /// <summary>
        /// Пароли пользователей сиситем.
        /// </summary>
        private static readonly Dictionary<String, String> NullUserPassword = new Dictionary<string, string>
            {
                {"Delo", "<delo-password>"},
                {"Archive", "<archive-password>"}
            };

        static Int32 Main(String[] args)
        {
            try
            {
                // Parsing may already call SetWorkDir, which creates the folder and switches the
                // log file before Execute runs.
                LoadCmdParams(args);
                if (_showHelp)
                {
                    Console.WriteLine(Resources.Usages);
                    return -1;
                }
                Execute();
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(Resources.ProgramError, ex.Message);
                return 1;
            }
            finally
            {
                // Runs on every exit path, so the console waits for a key after help, success or
                // an error.
                if (_pauseOnExit)
                    Console.ReadKey();
            }
        }

        private static void LoadCmdParams(String[] args)
        {
            // Holds the last key seen, so a plain argument is read as that key's value. It is not
            // cleared after a value, so in "-instance A B" the B overwrites A.
            var currentPar = "";
            if (args == null)
                return;
            foreach (var par in args)
            {
                string thisPar;
                // An empty argument has no first character, and this line throws for it. Where '/'
                // separates folders (Mono on Unix), it starts a path such as -workdir's, not a key.
                if ((par[0] == '-') || (par[0] == '/' && Path.DirectorySeparatorChar != '/'))
                {
                    // Keys are lowercased and values are not, so "-Instance Delo" sets _instance
                    // to "Delo".
                    currentPar = "";
                    thisPar = par.ToLower().Substring(1);
                }
                else
                    thisPar = "";

                // A plain argument with no key before it, such as a bare first argument, turns on
                // help.
                if ((currentPar == "") && (thisPar == ""))
                {
                    _showHelp = true;
                }

                if (thisPar == "restarted")
                    _restarted = true;
                if (thisPar == "pause")
                    _pauseOnExit = true;
                if ((thisPar == "help") || (thisPar == "?"))
                    _showHelp = true;
                if (currentPar == "instance")
                    _instance = par;
                if (currentPar == "pipe")
                    _pipeName = par;
                // SetWorkDir names the log file from _restarted, so -restarted must come before
                // -workdir; the restart command line keeps that order.
                if (currentPar == "workdir")
                    SetWorkDir(par);

                if (!String.IsNullOrEmpty(thisPar))
                    currentPar = thisPar;
            }
        }

        /// <summary>[Через рестарт] Выполнение установки.</summary>
        private static void Execute()
        {
            if (_instance == "")
                throw new Exception("Не указано имя экземпляра");

            try
            {
                // The timestamped name gives each run without -workdir its own folder under the
                // temp path.
                if (String.IsNullOrEmpty(_workDir))
                {
                    //создаём рабочую директорию
                    var workDirPath = Path.Combine(Path.GetTempPath(), @"BRIRARIA\ClientUpdate\" + DateTime.Now.ToString("yyyyMMdd_HHmmss_ffff"));
                    SetWorkDir(workDirPath);
                }

                Logger.Info("restarted: {0}", _restarted);
                Logger.Info("instance: {0}", _instance);
                Logger.Info("pipeName: {0}", _pipeName);
                Logger.Info("pauseOnExit: {0}", _pauseOnExit);

                // The first run only launches the copy and returns 0; the update runs in the copy.
                if (!_restarted)
                {
                    RestartTaskApplication();
                }
                else
                {
                    if (String.IsNullOrEmpty(_pipeName))
                    {
                        Update();
                    }
                    else
                    {
                        Int32 timeout;
                        // A missing or non-numeric setting falls back to 1.
                        if (!Int32.TryParse(ConfigurationManager.AppSettings["PipeClientTimeout"], out timeout)) timeout = 1;
                        _pipeClient = new PipeClient(_pipeName, timeout);
                        _pipeClient.Do(Update);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(Resources.ProgramError, ex.Message);
                // Rethrown so Main prints the message and returns 1.
                throw;
            }
        }

        /// <summary>Перезапуск задачи.</summary>
        private static void RestartTaskApplication()
        {
            Logger.Info("RestartTaskApplication");

            var targetDir = Path.Combine(_workDir, "UpdateTask");
            Directory.CreateDirectory(targetDir);
            // Only top-level files are copied, not subfolders. File.Copy does not overwrite, so a
            // -workdir that already holds these files makes the restart throw.
            foreach (var filePath in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                var targetPath = Path.Combine(targetDir, Path.GetFileName(filePath));
                File.Copy(filePath, targetPath);
            }

            // Passes on the same instance, work directory, pipe and pause flag, with -restarted
            // first so the copy's log file gets the .Restarted suffix.
            ProcessHelper.StartProcess(Path.Combine(targetDir, Path.GetFileName(Assembly.GetEntryAssembly().Location)),
                                    String.Format(@"-restarted -instance {0} -workdir ""{1}""", _instance, _workDir)
                                    + (String.IsNullOrEmpty(_pipeName) ? "" : String.Format(@" -pipe ""{0}""", _pipeName))
                                    + (_pauseOnExit ? @" -pause" : ""),
                                    "");
        }

        /// <summary>[Через рестарт и установку канала ответов] Выполнение установки.</summary>
        private static void Update()
        {
            Logger.Info("Update");

            ReadSettings();
            var downloadPath = Path.Combine(_workDir, "Download");
            try
            {
                Download(downloadPath);
                CallClientUpdate();
            }
            finally
            {
                // CallClientUpdate waits for the module to exit, so downloaded files are removed
                // only after it ends, and also after a failure.
                FileHelper.TryDeleteDirectory(downloadPath);
            }
        }

        private static void SetWorkDir(String value)
        {
            _workDir = value;
            Console.WriteLine(@"work dir: " + _workDir);
            Directory.CreateDirectory(_workDir);
            Logger.SetLogFile(Path.Combine(value, @"LOG\UpdateTask" + (_restarted ? @".Restarted" : "") + ".log"));
        }

        private static void ReadSettings()
        {
            // Opened read-only; a missing key for the instance stops the update before any
            // connection is made.
            var instanceKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\BRIRARIA\\Update\\" + _instance, RegistryKeyPermissionCheck.ReadSubTree);
            if (instanceKey == null)
                throw new Exception(@"instanceKey not found.");

            _dbProvider = instanceKey.GetValue(@"DbProvider") as String;
            _dbServer = instanceKey.GetValue(@"DbServer") as String;
            _dbOwner = instanceKey.GetValue(@"DbOwner") as String;
        }

        private static void Download(String saveDir)
        {
            ChangeStatus(@"UpdateTask is logged in '{0}'", _workDir);
            ChangeStatus(@"Загрузка ресурсов обновления");
            Logger.Info("dbProviderName: {0}; dbServerName: {1}; dbOwner:{2}", _dbProvider, _dbServer, _dbOwner);
            Directory.CreateDirectory(saveDir);

            Logger.Info("Подключение к БД");
            DbServerFactory factory = DbServerFactories.GetFactory(_dbProvider);
            var server = factory.CreateServer(Logger.Verbose);
            ((NamedObject)server).Name = _dbServer;
            // The user name is the owner with "_0" appended, e.g. owner "X" gives "X_0". Instances
            // not in NullUserPassword get the "-Unknown-" password.
            server.User = new DbUser(_dbOwner + "_0", NullUserPassword.ContainsKey(_instance) ? NullUserPassword[_instance] : "-Unknown-" );
            var moduleIsns = new Dictionary<Int32, String>();
            using (var connection = server.CreateConnection())
            using (var command = connection.CreateCommand())
            {
                // ADO.NET counts CommandTimeout in seconds, and the value applies to every query
                // below.
                command.CommandTimeout = 3000;
                connection.Open();

                if (factory.ProviderName == "System.Data.OracleClient")
                {
                    // The owner is put straight into the statement text, so it must be empty or an
                    // unquoted identifier: a letter or underscore, then letters, digits, _, $ or
                    // #. Anything else throws before the statement is built.
                    if (!String.IsNullOrEmpty(_dbOwner) && !Regex.IsMatch(_dbOwner, @"^[A-Za-z_][A-Za-z0-9_$#]*$"))
                        throw new Exception(@"Invalid DbOwner.");
                    command.CommandText = "ALTER SESSION SET CURRENT_SCHEMA=" + _dbOwner;
                    command.ExecuteNonQuery();
                }

                Logger.Info("Получение списка модулей");
                command.CommandText =
                    "SELECT sl.ISN_SW_LIST, sl.SW_FILENAME " +
                    "FROM SW_LIST sl " +
                    "INNER JOIN SW_USE su ON sl.ISN_SW_LIST = su.ISN_SW_LIST " +
                    "INNER JOIN SOFTWARE sw ON su.ISN_SOFTWARE = sw.ISN_SOFTWARE " +
                    "WHERE sw.STAMP_BASE='update' " +
                    "ORDER BY ISN_SW_LIST";
                // Dictionary.Add throws on a repeated ISN, e.g. when the joins return one module
                // twice. A NULL file name is stored as null and later makes Path.Combine throw.
                using (var reader = command.ExecuteReader(CommandBehavior.SequentialAccess))
                    while (reader.Read())
                        moduleIsns.Add(reader.GetInt32(0), reader.GetValue(1) as String);

                // First throws when no module is listed, so an empty list ends the update before
                // any file is written.
                _startModulePath = System.IO.Path.Combine(saveDir, (System.Linq.Enumerable.First(moduleIsns)).Value);
                foreach (var module in moduleIsns)
                {
                    Logger.Info("Загрузка модуля \"{0}\"", module);
                    // FileMode.Create truncates an existing file, so each module file holds only
                    // this run's parts.
                    using (var stream = new FileStream(Path.Combine(saveDir, module.Value), FileMode.Create))
                    {
                        // Parts are appended in PART_NUMBER order to build one file.
                        command.CommandText = String.Format("SELECT PART_CONTENTS FROM SW_MODULES WHERE ISN_SW_LIST='{0}' ORDER BY PART_NUMBER", module.Key);
                        using (var reader = command.ExecuteReader(CommandBehavior.SequentialAccess))
                            while (reader.Read())
                            {
                                var buffer = new Byte[4096];
                                Int64 startIndex = 0, readed = 0;
                                do
                                {
                                    // Reads the blob in 4096-byte chunks from a growing offset. A
                                    // 10000-byte part gives 4096, 4096 and 1808, and the short
                                    // chunk ends the loop. An 8192-byte part ends with a read of
                                    // 0, which writes nothing.
                                    readed = reader.GetBytes(0, startIndex, buffer, 0, buffer.Length);
                                    stream.Write(buffer, 0, (int)readed);
                                    startIndex += readed;
                                } while (readed == buffer.Length);
                            }
                    }
                    Logger.Info("Загрузка модуля \"{0}\" завершена", module);
                }
            }
            Logger.Info("Загрузка ресурсов обновления завершена");
        }

        private static void CallClientUpdate()
        {
            ChangeStatus(@"Запуск обновления");
            // A fresh GUID names the pipe for this run, so it cannot match a name from an earlier
            // run.
            var pipeId = Guid.NewGuid().ToString().ToUpper();

            Int32 timeout;
            // A missing or bad setting gives 30, passed on as 30 * 1000 = 30000.
            if (!Int32.TryParse(ConfigurationManager.AppSettings["PipeServerTimeout"], out timeout)) timeout = 30;
            try
            {
                // Status lines from the update module are forwarded through ChangeStatus, so they
                // also reach this task's own pipe client when one exists. Each line is an argument,
                // not a format, so braces in it are kept as they are.
                var process = new PipeServer(pipeId, timeout * 1000, s => ChangeStatus("{0}", s))
                    .Do(() => ProcessHelper.StartProcess(_startModulePath,
                                                         String.Format(@"-instance {0} -workdir ""{1}"" -pipe ""{2}""", _instance, _workDir, pipeId)
                                                         + (_pauseOnExit ? @" -pause" : ""),
                                                         ""));

                // A nonzero exit code from the module counts as a failed update.
                var exitCode = ProcessHelper.WaitForExit(process);
                if (exitCode != 0)
                    throw new Exception(_startModulePath + @" exit with code " + exitCode);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                // The full exception goes only to the log, and the message thrown points to the
                // work directory, which holds the LOG folder.
                throw new Exception(String.Format("Обновление завершилось неудачей.\r\nПодробности: {0}", _workDir));
            }
        }

        private static void ChangeStatus(String format, params object[] args)
        {
            if (_pipeClient != null)
            {
                // Sends the status to the process that started this task, when a pipe was given.
                _pipeClient.Write(format, args);
            }
            Console.WriteLine(format, args);
            // The prefix is joined into the format string itself, so the args still fill the same
            // placeholders.
            Logger.Verbose(@"ChangeStatus: " + format, args);
        }
    }
}
