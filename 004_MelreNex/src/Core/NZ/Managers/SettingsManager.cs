/*
 * Writes a settings model to the device database as one transaction, then tells listeners. The
 * stored quick messages are replaced wholesale by the incoming list. The logbook registration
 * number goes into the app settings row, and the friendly name and organisation details go onto
 * the active association. The read methods return the stored quick messages in order, one by id,
 * or as a count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using QuickMessageModel = MelreNex.Core.Shared.Models.QuickMessageModel;

namespace MelreNex.Core.NZ.Managers
{
    /// <summary>
    /// Keeps the depot's settings on the device: its quick messages, the logbook registration
    /// number, and the organisation's name and address on the active association.
    /// </summary>
    public class SettingsManager : ISettingsManager
    {
        /// <summary>
        /// Static, so subscribers hear a save made through any instance; it is raised once per
        /// Save, after the transaction has run.
        /// </summary>
        public static event EventHandler OnSettingsChanged;

        public void Save(SettingsModel settingsModel)
        {
            GARROTODriverDatabase.PleaseDo(() =>
            {
                // Clearing first makes the stored list match the incoming one exactly; a null list
                // leaves no quick messages at all.
                GARROTODriverDatabase.DeleteAllRows<QuickMessageModel>();
                foreach (var quickMessage in settingsModel.QuickMessage ?? Enumerable.Empty<Driver.Core.QuickMessageModel>())
                {
                    // Each incoming Driver.Core message is wrapped in the local QuickMessageModel
                    // before it is stored.
                    GARROTODriverDatabase.SaveItem(new QuickMessageModel(quickMessage));
                }

                if (settingsModel.LogbookSettings != null)
                {
                    // With no stored app settings row, a new one is created to carry the number.
                    var appSettings = GARROTODriverDatabase.GetAppSettings<AppSettingsModel>() ?? new AppSettingsModel();
                    appSettings.LogbookRegistrationNumber = settingsModel.LogbookSettings.LogbookRegistrationNumber;
                    GARROTODriverDatabase.SaveItem(appSettings);
                }

                var association = Mvx.Resolve<IAssociationManager>().GetActiveAssociation();
                if (association != null)
                {
                    // A null friendly name keeps the one already stored, while a null organisation
                    // name does overwrite.
                    association.FriendlyName = settingsModel.FriendlyName ?? association.FriendlyName;
                    if (settingsModel.OrgDetails != null)
                    {
                        association.OrganisationName = settingsModel.OrgDetails.OrgName;
                        association.OrganisationAddress = settingsModel.FormatAddress();
                    }
                    GARROTODriverDatabase.SaveItem(association);
                }
            });

            OnSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public IList<QuickMessageModel> GetAllQuickMessages()
        {
            // Ordered by OrderNumber, not by id.
            return GARROTODriverDatabase.GetAllItems<QuickMessageModel>().OrderBy(i => i.OrderNumber).ToList();
        }

        public IQuickMessageModel GetQuickMessage(int id)
        {
            return GARROTODriverDatabase.GetItem<QuickMessageModel>(id);
        }

        public int CountQuickMessages()
        {
            return GARROTODriverDatabase.CountItemsInTable<QuickMessageModel>();
        }
    }
}
