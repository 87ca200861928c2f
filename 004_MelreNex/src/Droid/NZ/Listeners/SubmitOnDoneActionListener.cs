/*
 * Turns the keyboard Done action on a text field into a click on the supplied button, so
 * submitting from the keyboard runs the same handler as tapping it.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace MelreNex.Droid.NZ.Listeners
{
    public class SubmitOnDoneActionListener : Java.Lang.Object, TextView.IOnEditorActionListener
    {
        private Button submitButton;

        public SubmitOnDoneActionListener(Button submitButton)
        {
            this.submitButton = submitButton;
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            if (actionId == ImeAction.Done)
            {
                submitButton.PerformClick();
                return true;
            }
            // Returning false lets other editor actions keep their default behaviour.
            return false;
        }
    }
}
