/*
 * Static Android UI helpers convert density values, read screen width, vibrate, render a view to a
 * PNG stream, write and read files in the app's personal folder, validate odometer, email and
 * licence input, and build list-row text and drawables for logbook entries. The odometer
 * validators resolve services through Mvx and read Main.Current, so the container and Main.Current
 * must be ready before they are called. The ref-based validators report through their ref
 * parameters, and distanceConfirmed carries state between calls: once a check sets it true, the
 * next call with it still true accepts the reading without rerunning the range checks.
 */
namespace MelreNex.Droid.NZ.Controls
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.Graphics;
	using Android.Graphics.Drawables;
	using Android.Media;
	using Android.OS;
	using Android.Util;
	using Android.Views;
	using Android.Views.Animations;
	using Android.Widget;
	using MelreNex.Core.Shared.Enums;
	using MelreNex.Core.Shared.Managers.Interfaces;
	using MelreNex.Core.Shared.Models;
	using MelreNex.Core.Shared.Utils;
	using MelreNex.Core.Shared.Utils.Interfaces;
	using Cirrious.CrossCore;
	using Environment = System.Environment;
	using Path = System.IO.Path;

	public class ViewHelper
	{
		/// <summary>
		/// Prefixed, with a space, to each note by FormatNotesForDisplay.
		/// </summary>
		public const string BULLET_CHAR = "•";

		/// <summary>
		/// Multiplies by the display density, so 10 at density 2.0 returns 20.
		/// </summary>
		public static float GetDIPValue(Context activity, float pixelValue)
		{
			return activity.Resources.DisplayMetrics.Density * pixelValue;
		}

		public static int GetDeviceWidth(Context context)
		{
			// If the context is null or has no window manager or display, the metrics stay at
			// their defaults and 0 is returned; a non-null context must be an Activity, or the
			// cast throws.
			var metrics = new DisplayMetrics();
			if (context != null && ((Activity)context).WindowManager != null && ((Activity)context).WindowManager.DefaultDisplay != null)
			{
				((Activity)context).WindowManager.DefaultDisplay.GetMetrics(metrics);
			}

			return metrics.WidthPixels;
		}

		public static void VibrateDevice(Context context, long duration)
		{
			var vibs = (Vibrator)context.GetSystemService(Context.VibratorService);
			// On devices without a vibrator the call does nothing.
			if (vibs.HasVibrator)
			{
				vibs.Vibrate(duration);
			}
		}

		public static Bitmap GetBitmapFromView(int width, int height, View view)
		{
			// The bitmap has the given size rather than the view's, so the view is clipped to it;
			// Argb4444 stores 16 bits per pixel.
			Bitmap returnedBitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb4444);
			Canvas canvas = new Canvas(returnedBitmap);
			view.Draw(canvas);
			return returnedBitmap;
		}

		/// <summary>
		/// Returns a read-only stream positioned at the start of the PNG bytes, or null if
		/// compression or copying throws.
		/// </summary>
		public static MemoryStream GetStreamFromBitmap(Bitmap bitmap)
		{
			try
			{
				var stream = new MemoryStream();
				bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
				stream.Flush();

				// The bytes are copied into a second, non-writable stream so the caller reads from
				// position 0 without rewinding.
				var stream2 = new MemoryStream(stream.ToArray(), false);
				stream.Close();
				return stream2;
			}
			catch (Exception ex)
			{
			}

			return null;
		}

		public static string GetPopupTitleBasedOnEvent(LogbookEventType eventType)
		{
			string result = string.Empty;
			// Event types without a case return an empty string.
			switch (eventType)
			{
				case LogbookEventType.StartShift: result = "Start On"; break;
				case LogbookEventType.EndShift: result = "Start On"; break;
				case LogbookEventType.StartDriving: result = "Start Driving"; break;
				default: break;
			}

			return result;
		}

		/// <summary>
		/// Checks run in order and the first failing one sets message and proceed = false, then
		/// returns; if all pass, message stays empty and proceed keeps the caller's value. For
		/// example, with a threshold of 500 and a current-vehicle reading of 10000, entering 10600
		/// gives 600 &gt; 500, so a confirmation message is set with distanceConfirmed = true, and
		/// calling again with that flag returns at once.
		/// </summary>
		public static void ValidateOdometerValue(Context context, Double lastOdoReading, string odoText, ref bool proceed, ref bool distanceConfirmed, ref string message)
		{
			var common = Mvx.Resolve<ICommonFunctions>();
            var vehicleMan = Mvx.Resolve<IVehicleManager>();

            message = string.Empty;
            var countryCode = Mvx.Resolve<IAppConfigurationManager>().CountryCode;

            // Only the exact text "0" is caught here; "00" passes on and is caught after
            // conversion.
            if (string.IsNullOrEmpty(odoText) || odoText == "0")
			{
				message = context.GetString(Resource.String.Trip_Alert_ODOMETER_INVALID);
				proceed = false;
				return;
			}

			// A reading the user has already confirmed skips every range and distance check.
			if (distanceConfirmed)
			{
				return;
			}

			string displayOdo = string.Empty;
			Double newReadingKm = LocalisedDistance.ConvertToKmFromUserInput(countryCode, Convert.ToDouble(odoText));
			if (newReadingKm == 0)
			{
				message = context.GetString(Resource.String.Trip_Alert_ODOMETER_INVALID);
				proceed = false;
				distanceConfirmed = false;
				return;
			}

			// Readings above 9,999,999 km are rejected.
			if (newReadingKm > 9999999)
			{
				message = context.GetString(Resource.String.Trip_Alert_BIGGER);
				proceed = false;
				distanceConfirmed = false;
				return;
			}

			// A lower reading is not final: distanceConfirmed = true lets a repeated call accept
			// it. The message shows the previous reading converted back to the user's unit with
			// two decimals.
			if (newReadingKm < lastOdoReading)
			{
				displayOdo = string.Format(
					"{0} {1}",
					common.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(countryCode, lastOdoReading, 2)),
					LocalisedDistance.GetDistanceUnit(countryCode));

				message = string.Format(context.GetString(Resource.String.Trip_Alert_LOWER), displayOdo);
				proceed = false;
				distanceConfirmed = true;
				return;
			}

			// The jump is measured from the current vehicle's stored reading, not from the
			// lastOdoReading argument, and the threshold is formatted into the message as a raw
			// number.
			if (newReadingKm - vehicleMan.CurrentVehicle.LastOdoReading > Main.Current.DistanceCheckThreshold)
			{
				displayOdo = string.Format(
					"{0} {1}",
					common.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(countryCode, Main.Current.DistanceCheckThreshold, 2)),
					LocalisedDistance.GetDistanceUnit(countryCode));

				message = string.Format(context.GetString(Resource.String.Trip_Alert_DISTANCE_CONFIRMATION), Main.Current.DistanceCheckThreshold);
				proceed = false;
				distanceConfirmed = true;
				return;
			}
		}
		/// <summary>
		/// Variant taking vehicle flags. Unlike the method above, a zero km reading falls through
		/// to later checks.
		/// </summary>
		public static void ValidateOdometerValueUs(Context context, Double lastOdoReading, string odoText, ref bool proceed, ref bool distanceConfirmed, ref string message, bool isNonDepoVehicle = false, bool isToDrive =false, bool isNewVehicle = false)
		{
			// Same order of checks as ValidateOdometerValue, with vehicle flags controlling which
			// comparisons apply.
			var common = Mvx.Resolve<ICommonFunctions>();
			var vehicleMan = Mvx.Resolve<IVehicleManager>();
			message = string.Empty;

			if (string.IsNullOrEmpty(odoText) || odoText == "0")
			{
				message = context.GetString(Resource.String.Trip_Alert_ODOMETER_INVALID);
				proceed = false;
				return;
			}

			if (distanceConfirmed)
			{
				return;
			}
			// The country code is resolved only after the early returns.
			var countryCode = Mvx.Resolve<IAppConfigurationManager>().CountryCode;

			string displayOdo = string.Empty;
			Double newReadingKm = LocalisedDistance.ConvertToKmFromUserInput(countryCode, Convert.ToDouble(odoText));
			if (newReadingKm == 0)
			{
				message = context.GetString(Resource.String.Trip_Alert_ODOMETER_INVALID);
				proceed = false;
				distanceConfirmed = false;
			}

			if (newReadingKm > 9999999)
			{
				message = context.GetString(Resource.String.Trip_Alert_BIGGER);
				proceed = false;
				distanceConfirmed = false;
				return;
			}

			// For a new vehicle a reading below the previous one is accepted without asking.
			if (!isNewVehicle && newReadingKm < lastOdoReading)

			{
				displayOdo = string.Format(
				"{0} {1}",
				common.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(countryCode, lastOdoReading, 2)),
				LocalisedDistance.GetDistanceUnit(countryCode));

				message = string.Format(context.GetString(Resource.String.Trip_Alert_LOWER), displayOdo);
				proceed = false;
				distanceConfirmed = true;
				return;
			}

			// For a non-depot vehicle an unchanged reading needs confirmation, with a fixed
			// English message instead of a resource string.
			if (isNonDepoVehicle && newReadingKm == lastOdoReading)
			{
				proceed = false;
				message = "Please check Distance Reading is accurate.";
				distanceConfirmed = true;
				return;
			}

			// The last check, so no return is needed; a value equal to the threshold passes.
			if (newReadingKm - vehicleMan.CurrentVehicle.LastOdoReading > Main.Current.DistanceCheckThreshold)
			{
				message = string.Format(context.GetString(Resource.String.Trip_Alert_DISTANCE_CONFIRMATION_US), Main.Current.DistanceCheckThreshold);
				proceed = false;
				distanceConfirmed = true;
			}
		}

		/// <summary>
		/// Checks only the reading itself, not against earlier readings; returns true when no error
		/// was set, so "0", empty text or a reading over 9,999,999 km after conversion return
		/// false.
		/// </summary>
		public static bool ValidateOdometerValue(Context context, string odoText, out string error)
		{
			var common = Mvx.Resolve<ICommonFunctions>();
			error = null;
			if (string.IsNullOrEmpty(odoText) || odoText == "0")
			{
				error = context.GetString(Resource.String.Trip_Alert_ODOMETER_INVALID);
			}
			else
			{
				var countryCode = Mvx.Resolve<IAppConfigurationManager>().CountryCode;

				string displayOdo = string.Empty;
				Double newReadingKm = LocalisedDistance.ConvertToKmFromUserInput(countryCode, Convert.ToDouble(odoText));
				if (newReadingKm == 0)
				{
					error = context.GetString(Resource.String.Trip_Alert_ODOMETER_INVALID);
				}
				else if (newReadingKm > 9999999)
				{
					error = context.GetString(Resource.String.Trip_Alert_BIGGER);
				}
			}

			return string.IsNullOrEmpty(error);
		}

        public static bool ValidateEmail(String email)
		{
			// The address must start and end its local part with a letter or digit, have one or
			// more dot-terminated domain labels and end with 2 to 9 letters; Regex.Match throws on
			// a null email.
			const String regExp = @"^([0-9a-zA-Z]([-\.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$";
			var match = Regex.Match(email, regExp);
			if (!match.Success)
			{
				return false;
			}

			return true;
		}

		public static bool ValidateNZDriverLicenceNo(string licenseNo)
		{
			// Input is uppercased first, so "ab123456" matches two letters followed by six digits;
			// a null licence number throws.
			const String regExp = @"^([A-Z]{2}\d{6})$";
			var match = Regex.Match(licenseNo.ToUpper(), regExp);
			if (!match.Success)
			{
				return false;
			}

			return true;
		}

		public static Java.IO.File CreateFileFromBytes(byte[] bytes, String filename)
		{
			// Files live in the app's personal folder under the given name, so an existing file of
			// that name is replaced.
			var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), filename);

			try
			{
				if (File.Exists(path))
				{
					// A failed delete is ignored, and FileMode.Create below truncates any existing
					// file anyway.
					File.Delete(path);
				}
			}
			catch (Exception ex)
			{
				// Cannot delete the file
			}

			// if we do not dispose of this stream Android will say the file is in use
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
				fileStream.Write(bytes, 0, bytes.Length);
				fileStream.Flush();
			}
			finally
			{
				try
				{
					// If the stream was never opened, Close throws on null and is swallowed here,
					// and the original write exception still propagates.
					fileStream.Close();
				}
				catch (Exception ex)
				{
				}
			}

			var capturedFile = new Java.IO.File(path);
			// Passing false as the second argument makes the file readable by every user, not only
			// the owner.
			capturedFile.SetReadable(true, false);

			return capturedFile;
		}

		public static Java.IO.File GetFileFromStorage(string filename)
		{
			// Returns null when no file of that name exists, with no other checks.
			var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), filename);
			if (File.Exists(path))
			{
				var capturedFile = new Java.IO.File(path);
				capturedFile.SetReadable(true, false);
				return capturedFile;
			}

			return null;
		}

		/// <summary>
		/// Joins notes as bullet lines separated by newlines, so notes "A" and "B" give "• A\n• B";
		/// a null or empty list gives an empty string.
		/// </summary>
		public static string FormatNotesForDisplay(List<LogbookNote> notes)
		{
			var result = new StringBuilder();
			if (notes != null)
			{
				foreach (var note in notes)
				{
					// Only the first note lacks a leading newline, because after it the builder
					// always holds at least "• ".
					if (string.IsNullOrWhiteSpace(result.ToString()))
					{
						result.Append(BULLET_CHAR + " " + note.Note);
					}
					else
					{
						result.Append("\n" + BULLET_CHAR + " " + note.Note);
					}
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Drawable padding is added to the view's existing padding, so a left padding of 8 with a
		/// drawable inset of 4 gives 12.
		/// </summary>
		public static void SetBackgroundAndKeepPadding(View view, Drawable backgroundDrawable)
		{
			Rect outRect = new Rect();
			backgroundDrawable.GetPadding(outRect);

			// The sums are computed before the background is set, because setting a background can
			// replace the view's padding with the drawable's own.
			int topPadding = view.PaddingTop + outRect.Top;
			int leftPadding = view.PaddingLeft + outRect.Left;
			int rightPadding = view.PaddingRight + outRect.Right;
			int bottomPadding = view.PaddingBottom + outRect.Bottom;

			view.SetBackgroundDrawable(backgroundDrawable);
			view.SetPadding(leftPadding, topPadding, rightPadding, bottomPadding);
		}

		/// <summary>
		/// Only activities that accept the default category count, as they do when an implicit
		/// intent is started.
		/// </summary>
		public static bool IsIntentResolvable(Context ctx, Intent intent)
		{
			// Verify that the intent will resolve to an activity
			return ctx.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly).Count > 0;
		}

		/// <summary>
		/// Both StartTime and EndTime must have values, because .Value is read below; the duration
		/// uses the CleanTime result of each.
		/// </summary>
		public static LogbookListItemViewInfo GetListItemViewInfo(LogbookEntryWrapper item, CountryCode countryCode)
		{
			var common = Mvx.Resolve<ICommonFunctions>();
			var duration = common.CleanTime(item.EndTime.GetValueOrDefault()).Subtract(common.CleanTime(item.StartTime.GetValueOrDefault()));
			var durationText = common.FormatDuration(duration.TotalSeconds);

            var eventTypeText = "";
            // NZ labels come from the rules strategy, others from LabelUtil.
            if (countryCode == CountryCode.NZ )
            {                
              eventTypeText = Main.Current.LogbookRulesStrategy.LogbookLabels.GetEventTypeLabel(item.EventType);
            }
            else
            {
                eventTypeText = LabelUtil.GetEventTypeLabel(item.EventType);
            }
                         

			// Manual entries get a "Manual / " prefix on the combined text for the duty, driving,
			// other, night and off-duty cases.
			var entrySource = item.EntryType == LogbookEntryType.Manual ? "Manual / " : string.Empty;
			var timeText = item.StartTime.Value.ToString(Main.TIME_FORMAT);

			var viewInfo = new LogbookListItemViewInfo();
			// Only the day of month is compared; when it differs, both ends show date and time
			// without the year.
			if (item.StartTime.Value.Day == item.EndTime.Value.Day)
			{
				viewInfo.FromToDurationTextWithDate = timeText + " - " + item.EndTime.Value.ToString(Main.TIME_FORMAT);
			}
			else
			{                
                string format = Main.DATETIME_NOYEAR_FORMAT ;
					
                viewInfo.FromToDurationTextWithDate = item.StartTime.Value.ToString(format)
					                                  + " - " + item.EndTime.Value.ToString(format);
           }

			// The time-only range looks like "2:05PM - 4:30PM".
			viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt") + " - " + item.EndTime.Value.ToString("h:mmtt");

			viewInfo.EventTypeText = eventTypeText;
			viewInfo.DurationText = durationText;

			// Event types without a case keep the default view info: resource ids 0 and a null
			// combined text.
			switch (item.EventType)
			{
				case LogbookEventType.StartShift:
				case LogbookEventType.EndShift:
					viewInfo.EventTypeWithDurationText = entrySource + eventTypeText + " (" + durationText + ")";
					viewInfo.ImageResourceId = Resource.Drawable.event_on_duty;
					viewInfo.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ?
						Resource.Drawable.EntryCellOnDutyRed : Resource.Drawable.EntryCellOnDutyBlue;
					break;
				// The violation text stays empty unless the VIOLATION_TYPE attribute has a value;
				// every type except "OVERWORK" is shown at its start time only, with no duration.
				case LogbookEventType.ViolationRelated:
					var labels = Main.Current.LogbookRulesStrategy.LogbookLabels;
					var violationType = common.GetAttributeValue(item.Attributes, "VIOLATION_TYPE");
					var durationUnexplained = Main.Current.LogbookViolationBehavior.GetDutyPeriodViolationTextAttribute(item.Attributes);

					var viewTextToReturn = string.Empty;
					var vm = Mvx.Resolve<Core.Shared.Managers.Interfaces.ILogbookRuleManager>();
					labels.GetViolationTypeText(Main.Current.DriverState.CurrentRule, violationType, durationUnexplained);

					viewInfo.EventTypeWithDurationText = viewTextToReturn;
					viewInfo.EventTypeText = viewTextToReturn;
					viewInfo.ImageResourceId = Resource.Drawable.event_violation;
					viewInfo.BackgroundResourceId = Resource.Drawable.EntryCellViolation;

					if (!violationType.Equals("OVERWORK"))
					{
						viewInfo.FromToDurationTextWithDate = timeText;
						viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt");
						viewInfo.DurationText = string.Empty;
					}

					if (!string.IsNullOrEmpty(violationType))
					{
						viewTextToReturn = labels.GetViolationTypeText(Main.Current.DriverState.CurrentRule, violationType, durationUnexplained);
						viewInfo.EventTypeText = viewTextToReturn;
						viewInfo.EventTypeWithDurationText = viewInfo.EventTypeText;
                    }

					// A zero duration formatted as "0m" is blanked.
					if ("0m".Equals(viewInfo.DurationText))
					{
						viewInfo.DurationText = string.Empty;
					}
					break;
				case LogbookEventType.Driving:
					viewInfo.EventTypeWithDurationText = entrySource + eventTypeText + " (" + durationText + ")";
					viewInfo.ImageResourceId = Resource.Drawable.event_driving;
					viewInfo.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ?
						Resource.Drawable.EntryCellDriveRed : Resource.Drawable.EntryCellDriveBlue;
					break;
				case LogbookEventType.Other:
					viewInfo.EventTypeWithDurationText = entrySource + eventTypeText;
					viewInfo.DurationText = string.Empty;
					viewInfo.FromToDurationTextWithDate = timeText;
					viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt");
					viewInfo.ImageResourceId = Resource.Drawable.event_other;
					viewInfo.BackgroundResourceId = Resource.Drawable.EntryCellOther;
					break;
				case LogbookEventType.NightRest:
					// In NZ a night rest is shown as a single point in time; elsewhere it shows
					// its duration.
					if (countryCode == CountryCode.NZ)
					{
						viewInfo.EventTypeWithDurationText = entrySource + eventTypeText;
						viewInfo.DurationText = string.Empty;
						viewInfo.FromToDurationTextWithDate = timeText;
						viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt");
					}
					else
					{
						viewInfo.EventTypeWithDurationText = entrySource + eventTypeText + " (" + durationText + ")";
					}
					viewInfo.ImageResourceId = Resource.Drawable.event_night_rest;
					viewInfo.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ?
						Resource.Drawable.EntryCellNightRed : Resource.Drawable.EntryCellNightBlue;
					break;
				case LogbookEventType.OffDuty:
				case LogbookEventType.PersonalConveyance:
					// Off-duty and personal conveyance share one icon and reuse the night-rest
					// backgrounds.
					viewInfo.EventTypeWithDurationText = entrySource + eventTypeText + " (" + durationText + ")";
					viewInfo.ImageResourceId = Resource.Drawable.event_pc;
					viewInfo.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ?
						Resource.Drawable.EntryCellNightRed : Resource.Drawable.EntryCellNightBlue;
					break;
				case LogbookEventType.Depot:
					viewInfo.EventTypeWithDurationText = eventTypeText;
					viewInfo.DurationText = string.Empty;
					viewInfo.FromToDurationTextWithDate = timeText;
					viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt");
					viewInfo.ImageResourceId = Resource.Drawable.event_depot;
					viewInfo.BackgroundResourceId = Resource.Drawable.EntryCellDepot;
					break;
				case LogbookEventType.Ferry:
					viewInfo.EventTypeWithDurationText = eventTypeText;
					viewInfo.DurationText = string.Empty;
					viewInfo.FromToDurationTextWithDate = timeText;
					viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt");
					viewInfo.ImageResourceId = Resource.Drawable.event_ferry;
					viewInfo.BackgroundResourceId = Resource.Drawable.EntryCellFerry;
					break;
				case LogbookEventType.YardMove:
					viewInfo.EventTypeWithDurationText = eventTypeText;
					viewInfo.DurationText = string.Empty;
					viewInfo.FromToDurationTextWithDate = timeText;
					viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt");
					viewInfo.ImageResourceId = Resource.Drawable.event_yard_move;
					viewInfo.BackgroundResourceId = Resource.Drawable.EntryCellDriveBlue;
					break;
				case LogbookEventType.Adverse:
				case LogbookEventType.Adverse2:
					viewInfo.EventTypeText = viewInfo.EventTypeText;
					viewInfo.EventTypeWithDurationText = eventTypeText;

					// Only Adverse appends the SNAPSHOT_ID attribute to both texts; Adverse2
					// instead changes the icon.
					if (item.EventType == LogbookEventType.Adverse)
					{
						var reason = common.GetAttributeValue(item.Attributes, "SNAPSHOT_ID");
						viewInfo.EventTypeText = viewInfo.EventTypeText + " - " + reason;
						viewInfo.EventTypeWithDurationText = viewInfo.EventTypeWithDurationText + " - " + reason;
					}

					viewInfo.DurationText = string.Empty;
					viewInfo.FromToDurationTextWithDate = timeText;
					viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt");
					viewInfo.ImageResourceId = item.EventType == LogbookEventType.Adverse2 ?
						Resource.Drawable.event_mechanical_breakdown : Resource.Drawable.event_adverse;
					viewInfo.BackgroundResourceId = Resource.Drawable.EntryCellAdverse;
					break;
				// Authorised and Waiting share one background and differ only in icon.
				case LogbookEventType.Authorised:
					viewInfo.DurationText = string.Empty;
					viewInfo.EventTypeWithDurationText = eventTypeText;
					viewInfo.FromToDurationTextWithDate = timeText;
					viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt");
					viewInfo.ImageResourceId = Resource.Drawable.event_waiting_authorised;
					viewInfo.BackgroundResourceId = Resource.Drawable.EntryCellWaiting;
					break;
				case LogbookEventType.Waiting:
					viewInfo.DurationText = string.Empty;
					viewInfo.EventTypeWithDurationText = eventTypeText;
					viewInfo.FromToDurationTextWithDate = timeText;
					viewInfo.FromToDurationTextNoDate = item.StartTime.Value.ToString("h:mmtt");
					viewInfo.ImageResourceId = Resource.Drawable.event_waiting_unauthorised;
					viewInfo.BackgroundResourceId = Resource.Drawable.EntryCellWaiting;
					break;
			}

			return viewInfo;
		}
	}

	/// <summary>
	/// Holds the display data GetListItemViewInfo builds for one logbook row; Tag is never set by
	/// it.
	/// </summary>
	public class LogbookListItemViewInfo
	{
		public string EventTypeText { get; set; }

		public string EventTypeWithDurationText { get; set; }

		public string FromToDurationTextWithDate { get; set; }

		public string FromToDurationTextNoDate { get; set; }

		/// <summary>
		/// Drawable resource ids, left at 0 for event types the switch does not handle.
		/// </summary>
		public int BackgroundResourceId { get; set; }

		public int ImageResourceId { get; set; }

		public string DurationText { get; set; }

		public string Tag { get; set; }
	}
}
