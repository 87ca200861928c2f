/*
 * Holds one settings value, a time-zone id string, in a mutable property that stays null until it
 * is set.
 */
using Microsoft.FSharp.Core;
using System;

namespace Driver.Core
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class SingleDriverSettingsServerResponse 
    {
#pragma warning disable
        public string timeZoneId
        {
            get => this._timeZoneId;
            set => this._timeZoneId = value;
        }
#pragma warning restore

        internal string _timeZoneId;
    }
}
