/*
 * Lets C# callers branch on a VehicleError by passing one callback per kind of failure, and each
 * call runs exactly one of them.
 */
using System;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class VehicleInteropHelper
    {
        /// <summary>
        /// Only the web-error and method-exception callbacks receive the case's payload. The other
        /// callbacks get no arguments.
        /// </summary>
        public static void Match(this VehicleError opt, Action huboValidation, Action genericValidation, Action notAssociated, Action<Exception> methodException, Action<Driver.Core.Http.WebError> webException)
        {
            switch (opt.Tag)
            {
                case VehicleError.Tags.VehicleWebError:
                    webException(((VehicleError.VehicleWebError)opt).Item);
                    break;
                case VehicleError.Tags.VehicleMethodException:
                    methodException(((VehicleError.VehicleMethodException)opt).Item);
                    break;
                case VehicleError.Tags.VehicleNotAssociated:
                    notAssociated();
                    break;
                // These four validation tags share genericValidation.
                case VehicleError.Tags.VehicleIdValidation:
                case VehicleError.Tags.VehicleRegistrationValidation:
                case VehicleError.Tags.VehicleDisplayNameValidation:
                case VehicleError.Tags.VehicleResponseValidation:
                    genericValidation();
                    break;
                // Any tag not listed above lands here, including VehicleHuboValidation, so a newly
                // added VehicleError case would also call huboValidation.
                default:
                    huboValidation();
                    break;
            }
        }
    }
}
