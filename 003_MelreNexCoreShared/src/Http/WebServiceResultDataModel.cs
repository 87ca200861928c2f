namespace MelreNex.Core.Shared.Http
{
    /// <summary>
    /// The outcome of a web service call with the value it returned and the JSON it sent.
    /// </summary>
    public class WebServiceResultDataModel<T>
    {
        public WebServiceResultModel WebServiceResult { get; set; }

        public T Data { get; set; }

        public string Json { get; set; }

        public WebServiceResultDataModel()
        {
            WebServiceResult = new WebServiceResultModel();
        }
    }
}
