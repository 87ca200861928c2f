/*
 * Abstract base over MvxDialogFragment that adds no members of its own; the date and time picker
 * fragments derive from it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;

namespace MelreNex.Droid.NZ.Dialogs
{
    public abstract class BaseDialogFragment : MvxDialogFragment  
    {
        protected BaseDialogFragment()
        {
        }
    }
}
