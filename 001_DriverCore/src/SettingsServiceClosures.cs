/*
 * Closures used by SettingsService. UpdateSettingsClosure checks the device's association, asks
 * getSettings for settings and saves any it receives. ReadSettingsResponseClosure turns the depot
 * reply into settings, or into None after logging and tracking the error. Two closures return None
 * straight away. The closures that need the service hold it in a public field.
 */
using System;
using Driver.Core.Http;
using FSharp.Data;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    /// <summary>Reads a key store value for the passphrase lookup.</summary>
    [Serializable]
    internal sealed class PassphraseClosure
    {
        public SettingsService _this;

        internal PassphraseClosure(SettingsService _this)
        {
            this._this = _this;
        }

        /// <summary>
        /// Returns whatever keyStoreManager.GetValue gives for the key and fallback.
        /// </summary>
        public string Invoke(string key, string fallback) => _this.keyStoreManager.GetValue(key, fallback);
    }

    /// <summary>Reads the settings reply: the settings, or None after reporting the web error.</summary>
    [Serializable]
    internal sealed class ReadSettingsResponseClosure : FSharpFunc<Unit, FSharpAsync<FSharpOption<SettingsModel>>>
    {
        public SettingsService _this;
        public FSharpAsync<HttpResponse> e;

        internal ReadSettingsResponseClosure(SettingsService _this, FSharpAsync<HttpResponse> e)
        {
            this._this = _this;
            this.e = e;
        }

        /// <summary>
        /// The unit argument is ignored, and e runs only when the returned async runs. On an error,
        /// the tracked event name ends with the error's runtime type name, so an error of type T
        /// gives "Settings Error - T", and None is returned as null.
        /// </summary>
        public override FSharpAsync<FSharpOption<SettingsModel>> Invoke(Unit unitVar) =>
            AsyncFlow.Bind(e, (HttpResponse response) =>
            {
                var result = DepotSettingsService.parseUpdateSettingsRequest(response);
                if (result.IsError)
                {
                    _this.logger.LogMessage("Settings request failed: " + result.ErrorValue, LogLevel.Error, null);
                    _this.appCenterUtils.TrackWthArgs("Settings Error - " + result.ErrorValue.GetType().Name, _this.reportingData);
                    return AsyncFlow.Return<FSharpOption<SettingsModel>>(null);
                }
                return AsyncFlow.Return(FSharpOption<SettingsModel>.Some(result.ResultValue));
            });
    }

    /// <summary>No request was made while offline: no settings.</summary>
    [Serializable]
    internal sealed class OfflineSettingsClosure : FSharpFunc<Unit, FSharpAsync<FSharpOption<SettingsModel>>>
    {
        /// <summary>
        /// Returns None at once, without logging anything.
        /// </summary>
        public override FSharpAsync<FSharpOption<SettingsModel>> Invoke(Unit unitVar) => AsyncFlow.Return<FSharpOption<SettingsModel>>(null);
    }

    /// <summary>No passphrase could be read: no settings.</summary>
    [Serializable]
    internal sealed class PassphraseFailedClosure : FSharpFunc<Unit, FSharpAsync<FSharpOption<SettingsModel>>>
    {
        public override FSharpAsync<FSharpOption<SettingsModel>> Invoke(Unit unitVar) => AsyncFlow.Return<FSharpOption<SettingsModel>>(null);
    }

    /// <summary>
    /// An associated device fetches the settings and saves them (true), or gets none (false); a
    /// device without an association has nothing to update (true).
    /// </summary>
    [Serializable]
    internal sealed class UpdateSettingsClosure : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public SettingsService _this;

        internal UpdateSettingsClosure(SettingsService _this)
        {
            this._this = _this;
        }

        /// <summary>
        /// There are three outcomes. No active association gives true with no request. Settings of
        /// None give false and nothing is saved. Otherwise Save runs before true is returned, so a
        /// true result does not tell a save from a skipped update.
        /// </summary>
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            if (!_this.associationService.HasActiveAssociation(_this.deviceModel.DeviceID))
                return AsyncFlow.Return(true);
            _this.logger.LogMessage("Attempting to get new settings from depot", LogLevel.Debug, null);
            return AsyncFlow.Bind(_this.getSettings(), (FSharpOption<SettingsModel> settings) =>
            {
                if (settings == null)
                    return AsyncFlow.Return(false);
                _this.settingsService.Save(settings.Value);
                return AsyncFlow.Return(true);
            });
        }
    }
}
