/*
 * Attaches one descriptive string to a property or field, with at most one per member. The string
 * is stored unchanged, null included, and read back through Description.
 */
using Microsoft.FSharp.Core;
using System;

namespace Driver.Core
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class DescriptionAttribute : Attribute
    {
        internal string description;

        public DescriptionAttribute(string description)
        {
            this.description = description;
        }

        public string Description => description;
    }
}
