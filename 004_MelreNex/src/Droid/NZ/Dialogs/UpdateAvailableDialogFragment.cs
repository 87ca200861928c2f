/*
 * Shows a cancelable "update available" alert that can quote a deadline and offers Update, Remind
 * tomorrow and Ignore. Each choice, and the OnCancel callback, finishes the host activity. The
 * optional deadline is carried in Arguments so it survives re-creation. Update opens the app's
 * Play Store page, falling back from the market: scheme to the web address if starting the first
 * intent throws.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Util;


namespace MelreNex.Droid.NZ.Dialogs
{
    public class UpdateAvailableDialogFragment: DialogFragment, IDialogInterfaceOnCancelListener
    {
        /// <summary>
        /// Null means there is no deadline, and the general message without a date is shown.
        /// </summary>
        private DateTime? _deadline;
        private ILogger _logger;

        public UpdateAvailableDialogFragment()
        {
            Cancelable = true;
        }

        public UpdateAvailableDialogFragment(DateTime? deadline)
        {
            _deadline = deadline;
            // When there is no deadline the bundle stays empty, so OnCreateDialog finds no
            // "deadline" key and leaves _deadline null.
            var args = new Bundle();
            if (deadline.HasValue)
            {
                args.PutLong("deadline", deadline.Value.ToBinary());
            }
            Arguments = args;
            Cancelable = true;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The logger is resolved from the MvvmCross container here, and every button handler
            // runs later, so they can all use it.
            _logger = Mvx.Resolve<ILogger>();

            if (Arguments != null && Arguments.ContainsKey("deadline"))
            {
                _deadline = DateTime.FromBinary(Arguments.GetLong("deadline"));
            }

            // The no-dim theme variant is applied to the host activity before the builder uses it.
            Activity.SetTheme(Resource.Style.de_dialog_theme_nodim);

            var alertDialogBuilder = new AlertDialog.Builder(Activity);
            alertDialogBuilder.SetTitle(Resource.String.update_available_title);

            if (_deadline.HasValue)
            {
                var deadlineDate = Mvx.Resolve<ITimeManager>().ToLocalDateTime(_deadline.Value);

                // The deadline is converted through ITimeManager.ToLocalDateTime and formatted as
                // "MMM dd yyyy h:mm tt". For example, 15:30 local time on the 5th of March gives
                // "Mar 05", the four-digit year, then "3:30 PM", which fills the resource's format
                // argument.
                alertDialogBuilder.SetMessage(Resources.GetString(Resource.String.update_available_body_deadline, deadlineDate.ToString("MMM dd yyyy h:mm tt")));
            }
            else
            {
                alertDialogBuilder.SetMessage(Resource.String.update_available_body);
            }

            alertDialogBuilder.SetPositiveButton(
                Resource.String.update,
                (sender, args) =>
                {
                    // If starting the market: intent throws, for example with
                    // ActivityNotFoundException when no app can handle it, the same package page
                    // opens through the web address. The error is logged after that fallback
                    // starts.
                    try
                    {
                        _logger.LogMessage($"Starting google play with search parameter id={Activity.PackageName}", LogLevel.Info, "MelreNex");
                        Activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + Activity.PackageName)));
                    }
                    catch (Exception e)
                    {
                        Activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + Activity.PackageName)));
                        _logger.LogMessage($"Error starting google play market app: {e.Message}", LogLevel.Error, "MelreNex");
                    }
                    finally
                    {
                        // The finally block finishes the host whichever path ran, even when the
                        // fallback itself throws.
                        Activity.Finish();
                    }
                });

            alertDialogBuilder.SetNeutralButton(Resource.String.update_remind_tomorrow,
                (sender, args) =>
                {
                    // Stores the time manager's current time plus one day as the reminder date;
                    // for example, 09:00 now is stored as 09:00 the next day.
                    AppUtils.SetUpdateReminderDate(Activity, Mvx.Resolve<ITimeManager>().CurrentDateTime.AddDays(1));
                    Activity.Finish();
                });

            alertDialogBuilder.SetNegativeButton(Resource.String.update_ignore,
                (sender, args) =>
                {
                    Activity.Finish();
                });

            return alertDialogBuilder.Create();
        }

        /// <summary>
        /// Finishes the host activity, as every button does.
        /// </summary>
        public void OnCancel(IDialogInterface arg0)
        {
            Activity.Finish();
        }
    }
}
