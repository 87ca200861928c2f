using System;

namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// A driver's work period; it is open while EndDate is null.
    /// </summary>
    public interface ILogbookPeriod : IBaseUuidModel
    {
        long? Driver { get; set; }

        DateTime? StartDate { get; set; }

        DateTime? EndDate { get; set; }
    }
}
