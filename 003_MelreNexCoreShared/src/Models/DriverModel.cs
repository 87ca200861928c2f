/*
 * Driver record keyed by the inherited auto-increment ID, holding licence, names, alias, email,
 * PIN, depot and organisation links, and a last-login timestamp. Name and AllowManualEntries are
 * computed from other properties. The three-argument constructor stamps LastLoginTimeStamp from
 * the Mvx-resolved ITimeManager. SettingsModel rides along in memory and is not stored.
 */
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository.Attributes;
using System;

namespace MelreNex.Core.Shared.Models
{
    public class DriverModel : BaseAutoIncrementModel, IDriverModel
    {
        public long? DepotId { get; set; }
        public string OrganisationCommonID { get; set; }
        public bool LogbookUser { get; set; }
        public string LicenseNo { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Alias { get; set; }
        public string RegistrationNo { get; set; }
        public string EmailAddress { get; set; }
        public string Pin { get; set; }
        /// <summary>
        /// Joins with one space even when a part is missing: FirstName "Ann" and null LastName give
        /// "Ann ".
        /// </summary>
        public string Name => FirstName + " " + LastName; 
        public bool DisAllowManualEntries { get; set; }
        /// <summary>
        /// Inverse of the stored flag; only DisAllowManualEntries is set, so change that to change
        /// this.
        /// </summary>
        public bool AllowManualEntries => !DisAllowManualEntries;

        public DateTime LastLoginTimeStamp { get; set; }

        public DriverModel()
        {
        }

        public DriverModel(string licenseNo, string lastName, string firstName)
        {
            LicenseNo = licenseNo;
            LastName = lastName;
            FirstName = firstName;
            // Uses CurrentDateTime, not the local variant used by the other models.
            LastLoginTimeStamp = Mvx.Resolve<ITimeManager>().CurrentDateTime;
        }

		/// <summary>
		/// Excluded from the SQLite table, so it must be loaded and attached separately after
		/// reading a driver.
		/// </summary>
		[Ignore]
		public DriverSettingsModel SettingsModel { get; set; }
    }
}
