/*
 * Holds the outcome of a web service call: a success flag, an optional numeric error code with a
 * message, and a result status.
 */
using MelreNex.Core.Shared.Http.Interfaces;
using MelreNex.Core.Shared.Repository.Attributes;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Http
{
    public class WebServiceResultModel : IWebServiceResultModel
    {
        /// <summary>
        /// The error code starts null and the message empty, while Success stays false until it is
        /// set.
        /// </summary>
        public WebServiceResultModel()
        {
            WebServiceErrorCode = null;
            WebServiceErrorMessage = string.Empty;
        }

        [Ignore]
        public bool Success { get; set; }

        [Ignore]
        public string WebServiceErrorMessage { get; set; }

        [Ignore]
        public int? WebServiceErrorCode { get; set; }

        [Ignore]
        public WebServiceResultStatus WebServiceResultStatus { get; set; }
    }
}
