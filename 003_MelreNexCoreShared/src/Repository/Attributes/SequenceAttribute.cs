/*
 * Memberless property marker; it does nothing unless other code looks for it.
 */
using System;

namespace MelreNex.Core.Shared.Repository.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SequenceAttribute : Attribute
    {
    }
}
