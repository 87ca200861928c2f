using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models.Interfaces;
using System;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// A requested driver action, keyed by a string UUID. IsActioned separates actions still
    /// pending from those already handled.
    /// </summary>
    public interface IDriverActionModel : IBaseUuidModel
    {
        /// <summary>
        /// The Description of the driver action model
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// The Params of the driver action model
        /// </summary>
        string Params { get; set; }

        /// <summary>
        /// The priority of the driver action
        /// </summary>
        PriorityEnum Priority { get; set; }

        /// <summary>
        /// The driver id
        /// </summary>
        string DriverId { get; set; }

        /// <summary>
        /// The action of the driver action model
        /// </summary>
        ActionEnum Action { get; set; }

        /// <summary>
        /// The created date of the action
        /// </summary>
        DateTime Created { get; set; }

        /// <summary>
        /// Flag to check if the driver action has been handled
        /// </summary>
        bool IsActioned { get; set; }

        /// <summary>
        /// The id of the driver that requested the action
        /// </summary>
        long? RaiseBy { get; set; }
    }
}
