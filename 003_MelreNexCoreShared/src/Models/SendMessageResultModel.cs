namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// The server's answer for one sent message: the local id, the depot's id and its status code.
    /// </summary>
    public class SendMessageResultModel
    {
        public int ID { get; set; }

        public int DepotID { get; set; }

        public string Status { get; set; }

        public SendMessageResultModel(int id, int depotId, string status)
        {
            ID = id;
            DepotID = depotId;
            Status = status;
        }
    }
}
