using System;
using System.IO;
using System.IO.Pipes;

namespace UpdateCommon
{
    /// <summary>
    /// Сторона задачи обновления в канале состояния: подключается к серверу вызывающей программы
    /// и передаёт ему строки состояния.
    /// </summary>
    public class PipeClient
    {
        private readonly String _pipeName;
        private readonly Int32 _timeoutSeconds;
        private StreamWriter _writer;

        public PipeClient(String pipeName, Int32 timeoutSeconds)
        {
            _pipeName = pipeName;
            _timeoutSeconds = timeoutSeconds;
        }

        /// <summary>Подключается к серверу в пределах тайм-аута и выполняет действие.</summary>
        public void Do(Action action)
        {
            using (var stream = new NamedPipeClientStream(".", _pipeName, PipeDirection.Out))
            {
                stream.Connect(_timeoutSeconds * 1000);
                _writer = new StreamWriter(stream) { AutoFlush = true };
                try
                {
                    action();
                }
                finally
                {
                    _writer.Dispose();
                    _writer = null;
                }
            }
        }

        /// <summary>Передаёт серверу одну строку состояния.</summary>
        public void Write(String format, params Object[] args)
        {
            var line = args.Length == 0 ? format : String.Format(format, args);
            _writer.WriteLine(line.Replace("\r", "").Replace('\n', ' '));
        }
    }
}
