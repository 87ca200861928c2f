/*
 * Contract for fetching a driver's HOS events from a given start time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Driver.Core
{
    public interface IEventService
    {
        Task<IEnumerable<HosEvent>> GetEvents(DateTime startTime, long driverId);
    }
}
