/*
 * Property-only subclass of SQLite's AutoIncrementAttribute with no added behaviour.
 */
using System;

namespace MelreNex.Core.Shared.Repository.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : SQLite.AutoIncrementAttribute
    {
    }
}
