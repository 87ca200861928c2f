/*
 * Carries a server reply as two mutable parts, a driver model and its settings. Each part is a
 * plain get/set property over an internal field and stays null until it is assigned.
 */
using Microsoft.FSharp.Core;
using System;

namespace Driver.Core
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class SingleDriverServerResponse
    {
#pragma warning disable
        public SingleDriverModelServerResponse driver
        {
            get => this._driver;
            set => this._driver = value;
        }

        public SingleDriverSettingsServerResponse settings
        {
            get => this._settings;
            set => this._settings = value;
        }
#pragma warning restore

        internal SingleDriverModelServerResponse _driver;

        internal SingleDriverSettingsServerResponse _settings;
    }
}
