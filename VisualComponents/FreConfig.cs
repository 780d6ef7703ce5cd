/*
 * Returns the path of FREngine.dll in the folder of the registered image viewer server, plus a
 * developer serial number.
 */
using System.IO;
using IxroRix;

class FreConfig
{
    public static string GetDllFolder()
    {
        return Path.Combine(Path.GetDirectoryName(ComRegistry.ProgId2InprocServer32("VisualComponentsX.ImageViewer.10")), "FREngine.dll");
    }

    public static string GetDeveloperSN()
    {
        return "<DEVELOPER_SERIAL_NUMBER>";
    }
}
