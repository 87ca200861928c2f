/*
 * Shows the logbook settings dialog, where the driver chooses between the 60-hour and the 70-hour
 * rule and then saves or cancels. The title, duty period label and radio selection are set once
 * from the view model in OnCreate. Only button clicks are bound, each to a view model command, so
 * later view model changes do not update these widgets.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Driver.Core;
using MelreNex.Core.NZ.ViewModels;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.Activities
{
	[Activity(Label = "Manage Logbook Rules", Theme = "@style/eroadinputdialog", WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateHidden)]
    public class ManageLogbookRulesScreenActivity : TrackedActivity<ManageLogbookRulesScreenViewModel>
	{
		private const string TitleName = "Logbook Settings";
		private ILogger _logger;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			_logger = Mvx.Resolve<ILogger>();

			_logger.LogMessage("Starting Manage Logbook rules Screen - OnCreate.", LogLevel.Information, "GARROTODriver.ManageLogbookRulesScreen");
			SetContentView(Resource.Layout.fragment_manage_logbook_rules_screen);
			// Tapping outside the dialog does not close it.
			SetFinishOnTouchOutside(false);
			var title = FindViewById<TextView>(Resource.Id.TitleBarText);
			title.Text = TitleName;

			var dutyPeriodLabel = FindViewById<TextView>(Resource.Id.manage_logbook_rules_duty_period_label);
			dutyPeriodLabel.Text = ViewModel.DutyPeriodLabel;

			var is60HourButton = FindViewById<RadioButton>(Resource.Id.manage_logbook_rules_60_hour_rule_radio_button);
			// Initial checked states are copied, not bound. If both flags are false, neither radio
			// button starts checked.
			is60HourButton.Checked = ViewModel.Is60Hour;

			var is70HourButton = FindViewById<RadioButton>(Resource.Id.manage_logbook_rules_70_hour_rule_radio_button);
			is70HourButton.Checked = ViewModel.Is70Hour;

			var fluentAndroidSetBindings = this.CreateBindingSet<ManageLogbookRulesScreenActivity, ManageLogbookRulesScreenViewModel>();
			// Event Bindings
			fluentAndroidSetBindings.Bind(FindViewById<Button>(Resource.Id.manage_logbook_rules_save_btn))
				.For("Click").To(t => t.SaveButton);
			fluentAndroidSetBindings.Bind(FindViewById<Button>(Resource.Id.manage_logbook_rules_cancel_btn))
				.For("Click").To(t => t.CancelButton);

			// These are the same views as is60HourButton and is70HourButton above. A click runs
			// the matching view model command, while Android changes the checked state on its own.
			fluentAndroidSetBindings.Bind(FindViewById<RadioButton>(Resource.Id.manage_logbook_rules_60_hour_rule_radio_button))
				.For("Click").To(t => t.Is60HourButton);
			fluentAndroidSetBindings.Bind(FindViewById<RadioButton>(Resource.Id.manage_logbook_rules_70_hour_rule_radio_button))
				.For("Click").To(t => t.Is70HourButton);
			
			// Apply
			fluentAndroidSetBindings.Apply();
		}
	}
}
