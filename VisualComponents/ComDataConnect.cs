/*
 * Static bridge to EOSENVIRONMENTLib data and notification objects: GetData takes ini_file and
 * temppath once and clears the store, SendData pushes the file list and notifies, and iscreate
 * marks that one exchange is open.
 */
using System;
using VisualComponents1.Properties;
using EOSENVIRONMENTLib;

public class ComDataConnect
{
    private static IRawData data = new RawDataClass();
    private static INotifications notif = new NotificationsClass();
	
    public static bool iscreate = false;
    public static string ini_file="";
    public static string temppath="";

    /// <summary>
    /// With two files it pushes "file count" = "2", then two "file name" entries; iscreate then
    /// turns false, so a repeat call throws.
    /// </summary>
    public static void SendData(string[] afiles)
    {
        if (!iscreate)
            throw new Exception(Resources.UnableConnectDataEOSENVIRONMENT);
        Clear();
        data.PushValue("file count", afiles.Length.ToString());
        foreach (string name in afiles)
            data.PushValue("file name", name);
		
        notif.Notify(Type.Missing, 0, 0, 0);
        iscreate = false;
    }

    public static void Notify()
    {
        notif.Notify(Type.Missing, 0, 0, 0);
    }

    public static void GetData()
    {
        if (iscreate)
            throw new Exception(Resources.DataEOSENVIRONMENTReceived);
        if (data.KeyExists("ini_file"))
            ini_file = data.PopValue("ini_file").ToString();
        if (data.KeyExists("temppath"))
            temppath = data.PopValue("temppath").ToString();
        Clear();
        iscreate = true;
    }

    public static void Clear()
    {
        data.Clear();   
    }

    /// <summary>
    /// True when either value was received, even if only one of them.
    /// </summary>
    public static bool RunFromDelo 
    { 
        get 
        { 
            return !string.IsNullOrEmpty(temppath) || !string.IsNullOrEmpty(ini_file); 
        } 
    }
}
