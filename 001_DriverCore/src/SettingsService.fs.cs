/*
 * Holds settings data: ordered quick messages, a logbook registration number, and the organisation
 * name and address, gathered in SettingsModel. FormatAddress turns the nested, possibly null
 * address into one display line.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    /// <summary>
    /// QuickMessageModel
    /// </summary>
    [Serializable]
    public class QuickMessageModel
    {
        public int OrderNumber { get; set; }

        public string Body { get; set; }

        public DateTime ModifiedDate { get; set; }

        public QuickMessageModel(int orderNumber, string body, DateTime modifiedDate)
        {
            OrderNumber = orderNumber;
            Body = body;
            ModifiedDate = modifiedDate;
        }
    }

    /// <summary>
    /// LogbookSettings
    /// </summary>
    [Serializable]
    public class LogbookSettings
    {
        public String LogbookRegistrationNumber { get; set; }

        public LogbookSettings(String logbookRegistrationNumber)
        {
            LogbookRegistrationNumber = logbookRegistrationNumber;
        }
    }

    /// <summary>
    /// OrgAddress
    /// </summary>
    [AllowNullLiteral]
    [Serializable]
    public class OrgAddress
    {
        public string AddressLine1 { get; set; }

        public string Street { get; set; }

        public string Suburb { get; set; }

        public string City { get; set; }
        
        public string Postcode { get; set; }

        public OrgAddress(string addressLine1, string street, string suburb, string city,string postcode)
        {
            AddressLine1 = addressLine1;
            Street = street;
            Suburb = suburb;
            City = city;
            Postcode = postcode;
        }
    }

    /// <summary>
    /// OrgDetails
    /// </summary>
    [AllowNullLiteral]
    [Serializable]
    public class OrgDetails
    {
        public string OrgName { get; set; }

        public OrgAddress OrgAddress { get; set; }

        public OrgDetails(string orgName, OrgAddress orgAddress)
        {
            OrgName = orgName;
            OrgAddress = orgAddress;
        }
    }

    /// <summary>
    /// SettingsModel
    /// </summary>
    [Serializable]
    public class SettingsModel
    {
        public FSharpList<QuickMessageModel> QuickMessage { get; set; }

        public string FriendlyName { get; set; }

        public LogbookSettings LogbookSettings { get; set; }

        public OrgDetails OrgDetails { get; set; }

        /// <summary>
        /// A missing OrgDetails, OrgAddress or address part gives no text rather than an exception,
        /// and with nothing set the result is an empty string.
        /// </summary>
        public string FormatAddress()
        {
            var orgAddress = OrgDetails?.OrgAddress;

            var city = orgAddress?.City?.Trim();
            var postcode = orgAddress?.Postcode?.Trim();
            var street = orgAddress?.Street?.Trim();
            var addressLine1 = orgAddress?.AddressLine1?.Trim();

            // City, postcode and street are kept in that order and joined with a comma and space.
            // Null parts are dropped, and so are parts that are empty after trimming.
            var addressMsg = string.Join(", ", new[] { city, postcode, street }.Where(s => s != null && s.Length > 0));
            // An empty but non-null AddressLine1 still goes through the format below, and the
            // final Trim removes the trailing space it leaves.
            if (addressLine1 == null)
            {
                return addressMsg.Trim();
            }
            // For example, City ' Springfield ', Postcode '1010', Street '' and AddressLine1 'Unit
            // 2' first join to 'Springfield, 1010' and then give 'Springfield, 1010 Unit 2'.
            return string.Format("{0} {1}", addressMsg, addressLine1).Trim();
        }
    }
}
