/*
 * Exchanges data with the host environment through the EOSENVIRONMENTLib RawDataClass and
 * NotificationsClass objects. GetData runs at startup. It takes the window handle stored under
 * W_WAIT_OPER and pops the ini_file and temppath values into PathToIni and TempPath. SendData runs
 * at exit. It pushes the scanned file names, makes W_WAIT_OPER hold the handle GetData read, and
 * fires the w_wait_oper notification. The static hwnd field carries that handle between the two
 * calls.
 */
using EOSENVIRONMENTLib;
using System.Collections.Generic;
namespace TwainDelo
{
    internal class BrirariaEnvironment
    {
        /// <summary>
        /// Handle read by GetData and written back by SendData; it stays 0 when GetData finds no
        /// notifications.
        /// </summary>
        static int hwnd = 0;

        /// <summary>Путь к файлу настроек TwainDelo.ini .</summary>
        public static string PathToIni { get; set; }

        /// <summary>Путь к папке временных файлов.</summary>
        public static string TempPath { get; set; }

        /// <summary>
        /// Получить данные от BrirariaEnvironment.
        /// </summary>
        public static void GetData()
        {
            IRawData del = new RawDataClass();
            INotifications notif = new NotificationsClass();
            Log.Write("Geting data from BRIRARIAEnvironment.\n", System.Diagnostics.TraceLevel.Verbose);
            // The handle is read only when some notification exists; with an empty list hwnd keeps
            // its previous value.
            if (notif.Count > 0)
                hwnd = notif["W_WAIT_OPER"];
            Log.WriteFormatL("Handle = {0}\n", System.Diagnostics.TraceLevel.Verbose, hwnd);
            // Both keys must be present. If either is missing, neither property is set and nothing
            // is popped, so PathToIni keeps its previous value, which is null on a first run.
            if (del.KeyExists("ini_file") && del.KeyExists("temppath"))
            {
                PathToIni = del.PopValue("ini_file").ToString();
                TempPath = del.PopValue("temppath").ToString();
                del.Clear();
            }
            else
            {
                if (!del.KeyExists("ini_file"))
                    Log.Write("Key \"ini_file\" doesn't exist.\n");
                if (!del.KeyExists("temppath"))
                    Log.Write("Key \"temppath\" doesn't exist.\n");
            }
            Log.Write("Get data from BRIRARIAEnvironment is finished.\n");
        }

        /// <summary>
        /// Отправить данные в BrirariaEnvironment.
        /// </summary>
        /// <param name="files">Спиок файлов для отправки в BrirariaEnvironment.</param>
        public static void SendData(List<string> files)
        {
            IRawData del = new RawDataClass();
            INotifications notif = new NotificationsClass();
            try
            {
                Log.WriteFormatL("Send data to BRIRARIAEnvironment.\n", System.Diagnostics.TraceLevel.Verbose);
                Log.WriteFormatL("hwnd={0}", System.Diagnostics.TraceLevel.Verbose, hwnd);
                // The receiver gets the count first, then one "file name" entry per file in list
                // order; an empty list pushes only a count of 0.
                del.PushValue("file count", files.Count);
                Log.WriteFormat("File count = {0}", files.Count);
                foreach (var item in files)
                {
                    del.PushValue("file name", item);
                    Log.WriteFormat("{0}\n", item);
                }
                // Whatever the list held, it ends with W_WAIT_OPER equal to hwnd: the entry is
                // added when the list is empty, and the list is cleared and the entry re-added
                // when it points to another handle.
                if (notif.Count == 0)
                {
                    Log.Write("BRIRARIAEnvironment haven't W_WAIT_OPER\n", System.Diagnostics.TraceLevel.Verbose);
                    notif.Add("W_WAIT_OPER", hwnd);
                }
                else if (notif["W_WAIT_OPER"] != hwnd)
                {
                    Log.Write("BRIRARIAEnvironment have incorrect W_WAIT_OPER\n");
                    Log.WriteFormatL("W_WAIT_OPER Handle={0}\n", System.Diagnostics.TraceLevel.Verbose, notif["W_WAIT_OPER"]);
                    notif.Clear();
                    Log.Write("BRIRARIAEnvironment notif.Clear() complate\n");
                    notif.Add("W_WAIT_OPER", hwnd);
                    Log.WriteFormatL("BRIRARIAEnvironment notif.Add(\"W_WAIT_OPER\",{0}) complate\n", System.Diagnostics.TraceLevel.Verbose, hwnd);
                }
                else
                    Log.WriteFormatL("W_WAIT_OPER Handle={0}", System.Diagnostics.TraceLevel.Verbose, notif["W_WAIT_OPER"]);
                notif.Notify("w_wait_oper", 0, 0, 0);
            }
            catch (System.Exception ex)
            {
                // Any exception above, such as a null files list failing at files.Count, is logged
                // here and not rethrown, so SendData returns normally.
                Log.WriteException(ex, System.Diagnostics.TraceLevel.Error);
            }
            Log.Write("Send data to BRIRARIAEnvironment is finished.\n", System.Diagnostics.TraceLevel.Verbose);
        }
    }
}
