/*
 * Sets a Russian culture and logging, then lets a single instance run by holding a named mutex. It
 * reads startup data through ComDataConnect, checks that a COM image viewer is registered, makes a
 * "deloscan" folder under the received temp path and runs the main form there. SendData is handed
 * to the form as the callback that sends that folder's files back. Whether the form closes or
 * fails, the finally block notifies if data was received but not yet sent.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using VisualComponents1.Properties;
using IxroRix;

namespace VisualComponents
{
    public class AppStart
    {
        [STAThread]
        static int Main(string[] param)
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("RU-ru");
            Briraria.Logging.Log.InitUpdatingLog();
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            bool createdNew;
            Mutex mutex = null;

            try
            {
                // The mutex is requested with initial ownership; createdNew is false when another
                // process already holds the name, so this instance shows a warning and exits.
                mutex = new Mutex(true, "EOSCREATEAPPMUTEX", out createdNew);
                if (createdNew == false)
                {
                    MessageBox.Show(Resources.WarningRunApp, Resources.WarningMB);
                    return 0;
                }
                // GetData must run first because it fills temppath and ini_file; if temppath stays
                // empty, Path.Combine yields just "deloscan", relative to the current directory.
                ComDataConnect.GetData();
                if (ComRegistry.ProgId2InprocServer32("VisualComponentsX.ImageViewer.10") == null)
                {
                    MessageBox.Show(Resources.FineReaderNotFound, Resources.WarningMB);
                    return 0;
                }

                string path = System.IO.Path.Combine(ComDataConnect.temppath, "deloscan");
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                Application.Run(new VisualComponentsForm(path, ComDataConnect.ini_file, SendData, ComDataConnect.RunFromDelo));
                return 0;
            }
            catch (Exception e)
            {
                Briraria.Logging.Log.WriteException(e);
                MessageBox.Show(e.Message);
                return 0;
            }
            finally
            {
                // Errors from the notification are swallowed so the finally block still reaches
                // KeepAlive.
                try
                {
                    if (ComDataConnect.iscreate)
                        ComDataConnect.Notify();
                }
                catch { }
                // Keeps the mutex referenced until the form has closed, so it is not collected
                // while the app runs, which would let a second instance start.
                GC.KeepAlive(mutex);
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Briraria.Logging.Log.WriteException(e.ExceptionObject as Exception);
        }
		
        /// <summary>
        /// Does nothing unless startup data arrived; after one successful send iscreate is false,
        /// so a second send only shows a warning.
        /// </summary>
        static void SendData(string path)
        {
            if (ComDataConnect.RunFromDelo)
            {
                if (!ComDataConnect.iscreate)
                    MessageBox.Show(Resources.AlreadySent,Resources.WarningMB);
                else
                    ComDataConnect.SendData(System.IO.Directory.GetFiles(path));
            }
        }
    }
}
