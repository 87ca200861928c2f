/*
 * Contract for an editable logbook day screen: it exposes its context and edit-mode state, says
 * whether entries may be removed, and removes an entry by string id.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Services;

namespace MelreNex.Droid.NZ.Activities
{
    public interface ILogbookEditableDayViewScreenActivity
    {
        Context Context { get; }
        bool IsInEditMode { get; }
		void RemoveEntry(string id);
		bool AllowRemoveEntry { get; }
    }
}
