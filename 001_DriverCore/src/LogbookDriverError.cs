/*
 * Types for getting drivers from the depot. LogbookDriverError is a tagged union of failure
 * reasons: six cases carry no data and are shared single instances, and four carry a string, an
 * exception or a WebError. AllDriverResponse wraps a list of DriverInfo records, and
 * SingleDriverModelServerResponse is the settable shape of one driver. LogbookDriverServicePure
 * builds both GET requests through one helper that adds the device's authentication details.
 */
using System;
using Driver.Core.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    /// <summary>Why the organisation's drivers, or one driver, could not be had from the depot.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class LogbookDriverError
    {
        /// <summary>
        /// The first six values also index the name array in ToString, so the data-less cases must
        /// keep tags 0 to 5 in this order.
        /// </summary>
        public static class Tags
        {
            public const int NotAssociated = 0;
            public const int DeviceOffline = 1;
            public const int NoDriversFound = 2;
            public const int InvalidDriverId = 3;
            public const int InvalidDriverLicense = 4;
            public const int InvalidPinHash = 5;
            public const int BadDriverEntry = 6;
            public const int LogbookDriverCompanyFail = 7;
            public const int LogbookMethodException = 8;
            public const int LogbookWebError = 9;
        }

        /// <summary>
        /// Internal, so only the nested case classes here can derive from it. The tag is set once
        /// and never changes.
        /// </summary>
        internal LogbookDriverError(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        /// <summary>
        /// One class serves all six data-less cases, so they differ only by Tag. A type test cannot
        /// tell NotAssociated from DeviceOffline.
        /// </summary>
        sealed class Simple : LogbookDriverError
        {
            internal Simple(int tag) : base(tag) { }
        }

        /// <summary>
        /// Each data-less case is one shared instance. Equals is not overridden, so comparison is
        /// by reference: this works for the singletons, but two BadDriverEntry values with the same
        /// text are not equal.
        /// </summary>
        public static LogbookDriverError NotAssociated { get; } = new Simple(Tags.NotAssociated);
        public static LogbookDriverError DeviceOffline { get; } = new Simple(Tags.DeviceOffline);
        public static LogbookDriverError NoDriversFound { get; } = new Simple(Tags.NoDriversFound);
        public static LogbookDriverError InvalidDriverId { get; } = new Simple(Tags.InvalidDriverId);
        public static LogbookDriverError InvalidDriverLicense { get; } = new Simple(Tags.InvalidDriverLicense);
        public static LogbookDriverError InvalidPinHash { get; } = new Simple(Tags.InvalidPinHash);

        /// <summary>
        /// The factories store their argument without checking it. Every constructor is internal,
        /// so outside code gets values only from these factories and the singletons.
        /// </summary>
        public static LogbookDriverError NewBadDriverEntry(string item) => new BadDriverEntry(item);
        public static LogbookDriverError NewLogbookDriverCompanyFail(Exception item) => new LogbookDriverCompanyFail(item);
        public static LogbookDriverError NewLogbookMethodException(Exception item) => new LogbookMethodException(item);
        public static LogbookDriverError NewLogbookWebError(WebError item) => new LogbookWebError(item);

        public bool IsNotAssociated => Tag == Tags.NotAssociated;
        public bool IsDeviceOffline => Tag == Tags.DeviceOffline;
        public bool IsNoDriversFound => Tag == Tags.NoDriversFound;
        public bool IsInvalidDriverId => Tag == Tags.InvalidDriverId;
        public bool IsInvalidDriverLicense => Tag == Tags.InvalidDriverLicense;
        public bool IsInvalidPinHash => Tag == Tags.InvalidPinHash;
        public bool IsBadDriverEntry => Tag == Tags.BadDriverEntry;
        public bool IsLogbookDriverCompanyFail => Tag == Tags.LogbookDriverCompanyFail;
        public bool IsLogbookMethodException => Tag == Tags.LogbookMethodException;
        public bool IsLogbookWebError => Tag == Tags.LogbookWebError;

        [Serializable]
        public sealed class BadDriverEntry : LogbookDriverError
        {
            internal readonly string item;
            internal BadDriverEntry(string item) : base(Tags.BadDriverEntry) { this.item = item; }
            public string Item => item;
        }

        [Serializable]
        public sealed class LogbookDriverCompanyFail : LogbookDriverError
        {
            internal readonly Exception item;
            internal LogbookDriverCompanyFail(Exception item) : base(Tags.LogbookDriverCompanyFail) { this.item = item; }
            public Exception Item => item;
        }

        [Serializable]
        public sealed class LogbookMethodException : LogbookDriverError
        {
            internal readonly Exception item;
            internal LogbookMethodException(Exception item) : base(Tags.LogbookMethodException) { this.item = item; }
            public Exception Item => item;
        }

        [Serializable]
        public sealed class LogbookWebError : LogbookDriverError
        {
            internal readonly WebError item;
            internal LogbookWebError(WebError item) : base(Tags.LogbookWebError) { this.item = item; }
            public WebError Item => item;
        }

        /// <summary>
        /// Data cases are matched by type first and show their content; for example, an exception
        /// with message m gives "LogbookMethodException m". Every other value indexes the array by
        /// Tag, so DeviceOffline with tag 1 gives "DeviceOffline".
        /// </summary>
        public override string ToString() =>
            this is BadDriverEntry b ? "BadDriverEntry " + b.item
            : this is LogbookDriverCompanyFail c ? "LogbookDriverCompanyFail " + c.item.Message
            : this is LogbookMethodException m ? "LogbookMethodException " + m.item.Message
            : this is LogbookWebError w ? "LogbookWebError " + w.item
            : new[] { "NotAssociated", "DeviceOffline", "NoDriversFound", "InvalidDriverId", "InvalidDriverLicense", "InvalidPinHash" }[Tag];
    }

    /// <summary>
    /// Only a message constructor is declared, so no inner exception can be attached through it.
    /// </summary>
    [Serializable]
    public class LogbookDriverException : Exception
    {
        public LogbookDriverException(string message) : base(message) { }
    }

    /// <summary>The organisation's drivers.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class AllDriverResponse
    {
        public static class Tags
        {
            public const int AllDrivers = 0;
        }

        internal readonly FSharpList<DriverInfo> item;

        /// <summary>
        /// Private, so NewAllDrivers is the only way to build one, and Tag is always AllDrivers.
        /// </summary>
        AllDriverResponse(FSharpList<DriverInfo> item)
        {
            this.item = item;
        }

        public int Tag => Tags.AllDrivers;

        public FSharpList<DriverInfo> Item => item;

        public static AllDriverResponse NewAllDrivers(FSharpList<DriverInfo> item) => new AllDriverResponse(item);
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DriverInfo : IEquatable<DriverInfo>
    {
        internal string name;
        internal long id;

        public DriverInfo(string name, long id)
        {
            this.name = name;
            this.id = id;
        }

        public string Name => name;

        public long Id => id;

        /// <summary>
        /// Equal only to a non-null DriverInfo with the same name (ordinal string equality) and the
        /// same id. Equals(object) routes through here, so any other type gives false.
        /// </summary>
        public bool Equals(DriverInfo obj) => obj != null && name == obj.name && id == obj.id;

        public override bool Equals(object obj) => Equals(obj as DriverInfo);

        /// <summary>
        /// A null name hashes as 0. Equal records have equal name and id, and therefore equal
        /// hashes.
        /// </summary>
        public override int GetHashCode() => (name?.GetHashCode() ?? 0) ^ id.GetHashCode();

        /// <summary>
        /// Formats like an F# record: name A and id 7 give { Name = "A"; Id = 7L }. The name is not
        /// escaped.
        /// </summary>
        public override string ToString() => "{ Name = \"" + name + "\"; Id = " + id + "L }";
    }

    /// <summary>One driver as the depot sends it.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class SingleDriverModelServerResponse
    {
        public long driver_identifier { get; set; }
        public bool associated { get; set; }
        public bool active { get; set; }
        public string license_number { get; set; }
        public string issuing_country { get; set; }
        public string given_names { get; set; }
        public string family_name { get; set; }
        public string pin_hash { get; set; }
    }

    public static partial class LogbookDriverServicePure
    {
        /// <summary>
        /// Both request builders pass their relative path through here. The org id is escaped with
        /// Uri.EscapeDataString, so "a b&amp;c" becomes "a%20b%26c" and stays a single value. The
        /// driver id uses the invariant culture, so 42 is always "42".
        /// </summary>
        static DepotRequest depotRequest(RequestDeviceDetails details, string path) =>
            new DepotRequest(details.OS, details.AppVersion, details.ServerEnvironment, path, AuthUtil.authDetails(details.Passphrase, details.DeviceId));

        /// <summary>GET drivers?orgId=ORG: the organisation's drivers as a map of name to driver id.</summary>
        public static HttpServiceRequest createAllDriverRequest(RequestDeviceDetails details, string orgId) =>
            HttpServiceRequestUtil.makeGetRequest(depotRequest(details, "drivers?orgId=" + Uri.EscapeDataString(orgId)));

        /// <summary>GET drivers/ID: one driver with its settings.</summary>
        public static HttpServiceRequest createSingleDriverRequest(RequestDeviceDetails details, long driverId) =>
            HttpServiceRequestUtil.makeGetRequest(depotRequest(details, "drivers/" + driverId.ToString(System.Globalization.CultureInfo.InvariantCulture)));
    }
}
