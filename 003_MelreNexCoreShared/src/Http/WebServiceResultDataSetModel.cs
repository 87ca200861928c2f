using System.Collections.Generic;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Http
{
    /// <summary>
    /// The outcome of a web service call with the records it returned, the records the server
    /// refused (FailedIds) and the JSON it sent.
    /// </summary>
    public class WebServiceResultDataSetModel<T>
    {
        public WebServiceResultModel WebServiceResult { get; set; }

        public List<T> DataSet { get; set; }

        public List<SyncFailureModel> FailedIds { get; set; }

        public string Json { get; set; }

        public WebServiceResultDataSetModel()
        {
            WebServiceResult = new WebServiceResultModel();
            DataSet = new List<T>();
            FailedIds = new List<SyncFailureModel>();
        }
    }
}
