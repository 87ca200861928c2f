/*
 * Memberless property marker, used on BaseUuidModel.Id; it has no behaviour itself.
 */
using System;

namespace MelreNex.Core.Shared.Repository.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class UuidAttribute : Attribute
    {
    }
}
