using System;
using System.Threading.Tasks;
using Aeon_Utils;
using Driver.Core;
using Driver.Core.Calc;
using Driver.NZ.Rules.Circuit;
using Driver.NZ.Rules.HosCounter;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using FSharp.HosCounter.Calc;

namespace Driver.Core
{
    [Serializable]
    public class RuleEngineService: IRulesEngine
    {
        internal FSharpMailboxProcessor<Msg<RulesEngineError>> mailbox;

        Task<FSharpResult<HosCounterResult, RulesEngineError>> IRulesEngine.LoadAndExecute(long driverId)
        {
            // The reply channel is wrapped into the message so the processor answers this one
            // call; passing null as timeout means the wait has no limit and can only end when the
            // processor replies.
            var loadandexecuteMsg = mailbox.PostAndAsyncReply<FSharpResult<HosCounterResult, RulesEngineError>>(
                FSharpFunc<FSharpAsyncReplyChannel<FSharpResult<HosCounterResult, RulesEngineError>>, Msg<RulesEngineError>>.FromConverter(
                    y => Msg<RulesEngineError>.NewLoadAndExecute(driverId, y)),
                null);
            // Null options and token start the task with default creation settings and no
            // cancellation.
            return FSharpAsync.StartAsTask(loadandexecuteMsg, null, null);
        }
    }
}
