/*
 * Marker attribute for classes only; it has no properties, so its presence alone carries meaning.
 */
using System;
namespace MelreNex.Core.Shared.Attributes
{
    [System.AttributeUsage(AttributeTargets.Class)]
    public class IsSingleInstanceViewModelAttribute : Attribute
    {
        public IsSingleInstanceViewModelAttribute()
        {
        }
    }
}
