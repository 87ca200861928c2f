/*
 * Property-only subclass of SQLite's PrimaryKeyAttribute with no added behaviour.
 */
using System;

namespace MelreNex.Core.Shared.Repository.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : SQLite.PrimaryKeyAttribute
    {
    }
}
