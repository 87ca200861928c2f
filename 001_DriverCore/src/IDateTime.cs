/*
 * Exposes the current UTC time through an interface instead of the static clock.
 */
using System;

namespace Driver.Core
{
    public interface IDateTime
    {
        DateTime UtcNow { get; }
    }
}
