/*
 * Contract for app configuration: the current country code, settable directly or from a string via
 * SetCountryCode, plus the URL lookup code, supported countries, base server URL, data retention
 * days and server environment.
 */
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using System.Collections.Generic;
using Driver.Core.Http;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface IAppConfigurationManager
    {
        CountryCode CountryCode { get; set; }

        string CurrentUrlLookupCode { get; set; }

        List<CountryData> SupportedCountries { get; set; }
        string BaseServerUrl { get; }

        int DataRetentionDays { get; set; }

        void SetCountryCode(string code);

        ServerEnvironment Env();
    }
}
