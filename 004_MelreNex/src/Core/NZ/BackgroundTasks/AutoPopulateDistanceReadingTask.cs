/*
 * Loads one vehicle by id on a background task and reports it through the messenger. The
 * constructor resolves collaborators from the Mvx container, and Execute hands GetDistanceReading
 * to BackgroundTask.Run. GetDistanceReading fetches the vehicle through GetVehicle and publishes
 * an AutoPopulateDistanceReadingTaskCompleteMessage with the result, so callers subscribe to that
 * message rather than waiting on Execute.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using Driver.Core;
using Microsoft.FSharp.Core;
using Driver.Core.Http;

namespace MelreNex.Core.NZ.BackgroundTasks
{
    public class AutoPopulateDistanceReadingTask
    {
        private readonly long? _vehicleId;
        private readonly IMvxMessenger _mvxMessenger;
        private readonly IWebServiceManager _webServiceManager;
        private readonly IAssociationManager _associationManager;
        private readonly IVehicleManager _vehicleManager;
        private readonly IDeviceModel _deviceModel;
        private readonly IVehicleService _vehicleService;

        /// <summary>
        /// Services are resolved at construction, so each must already be registered in the
        /// container before the task is created.
        /// </summary>
        public AutoPopulateDistanceReadingTask(long? vehicleId)
        {
            _vehicleId = vehicleId;
            _mvxMessenger = Cirrious.CrossCore.Mvx.Resolve<IMvxMessenger>();
            _webServiceManager = Cirrious.CrossCore.Mvx.Resolve<IWebServiceManager>();
            _associationManager = Cirrious.CrossCore.Mvx.Resolve<IAssociationManager>();
            _vehicleManager = Cirrious.CrossCore.Mvx.Resolve<IVehicleManager>();
            _deviceModel = Cirrious.CrossCore.Mvx.Resolve<IDeviceModel>();
            _vehicleService = Cirrious.CrossCore.Mvx.Resolve<IVehicleService>();
        }

        public void Execute()
        {
            BackgroundTask.Run(GetDistanceReading);
        }

        private VehicleModel GetVehicle(long vehicleId)
        {
            // This blocks the background thread on the service call; if the task faults, Wait
            // throws and no message is published.
            var vehicleTask = _vehicleService.GetVehicle(vehicleId);
            vehicleTask.Wait();
            // A success result becomes a VehicleModel whose DepotId is the service vehicle's Id
            // and whose LastOdoReading is its Hubo reading, while an error result maps to null.
            return ResultInteropHelper.Map(vehicleTask.Result, vehicle => new VehicleModel(vehicle.RegistrationPlate, vehicle.Model)
                {
                    DepotId = vehicle.Id,
                    DisplayName = vehicle.DisplayName,
                    Make = vehicle.Make,
                    LastOdoReading = vehicle.Hubo.Reading
                },
                error => null);
        }

        private void GetDistanceReading()
        {
            // The message goes out on every normal return, with Result left null when no id was
            // given or the lookup failed, so subscribers must handle null.
            AutoPopulateDistanceReadingTaskCompleteMessage message = new AutoPopulateDistanceReadingTaskCompleteMessage(this);

            VehicleModel vehicle = null;
            if (_vehicleId != null)
            {
                vehicle = GetVehicle((long) _vehicleId);
            }

            message.Result = vehicle;
            _mvxMessenger.Publish(message);
        }
    }
}
