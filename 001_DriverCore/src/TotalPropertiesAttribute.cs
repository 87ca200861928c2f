/*
 * An attribute that stores one integer, exposed as TotalProperties. It declares no AttributeUsage,
 * so the default usage applies and it can be placed on any target.
 */
using Microsoft.FSharp.Core;
using System;

namespace Driver.Core
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class TotalPropertiesAttribute : Attribute
    {
        internal int totalProperties;

        public TotalPropertiesAttribute(int totalProperties)
        {
            this.totalProperties = totalProperties;
        }

        public int TotalProperties => totalProperties;
    }
}
