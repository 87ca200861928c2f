/*
 * Contract for persisting a settings model through a single save call.
 */
using Microsoft.FSharp.Core;
using Plugin.Connectivity.Abstractions;

namespace Driver.Core
{
    public interface IPersistSettings
    {
        void Save(SettingsModel settingsModel);
    }
}
