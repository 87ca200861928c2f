/*
 * Holds the app's selected country, the data retention period and the server address for each of
 * the two supported countries. The server array is built in the field initializers, so each
 * address is resolved once from DEPOT_SERVER_URL when an instance is created. Setting
 * CurrentUrlLookupCode looks up that country's address and caches it in _baseServerUrl.
 * BaseServerUrl returns the cache and repeats the lookup whenever it is empty. SetCountryCode maps
 * a two-letter code to a CountryCode and falls back to New Zealand.
 */
using System;
using System.Collections.Generic;
using Driver.Core.Http;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.NZ.Managers
{
    public class AppConfigurationManager : IAppConfigurationManager, IEnvironmentManager
    {
        public List<CountryData> SupportedCountries { get; set; }

        /// <summary>
        /// Stays New Zealand until SetCountryCode gets a non-blank code.
        /// </summary>
        private CountryCode _countryCode = CountryCode.NewZealand;
        public CountryCode CountryCode { get { return _countryCode; } set { _countryCode = value; } }

        /// <summary>
        /// LogbookPurgeService copies this once in its constructor, so a later change does not
        /// reach a service that already exists.
        /// </summary>
        private int _dataRetentionDays = 15;
        public int DataRetentionDays { get { return _dataRetentionDays; } set { _dataRetentionDays = value; } }

        /// <summary>
        /// Both countries point at the same server. ServerUrl runs once per entry during
        /// construction, so setting the environment variable later has no effect on this instance.
        /// </summary>
        private readonly CountryData[] _prodServers = new[]
        {
            new CountryData("NZ", "New Zealand", ServerUrl("https://api.apac.example/DriverNz/")),
            new CountryData("AU", "Australia", ServerUrl("https://api.apac.example/DriverNz/"))
        };

        /// <summary>
        /// The setting DEPOT_SERVER_URL, when set, is the server of every country.
        /// </summary>
        private static string ServerUrl(string url)
        {
            var depotServerUrl = Environment.GetEnvironmentVariable("DEPOT_SERVER_URL");
            // An empty or missing variable keeps the built-in address. When it is set, the same
            // override replaces both entries.
            return string.IsNullOrEmpty(depotServerUrl) ? url : depotServerUrl;
        }

        public AppConfigurationManager()
        {
            // Field initializers run before the constructor body, so _prodServers is already
            // filled. The property gets a copy, so adding to the list leaves _prodServers
            // unchanged.
            SupportedCountries = GetSupportedCountries();
        }

        public void SetCountryCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                return;
            }

            // Lowercasing lets "NZ", "Nz" and "nz" all reach the same case.
            code = code.ToLower();

            switch (code)
            {
                case "nz":
                    _countryCode = CountryCode.NewZealand;
                    break;

                case "au":
                    _countryCode = CountryCode.Australia;
                    break;

                // An unrecognised code such as "us" selects New Zealand rather than keeping the
                // previous value.
                default:
                    _countryCode = CountryCode.NewZealand;
                    break;
            }
        }

        private string _currentUrlLookupCode;
        public string CurrentUrlLookupCode
        {
            get { return _currentUrlLookupCode; }
            set
            {
                _currentUrlLookupCode = value;
                // The cache is cleared before the search so that a code with no match leaves it
                // empty rather than pointing at the old server. The match uses exact,
                // case-sensitive string equality.
                _baseServerUrl = string.Empty;

                foreach (CountryData data in SupportedCountries)
                {
                    if (data.Code == _currentUrlLookupCode)
                    {
                        _baseServerUrl = data.Url;
                        break;
                    }
                }
            }
        }

        private string _baseServerUrl;
        public string BaseServerUrl
        {
            get
            {
                // This covers reads made before a lookup code was set. If still nothing matches,
                // the property returns null and the search runs again on the next read.
                if (string.IsNullOrEmpty(_baseServerUrl))
                {
                    var server = SupportedCountries.Find(x => x.Code == CurrentUrlLookupCode);
                    _baseServerUrl = server != null ? server.Url : null;
                }

                return _baseServerUrl;
            }
        }

        public ServerEnvironment Env()
        {
            return ServerEnvironment.Apac;
        }

        /// <summary>
        /// Each call returns a new list, so callers can change it without touching the built-in
        /// servers.
        /// </summary>
        public List<CountryData> GetSupportedCountries()
        {
            var result = new List<CountryData>();
            result.AddRange(this._prodServers);
            return result;
        }
    }
}
