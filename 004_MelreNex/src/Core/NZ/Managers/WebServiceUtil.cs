/*
 * Classifies HTTP status codes from web service responses, with one check for success and one for
 * codes treated as server downtime.
 */
using System.Collections.Generic;
using System.Net;

namespace MelreNex.Core.NZ.Managers
{
    public static class WebServiceUtil
    {
        /// <summary>
        /// 404 and 403 are grouped with the gateway errors, so those codes also read as downtime.
        /// </summary>
        private static HashSet<HttpStatusCode> serverDowntimeCodes = new HashSet<HttpStatusCode>
        {
            HttpStatusCode.ServiceUnavailable,  // 503
            HttpStatusCode.BadGateway,          // 502
            HttpStatusCode.GatewayTimeout,      // 504
            HttpStatusCode.NotFound,            // 404
            HttpStatusCode.Forbidden            // 403
        };

        public static bool IsResponseSuccess(HttpStatusCode statusCode)
        {
            // Only 200 and 204 count as success, so for example 201 returns false.
            return (int)statusCode == 200 || (int)statusCode == 204;
        }

        public static bool IsResponseServerDowntime(HttpStatusCode statusCode)
        {
            return serverDowntimeCodes.Contains(statusCode);
        }
    }
}
