using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.PdfGeneration
{
    /// <summary>
    /// Makes a snapshot of a period with its PDF.
    /// </summary>
    public interface IPdfGenerator
    {
        LogbookSnapshotModel Generate(string snapshotIdentifier, LogbookSnapshotType snapshotType, string requestedBy, LogbookPeriod period, List<LogbookEntryWrapper> entriesAndViolations, DateTime snapshotTime);
    }
}
