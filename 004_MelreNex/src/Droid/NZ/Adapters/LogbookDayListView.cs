/*
 * Renders one logbook day as list rows, one per LogbookDayListViewItem. Each row picks one of two
 * layouts by whether the entry is superseded, then fills time, type, registration, odometer,
 * location and notes, and colours its background by revision type. Rows are recycled through a
 * DayListViewHolder kept in the view's Tag. The holder's ListPosition is refreshed on every bind,
 * so the remove handler, wired once at inflation, resolves the row's current item. Removal asks
 * for confirmation first, then calls the editable day-view activity's RemoveEntry with the item's
 * ModelId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Binding.ExtensionMethods;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Core.Shared.ViewModels.Model;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Controls;
using Color = Android.Graphics.Color;
using Main = MelreNex.Droid.NZ.Main;
using Resource = MelreNex.Core.Resource;

namespace MelreNex.Droid.NZ.Adapters
{
	/// <summary>
	///     This adapter is use to create a listview consist of logbook events and logbook action info view
	/// </summary>
	public class LogbookDayListViewAdapterUS : MvxAdapter
	{
		/// <summary>
		/// View-type codes returned by GetItemViewType; Android uses them to index its recycle
		/// pools, so they must stay between 0 and ViewTypeCount - 1.
		/// </summary>
		private const int TypeActiveEntry = 0;
		private const int TypeInactiveEntry = 1;

		/// <summary>
		/// Host activity read on every bind for IsInEditMode and AllowRemoveEntry, and called back
		/// to remove an entry; the JNI constructor leaves it and _context unset.
		/// </summary>
		private readonly ILogbookEditableDayViewScreenActivity _editableDayViewActivity;
		private readonly Context _context;
		private readonly IAppConfigurationManager _appConfigurationManager;
		private readonly ICommonFunctions _commonFunctions;

		/// <summary>
		/// Both public constructors keep the host and context and resolve the configuration and
		/// formatting services from the Mvx container.
		/// </summary>
		public LogbookDayListViewAdapterUS(ILogbookEditableDayViewScreenActivity editableDayViewActivity, Context context) : base(context)
		{
			this._editableDayViewActivity = editableDayViewActivity;
			this._context = context;
			this._appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
			this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
		}

		public LogbookDayListViewAdapterUS(ILogbookEditableDayViewScreenActivity editableDayViewActivity, Context context, IMvxAndroidBindingContext bindingContext)
			: base(context, bindingContext)
		{
			this._editableDayViewActivity = editableDayViewActivity;
			this._context = context;
			this._appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
			this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
		}

		/// <summary>
		/// Used by the Android runtime when it re-wraps an existing Java peer; only the container
		/// services are resolved here.
		/// </summary>
		protected LogbookDayListViewAdapterUS(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			this._appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
			this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
		}

		public override int ViewTypeCount
		{
			// Two layouts, matching TypeActiveEntry and TypeInactiveEntry.
			get { return 2; }
		}

		public override int GetItemViewType(int position)
		{
			// Items in ItemsSource must be LogbookDayListViewItem, or this cast throws
			// InvalidCastException.
			var listItem = (LogbookDayListViewItem)GetRawItem(position);
			// An inactive entry whose revision is EventModify still gets the active layout; only
			// other inactive entries get the superseded layout.
			if (listItem.IsInactive && listItem.Model.RevisionType != RevisionType.EventModify)
			{
				return TypeInactiveEntry;
			}

			return TypeActiveEntry;
		}

		/// <summary>
		/// Inflates and caches the child views only when no recycled view is given, then rebinds
		/// every field on each call, because a recycled view still shows another entry's values.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var listItem = (LogbookDayListViewItem)GetRawItem(position);
			var entry = listItem.Model;
			var inflater = LayoutInflater.From(this._context);

			DayListViewHolder viewHolder = null;
			if (convertView == null)
			{
				viewHolder = new DayListViewHolder();
				// Default layout in case GetItemViewType ever returns a code the switch does not
				// handle.
				int resourceToBeUsed = Resource.Layout.day_list_entry;

				switch (GetItemViewType(position))
				{
					case TypeActiveEntry:
						resourceToBeUsed = Resource.Layout.day_list_entry;
						break;
					case TypeInactiveEntry:
						resourceToBeUsed = Resource.Layout.day_list_entry_superseded;
						break;
				}

				// attachToRoot is false because the ListView attaches the returned row itself.
				convertView = inflater.Inflate(resourceToBeUsed, parent, false);

				viewHolder.DebugView = convertView.FindViewById<View>(Resource.Id.debugview);
				viewHolder.EntryTypeText = convertView.FindViewById<TextView>(Resource.Id.list_item_text_event_type);
				viewHolder.EntryTimeText = convertView.FindViewById<TextView>(Resource.Id.list_item_text_event_time);
				viewHolder.RegoText = convertView.FindViewById<TextView>(Resource.Id.list_item_text_rego);
				viewHolder.OdometerText = convertView.FindViewById<TextView>(Resource.Id.list_item_text_odometer);
				viewHolder.LocationText = convertView.FindViewById<TextView>(Resource.Id.list_item_text_location);
				viewHolder.StatusImageView = convertView.FindViewById<ImageView>(Resource.Id.list_item_image_status);
				viewHolder.NoteText = convertView.FindViewById<TextView>(Resource.Id.list_item_text_note);
				viewHolder.RemoveEntryButton = convertView.FindViewById<View>(Resource.Id.list_item_text_remove);

				// Only some layouts contain a remove button, so it is checked for null here and on
				// every bind.
				if (viewHolder.RemoveEntryButton != null)
				{
					// Attached once per inflated view, so it reads ListPosition at click time
					// instead of capturing position; the same view is later bound to other
					// positions.
					viewHolder.RemoveEntryButton.Click += (sender, args) =>
					{
						int listPosition = viewHolder.ListPosition;
						string id = ((LogbookDayListViewItem)ItemsSource.ElementAt(listPosition)).ModelId;
						ShowPromptRemoveEntryDialog(id);
					};
				}

				viewHolder.EditNotesButton = convertView.FindViewById<Button>(Resource.Id.list_item_text_edit_note);
				// The edit-notes button is always hidden and disabled in this list.
				viewHolder.EditNotesButton.Visibility = ViewStates.Gone;
				viewHolder.EditNotesButton.Enabled = false;

				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = (DayListViewHolder)convertView.Tag;
			}

			if (viewHolder.EditNotesButton != null)
			{
				viewHolder.EditNotesButton.Enabled = false;
				viewHolder.EditNotesButton.Visibility = ViewStates.Gone;
			}

			// Must be refreshed before the row is shown so the remove handler resolves the right
			// item.
			viewHolder.ListPosition = position;

			var viewInfo = ViewHelper.GetListItemViewInfo(entry, Mvx.Resolve<IAppConfigurationManager>().CountryCode);

			viewHolder.EntryTimeText.Text = viewInfo.FromToDurationTextWithDate;
			viewHolder.EntryTypeText.Text = viewInfo.EventTypeWithDurationText;

			if (viewHolder.RemoveEntryButton != null)
			{
				// Remove is shown only when all three hold: the activity is in edit mode, the
				// entry has no RevisionSupersededTimeStamp, and the activity allows removal.
				if (this._editableDayViewActivity.IsInEditMode && !listItem.Model.RevisionSupersededTimeStamp.HasValue && this._editableDayViewActivity.AllowRemoveEntry)
				{
					viewHolder.RemoveEntryButton.Visibility = ViewStates.Visible;
				}
				else
				{
					viewHolder.RemoveEntryButton.Visibility = ViewStates.Gone;
				}
			}

			int backgroundToUse = GetItemBackgroundRes(listItem.IsInactive, listItem.Model.RevisionType,
				listItem.Model.EntryType);
			convertView.SetBackgroundResource(backgroundToUse);

			string odometerReading = string.Empty;

			// A duty end with an odometer reading shows the start and end readings and the total,
			// converted to the country's distance unit with 2 decimal places. A missing start or
			// end reading counts as 0.
			if ((entry.OdoReading != null && entry.EventType == LogbookEventType.DutyEnd))
			{
				var odoReadingDecimalPlaces = 2;
				var odoReadingCurrent = LocalisedDistance.ConvertKmForDisplayToUserLocale(this._appConfigurationManager.CountryCode, (double)(entry.OdoReadingStart ?? 0), odoReadingDecimalPlaces);
				var odoReadingEnd = LocalisedDistance.ConvertKmForDisplayToUserLocale(this._appConfigurationManager.CountryCode, (double)(entry.OdoReadingEnd ?? 0), odoReadingDecimalPlaces); ;
				var totalOdo = LocalisedDistance.ConvertKmForDisplayToUserLocale(this._appConfigurationManager.CountryCode, entry.TotalOdo, odoReadingDecimalPlaces);
				var units = LocalisedDistance.GetDistanceUnit(this._appConfigurationManager.CountryCode);

				// A manual reading gets LabelUtil.ManualOdometerTextPrefix; an automatic one gets
				// an empty first slot, so its text starts with a space.
				var autoStartOdo = string.Format("{0} {1} {2}",
					entry.OdometerReadingSourceStart == OdometerReadingSourceEnum.Manual
						? LabelUtil.ManualOdometerTextPrefix
						: "", this._commonFunctions.FormatOdometer(odoReadingCurrent),
					units);
				var autoEndOdo = string.Format("{0} {1} {2}",
					entry.OdometerReadingSourceEnd == OdometerReadingSourceEnum.Manual
						? LabelUtil.ManualOdometerTextPrefix
						: "", this._commonFunctions.FormatOdometer(odoReadingEnd),
					units);

				// The result has the shape "<start> - <end> (<total> <unit>)", and each of start
				// and end already carries its own unit.
				odometerReading = string.Format("{0} - {1} ({2} {3})",
					autoStartOdo, autoEndOdo, totalOdo, units);
				// This location text is replaced below by the start/end form used for DutyEnd.
				viewHolder.LocationText.Text = string.Format("{0}", entry.ManualLocationText);
				viewHolder.RegoText.Text = entry.VehicleRego;
				viewHolder.OdometerText.Text = odometerReading;
			}
			else
			{
				viewHolder.LocationText.Text = entry.ManualLocationText;

				// Only duty start keeps the registration and odometer; other events clear them so a
				// recycled row shows none.
				if (entry.EventType == LogbookEventType.DutyStart)
				{
					viewHolder.RegoText.Text = entry.VehicleRego;
					// Shows the raw OdoReading value with no unit conversion, or nothing when it
					// is null.
					viewHolder.OdometerText.Text = entry.OdoReading != null ? entry.OdoReading.Value + "" : "";
				}
				else
				{
					viewHolder.RegoText.Text = "";
					viewHolder.OdometerText.Text = "";
				}
			}

			// Runs after the branch above, so it decides the final location text. These event
			// types show no location, a duty end shows a Start line and an End line, and every
			// other type shows the manual location.
			if (entry.EventType == LogbookEventType.Dependent || entry.EventType == LogbookEventType.DutyStart ||
				entry.EventType == LogbookEventType.SCPStart || entry.EventType == LogbookEventType.SCPEnd ||
				entry.EventType == LogbookEventType.ATSStart || entry.EventType == LogbookEventType.ATSEnd ||
				entry.EventType == LogbookEventType.PCStart || entry.EventType == LogbookEventType.SCPUnidentified)
			{
				viewHolder.LocationText.Text = "";
			}
			else if (entry.EventType == LogbookEventType.DutyEnd)
			{
				viewHolder.LocationText.Text = string.Format("Start: {0}\nEnd: {1}", entry.ManualLocationText, entry.ManualLocationEndText);
			}
			else
			{
				viewHolder.LocationText.Text = string.Format("{0}", entry.ManualLocationText);
			}

			//only for unidentifed entries
			if (entry.EventType == LogbookEventType.SCPUnidentified)
			{
				// Unidentified entries show no time text, overriding the value set from viewInfo.
				viewHolder.EntryTimeText.Text = "";
			}

			// Padding is set after the background so the status icon keeps a fixed 5-pixel inset
			// on every side.
			ViewHelper.SetBackgroundAndKeepPadding(viewHolder.StatusImageView, this._context.Resources.GetDrawable(viewInfo.BackgroundResourceId));
			viewHolder.StatusImageView.SetPadding(5, 5, 5, 5);
			viewHolder.StatusImageView.SetImageResource(viewInfo.ImageResourceId);

			// Cleared first so a recycled row shows no old notes when Notes is null or no note
			// matches.
			viewHolder.NoteText.Text = string.Empty;
			if (listItem.Notes != null)
			{
				// Only notes whose LogId equals this entry's ID are shown.
				var notesForThisLogbookEntry = listItem.Notes.FindAll(n => (n.LogId == entry.ID));
				this.FormatNotesForDisplay(viewHolder.NoteText, notesForThisLogbookEntry);
			}

			return convertView;
		}

		/// <summary>
		/// Writes each note as a bullet line coloured by its revision type. The first note replaces
		/// the label's text and later notes are appended with a leading newline, so notes "a" and
		/// "b" show as "• a\n• b". An empty or null list leaves the label unchanged, so the caller
		/// clears it first.
		/// </summary>
		private void FormatNotesForDisplay(TextView label, List<LogbookNote> notes)
		{
			if (notes == null || notes.Count == 0)
			{
				return;
			}

			var note = notes.ElementAt(0);
			ISpannable text = new SpannableString("• " + note.Note);
			// The span covers the whole bullet line, and ExclusiveExclusive keeps it from growing
			// over text appended next to it.
			text.SetSpan(new ForegroundColorSpan(this.GetNoteTextColor(note)), 0, text.Length(), SpanTypes.ExclusiveExclusive);
			label.SetText(text, TextView.BufferType.Spannable);

			var len = notes.Count;
			for (var i = 1; i < len; i++)
			{
				note = notes.ElementAt(i);
				text = new SpannableString("\n• " + note.Note);
				text.SetSpan(new ForegroundColorSpan(this.GetNoteTextColor(note)), 0, text.Length(), SpanTypes.ExclusiveExclusive);
				label.Append(text);
			}
		}


		/// <summary>
		///     Background drawable is for updating row background status
		/// </summary>
		private int GetItemBackgroundRes(bool isInactive, RevisionType revisionType, LogbookEntryType entryType)
		{
			// Color.Transparent is 0, and SetBackgroundResource(0) removes the background, so
			// active rows with other revision types get no background drawable.
			var background = (int)Color.Transparent;
			if (isInactive)
			{
				// Inactive rows: any EventModify revision gets info_deleted, whatever the entry
				// type, and every other revision gets deleted.
				if (revisionType == RevisionType.EventModify && entryType == LogbookEntryType.Event)
				{
					background = Resource.Drawable.logbook_day_list_item_background_info_deleted;
				}
				else if (revisionType == RevisionType.EventModify)
				{
					background = Resource.Drawable.logbook_day_list_item_background_info_deleted;
				}
				else
				{
					background = Resource.Drawable.logbook_day_list_item_background_deleted;
				}
			}
			else
			{
				// Active rows: EntryAdditionalInfo or ManualAdd on an Event gets modified_info. On
				// other entry types, EntryAdditionalInfo gets info_active and ManualAdd gets
				// added.
				if ((revisionType == RevisionType.EntryAdditionalInfo && entryType == LogbookEntryType.Event) ||
					(revisionType == RevisionType.ManualAdd && entryType == LogbookEntryType.Event))
				{
					background = Resource.Drawable.logbook_day_list_item_background_modified_info;
				}
				else if (revisionType == RevisionType.EntryAdditionalInfo)
				{
					background = Resource.Drawable.logbook_day_list_item_background_info_active;
				}
				else if (revisionType == RevisionType.ManualAdd)
				{
					background = Resource.Drawable.logbook_day_list_item_background_added;
				}
			}

			return background;
		}

		/// <summary>
		/// Note colour by revision: EntryAdditionalInfo uses the created colour, EventModify uses
		/// the inserted colour, and any other revision uses the default colour.
		/// </summary>
		private Color GetNoteTextColor(LogbookNote note)
		{
			var resources = this._context.Resources;
			var color = resources.GetColor(Resource.Color.note_default_color);

			switch (note.RevisionType)
			{
				case RevisionType.EntryAdditionalInfo:
					color = resources.GetColor(Resource.Color.note_created_color);
					break;
				case RevisionType.EventModify:
					color = resources.GetColor(Resource.Color.note_inserted_color);
					break;
			}

			return color;
		}

		private void ShowPromptRemoveEntryDialog(string id)
		{
			// AllowRemoveEntry is checked again when clicked, because it may have changed since
			// the row was bound. The dialog uses the activity's Context, Cancel does nothing, and
			// OK removes the captured id.
			if (this._editableDayViewActivity != null && this._editableDayViewActivity.AllowRemoveEntry == true)
			{
				new AlertDialog.Builder(this._editableDayViewActivity.Context)
					.SetTitle(Resource.String.prompt_remove_entry_dialog_title)
					.SetMessage(Resource.String.prompt_remove_entry_dialog_message)
					.SetNegativeButton(Resource.String.prompt_remove_entry_dialog_button_cancel, delegate { })
					.SetPositiveButton(Resource.String.prompt_remove_entry_dialog_button_ok,
						delegate { this._editableDayViewActivity.RemoveEntry(id); }).Create().Show();
			}
		}
	}

	/// <summary>
	/// Caches the two text views of a manual-entry error row; it derives from Java.Lang.Object so
	/// it can be stored in View.Tag.
	/// </summary>
	public class ManualEntryErrorListViewHolder : Java.Lang.Object
	{
		public int ListPosition { get; set; }
		public TextView ErrorMessageTextView { get; set; }
		public TextView ErrorDescriptionTextView { get; set; }
	}

	/// <summary>
	/// Caches a day row's child views in View.Tag so a recycled row skips FindViewById;
	/// ListPosition links the row's remove button to its current item.
	/// </summary>
	public class DayListViewHolder : Java.Lang.Object
	{
		public int ListPosition { get; set; }
		public View DebugView { get; set; }
		public Button EditNotesButton { get; set; }
		public TextView OdometerText { get; set; }
		public TextView LocationText { get; set; }
		public TextView EntryTypeText { get; set; }
		public TextView EntryTimeText { get; set; }
		public TextView LogbookEntrySuperseededDateText { get; set; }
		public ImageView StatusImageView { get; set; }
		public TextView NoteText { get; set; }
		public TextView RegoText { get; set; }
		public View RemoveEntryButton { get; set; }
	}
}
