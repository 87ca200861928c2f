using System;

namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// Local driver record, holding login credentials and a logbook flag. DisAllowManualEntries
    /// blocks manual logbook entries for this driver.
    /// </summary>
    public interface IDriverModel: IBaseAutoIncrementModel
    {
        /// <summary>
        /// Primery key for device
        /// </summary>
        long? DepotId { get; set; }

        /// <summary>
        /// Organisation common id from web services
        /// </summary>
        string OrganisationCommonID { get; set; }

        /// <summary>
        /// Indicate if logbook is used
        /// </summary>
        bool LogbookUser { get; set; }

        /// <summary>
        /// Drivers licence number
        /// </summary>
        string LicenseNo { get; set; }

        /// <summary>
        /// last name 
        /// </summary>
        string LastName { get; set; }

        /// <summary>
        /// First name
        /// </summary>
        string FirstName { get; set; }

        /// <summary>
        /// Alias/Email
        /// </summary>
        string Alias { get; set; }

        /// <summary>
        /// Driver Registration No
        /// </summary>
        string RegistrationNo { get; set; }

        /// <summary>
        /// Email address for account credential
        /// </summary>
        string EmailAddress { get; set; }

        /// <summary>
        /// Pin for account credential
        /// </summary>
        string Pin { get; set; }

        /// <summary>
        /// Time stamp of the last login of the driver
        /// </summary>
        DateTime LastLoginTimeStamp { get; set; }

        ///<summary>
        /// Flag to check if this driver is disallowed to add manual entries
        ///</summary>
        bool DisAllowManualEntries { get; set; }
    }
}
