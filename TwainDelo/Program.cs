/*
 * Entry point that allows one running instance per session through a named mutex. It loads host
 * data, builds Form1 and initializes TwainHelper with it, then runs the message loop. ShowTwainUI
 * runs the scan under a second mutex and then ends the application, which raises ApplicationExit.
 * That handler sends TwainHelper.Files back to the host and releases the instance mutex.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;

namespace TwainDelo
{
    internal static class Program
    {
        /// <summary>
        /// The Local\ prefix makes both mutexes visible only within the current session.
        /// </summary>
        private const string ONE_APP_MUTEX = @"Local\ONE_SCAN_MUTEX";
        private const string ONE_TWAIN_MUTEX = @"Local\ONE_TWAIN_MUTEX";

        private static Mutex oneScanMutex;
        private static Mutex oneTwainMutex;

        [STAThread]
        static void Main()
        {
            Log.InitUpdatingLog();
            // created is false when a mutex with this name already exists, so a second launch only
            // shows a message and ends.
            if (!CheckOneAppInstance())
            {
                MessageBox.Show(null, "Приложение уже запущено", "Ошибка сканирования", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {

                // ReleaseMutex in the exit handler must come from the thread that called WaitOne
                // here.
                oneScanMutex.WaitOne();

                // Runs before the form and TwainHelper.Init, so PathToIni and TempPath are already
                // set when they run.
                BrirariaEnvironment.GetData();
                // Set before Form1 is built, so the resources its InitializeComponent applies are
                // loaded for ru-RU.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
                Form1 frm = new Form1();
                TwainHelper.Init(frm);
                Application.Run(frm);
            }
        }

        static void Application_ApplicationExit(object sender, EventArgs e)
        {
            BrirariaEnvironment.SendData(TwainHelper.Files);
            Log.WriteFormatL("Application exit", TraceLevel.Verbose);
            Log.CloseUpdatingLog();
            oneScanMutex.ReleaseMutex();
        }

        /// <summary>
        /// Проверка запуска только одного экземпляра приложения.
        /// </summary>
        /// <returns>
        /// true, если экземпляр приложения был создан первый, false - если приложение уже запущено.
        /// </returns>
        private static bool CheckOneAppInstance()
        {
            bool created;
            oneScanMutex = new Mutex(false, ONE_APP_MUTEX, out created);
            return created;
        }

        /// <summary>
        /// Проверка запуска только одного экземпляра TWAIN.
        /// </summary>
        /// <returns>
        /// true, если экземпляр TWAIN был создан первый, false - если TWAIN уже запущен.
        /// </returns>
        private static bool CheckOneTwainInstance()
        {
            bool created;
            oneTwainMutex = new Mutex(false, ONE_TWAIN_MUTEX, out created);
            return created;
        }

        /// <summary>
        /// Запуск сканирования.
        /// </summary>
        /// <param name="parentForm">Форма, которая будет установлена родительской для диалогового окна.</param>
        public static void ShowTwainUI(Form parentForm)
        {
            if (!CheckOneTwainInstance())
            {
                Log.Write("Twain mutex already created", System.Diagnostics.TraceLevel.Error);
            }
            else
            {
                oneTwainMutex.WaitOne();
                // With AutoFeed on, the TWAIN dialog is shown once; otherwise it is shown again
                // until ScanFinished becomes true.
                do
                {
                    TwainHelper.ShowTwain(parentForm);
                }
                while (!TwainHelper.Options.AutoFeed && !TwainHelper.ScanFinished);
                oneTwainMutex.ReleaseMutex();
                // Ends the message loop; ApplicationExit then sends the collected files to the
                // host.
                Application.Exit();
            }
        }
    }
}
