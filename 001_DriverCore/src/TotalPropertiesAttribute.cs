using Microsoft.FSharp.Core;
using System;

namespace Driver.Core
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class TotalPropertiesAttribute : Attribute
    {
        /// <summary>
        /// No constructor argument or setter fills this, so it stays 0 unless set within this
        /// assembly.
        /// </summary>
        internal int totalProperties;
        public int TotalProperties => totalProperties;
    }
}
