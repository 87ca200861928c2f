/*
 * Adds a Match extension that sends a LogbookDriverError to one of five callbacks, so C# callers
 * can branch on the F# union without pattern matching themselves.
 */
using System;
using System.Runtime.CompilerServices;
using Driver.Core.Http;
using Microsoft.FSharp.Core;
using static Driver.Core.LogbookDriverError;

namespace Driver.Core {
    public static class LogbookDriverInteropHelper {
        public static void Match(this LogbookDriverError opt, 
            Action notAssociated, 
            Action validation, 
            Action<string> badDriver,
            Action<Exception> methodException,
            Action<WebError> webException) {

            switch (opt) {
                case LogbookWebError webError: webException(webError.Item); break;
                case LogbookMethodException methodError: methodException(methodError.Item); break;
                case BadDriverEntry badEntry: badDriver(badEntry.Item); break;
                default:
                    // Cases carrying no data other than NotAssociated, such as InvalidPinHash or
                    // NoDriversFound, all go to validation.
                    if (opt.IsNotAssociated) notAssociated();
                    else validation();
                    break;
            }
        }
    }
}
