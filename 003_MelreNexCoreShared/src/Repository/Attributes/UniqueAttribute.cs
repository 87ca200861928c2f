/*
 * SQLite index attribute whose Unique is always true; its setter discards any value assigned,
 * including false.
 */
using System;
using SQLite;

namespace MelreNex.Core.Shared.Repository.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class UniqueAttribute : IndexedAttribute
    {
        public override bool Unique
        {
            get { return true; }
            set { }
        }
    }
}
