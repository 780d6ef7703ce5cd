using System;
using System.IO;
using System.Security.Cryptography;
using UpdateCommon;

namespace UpdateModule
{
    static class Program
    {
        /// <summary>Says, through the caller's pipe, the MD5 of the UpdateCommon.dll it was loaded with, its name in braces.</summary>
        static int Main(string[] args)
        {
            string pipe = args[Array.IndexOf(args, "-pipe") + 1];
            string library = typeof(PipeClient).Assembly.Location;
            string md5;
            using (var hash = MD5.Create())
                md5 = BitConverter.ToString(hash.ComputeHash(File.ReadAllBytes(library)));
            var client = new PipeClient(pipe, 5);
            client.Do(() => client.Write("UpdateModule: {{{0}}} {1}", Path.GetFileName(library), md5));
            int code;
            return int.TryParse(Environment.GetEnvironmentVariable("UPDATE_MODULE_EXIT_CODE"), out code) ? code : 0;
        }
    }
}
