using Microsoft.FSharp.Core;
using System;

namespace Driver.Core
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DescriptionAttribute : Attribute
    {
        /// <summary>
        /// There is no setter, so this stays null unless assigned within this assembly.
        /// </summary>
        internal string description;

        public string Description => description;
    }
}
