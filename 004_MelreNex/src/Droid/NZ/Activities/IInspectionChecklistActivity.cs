/*
 * Contract for a checklist screen: it exposes its Activity as a context and takes a write-only
 * failure flag.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Runtime;

namespace MelreNex.Droid.NZ.Activities
{
    public interface IInspectionChecklistActivity
    {
        Activity ActivityContext { get; set; }
        bool HasAnyItemBeenMarkedAsFailure{ set; }
    }
}
