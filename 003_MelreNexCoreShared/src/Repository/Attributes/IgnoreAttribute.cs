/*
 * Property-only subclass of SQLite's IgnoreAttribute with no added behaviour.
 */
using System;

namespace MelreNex.Core.Shared.Repository.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : SQLite.IgnoreAttribute
    {
    }
}
