/*
 * Wraps credential storage in deferred F# async workflows. Both set and get hand a closure over
 * this instance to the default async builder's Delay, so no work happens until the caller starts
 * the returned async, and the closure then sees the storage and key fields as they are at that
 * moment.
 */
using System;
using Driver.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;


namespace Driver.Core
{
    [Serializable]
    public partial class HereMapsService : IHereMapsService
    {
        
        internal ISecureStorage secureStorage;
        
        internal string appIdKey;
        
        internal string appCodeKey;
        
        internal FSharpAsync<Microsoft.FSharp.Core.Unit> set(HereMapsCredentialsResponse input)
        {
            var _this = this;
            var FSharp_this = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return FSharp_this.Delay<Microsoft.FSharp.Core.Unit>(new SetCredentialsClosure(_this, input));
        }
        
        internal FSharpAsync<FSharpOption<HereMapsCredentials>> get()
        {
            var _this = this;
            var FSharp_this = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return FSharp_this.Delay<FSharpOption<HereMapsCredentials>>(new GetCredentialsClosure(_this));
        }
    }
}
