/*
 * Logs the current driver out of the depot. It reads a passphrase from the key store, builds a
 * logout HTTP request for the current driver id, and passes any response to doHandleLogout.
 * LogoutRequest is the request payload, and its equality, ordering and hash depend only on
 * DriverId. A missing passphrase, no current driver or a null request each end in an async that
 * completes with unit and does nothing more.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Driver.Core.Http;
using FSharp.Data;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    /// <summary>
    /// LogoutRequest
    /// </summary>
    [Serializable]
    public sealed class LogoutRequest : IEquatable<LogoutRequest>, IStructuralEquatable, IComparable<LogoutRequest>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// This is the only value used by equality, comparison and hashing, so two requests with
        /// the same DriverId are interchangeable.
        /// </summary>
        public long DriverId { get; }

        public LogoutRequest(long driverId)
        {
            this.DriverId = driverId;
        }

        public override string ToString()
        {
            // Doubled braces print as literal braces, so driver 42 prints as { DriverId = 42L }.
            return string.Format("{{ DriverId = {0}L }}", DriverId);
        }

        public int CompareTo(LogoutRequest obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return DriverId.CompareTo(obj.DriverId);
        }

        public int CompareTo(object obj)
        {
            // A null argument casts to null and returns 1, while an object of another type throws
            // InvalidCastException.
            return CompareTo((LogoutRequest)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((LogoutRequest)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            unchecked
            {
                long value = DriverId;
                // Folds the 64-bit id into 32 bits by XOR-ing its low and high halves, then adds a
                // fixed seed. For DriverId 5 the halves are 5 and 0, giving -1640531522, and
                // unchecked lets the sum wrap.
                return -1640531527 + ((int)value ^ (int)(value >> 32));
            }
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as LogoutRequest;
            return other != null && DriverId == other.DriverId;
        }

        public bool Equals(LogoutRequest obj)
        {
            return obj != null && DriverId == obj.DriverId;
        }

        public override bool Equals(object obj)
        {
            var other = obj as LogoutRequest;
            return other != null && Equals(other);
        }
    }

    /// <summary>
    /// LogoutResponse
    /// </summary>
    [Serializable]
    public class LogoutResponse
    {
        public FSharpFunc<Unit, bool> Success { get; set; }
    }

    /// <summary>
    /// IDepotLogoutService
    /// </summary>
    public interface IDepotLogoutService
    {
        void Logout();

        Task<Unit> LogoutAsync();
    }

    /// <summary>
    /// DepotLogoutService
    /// </summary>
    [Serializable]
    public partial class DepotLogoutService : IDepotLogoutService
    {
        /// <summary>
        /// All of these are dereferenced on the logout path and must be set before Logout or
        /// LogoutAsync is called.
        /// </summary>
        internal IWebErrorReporter webErrorReporter;
        internal IKeyStoreManager keyStoreManager;
        internal IHttpService httpService;
        internal IEnvironmentManager envManager;
        internal ICurrentDriver driverManager;
        internal IDeviceModel deviceModel;
        internal Func<bool> isOnline;
        internal Dictionary<string, string> reportingData;

        void IDepotLogoutService.Logout()
        {
            // Blocks the caller until the whole async flow, including response handling, finishes.
            FSharpAsync.RunSynchronously(logout(), null, null);
        }

        Task<Unit> IDepotLogoutService.LogoutAsync()
        {
            return FSharpAsync.StartAsTask(logout(), null, null);
        }

        internal void handleError(WebError error)
        {
            webErrorReporter.ReportWebError("Logout", error);
        }

        internal FSharpAsync<Unit> handleLogout(AuthUtil.Passphrase passphrase)
        {
            var deviceDetails = new RequestDeviceDetails(deviceModel.OS, deviceModel.AppVersion, deviceModel.DeviceID, passphrase, envManager.Env());
            // With no signed-in driver no request is made, and an already-finished async is
            // returned.
            if (!driverManager.CurrentDriverId.HasValue)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                    FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null)));
            }
            // MakeRequest runs eagerly here, and Delay defers only doHandleLogout until the async
            // is run.
            var request = httpService.MakeRequest(
                isOnline,
                LogoutServicePure.createLogoutRequest(deviceDetails, new LogoutRequest(driverManager.CurrentDriverId.Value)));
            // A null result is treated as offline: it is tracked with reportingData, and the async
            // completes without sending anything.
            if (request != null)
            {
                var response = request.Value;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                    FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => doHandleLogout(response)));
            }
            webErrorReporter.TrackWthArgs("Device Offline - Failed http call", reportingData);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null)));
        }

        internal FSharpAsync<Unit> logout()
        {
            // The passphrase lookup and the request building in handleLogout both run as soon as
            // logout is called, not when the async starts.
            var result = AuthUtil.GetPassphrase(new Func<string, string, string>((first, second) => keyStoreManager.GetValue(first, second)));
            if (result.IsError)
            {
                // A key store failure is reported and ends the flow before handleLogout.
                webErrorReporter.Report(result.ErrorValue, reportingData);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                    FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null)));
            }
            return handleLogout(result.ResultValue);
        }
    }

}
