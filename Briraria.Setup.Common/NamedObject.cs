using System;

namespace Briraria.Setup.Common
{
    /// <summary>Объект, известный по имени.</summary>
    public class NamedObject
    {
        public String Name { get; set; }
    }
}
