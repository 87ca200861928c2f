using System;
using Driver.Core.Http;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    /// <summary>Why the organisation's vehicles could not be had from the depot.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class VehicleError
    {
        /// <summary>
        /// These values also index the name table in ToString. A new case needs its own tag there,
        /// in the same position.
        /// </summary>
        public static class Tags
        {
            public const int VehicleWebError = 0;
            public const int VehicleMethodException = 1;
            public const int VehicleNotAssociated = 2;
            public const int VehicleIdValidation = 3;
            public const int VehicleRegistrationValidation = 4;
            public const int VehicleDisplayNameValidation = 5;
            public const int VehicleResponseValidation = 6;
            public const int VehicleHuboValidation = 7;
            public const int VehicleNotAuthenticated = 8;
        }

        internal VehicleError(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        /// <summary>
        /// Simple is private, so callers tell these cases apart by Tag or the Is* properties, not
        /// by type.
        /// </summary>
        sealed class Simple : VehicleError
        {
            internal Simple(int tag) : base(tag) { }
        }

        /// <summary>
        /// Each dataless case is one shared instance, so reference equality holds between two
        /// errors of the same case.
        /// </summary>
        public static VehicleError VehicleNotAssociated { get; } = new Simple(Tags.VehicleNotAssociated);
        public static VehicleError VehicleIdValidation { get; } = new Simple(Tags.VehicleIdValidation);
        public static VehicleError VehicleRegistrationValidation { get; } = new Simple(Tags.VehicleRegistrationValidation);
        public static VehicleError VehicleDisplayNameValidation { get; } = new Simple(Tags.VehicleDisplayNameValidation);
        public static VehicleError VehicleResponseValidation { get; } = new Simple(Tags.VehicleResponseValidation);
        public static VehicleError VehicleHuboValidation { get; } = new Simple(Tags.VehicleHuboValidation);
        public static VehicleError VehicleNotAuthenticated { get; } = new Simple(Tags.VehicleNotAuthenticated);

        /// <summary>
        /// Only the web error and the exception cases carry data. They are built fresh on each
        /// call.
        /// </summary>
        public static VehicleError NewVehicleWebError(WebError item) => new VehicleWebError(item);
        public static VehicleError NewVehicleMethodException(Exception item) => new VehicleMethodException(item);

        public bool IsVehicleWebError => Tag == Tags.VehicleWebError;
        public bool IsVehicleMethodException => Tag == Tags.VehicleMethodException;
        public bool IsVehicleNotAssociated => Tag == Tags.VehicleNotAssociated;
        public bool IsVehicleIdValidation => Tag == Tags.VehicleIdValidation;
        public bool IsVehicleRegistrationValidation => Tag == Tags.VehicleRegistrationValidation;
        public bool IsVehicleDisplayNameValidation => Tag == Tags.VehicleDisplayNameValidation;
        public bool IsVehicleResponseValidation => Tag == Tags.VehicleResponseValidation;
        public bool IsVehicleHuboValidation => Tag == Tags.VehicleHuboValidation;
        public bool IsVehicleNotAuthenticated => Tag == Tags.VehicleNotAuthenticated;

        [Serializable]
        public sealed class VehicleWebError : VehicleError
        {
            internal readonly WebError item;
            internal VehicleWebError(WebError item) : base(Tags.VehicleWebError) { this.item = item; }
            public WebError Item => item;
        }

        [Serializable]
        public sealed class VehicleMethodException : VehicleError
        {
            internal readonly Exception item;
            internal VehicleMethodException(Exception item) : base(Tags.VehicleMethodException) { this.item = item; }
            public Exception Item => item;
        }

        /// <summary>
        /// Tags 0 and 1 are handled before the table, so its first two entries are never read.
        /// Every tag from 2 up must have an entry, or the lookup throws.
        /// </summary>
        public override string ToString() =>
            this is VehicleWebError w ? "VehicleWebError " + w.item
            : this is VehicleMethodException m ? "VehicleMethodException " + m.item.Message
            : new[] { "", "", "VehicleNotAssociated", "VehicleIdValidation", "VehicleRegistrationValidation", "VehicleDisplayNameValidation",
                "VehicleResponseValidation", "VehicleHuboValidation", "VehicleNotAuthenticated" }[Tag];
    }

    [Serializable]
    public class VehicleException : Exception
    {
        public VehicleException(string message) : base(message) { }
    }

    public static partial class VehicleServicePure
    {
        internal sealed partial class VehicleResponseParser
        {
            /// <summary>
            /// Deserialisation failures come back on the WebError side of the result.
            /// </summary>
            public override FSharpResult<VehicleServerResponse, WebError> Invoke(string body) => HttpUtil.DeserializeTo<VehicleServerResponse>(body);
        }
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class GetVehicleByIdServicePure
    {
        /// <summary>The vehicles request for the organisation, of one vehicle when an id is given.</summary>
        public static HttpServiceRequest createRequest(FSharpOption<long> vehicleId, Tuple<string, RequestDeviceDetails> orgAndDetails) =>
            VehicleServicePure.createVehicleRequest(orgAndDetails.Item2, orgAndDetails.Item1, vehicleId);
    }
}
