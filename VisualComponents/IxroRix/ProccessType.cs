/*
 * Pairs a process kind with a display name, built through SetProcces, which looks the name up in a
 * static table; No maps to a resource string.
 */
using System.Collections.Generic;
using IxroRix.Properties;
namespace IxroRix
{
    public class ProccessType
    {
        public ProccessEnum TypeCurrentProcess;
        public enum ProccessEnum
        {
            No,
            Recognize
        }
        public string NameCurrentProccess = "";
        protected ProccessType(ProccessEnum pe, string name)
        {
            NameCurrentProccess = name;
            TypeCurrentProcess = pe;
        }
        public static ProccessType SetProcces(ProccessEnum pe)
        {
            switch (pe)
            {

                case ProccessEnum.Recognize:
                    return new ProccessType(pe, ProccessNames[pe]);
                default:
                    return new ProccessType(pe, ProccessNames[pe]);
            }
        }

        /// <summary>
        /// Holds an entry for each ProccessEnum member, so SetProcces finds a name for both; an
        /// integer cast to the enum outside these values makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<ProccessEnum, string> ProccessNames =
            new Dictionary<ProccessEnum, string>()
            {
                {ProccessEnum.No, Resources.EroorRecognize},
                {ProccessEnum.Recognize, @"Распознование текста"}
               
               
            };
    }
}
