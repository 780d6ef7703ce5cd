/*
 * Runs UpdateTask.exe against a real local PostgreSQL. The UpdateDatabase fixture is built once
 * for the class. It recreates the delo_0 role and database, loads the shipped schema and the
 * module rows, and writes the Delo instance key. Each test then starts UpdateTask through Run and
 * checks its exit code, its output, the LOG and Download folders in its work folder, or the lines
 * that arrive on a named pipe. UpdateModule reports the MD5 of the UpdateCommon.dll it was loaded
 * with, so a match with ModuleStatus shows the library was rebuilt from its parts byte for byte.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Microsoft.Win32;
using Npgsql;
using Xunit;

namespace Tests.UpdateTask
{
    /// <summary>
    /// A local PostgreSQL loaded as the field's database: the login delo_0 with the password that
    /// Program.cs holds for the instance Delo, the schema shipped with the program, and two update
    /// modules, the test's start module and its UpdateCommon.dll, the second stored in three parts.
    /// </summary>
    public class UpdateDatabase
    {
        public const string Instance = "Delo";
        /// <summary>
        /// The path is the same on every run: the constructor deletes and recreates it, and
        /// NewWorkDir puts each test's work folder inside it.
        /// </summary>
        public readonly string Temp = Path.Combine(Path.GetTempPath(), "UpdateTaskTests");

        public UpdateDatabase()
        {
            if (Directory.Exists(Temp))
                Directory.Delete(Temp, true);
            Directory.CreateDirectory(Temp);
            // The database is dropped before the role, because PostgreSQL will not drop a role
            // that still owns a database; psql's result is not read, so any failure shows up only
            // at Open below.
            Postgres("DROP DATABASE IF EXISTS delo_0; DROP ROLE IF EXISTS delo_0;\n" +
                     "CREATE ROLE delo_0 LOGIN PASSWORD '<delo-password>';\nCREATE DATABASE delo_0 OWNER delo_0;\n");

            using (var connection = new NpgsqlConnection("Server=127.0.0.1;User Id=delo_0;Password=<delo-password>"))
            {
                connection.Open();
                Execute(connection, File.ReadAllText(Path.Combine(Run.Bin, "UpdateTask", "schema.sql")));
                Execute(connection, "INSERT INTO SOFTWARE VALUES (1, 'update'), (2, 'archive')");
                // SW_USE ties software 1 to modules 5 and 7 and software 2 to module 3, so only
                // UpdateModule.exe and UpdateCommon.dll belong to the update.
                Execute(connection, "INSERT INTO SW_LIST VALUES (5, 'UpdateModule.exe'), (7, 'UpdateCommon.dll'), (3, 'Archive.dll')");
                Execute(connection, "INSERT INTO SW_USE VALUES (1, 5), (1, 7), (2, 3)");
                byte[] module = File.ReadAllBytes(Path.Combine(Run.Bin, "UpdateModule", "UpdateModule.exe"));
                byte[] library = File.ReadAllBytes(Path.Combine(Run.Bin, "UpdateModule", "UpdateCommon.dll"));
                // Integer division puts any remainder into part 3, which takes everything after
                // 2*third: a 100-byte library gives parts of 33, 33 and 34 bytes.
                int third = library.Length / 3;
                Part(connection, 5, 1, module);
                // The parts go in as 3, 1, 2, so the ModuleStatus check passes only if the
                // download joins them by part number.
                Part(connection, 7, 3, library.Skip(2 * third).ToArray());
                Part(connection, 7, 1, library.Take(third).ToArray());
                Part(connection, 7, 2, library.Skip(third).Take(third).ToArray());
                Part(connection, 3, 1, new byte[] { 1 });
            }

            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\BRIRARIA\Update\" + Instance))
            {
                key.SetValue("DbProvider", "Npgsql");
                key.SetValue("DbServer", "127.0.0.1");
                key.SetValue("DbOwner", "delo");
            }
        }

        static void Postgres(string sql)
        {
            // su postgres gets no password prompt only when run as root; stdin is closed so that
            // psql reaches end of input and exits.
            var psql = Process.Start(new ProcessStartInfo("su", "postgres -c \"psql -q\"") { UseShellExecute = false, RedirectStandardInput = true });
            psql.StandardInput.Write(sql);
            psql.StandardInput.Close();
            psql.WaitForExit();
        }

        static void Execute(NpgsqlConnection connection, string sql)
        {
            using (var command = new NpgsqlCommand(sql, connection))
                command.ExecuteNonQuery();
        }

        static void Part(NpgsqlConnection connection, int module, int number, byte[] contents)
        {
            using (var command = new NpgsqlCommand("INSERT INTO SW_MODULES VALUES (@module, @number, @contents)", connection))
            {
                command.Parameters.AddWithValue("module", module);
                command.Parameters.AddWithValue("number", number);
                command.Parameters.AddWithValue("contents", contents);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>UpdateTask's environment: Windows-style paths mapped, the start module's exit code.</summary>
        public Dictionary<string, string> Environment(int moduleExitCode = 0)
        {
            // MONO_IOMAP=all makes Mono ignore case and backslashes in paths; UpdateModule returns
            // UPDATE_MODULE_EXIT_CODE as its own exit code.
            return new Dictionary<string, string>
            {
                { "MONO_IOMAP", "all" },
                { "UPDATE_MODULE_EXIT_CODE", moduleExitCode.ToString() },
            };
        }

        public string NewWorkDir()
        {
            return Path.Combine(Temp, Guid.NewGuid().ToString("N"));
        }

        /// <summary>The line the start module reports: the MD5 of the UpdateCommon.dll it ran with, its name in braces.</summary>
        public static string ModuleStatus()
        {
            // BitConverter.ToString produces uppercase hex pairs joined by dashes, the same form
            // UpdateModule writes, so the lines compare exactly.
            using (var md5 = MD5.Create())
                return "UpdateModule: {UpdateCommon.dll} " + BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(Path.Combine(Run.Bin, "UpdateModule", "UpdateCommon.dll"))));
        }
    }

    public class UpdateTaskTests : IClassFixture<UpdateDatabase>
    {
        readonly UpdateDatabase _db;

        public UpdateTaskTests(UpdateDatabase db)
        {
            _db = db;
        }

        int UpdateTask(string arguments, out string output, int moduleExitCode = 0)
        {
            return Run.Wait(Run.Start("UpdateTask/UpdateTask.exe", arguments, _db.Environment(moduleExitCode)), out output);
        }

        [Fact]
        public void HelpPrintsUsageAndExitsMinusOneWhileNoInstanceIsAnError()
        {
            string output;
            // An exit status of -1 reads back as 255, since only its low byte survives.
            Assert.Equal(255, UpdateTask("-?", out output));
            Assert.Contains("Программа для обновления системы", output);
            Assert.Equal(255, UpdateTask("-help", out output));

            Assert.Equal(1, UpdateTask("-pause", out output));
            Assert.Contains("Ошибка: Не указано имя экземпляра", output);
        }

        [Fact]
        public void FirstRunRestartsFromACopyInItsWorkFolder()
        {
            string output;
            Assert.Equal(0, UpdateTask("-instance " + UpdateDatabase.Instance, out output));

            // Backslashes are turned into slashes so the printed work folder compares with the
            // Unix temp path.
            string workDir = output.Split('\n').First(l => l.StartsWith("work dir: ")).Substring(10).Trim().Replace('\\', '/');
            Assert.StartsWith(Path.Combine(Path.GetTempPath(), "BRIRARIA/ClientUpdate/"), workDir);
            Assert.True(File.Exists(Path.Combine(workDir, "UpdateTask", "UpdateTask.exe")));
            Assert.True(File.Exists(Path.Combine(workDir, "UpdateTask", "UpdateTask.exe.config")));

            // The copy logs into the same work folder, and runs the whole update.
            string log = Path.Combine(workDir, "LOG", "UpdateTask.Restarted.log");
            // The restarted copy keeps running after the first process exits, so the test polls
            // 600 times at 100 ms, one minute in all, for the module's report in the log.
            for (int i = 0; i < 600 && !(File.Exists(log) && File.ReadAllText(log).Contains("UpdateModule:")); i++)
                Thread.Sleep(100);
            Assert.Contains("restarted: True", File.ReadAllText(log));
            Assert.Contains(UpdateDatabase.ModuleStatus(), File.ReadAllText(log));
            Directory.Delete(workDir, true);
        }

        [Fact]
        public void RestartedRunDownloadsTheModulesWholeRunsTheStartModuleAndRemovesDownload()
        {
            string workDir = _db.NewWorkDir(), output;
            Assert.Equal(0, UpdateTask("-restarted -instance Delo -workdir \"" + workDir + "\"", out output));

            Assert.Contains(UpdateDatabase.ModuleStatus(), output);
            // Download is removed after the start module has run, here on success and in the next
            // test on failure.
            Assert.False(Directory.Exists(Path.Combine(workDir, "Download")));
            Assert.True(File.Exists(Path.Combine(workDir, "LOG", "UpdateTask.Restarted.log")));
        }

        [Fact]
        public void StartModuleExitingNonZeroFailsWithTheWorkFolderInTheMessage()
        {
            string workDir = _db.NewWorkDir(), output;
            // UpdateModule returns 3; UpdateTask turns that into exit 1 and writes the code to its
            // log.
            Assert.Equal(1, UpdateTask("-restarted -instance Delo -workdir \"" + workDir + "\"", out output, moduleExitCode: 3));

            Assert.Contains("Обновление завершилось неудачей.", output);
            Assert.Contains("Подробности: " + workDir, output);
            Assert.False(Directory.Exists(Path.Combine(workDir, "Download")));
            Assert.Contains("exit with code 3", File.ReadAllText(Path.Combine(workDir, "LOG", "UpdateTask.Restarted.log")));
        }

        [Theory]
        [InlineData("Unknown", "instanceKey not found.")]
        [InlineData("Archive", "Ошибка: ")]
        public void InstanceWithoutKeyOrWithoutLoginFails(string instance, string message)
        {
            // Archive has no key either; with one for Delo's database it would log in with the wrong password.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\BRIRARIA\Update\Archive"))
            {
                // With this key, Archive gets past the registry lookup and fails at the database
                // login with the error prefix, while Unknown has no key and fails earlier with
                // instanceKey not found.
                key.SetValue("DbProvider", "Npgsql");
                key.SetValue("DbServer", "127.0.0.1");
                key.SetValue("DbOwner", "delo");
            }
            string output;
            Assert.Equal(1, UpdateTask("-restarted -instance " + instance + " -workdir \"" + _db.NewWorkDir() + "\"", out output));
            Assert.Contains(message, output);
        }

        [Fact]
        public void PipeCarriesTheStatusLinesToTheCaller()
        {
            string pipe = Guid.NewGuid().ToString("N"), workDir = _db.NewWorkDir();
            var lines = new List<string>();
            using (var server = new NamedPipeServerStream(pipe, PipeDirection.In))
            {
                var process = Run.Start("UpdateTask/UpdateTask.exe", "-restarted -instance Delo -workdir \"" + workDir + "\" -pipe " + pipe, _db.Environment());
                // The pipe is read only after UpdateTask connects, and the 60-second limit stops a
                // client that never connects from hanging the test.
                Assert.True(server.WaitForConnectionAsync().Wait(60000));
                using (var reader = new StreamReader(server))
                    for (string line; (line = reader.ReadLine()) != null; )
                        lines.Add(line);
                string output;
                Assert.Equal(0, Run.Wait(process, out output));
            }
            // The first line names the quoted work folder, and the module's report is among the
            // lines that follow.
            Assert.Equal("UpdateTask is logged in '" + workDir + "'", lines[0]);
            Assert.Contains(UpdateDatabase.ModuleStatus(), lines);
        }
    }
}
