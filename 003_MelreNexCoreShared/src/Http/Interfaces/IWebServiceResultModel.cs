/*
 * Outcome of a web service call: a success flag, an optional error message and code, and a status.
 */
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Http.Interfaces
{
    public interface IWebServiceResultModel
    {
        bool Success { get; set; }
        string WebServiceErrorMessage { get; set; }
        int? WebServiceErrorCode { get; set; }
        WebServiceResultStatus WebServiceResultStatus { get; set; }
    }
}
