/*
 * Function objects that connect the edit-location dialog's button and text entry to .NET events
 * and run its asynchronous location refresh. The refresh starts at CurrentLocationUpdate. It
 * fetches the current location as a child computation inside a try-with, whose handler only stops
 * the animation. It then compares the result with the text captured beforehand, starts a separate
 * GPS metrics report, waits one second and writes the new text through the dialog. The metrics
 * report collects all stored positions and publishes one tracking message. Most objects hold the
 * dialog they act on, and state changes replace its state value whole instead of editing fields.
 */
using System;
using Xamarin.Forms;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core.Location;
namespace Driver.Core
{
  internal static class EditLocationDialogClosures
  {
    /// <summary>
    /// Starts the GPS metrics report without waiting for it. Delay defers the ReportGpsMetrics body
    /// until the computation runs. FSharpAsync.Start with a null token option runs it on the thread
    /// pool under the default cancellation token, so the caller continues at once and never sees
    /// the report's result.
    /// </summary>
    internal static void startGpsMetricsReport(EditLocationDialog @this, AddressChange addressChanged)
    {
      EditLocationDialog dialog = @this;
      FSharpAsync<Unit> report = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ReportGpsMetrics(addressChanged, dialog));
      FSharpAsync.Start(report, null);
    }
    /// <summary>
    /// Subscribes a given handler to the button's Clicked event. It is paired with
    /// LocationUpdateClickedRemove so an event source can attach and later detach a delegate.
    /// </summary>
    [Serializable]
    internal sealed class LocationUpdateClickedAdd : FSharpFunc<EventHandler, Unit>
    {
      public Button locationUpdate;
      internal LocationUpdateClickedAdd(Button locationUpdate)
      {
        this.locationUpdate = locationUpdate;
      }
      public override Unit Invoke(EventHandler eventDelegate)
      {
        locationUpdate.Clicked += eventDelegate;
        // F# represents Unit as null, so null is the normal result of a function that returns
        // unit.
        return null;
      }
    }
    /// <summary>
    /// Unsubscribes from Clicked. .NET removes only a delegate equal to one added earlier, so the
    /// caller must pass the same EventHandler instance it attached, not a new wrapper around the
    /// same callback.
    /// </summary>
    [Serializable]
    internal sealed class LocationUpdateClickedRemove : FSharpFunc<EventHandler, Unit>
    {
      public Button locationUpdate;
      internal LocationUpdateClickedRemove(Button locationUpdate)
      {
        this.locationUpdate = locationUpdate;
      }
      public override Unit Invoke(EventHandler eventDelegate)
      {
        locationUpdate.Clicked -= eventDelegate;
        return null;
      }
    }
    /// <summary>
    /// Holds a curried callback that takes the sender and then the arguments, and exposes it as a
    /// method with the EventHandler signature.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class EventHandlerInvoke
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;
      public EventHandlerInvoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
      {
        this.callback = callback;
      }
      internal void Invoke(object delegateArg0, EventArgs delegateArg1)
      {
        // InvokeFast applies both arguments in one call when the callback accepts two at once,
        // instead of first building a partially applied function.
        global::Microsoft.FSharp.Core.FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
      }
    }
    /// <summary>
    /// Turns a curried sender-and-arguments callback into an EventHandler delegate. Each call wraps
    /// the callback in a new EventHandlerInvoke, so two calls with the same callback give delegates
    /// that do not match each other for removal.
    /// </summary>
    [Serializable]
    internal sealed class EventHandlerCreate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
      internal EventHandlerCreate()
      {
      }
      public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
      {
        return new EventHandler(new EventHandlerInvoke(callback).Invoke);
      }
    }
    /// <summary>
    /// Reaction to a click on the update button; the event arguments are ignored.
    /// </summary>
    [Serializable]
    internal sealed class LocationUpdateClicked : FSharpFunc<EventArgs, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      internal LocationUpdateClicked(EditLocationDialog @this)
      {
        this.@this = @this;
      }
      public override Unit Invoke(EventArgs args)
      {
        EditLocationDialog dialog = @this;
        EditLocationDialogState state = @this.state;
        // Builds a new state that keeps the detection and probe flags and clears the edited flag.
        // This must happen before updateLocation, so that it runs with IsLocationEdited false.
        dialog.state = new EditLocationDialogState(state.IsLocationDetected, state.GpsProbeStopped, false);
        @this.updateLocation();
        return null;
      }
    }
    /// <summary>
    /// Attaches a handler to the Entry's TextChanged event. Removal through
    /// LocationTextChangedRemove needs that same delegate instance.
    /// </summary>
    [Serializable]
    internal sealed class LocationTextChangedAdd : FSharpFunc<EventHandler<TextChangedEventArgs>, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Entry eventTarget;
      internal LocationTextChangedAdd(Entry eventTarget)
      {
        this.eventTarget = eventTarget;
      }
      public override Unit Invoke(EventHandler<TextChangedEventArgs> eventDelegate)
      {
        eventTarget.TextChanged += eventDelegate;
        return null;
      }
    }
    [Serializable]
    internal sealed class LocationTextChangedRemove : FSharpFunc<EventHandler<TextChangedEventArgs>, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Entry eventTarget;
      internal LocationTextChangedRemove(Entry eventTarget)
      {
        this.eventTarget = eventTarget;
      }
      public override Unit Invoke(EventHandler<TextChangedEventArgs> eventDelegate)
      {
        eventTarget.TextChanged -= eventDelegate;
        return null;
      }
    }
    /// <summary>
    /// Plays the same role as EventHandlerInvoke for handlers whose arguments are
    /// TextChangedEventArgs.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TextChangedHandlerInvoke
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;
      public TextChangedHandlerInvoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }
      internal void Invoke(object delegateArg0, TextChangedEventArgs delegateArg1)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
      }
    }
    /// <summary>
    /// Wraps a curried text-changed callback in a new EventHandler&lt;TextChangedEventArgs&gt;.
    /// Every call gives a distinct delegate.
    /// </summary>
    [Serializable]
    internal sealed class TextChangedHandlerCreate : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, EventHandler<TextChangedEventArgs>>
    {
      internal TextChangedHandlerCreate()
      {
      }
      public override EventHandler<TextChangedEventArgs> Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
      {
        return new EventHandler<TextChangedEventArgs>(new TextChangedHandlerInvoke(callback).Invoke);
      }
    }
    /// <summary>
    /// Forwards a text change to the dialog's locationChangedHandler and drops the sender.
    /// </summary>
    [Serializable]
    internal sealed class LocationTextChanged : FSharpFunc<TextChangedEventArgs, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      internal LocationTextChanged(EditLocationDialog @this)
      {
        this.@this = @this;
      }
      public override Unit Invoke(TextChangedEventArgs e)
      {
        @this.locationChangedHandler(e);
        return null;
      }
    }
    /// <summary>
    /// Exposes isLocationPopulated as a parameterless bool function. Each call reads the dialog
    /// again instead of using a value captured earlier.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LocationPopulatedCheck
    {
      public EditLocationDialog @this;
      internal LocationPopulatedCheck(EditLocationDialog @this)
      {
        this.@this = @this;
      }
      internal bool Invoke()
      {
        return this.@this.isLocationPopulated();
      }
    }
    /// <summary>
    /// One step of the location icon blink. The IsLocationDetected flag doubles as the blink phase.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LocationIconBlink
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      internal LocationIconBlink(EditLocationDialog @this)
      {
        this.@this = @this;
      }
      internal bool Invoke()
      {
        // While the GPS probe has not stopped, this returns false and changes neither the icon nor
        // the state.
        if (!this.@this.state.GpsProbeStopped)
        {
          return false;
        }
        else
        {
          EditLocationDialogState state;
          // Each call flips IsLocationDetected and shows the icon for the old phase. Starting from
          // detected true and stopped true, the first call shows the searching icon and stores
          // detected false. The next call shows the found icon and stores detected true. The
          // stopped and edited flags are carried over each time.
          if (this.@this.state.IsLocationDetected)
          {
            this.@this.image.Source = ImageSource.FromFile("ic_location_searching");
            EditLocationDialog dialog = this.@this;
            state = this.@this.state;
            dialog.state = new EditLocationDialogState(false, state.GpsProbeStopped, state.IsLocationEdited);
            return true;
          }
          else
          {
            this.@this.image.Source = ImageSource.FromFile("ic_location_found");
            EditLocationDialog dialog = this.@this;
            state = this.@this.state;
            dialog.state = new EditLocationDialogState(true, state.GpsProbeStopped, state.IsLocationEdited);
            return true;
          }
        }
      }
    }
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class UpdatedLocationPopulatedCheck
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      internal UpdatedLocationPopulatedCheck(EditLocationDialog @this)
      {
        this.@this = @this;
      }
      internal bool Invoke()
      {
        return this.@this.isLocationPopulated();
      }
    }
    /// <summary>
    /// Applies the result of a location lookup to the dialog, then refreshes the dialog.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LocationTextUpdate
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      public string locationText;
      internal LocationTextUpdate(EditLocationDialog @this, string locationText)
      {
        this.@this = @this;
        this.locationText = locationText;
      }
      internal void Invoke()
      {
        // A null or empty result leaves the Entry text unchanged and only switches the icon to
        // searching. A non-empty result replaces the text and keeps the current icon.
        if (string.IsNullOrEmpty(locationText))
        {
          this.@this.image.Source = ImageSource.FromFile("ic_location_searching");
        }
        else
        {
          this.@this.location.Text = locationText;
        }
        // The remaining steps run in both cases. The placeholder is reset and the animation
        // stopped before the dialog refresh, so the populated check sees the text just written.
        this.@this.location.Placeholder = "Tap here to enter location..";
        this.@this.stopAnimation();
        // A function rather than a bool is passed, so updateDialogForLocation evaluates
        // isLocationPopulated itself, at the moment it chooses.
        this.@this.updateDialogForLocation.Invoke(new Func<bool>(new UpdatedLocationPopulatedCheck(this.@this).Invoke));
      }
    }
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SecondLocationPopulatedCheck
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      internal SecondLocationPopulatedCheck(EditLocationDialog @this)
      {
        this.@this = @this;
      }
      internal bool Invoke()
      {
        return this.@this.isLocationPopulated();
      }
    }
    /// <summary>
    /// Final step of the metrics report: turns the collected positions into one tracking message
    /// and publishes it.
    /// </summary>
    [Serializable]
    internal sealed class GpsMetricsPublish : FSharpFunc<FSharpList<Plugin.Geolocator.Abstractions.Position>, FSharpAsync<Unit>>
    {
      public AddressChange addressChanged;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      internal GpsMetricsPublish(AddressChange addressChanged, EditLocationDialog @this)
      {
        this.addressChanged = addressChanged;
        this.@this = @this;
      }
      public override FSharpAsync<Unit> Invoke(FSharpList<Plugin.Geolocator.Abstractions.Position> positions)
      {
        // Reverse geocode status and GPS request type are both fixed to not applicable here, so
        // from this step only the positions and addressChanged differ between reports. The
        // dialog's self reference passes through CheckThis before use.
        SegmentTrackMessage segmentTrackMessage = Driver.Core.Location.LocationMetricsHelper.reportGpsMetrics<EditLocationDialog>(LanguagePrimitives.IntrinsicFunctions.CheckThis<EditLocationDialog>(this.@this.@this.contents), this.@this.deviceInfo, Driver.Core.Location.ReverseGeocodeStatus.ReverseGeocodeNotApplicable, positions, Driver.Core.Location.GpsRequestType.NotApplicable, addressChanged);
        this.@this.messenger.Publish<MvxMessage>(segmentTrackMessage);
        // Publishing is the whole effect; Zero is a computation that finishes at once with unit.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Runs the positions computation and passes the resulting list to the binder within the
    /// caller's activation context. Continuations and the cancellation token therefore carry
    /// through to GpsMetricsPublish.
    /// </summary>
    [Serializable]
    internal sealed class PositionsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpList<Plugin.Geolocator.Abstractions.Position>> computation;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpList<Plugin.Geolocator.Abstractions.Position>, FSharpAsync<Unit>> binder;
      internal PositionsBind(FSharpAsync<FSharpList<Plugin.Geolocator.Abstractions.Position>> computation, FSharpFunc<FSharpList<Plugin.Geolocator.Abstractions.Position>, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, FSharpList<Plugin.Geolocator.Abstractions.Position>>(ctxt, computation, binder);
      }
    }
    /// <summary>
    /// Body of the fire-and-forget metrics report. It runs only when the delayed computation
    /// starts, asks the location manager for all positions and binds the list to GpsMetricsPublish.
    /// </summary>
    [Serializable]
    internal sealed class ReportGpsMetrics : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public AddressChange addressChanged;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      internal ReportGpsMetrics(AddressChange addressChanged, EditLocationDialog @this)
      {
        this.addressChanged = addressChanged;
        this.@this = @this;
      }
      public override FSharpAsync<Unit> Invoke(Unit unit)
      {
        FSharpAsync<FSharpList<Plugin.Geolocator.Abstractions.Position>> positions = this.@this.locationManager.GetAllPositions();
        FSharpFunc<FSharpList<Plugin.Geolocator.Abstractions.Position>, FSharpAsync<Unit>> binder = new GpsMetricsPublish(addressChanged, this.@this);
        return AsyncPrimitives.MakeAsync<Unit>(new PositionsBind(positions, binder));
      }
    }
    /// <summary>
    /// Last step of the refresh, reached after the one-second sleep. It hands the looked-up text to
    /// updateLocationText.
    /// </summary>
    [Serializable]
    internal sealed class LocationTextApply : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string locationText;
      internal LocationTextApply(EditLocationDialog @this, string locationText)
      {
        this.@this = @this;
        this.locationText = locationText;
      }
      public override FSharpAsync<Unit> Invoke(Unit unit)
      {
        this.@this.updateLocationText(locationText);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Runs the sleep and then continues with the binder, which receives unit.
    /// </summary>
    [Serializable]
    internal sealed class SleepBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      internal SleepBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
    }
    /// <summary>
    /// Handles the looked-up location text. It classifies the text against the text captured before
    /// the lookup, starts the metrics report and schedules the delayed text update.
    /// </summary>
    [Serializable]
    internal sealed class CurrentLocationReceived : FSharpFunc<string, FSharpAsync<Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      public string currentLocationText;
      internal CurrentLocationReceived(EditLocationDialog @this, string currentLocationText)
      {
        this.@this = @this;
        this.currentLocationText = currentLocationText;
      }
      public override FSharpAsync<Unit> Invoke(string locationText)
      {
        AddressChange addressChanged;
        // string.Equals on two strings compares ordinally, and two nulls count as equal. So any
        // difference in case or spacing counts as a change: captured "Main St" and fetched "main
        // st" give AddressChanged, while null against "" also gives AddressChanged.
        if (!string.Equals(locationText, currentLocationText))
        {
          addressChanged = AddressChange.AddressChanged;
        }
        else
        {
          addressChanged = AddressChange.AddressUnchanged;
        }
        AddressChange change = addressChanged;
        // The metrics report runs on its own from here. The sleep and the text update below do not
        // wait for it or see its failures.
        EditLocationDialogClosures.startGpsMetricsReport(this.@this, change);
        // The text update happens one second (1000 ms) after the lookup result arrives.
        FSharpAsync<Unit> computation = FSharpAsync.Sleep(1000);
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LocationTextApply(this.@this, locationText);
        return AsyncPrimitives.MakeAsync<Unit>(new SleepBind(computation, binder));
      }
    }
    /// <summary>
    /// Awaits the started child computation and passes its string result to
    /// CurrentLocationReceived. If the child failed, awaiting it raises the child's exception into
    /// the enclosing try-with.
    /// </summary>
    [Serializable]
    internal sealed class CurrentLocationBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<string> childComputation;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpAsync<Unit>> binder;
      internal CurrentLocationBind(FSharpAsync<string> childComputation, FSharpFunc<string, FSharpAsync<Unit>> binder)
      {
        this.childComputation = childComputation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, string>(ctxt, childComputation, binder);
      }
    }
    /// <summary>
    /// Receives the handle of the already started child lookup and builds the step that awaits it.
    /// </summary>
    [Serializable]
    internal sealed class CurrentLocationChildStarted : FSharpFunc<FSharpAsync<string>, FSharpAsync<Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      /// <summary>
      /// Text shown before the lookup, passed unchanged down to CurrentLocationReceived for the
      /// changed/unchanged comparison.
      /// </summary>
      public string currentLocationText;
      internal CurrentLocationChildStarted(EditLocationDialog @this, string currentLocationText)
      {
        this.@this = @this;
        this.currentLocationText = currentLocationText;
      }
      public override FSharpAsync<Unit> Invoke(FSharpAsync<string> childComputation)
      {
        FSharpFunc<string, FSharpAsync<Unit>> binder = new CurrentLocationReceived(this.@this, currentLocationText);
        return AsyncPrimitives.MakeAsync<Unit>(new CurrentLocationBind(childComputation, binder));
      }
    }
    /// <summary>
    /// Runs StartChild, which begins the child, and passes the resulting handle to
    /// CurrentLocationChildStarted.
    /// </summary>
    [Serializable]
    internal sealed class StartChildBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpAsync<string>> computation;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpAsync<string>, FSharpAsync<Unit>> binder;
      internal StartChildBind(FSharpAsync<FSharpAsync<string>> computation, FSharpFunc<FSharpAsync<string>, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, FSharpAsync<string>>(ctxt, computation, binder);
      }
    }
    /// <summary>
    /// Starts the location lookup. Because it runs inside Delay, GetCurrentLocation is called only
    /// when the refresh computation actually starts.
    /// </summary>
    [Serializable]
    internal sealed class CurrentLocationFetch : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      public string currentLocationText;
      internal CurrentLocationFetch(EditLocationDialog @this, string currentLocationText)
      {
        this.@this = @this;
        this.currentLocationText = currentLocationText;
      }
      public override FSharpAsync<Unit> Invoke(Unit unit)
      {
        FSharpAsync<FSharpAsync<string>> computation;
        // The task from GetCurrentLocation is adapted to an async. StartChild with no timeout
        // launches it as a child and yields a handle, which the later step awaits for the string.
        FSharpAsync<string> currentLocation = FSharpAsync.AwaitTask<string>(this.@this.locationManager.GetCurrentLocation());
        computation = FSharpAsync.StartChild<string>(currentLocation, null);
        FSharpFunc<FSharpAsync<string>, FSharpAsync<Unit>> binder = new CurrentLocationChildStarted(this.@this, currentLocationText);
        return AsyncPrimitives.MakeAsync<Unit>(new StartChildBind(computation, binder));
      }
    }
    /// <summary>
    /// Exception handler for the whole refresh chain, so it also covers failures in the text update
    /// after the sleep. It stops the animation and returns Some with a finished computation. Some
    /// marks the exception as handled, so the refresh completes normally and leaves the location
    /// text unchanged.
    /// </summary>
    [Serializable]
    internal sealed class CurrentLocationFetchFailed : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      internal CurrentLocationFetchFailed(EditLocationDialog @this)
      {
        this.@this = @this;
      }
      public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception exception)
      {
        this.@this.stopAnimation();
        return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
      }
    }
    /// <summary>
    /// Runs the delayed fetch chain under the caller's activation context. Any exception from it
    /// goes to CurrentLocationFetchFailed.
    /// </summary>
    [Serializable]
    internal sealed class CurrentLocationTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      internal CurrentLocationTryWith(EditLocationDialog @this, FSharpAsync<Unit> computation)
      {
        this.@this = @this;
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new CurrentLocationFetchFailed(this.@this));
      }
    }
    /// <summary>
    /// Entry point of the refresh, given the text shown before the lookup. Delay builds the fetch
    /// chain lazily and CurrentLocationTryWith guards it, so nothing runs until the returned
    /// computation is started.
    /// </summary>
    [Serializable]
    internal sealed class CurrentLocationUpdate : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      /// <summary>
      /// Captured text that travels unchanged through the fetch steps to the comparison in
      /// CurrentLocationReceived.
      /// </summary>
      public string currentLocationText;
      internal CurrentLocationUpdate(EditLocationDialog @this, string currentLocationText)
      {
        this.@this = @this;
        this.currentLocationText = currentLocationText;
      }
      public override FSharpAsync<Unit> Invoke(Unit unit)
      {
        FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CurrentLocationFetch(this.@this, currentLocationText));
        return AsyncPrimitives.MakeAsync<Unit>(new CurrentLocationTryWith(this.@this, computation));
      }
    }
    /// <summary>
    /// Same populated query as LocationPopulatedCheck, wrapped as a parameterless bool function
    /// that reads the dialog on each call.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ThirdLocationPopulatedCheck
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public EditLocationDialog @this;
      internal ThirdLocationPopulatedCheck(EditLocationDialog @this)
      {
        this.@this = @this;
      }
      internal bool Invoke()
      {
        return this.@this.isLocationPopulated();
      }
    }
  }
}
