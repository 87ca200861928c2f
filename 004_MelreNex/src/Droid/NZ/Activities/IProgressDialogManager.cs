/*
 * Shows a progress dialog with no text, a message, or a title and message, each given as int
 * values named as string resources or as plain strings; HideProgressDialog dismisses it.
 */
using Android.App;
using Cirrious.MvvmCross.Droid.FullFragging.Fragments;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Managers;

namespace MelreNex.Droid.NZ.Activities
{
    public interface IProgressDialogManager
    {
        void ShowProgressDialog();

        void ShowProgressDialog(int messageStringRes);

        void ShowProgressDialog(int titleStringRes, int messageStringRes);

        void ShowProgressDialog(string messageStringRes);

        void ShowProgressDialog(string title, string message);

        void HideProgressDialog();
    }
}
