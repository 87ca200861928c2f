using System;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core.Location;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Xamarin.Forms;

namespace Driver.Core
{
    /// <summary>Whether a location was found, whether the GPS probe (and its blinking icon) runs, and whether the driver edited the text.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class EditLocationDialogState
    {
        public EditLocationDialogState(bool isLocationDetected, bool gpsProbeStopped, bool isLocationEdited)
        {
            IsLocationDetected = isLocationDetected;
            GpsProbeStopped = gpsProbeStopped;
            IsLocationEdited = isLocationEdited;
        }

        public bool IsLocationDetected { get; }
        public bool GpsProbeStopped { get; }
        public bool IsLocationEdited { get; }
    }

    /// <summary>
    /// The dialog where the driver confirms or types the location: the address of the GPS position is
    /// fetched and filled in while the location icon blinks, and the update button fetches it again.
    /// </summary>
    public class EditLocationDialog : ContentView
    {
        internal FSharpRef<EditLocationDialog> @this;
        internal ILocationManager locationManager;
        internal IMvxMessenger messenger;
        internal IDeviceInfo deviceInfo;
        internal Image image;
        internal Entry location;
        internal Button locationUpdate;
        internal EditLocationDialogState state = new EditLocationDialogState(false, false, false);
        internal FSharpFunc<Func<bool>, Unit> updateDialogForLocation;

        public EditLocationDialog(ILocationManager locationManager, IMvxMessenger messenger, IDeviceInfo deviceInfo, FSharpFunc<Func<bool>, Unit> updateDialogForLocation)
        {
            @this = new FSharpRef<EditLocationDialog>(this);
            this.locationManager = locationManager;
            this.messenger = messenger;
            this.deviceInfo = deviceInfo;
            image = new Image { Source = ImageSource.FromFile("ic_location_searching") };
            location = new Entry { Placeholder = "Tap here to enter location.." };
            locationUpdate = new Button { Text = "Update location" };
            Content = new StackLayout { Children = { image, location, locationUpdate } };
            // Tells the screen that hosts the dialog whether a location is there.
            this.updateDialogForLocation = updateDialogForLocation;
            new EditLocationDialogClosures.LocationUpdateClickedAdd(locationUpdate).Invoke(new EditLocationDialogClosures.EventHandlerCreate().Invoke(
                FSharpFunc<object, FSharpFunc<EventArgs, Unit>>.FromConverter(_ => new EditLocationDialogClosures.LocationUpdateClicked(this))));
            new EditLocationDialogClosures.LocationTextChangedAdd(location).Invoke(new EditLocationDialogClosures.TextChangedHandlerCreate().Invoke(
                FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>.FromConverter(_ => new EditLocationDialogClosures.LocationTextChanged(this))));
            updateDialogForLocation.Invoke(new Func<bool>(new EditLocationDialogClosures.LocationPopulatedCheck(this).Invoke));
            updateLocation();
        }

        public EditLocationDialogState State => state;

        public string LocationText => location.Text;

        public Button LocationUpdate => locationUpdate;

        internal bool isLocationPopulated() => !string.IsNullOrEmpty(location.Text);

        /// <summary>A change while the GPS probe runs is the fetched address being applied; any other is the driver's.</summary>
        internal void locationChangedHandler(TextChangedEventArgs e)
        {
            state = new EditLocationDialogState(state.IsLocationDetected, state.GpsProbeStopped, state.IsLocationEdited || !state.GpsProbeStopped);
            updateDialogForLocation.Invoke(new Func<bool>(new EditLocationDialogClosures.SecondLocationPopulatedCheck(this).Invoke));
        }

        internal void stopAnimation()
        {
            state = new EditLocationDialogState(state.IsLocationDetected, false, state.IsLocationEdited);
        }

        /// <summary>Blinks the icon and fetches the address of the current position.</summary>
        internal void updateLocation()
        {
            state = new EditLocationDialogState(state.IsLocationDetected, true, state.IsLocationEdited);
            var blink = new EditLocationDialogClosures.LocationIconBlink(this);
            Task.Run(async () =>
            {
                while (blink.Invoke())
                    await Task.Delay(500);
                updateDialogForLocation.Invoke(new Func<bool>(new EditLocationDialogClosures.ThirdLocationPopulatedCheck(this).Invoke));
            });
            FSharpAsync.Start(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new EditLocationDialogClosures.CurrentLocationUpdate(this, location.Text)), null);
        }

        internal void updateLocationText(string locationText) => new EditLocationDialogClosures.LocationTextUpdate(this, locationText).Invoke();
    }
}
