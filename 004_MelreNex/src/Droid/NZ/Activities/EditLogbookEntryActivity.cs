/*
 * Shows a dialog for editing or adding a logbook entry and wires every widget to
 * EditLogbookEntryViewModel through one MvvmCross binding set. OnCreate inflates the layout,
 * attaches the note list and its adapter, sets touch listeners and a length filter, and writes the
 * country-dependent note labels. It then declares all bindings and applies them together at the
 * end. Most state lives in the view model: the time picker, location, odometers and note text
 * write back to it, while visibility, errors, labels and button enabling are read from it. Notes
 * are removed through RemoveNote, and the view model is destroyed along with the activity.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using Driver.Core;
using MelreNex.Core.NZ.ViewModels;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Adapters;
using MelreNex.Droid.NZ.Listeners;
using MelreNex.Droid.NZ.MVVMEmiExtensions.EmiTimePicker;
using Cirrious.CrossCore;
using Environment = Android.OS.Environment;

namespace MelreNex.Droid.NZ.Activities
{
	/// <summary>
	/// Dialog-styled activity. AdjustResize shrinks the layout when the soft keyboard opens, so the
	/// lower fields and buttons are not hidden behind it.
	/// </summary>
	[Activity(Label = @"Edit Logbook Entry", Theme = "@style/eroadinputdialog", WindowSoftInputMode = SoftInput.AdjustResize)]
	public class EditLogbookEntryActivity : TrackedActivity<EditLogbookEntryViewModel>
	{
		public bool IsUpdated;
		/// <summary>
		/// List of the entry's notes, bound to EntryNotes below; it is nested inside the main
		/// scroll view.
		/// </summary>
		private MvxListView _noteListView;
		/// <summary>
		/// The adapter is built with this activity and the activity's binding context, so note rows
		/// bind against the same context as the rest of the screen.
		/// </summary>
		private LogbookNoteListAdapterUs _noteListAdapter;

		protected override void OnCreate(Bundle bundle)
		{
			// Runs first because the view model and BindingContext used below must be set up by
			// the base activity before they are read.
			base.OnCreate(bundle);
			Mvx.Resolve<ILogger>().LogMessage("Starting Edit Notes Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LogbookEditNotesScreen");
			SetContentView(Resource.Layout.fragment_edit_logbook_entry);
			// Keeps the dialog open when the user taps outside it, so edits are not dropped by a
			// stray touch.
			SetFinishOnTouchOutside(false);
			_noteListView = FindViewById<MvxListView>(Resource.Id.EditLogbookEntryNotesListView);
			_noteListAdapter = new LogbookNoteListAdapterUs(this, BindingContext);
			_noteListView.Adapter = _noteListAdapter;

			var mainScrollView = FindViewById<ScrollView>(Resource.Id.rowEditNotesScrollView);
			// Two scrolling views are nested here, so touch handling is set on both the outer
			// scroll view and the inner note list.
			mainScrollView.SetOnTouchListener(new MainScrollTouchListener(mainScrollView, _noteListView));
			_noteListView.SetOnTouchListener(new ChildScrollingViewTouchListener());

			var wordCountTextView = FindViewById<TextView>(Resource.Id.EditLogBookEntryRowNotesWordCountTextView);
			var remarksEditText = FindViewById<TextView>(Resource.Id.EditLogBookEntryRowNotesEditText);
			// Caps the note at ViewModel.MaxNoteLength characters. With a maximum of 200, a 201st
			// typed character is rejected, and pasted text is cut to fit.
			remarksEditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(ViewModel.MaxNoteLength) });
			remarksEditText.SetOnKeyListener(new InputTextKeyListener());
			var txtNotesAddNoteLabel = FindViewById<TextView>(Resource.Id.EditLogBookEntryRowNotesHeadingLabel);
			// The heading and the save button's "Add ..." caption both use the notes wording for
			// the configured country code, so the two always match.
			txtNotesAddNoteLabel.Text = LabelUtil.GetNotesText(Mvx.Resolve<IAppConfigurationManager>().CountryCode);

			var saveNoteButton = FindViewById<Button>(Resource.Id.EditLogBookEntryRowNotesSaveButton);
			saveNoteButton.Text = $"Add {LabelUtil.GetNotesText(Mvx.Resolve<IAppConfigurationManager>().CountryCode)}";
			var cancelButton = FindViewById<Button>(Resource.Id.editLogBookEntryFragmentCancelButton);
			var submitButton = FindViewById<Button>(Resource.Id.editLogBookEntryFragmentOkButton);
			var associatedEntryEndOdometerEditText = FindViewById<EditText>(Resource.Id.AssociatedEntryEndOdometer);
			var associatedEntryStartOdometerEditText = FindViewById<EditText>(Resource.Id.AssociatedEntryStartOdometer);
			var locationEditText = FindViewById<EditText>(Resource.Id.edit_logbook_entry_location_textview);
			var entryTypeChooser = FindViewById<MvxSpinner>(Resource.Id.edit_logbook_entry_type_chooser);
			var editLogbookTimePicker = FindViewById<EmiTimePicker>(Resource.Id.EditLogbookTimePicker);

			var fluentAndroidSetBindings = this.CreateBindingSet<EditLogbookEntryActivity, EditLogbookEntryViewModel>();
			// Bool properties pass through the AndroidVisibility converter: true shows the
			// container and false hides it. Associated-entry details appear only in edit mode, and
			// both odometer containers appear only for drive events.
			fluentAndroidSetBindings.Bind(FindViewById<LinearLayout>(Resource.Id.edit_logbook_entry_associated_entry_details_container))
				.For(v => v.Visibility).To(vm => vm.IsEditModeActive).WithConversion("AndroidVisibility");
			fluentAndroidSetBindings.Bind(FindViewById<LinearLayout>(Resource.Id.edit_logbook_entry_start_odometer_container))
				.For(v => v.Visibility).To(vm => vm.IsDriveEvent).WithConversion("AndroidVisibility");
			fluentAndroidSetBindings.Bind(FindViewById<LinearLayout>(Resource.Id.edit_logbook_entry_end_odometer_container))
				.For(v => v.Visibility).To(vm => vm.IsDriveEvent).WithConversion("AndroidVisibility");
			fluentAndroidSetBindings.Bind(FindViewById<LinearLayout>(Resource.Id.edit_logbook_entry_entry_duration_container)).For(v => v.Visibility).To(vm => vm.ShouldShowEntryDuration).WithConversion("AndroidVisibility");
			fluentAndroidSetBindings.Bind(FindViewById<TextView>(Resource.Id.edit_logbook_entry_previous_entry_title)).For(v => v.Text).To(vm => vm.PreviousEntryTitleLabel);
			fluentAndroidSetBindings.Bind(FindViewById<TextView>(Resource.Id.edit_logbook_entry_associated_entry_title)).For(v => v.Text).To(vm => vm.AssociatedEntryTitleLabel);
			// The entry type spinner gets both its options and its selection from the view model,
			// and it is visible only while a new entry is being added.
			fluentAndroidSetBindings.Bind(entryTypeChooser).For(v => v.ItemsSource).To(vm => vm.EntryTypeOptions);
			fluentAndroidSetBindings.Bind(entryTypeChooser).For(v => v.SelectedItem).To(vm => vm.SelectedEventType);
			fluentAndroidSetBindings.Bind(entryTypeChooser).For(v => v.Visibility).To(vm => vm.IsAddingNewEntry).WithConversion("AndroidVisibility");
			// Time flows both ways. The picker's limits and its Initialised flag are only pushed
			// from the view model into the picker.
			fluentAndroidSetBindings.Bind(editLogbookTimePicker).For(v => v.Value).To(vm => vm.Time).TwoWay();
			fluentAndroidSetBindings.Bind(editLogbookTimePicker).For(v => v.UpperLimit).To(vm => vm.UpperLimit);
			fluentAndroidSetBindings.Bind(editLogbookTimePicker).For(v => v.LowerLimit).To(vm => vm.LowerLimit);
			fluentAndroidSetBindings.Bind(editLogbookTimePicker).For(v => v.Initialised).To(vm => vm.Initialised);
			// Both durations are turned into display text by the MainDuration converter.
			fluentAndroidSetBindings.Bind(FindViewById<TextView>(Resource.Id.edit_logbook_entry_previous_entry_duration)).For(v => v.Text).To(vm => vm.PreviousEntryDuration).WithConversion("MainDuration");
			fluentAndroidSetBindings.Bind(FindViewById<TextView>(Resource.Id.edit_logbook_entry_associated_entry_duration)).For(v => v.Text).To(vm => vm.AssociatedEntryDuration).WithConversion("MainDuration");
			fluentAndroidSetBindings.Bind(locationEditText).For(v => v.Text).To(vm => vm.LocationText).TwoWay();
			fluentAndroidSetBindings.Bind(locationEditText).For(v => v.Error).To(vm => vm.LocationError);
			// Odometer readings pass through the Odometer converter in both directions. Each
			// field's Error property shows the matching validation message from the view model.
			fluentAndroidSetBindings.Bind(associatedEntryStartOdometerEditText).For(v => v.Text).To(vm => vm.StartOdometer).WithConversion("Odometer").TwoWay();
			fluentAndroidSetBindings.Bind(associatedEntryStartOdometerEditText).For(v => v.Error).To(t => t.StartOdoValidationErrorMessage);
			fluentAndroidSetBindings.Bind(associatedEntryEndOdometerEditText).For(v => v.Text).To(vm => vm.EndOdometer).WithConversion("Odometer").TwoWay();
			fluentAndroidSetBindings.Bind(associatedEntryEndOdometerEditText).For(v => v.Error).To(t => t.EndOdoValidationErrorMessage);
			// The whole notes editing area is hidden while HasNotesToEdit is false.
			fluentAndroidSetBindings.Bind(FindViewById<ViewGroup>(Resource.Id.EditLogBookEntryRowEditNotesLayout))
			.For(v => v.Visibility).To(t => t.HasNotesToEdit).WithConversion("AndroidVisibility");
			fluentAndroidSetBindings.Bind(_noteListView).For(v => v.ItemsSource).To(t => t.EntryNotes);
			fluentAndroidSetBindings.Bind(wordCountTextView).For(v => v.Text).To(t => t.WordCountText);
			fluentAndroidSetBindings.Bind(saveNoteButton).For("Click").To(t => t.SaveNoteCommand);
			fluentAndroidSetBindings.Bind(cancelButton).For("Click").To(t => t.CancelCommand);
			fluentAndroidSetBindings.Bind(submitButton).For("Click").To(t => t.SubmitCommand);
			// Submit stays disabled until the view model reports that the entry has been modified.
			fluentAndroidSetBindings.Bind(submitButton).For(v => v.Enabled).To(vm => vm.HasEntryBeenModified);
			fluentAndroidSetBindings.Bind(remarksEditText).For(v => v.Error).To(t => t.RemarksValidationErrorMessage);
			// Bound two-way, so the view model always holds the note text as typed.
			fluentAndroidSetBindings.Bind(remarksEditText).For(v => v.Text).To(vm => vm.EditNoteText).TwoWay();
			fluentAndroidSetBindings.Bind(remarksEditText).For(v => v.Hint).To(vm => vm.EditNoteTextHint).TwoWay();
			fluentAndroidSetBindings.Bind(FindViewById<TextView>(Resource.Id.EditLogBookEntryModalTitle)).For(v => v.Text).To(vm => vm.Title);
			// None of the bindings above take effect until Apply runs. A binding added to this set
			// after this call is not applied.
			fluentAndroidSetBindings.Apply();
		}

		/// <summary>
		/// Forwards a note's removal to the view model, which owns the EntryNotes collection the
		/// list is bound to. It is public so that code outside the activity can call it.
		/// </summary>
		public void RemoveNote(LogbookNote note)
		{
            ViewModel.RemoveNote(note);
		}

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Runs after the base teardown every time the activity is destroyed, which ties the
            // view model's cleanup to this activity's lifetime. Android also destroys an activity
            // on configuration changes such as rotation, so this runs then too.
            ViewModel.Destroy();
        }
    }
}
