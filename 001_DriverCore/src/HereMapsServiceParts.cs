/*
 * Holds the HERE Maps credentials that the depot hands out and connects HereMapsService to secure
 * storage under two fixed keys. SetCredentials builds the async from set for the response, starts
 * it and returns it as a Task. The two closures defer SaveCredentials and GetCredentials until
 * they are invoked with unit, so no storage work starts while the async is only being built.
 */
using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    /// <summary>The HERE Maps app id and app code the depot hands out.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class HereMapsCredentialsResponse
    {
        internal readonly string appCode;
        internal readonly string appId;

        public HereMapsCredentialsResponse(string appCode, string appId)
        {
            this.appCode = appCode;
            this.appId = appId;
        }

        public string AppCode => appCode;
        public string AppId => appId;
    }

    public partial class HereMapsService
    {
        public HereMapsService(ISecureStorage secureStorage)
        {
            this.secureStorage = secureStorage;
            // The secure-storage keys under which the app id and the app code are kept.
            appIdKey = "HereMapsAppId";
            appCodeKey = "HereMapsAppCode";
        }

        Task IHereMapsService.SetCredentials(HereMapsCredentialsResponse response) => FSharpAsync.StartAsTask(set(response), null, null);
    }

    [Serializable]
    internal sealed class SetCredentialsClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public HereMapsService _this;
        public HereMapsCredentialsResponse input;

        internal SetCredentialsClosure(HereMapsService _this, HereMapsCredentialsResponse input)
        {
            this._this = _this;
            this.input = input;
        }

        /// <summary>
        /// The unit argument is ignored; it only triggers the save of the captured credentials.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => _this.SaveCredentials(input);
    }

    [Serializable]
    internal sealed class GetCredentialsClosure : FSharpFunc<Unit, FSharpAsync<FSharpOption<HereMapsCredentials>>>
    {
        public HereMapsService _this;

        internal GetCredentialsClosure(HereMapsService _this)
        {
            this._this = _this;
        }

        public override FSharpAsync<FSharpOption<HereMapsCredentials>> Invoke(Unit unitVar) => _this.GetCredentials();
    }
}
