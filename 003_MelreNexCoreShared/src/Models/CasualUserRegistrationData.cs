/*
 * Plain holder for registration input: device, contact, address, password and licence fields. It
 * has no storage or JSON attributes and no constructor logic.
 */
namespace MelreNex.Core.Shared.Models
{
    public class CasualUserRegistrationData
    { 
        public string DeviceId { get; set; }
        public string EmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string PhoneNo { get; set; }
        public string LicenceNo { get; set; }
    }
}
