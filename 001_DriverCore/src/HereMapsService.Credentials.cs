/*
 * Stores and reads back an app ID and app code in secure storage, exposing both operations as
 * deferred F# asyncs that wrap Task-based helpers. Saving writes the app ID first and then the app
 * code under their own keys. Reading yields a credentials value only when both stored strings are
 * non-empty.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Driver.Core {
    public partial class HereMapsService {
        public FSharpAsync<Unit> SaveCredentials(HereMapsCredentialsResponse input) {
            // Delay means storage is untouched until the returned async is run, and each run
            // repeats the writes.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => FSharpAsync.AwaitTask(StoreCredentials(input))));
        }

        async Task StoreCredentials(HereMapsCredentialsResponse input) {
            await secureStorage.SetAsync(appIdKey, input.appId);
            await secureStorage.SetAsync(appCodeKey, input.appCode);
        }

        public FSharpAsync<FSharpOption<HereMapsCredentials>> GetCredentials() {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FSharpFunc<Unit, FSharpAsync<FSharpOption<HereMapsCredentials>>>.FromConverter(_ => FSharpAsync.AwaitTask(ReadCredentials())));
        }

        async Task<FSharpOption<HereMapsCredentials>> ReadCredentials() {
            var appId = await secureStorage.GetAsync(appIdKey);
            var appCode = await secureStorage.GetAsync(appCodeKey);

            // Returning null produces an F# None, so a single missing or empty value hides the
            // other one too.
            if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(appCode)) {
                return null;
            }

            return FSharpOption<HereMapsCredentials>.Some(new HereMapsCredentials(appId, appCode));
        }
    }
}
