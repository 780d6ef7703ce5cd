/*
 * Resolves a COM ProgId to its in-process server path by reading the ProgId's CLSID default value
 * under HKEY_CLASSES_ROOT, then that CLSID's InprocServer32 default value. A missing key or value
 * yields null.
 */
using System;
using Microsoft.Win32;

namespace IxroRix
{
    public class ComRegistry
    {
        public static string ProgId2InprocServer32(string ProgId)
        {
            // A null or empty ProgId throws, unlike a ProgId absent from the registry, which
            // returns null.
            if (ProgId == null || ProgId.Length == 0)
                throw new Exception("Пустая строка не может быть ProgId!");

            RegistryKey rt = Registry.ClassesRoot;
            RegistryKey r2 = rt.OpenSubKey(ProgId + "\\CLSID");

            if (r2 == null) 
                return null;

            object tt = r2.GetValue("");
            r2.Close();

            if (tt == null) 
                return null;

            RegistryKey r3 = rt.OpenSubKey("CLSID\\" + tt.ToString() + "\\InprocServer32"); 
            
            if (r3 == null) 
                return null; 
            
            tt = r3.GetValue("");  
            r3.Close();
            
            if (tt == null) 
                return null;

            return tt.ToString(); 
        } 
    }
}
