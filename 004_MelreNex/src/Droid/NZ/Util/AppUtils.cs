/*
 * Keeps the app-update state in default shared preferences and starts or dismisses the update
 * screen. That state is a status code, an optional deadline and a reminder date. SetUpdateModel
 * and ClearUpdateModel turn the status into a code through ICommonFunctions, and GetUpdateModel
 * maps it back with the matching call. Deadlines and reminder dates are stored as ISO 8601
 * strings. StartUpdateScreen passes the mandatory flag and the deadline to the screen as intent
 * extras. KillUpdateScreen sends a broadcast limited to this package. Writes use Apply, which
 * updates the in-memory preferences at once and writes to disk in the background.
 */
using Android.App;
using Android.Content;
using Android.Preferences;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;

namespace MelreNex.Droid.NZ.Util
{
    public class AppUtils
    {
        public static void StartUpdateScreen(Android.Content.Context context, bool isMandatory, DateTime? deadline = null)
        {
            // Logged as a warning, with the "Mandatory " prefix only when isMandatory is true.
            Mvx.Resolve<ILogger>().LogMessage($"{(isMandatory ? "Mandatory " : "")}Update found", LogLevel.Warn, "GARROTODriver.BaseApplicationSyncService");

            var intent = new Intent(context, typeof(MelreNex.Droid.NZ.Activities.UpdateScreenActivity));
            // A context that is not an activity, such as a service or the application, can only
            // start an activity in a new task, so the NewTask flag is added there.
            if (!(context is Activity))
            {
                intent.AddFlags(ActivityFlags.NewTask);
            }
            intent.PutExtra("GARROTODriver.AppUpdateMandatory", isMandatory);

            if (deadline.HasValue)
            {
                // The deadline travels as an ISO 8601 string rather than a DateTime, so the
                // receiving screen has to parse it back.
                intent.PutExtra("GARROTODriver.AppUpdateDeadline", deadline.Value.ToIso8601Format());
            }

            context.StartActivity(intent);
        }

        public static void KillUpdateScreen(Android.Content.Context context)
        {
            var intent = new Intent();
            // Setting the package keeps the broadcast inside this app. A receiver only gets it if
            // it listens for this exact action string.
            intent.SetPackage(context.PackageName);
            intent.SetAction("com.garroto.driver.kill_update_screen");
            context.SendBroadcast(intent);
        }
        
        public static UpdateModel GetUpdateModel(Activity activity)
        {
            try
            {
                // A destroyed or finishing activity yields null instead of a model, so callers
                // must handle null. A null activity throws here and ends up in the catch below.
                if (activity.IsDestroyed || activity.IsFinishing)
                    return null;
                
                var sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(activity);

                var updateModel = new UpdateModel();
                var commonFunctions = Mvx.Resolve<ICommonFunctions>();
                updateModel.Status = commonFunctions.GetUpdateStatusByCode(sharedPreferences.GetString(Constants.PREF_APP_VERSION_STATUS, string.Empty));
                updateModel.Deadline = DateUtil.FromIso8601Format(sharedPreferences.GetString(Constants.PREF_APP_VERSION_DEADLINE, string.Empty));

                return updateModel;
            }
            catch (Exception e)
            {
                // Any failure is reported along with the state of the activity, and null is
                // returned. The first property records whether the activity was null, and the
                // guard below skips reading members of a null activity.
                var properties = new Dictionary<string, string>
                {
                    { "contextIsDefined", $"{activity != null}" }
                };
                if (activity != null)
                {
                    properties.Add("contextType", activity.GetType().ToString());
                    properties.Add("isActivityContextDestroyed", activity.IsDestroyed.ToString());
                    properties.Add("isActivityContextFinishing", activity.IsFinishing.ToString());
                }
                Mvx.Resolve<IAppCenterUtils>().Report(e, properties);
                return null;
            }
        }

        public static void SetUpdateModel(Android.Content.Context context, UpdateModel updateModel)
        {
            var sharedPreferencesEditor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();

            var commonFunctions = Mvx.Resolve<ICommonFunctions>();
            sharedPreferencesEditor.PutString(Constants.PREF_APP_VERSION_STATUS, commonFunctions.GetUpdateStatusCode(updateModel.Status));

            // Without a deadline an empty string is written, so an earlier deadline is overwritten
            // rather than left behind.
            if (updateModel.Deadline.HasValue)
                sharedPreferencesEditor.PutString(Constants.PREF_APP_VERSION_DEADLINE, updateModel.Deadline.Value.ToIso8601Format());
            else
                sharedPreferencesEditor.PutString(Constants.PREF_APP_VERSION_DEADLINE, string.Empty);
            sharedPreferencesEditor.Apply();
        }

        public static void ClearUpdateModel(Android.Content.Context context)
        {
            var sharedPreferencesEditor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();
            // Resets the status to the code for UpdateStatus.None and blanks the deadline. The
            // reminder date is left as it is.
            sharedPreferencesEditor.PutString(Constants.PREF_APP_VERSION_STATUS, commonFunctions.GetUpdateStatusCode(UpdateStatus.None));
            sharedPreferencesEditor.PutString(Constants.PREF_APP_VERSION_DEADLINE, string.Empty);
            sharedPreferencesEditor.Apply();
        }

        public static DateTime GetUpdateReminderDate(Android.Content.Context context)
        {
            // No reminder set yet reads as the earliest date, so the update is offered at once.
            return DateUtil.FromIso8601Format(PreferenceManager.GetDefaultSharedPreferences(context)
                .GetString(Constants.PREF_APP_VERSION_UPDATE_REMINDER_DATE, DateTime.MinValue.ToIso8601Format()));
        }

        /// <summary>
        /// Stored as ISO 8601, the same format GetUpdateReminderDate parses with
        /// DateUtil.FromIso8601Format.
        /// </summary>
        public static void SetUpdateReminderDate(Android.Content.Context context, DateTime date)
        {
            var sharedPreferencesEditor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            sharedPreferencesEditor.PutString(Constants.PREF_APP_VERSION_UPDATE_REMINDER_DATE, date.ToIso8601Format());
            sharedPreferencesEditor.Apply();
        }
    }
}
