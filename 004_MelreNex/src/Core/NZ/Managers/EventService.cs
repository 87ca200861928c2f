/*
 * Turns one driver's stored logbook entries into the rules engine's events for a start time. The
 * driver's period ids are gathered first, and the entry filter then keeps only entries in those
 * periods. The result is built synchronously and returned as an already completed task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// The rules engine's events: the driver's logbook entries from the start time, oldest first;
    /// a removed entry, or a revision since superseded, is not current.
    /// </summary>
    public class EventService : IEventService
    {
        private readonly IDatabaseManager _databaseManager;

        public EventService(IDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        public Task<IEnumerable<HosEvent>> GetEvents(DateTime startTime, long driverId)
        {
            var periods = _databaseManager.GetLogbookPeriodsByDriverId(driverId).Select(i => i.Id).ToList();
            // Event types are compared by number, so entries whose type number is above the
            // Certified value are dropped. An entry with no timestamp fails the start-time test,
            // so Value is read only on entries that have one.
            var events = _databaseManager.GetAllItems<Shared.Models.LogbookEntry>()
                .Where(i => periods.Contains(i.Period) && i.EntryTimeStamp >= startTime && (int)i.EventType <= (int)LegacyEventType.Certified)
                .OrderBy(i => i.EntryTimeStamp).ThenBy(i => i.Order)
                .Select(i => new HosEvent(i.Id, (LegacyEventType)(int)i.EventType, i.EntryTimeStamp.Value,
                    i.RevisionSupersededTimeStamp == null && i.DepotStatus != LogbookEntryDepotStatus.Removed))
                .ToList();
            return Task.FromResult<IEnumerable<HosEvent>>(events);
        }
    }
}
