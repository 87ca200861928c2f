/*
 * Plain serialisable classes that hold a vehicle list returned by the server: a response carries a
 * result count and an F# list of vehicle entries, each of which may carry a hubo record.
 */
using System;
using Microsoft.FSharp.Collections;

namespace Driver.Core
{
    /// <summary>
    /// Every property starts at a default, so any field missing from the reply stays null, zero,
    /// false or DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class ServerHubo
    {
        public bool active { get; set; } = false;
        public DateTime created { get; set; } = DateTime.MinValue;
        public string huboType { get; set; } = null;
        public long id { get; set; } = 0L;
        public DateTime lastModified { get; set; } = DateTime.MinValue;
        public string machine { get; set; } = null;
        public string ownerName { get; set; } = null;
        public double reading { get; set; } = 0.0;
        public bool ruchoRequired { get; set; } = false;
        public string serialNumber { get; set; } = null;
    }

    [Serializable]
    public class VehicleServerResponseEntry
    {
        public long id { get; set; } = 0L;
        public string registrationPlate { get; set; } = null;
        public string displayName { get; set; } = null;
        public string make { get; set; } = null;
        public string model { get; set; } = null;
        //HUBO
        public ServerHubo hubo { get; set; } = null;
    }

    [Serializable]
    public class VehicleServerResponse
    {
        public int totalResultCount { get; set; } = 0;
        /// <summary>
        /// Stays null until it is set, so readers must handle a response with no list at all as
        /// well as an empty one.
        /// </summary>
        public FSharpList<VehicleServerResponseEntry> results { get; set; } = null;
    }
}
