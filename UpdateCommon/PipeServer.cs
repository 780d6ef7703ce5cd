using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace UpdateCommon
{
    /// <summary>
    /// Сторона вызывающей программы в канале состояния: запускает модуль и передаёт каждую строку
    /// состояния, которую он пишет, обработчику.
    /// </summary>
    public class PipeServer
    {
        private readonly String _pipeName;
        private readonly Int32 _timeoutMs;
        private readonly Action<String> _onStatus;

        public PipeServer(String pipeName, Int32 timeoutMs, Action<String> onStatus)
        {
            _pipeName = pipeName;
            _timeoutMs = timeoutMs;
            _onStatus = onStatus;
        }

        /// <summary>
        /// Открывает канал, запускает модуль, ждёт его подключения не дольше тайм-аута и читает его
        /// строки, пока он не закроет канал. Возвращает запущенный процесс.
        /// </summary>
        public Process Do(Func<Process> start)
        {
            using (var stream = new NamedPipeServerStream(_pipeName, PipeDirection.In))
            {
                var process = start();
                var connection = Task.Run(() => stream.WaitForConnection());
                if (!connection.Wait(_timeoutMs))
                    throw new TimeoutException(String.Format("Модуль не подключился к каналу {0} за {1} мс", _pipeName, _timeoutMs));
                using (var reader = new StreamReader(stream))
                {
                    String line;
                    while ((line = reader.ReadLine()) != null)
                        _onStatus(line);
                }
                return process;
            }
        }
    }
}
