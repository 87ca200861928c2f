using Driver.Core;
using System.Collections.Generic;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using QuickMessageModel = MelreNex.Core.Shared.Models.QuickMessageModel;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// Settings persistence, plus read access to the quick messages kept on the device.
    /// </summary>
    public interface ISettingsManager : IPersistSettings
    {
        /// <summary>
        /// returns all the quick messages locally saved 
        /// </summary>
        IList<QuickMessageModel> GetAllQuickMessages();

        /// <summary>
        /// Gets the local quick message with the given id
        /// </summary>
        IQuickMessageModel GetQuickMessage(int id);

        /// <summary>
        /// returns the number of quick messages saved locally
        /// </summary>
        int CountQuickMessages();
    }
}
