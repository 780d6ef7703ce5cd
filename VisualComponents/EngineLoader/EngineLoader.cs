/*
 * Loads a native engine library from the configured path, binds three of its exports as delegates
 * and obtains an IEngine through GetEngineObject. The constructor then requires a license whose
 * ProjectId equals the developer serial, makes it current and starts engine logging, and on any
 * failure it disposes and rethrows. Dispose tears down in order: drop the engine, force garbage
 * collection, call DeinitializeEngine and DllCanUnloadNow, then free the library. The finalizer
 * calls Dispose if it was never called.
 */
using System;
using System.Runtime.InteropServices;
using FREngine;
using System.IO;
using Briraria.Logging;

namespace EngineLoader
{
    public class EngineLoader : IDisposable
    {
        /// <summary>
        /// Signatures of the library's exports; GetEngineObject returns an HRESULT and hands the
        /// engine back as a COM interface through its ref argument.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate Int32 GetEngineObject([In] string devSN, [In] string reserved1, [In] string reserved2, [In, Out, MarshalAs(UnmanagedType.Interface)] ref IEngine engine);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Int32 DeinitializeEngine();
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Int32 DllCanUnloadNow();

        private IEngine engine;

        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Nonzero only while the library is loaded; Dispose frees it and sets it back to zero.
        /// </summary>
        private IntPtr dllHandle;
        private GetEngineObject getEngineObject;
        private DeinitializeEngine deinitializeEngine;
        private DllCanUnloadNow dllCanUnloadNow;

        public EngineLoader()
        {
            dllHandle = IntPtr.Zero;

            string dllPath = FreConfig.GetDllFolder();
            string devSN = FreConfig.GetDeveloperSN();
            Log.Write(String.Format("Engine path is: {0}", dllPath));
            // Only the last four characters of the serial are logged, and a serial shorter than
            // four characters makes Substring throw before anything is loaded.
            Log.Write(String.Format("DeveloperSN is: {0}", devSN.Substring(devSN.Length - 4, 4)));


            // The working directory is the library's folder during loading and license setup; the
            // finally block restores it whether or not the constructor succeeds.
            string oldCurrentDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetDirectoryName(dllPath);

            dllHandle = LoadLibrary(dllPath);
            try
            {
                // Each missing library or export throws inside the try, so the catch frees
                // whatever was loaded.
                if (dllHandle == IntPtr.Zero) throw new Exception(String.Format("Can't load {0}", dllPath));

                var getEngineObjectPtr = GetProcAddress(dllHandle, "GetEngineObject");
                if (getEngineObjectPtr == IntPtr.Zero) throw new Exception("Can't find GetEngineObject function");

                var deinitializeEnginePtr = GetProcAddress(dllHandle, "DeinitializeEngine");
                if (deinitializeEnginePtr == IntPtr.Zero) throw new Exception("Can't find DeinitializeEngine function");

                var dllCanUnloadNowPtr = GetProcAddress(dllHandle, "DllCanUnloadNow");
                if (dllCanUnloadNowPtr == IntPtr.Zero) throw new Exception("Can't find DllCanUnloadNow function");

                getEngineObject = (GetEngineObject)Marshal.GetDelegateForFunctionPointer(getEngineObjectPtr, typeof(GetEngineObject));
                deinitializeEngine = (DeinitializeEngine)Marshal.GetDelegateForFunctionPointer(deinitializeEnginePtr, typeof(DeinitializeEngine));
                dllCanUnloadNow = (DllCanUnloadNow)Marshal.GetDelegateForFunctionPointer(dllCanUnloadNowPtr, typeof(DllCanUnloadNow));

                // The HRESULT is logged here but only thrown at the end, so a null engine is
                // reported through the license message first.
                var hresult = getEngineObject.Invoke(null, null, null, ref engine);
                Log.Write(String.Format("GetEngineObject was invoked, hresult={0}", hresult));


                if (engine == null || engine.Licenses.Count == 0)
                {
                    if (engine == null) Log.Write(String.Format("engine == null"));
                    else if (Engine.Licenses.Count == 0) Log.Write(String.Format("Engine.Licenses.Count == 0"));

                    throw new Exception(IxroRix.Properties.Resources.LicenseClose);
                }

                ILicense tlicense = null;
                // Takes the first license whose ProjectId equals devSN, logging each one checked
                // before it; with licenses A and B and devSN matching B, A is logged as incorrect
                // and B is chosen.
                for(int i = 0; i < engine.Licenses.Count; i++)
                {
                    if (engine.Licenses[i].ProjectId == devSN)
                    {
                        tlicense = engine.Licenses[i];
                        break;
                    }
                    Log.Write(String.Format("Engine license id was incorrect: {0}", engine.Licenses[i].ProjectId));
                }
                
                if (tlicense == null)
                {
                    Log.Write(String.Format("There is no suitable license"));
                    throw new Exception(IxroRix.Properties.Resources.LicenseClose);
                }
                engine.MultiProcessingParams.SharedCPUCoresMode = true;
                engine.SetCurrentLicense(tlicense, devSN);

                // The engine log goes to FineReader.log in the temp folder.
                engine.StartLogging(Path.GetTempPath() + "FineReader.log", true);

                Marshal.ThrowExceptionForHR(hresult);
            }
            catch (Exception)
            {
                // With no engine yet, Dispose only frees the library; once the engine exists, as
                // after a license failure, it runs the full shutdown. The bare throw keeps the
                // original stack trace.
                Dispose();
                throw;
            }
            finally
            {
                Environment.CurrentDirectory = oldCurrentDirectory;
            }
        }

        public void Dispose()
        {
            // Suppressing finalization first means a disposed object is never torn down again by
            // the finalizer.
            GC.SuppressFinalize(this);

            // Without an engine only the library is freed, so a load that failed before the
            // engine existed releases it too, and repeated calls do nothing.
            if (engine == null)
            {
                if (dllHandle != IntPtr.Zero) FreeLibrary(dllHandle);
                dllHandle = IntPtr.Zero;
                return;
            }

            // Dropping the reference and collecting twice lets finalizers of unreferenced COM
            // wrappers run before the engine is deinitialized.
            engine = null;
            
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Nonzero results from DeinitializeEngine and DllCanUnloadNow are only logged;
            // shutdown continues to FreeLibrary either way.
            int result = deinitializeEngine.Invoke();
            if (result != 0)
                Log.WriteException(new Exception(String.Format("deinitializeEngine result is {0}", result)));
            GC.Collect();
            GC.WaitForPendingFinalizers();
            int unresult = dllCanUnloadNow.Invoke();

            if (unresult != 0)
                Log.WriteException(new Exception(String.Format("dllCanUnloadNow result is {0}", unresult)));

            FreeLibrary(dllHandle);
            dllHandle = IntPtr.Zero;

            getEngineObject = null;
            deinitializeEngine = null;
            dllCanUnloadNow = null;
            // The fields are cleared before this throw, so after a failed deinitialization a
            // second Dispose does nothing; only failure HRESULTs throw.
            Marshal.ThrowExceptionForHR(result);
        }

        public IEngine Engine
        {
            get { return engine; }
        }

        ~EngineLoader()
        {
            // An exception must not leave the finalizer thread, since that ends the process. A
            // failed DeinitializeEngine is already logged by Dispose.
            try
            {
                Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
