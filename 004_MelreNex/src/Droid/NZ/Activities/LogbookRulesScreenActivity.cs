/*
 * Shows the driver's logbook rule set in a review dialog backed by LogbookRulesScreenViewModel.
 * OnCreate copies labels, descriptions and rule values from the view model into the layout once.
 * It hides the split sleeper rest row and the save button, and sets the 60 and 70 hour radio
 * buttons from the nested ManageLogbookRulesScreenViewModel. MvvmCross bindings connect the
 * buttons to view model commands and push the nested view model's SaveFailedWithError into this
 * activity's property of that name. That property shows an animated error message that hides
 * itself after five seconds, and OnDestroy tells the view model to tear down.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Driver.Core;
using MelreNex.Core.NZ;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "@string/LogbookRulesTitle", Theme = "@style/eroadinputdialog")]
    public class LogbookRulesScreenActivity : TrackedFragmentActivity
    {
        private ILogger _logger;
        private TextView _hosErrorMessage;
        /// <summary>
        /// Schedules the delayed hide of the error message; sharing one instance lets each new
        /// error cancel the hide still pending from the previous one.
        /// </summary>
        private Handler _handler = new Handler();

        public LogbookRulesScreenViewModel ViewModel
        {
            get { return (LogbookRulesScreenViewModel)base.ViewModel; }
        }
        /// <summary>
        /// Binding target: the getter always yields an empty string, and a set with null or an
        /// empty string does nothing, while any non-empty value is shown through ShowErrorMessage.
        /// </summary>
        public string SaveFailedWithError
        {
            get
            {
                return "";
            }

            set
            {
                if (value != null && value.Length >= 1)
                {
                    ShowErrorMessage(value);
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();

            _logger.LogMessage("Starting Rules Screen Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LogbookRulesScreen");

            SetContentView(Resource.Layout.HoursRulesEditorScreen);
            SetFinishOnTouchOutside(false);

            _hosErrorMessage = FindViewById<TextView>(Resource.Id.hos_rules_error_message);

            var dutyPeiodLabel = FindViewById<TextView>(Resource.Id.duty_period_label);
            // Texts copied like this are set once at creation; later view model changes do not
            // reach these views because they are not part of the binding set.
            dutyPeiodLabel.Text = ViewModel.ManageLogbookRulesScreenViewModel.DutyPeriodLabel;

            var bindingSet = this.CreateBindingSet<LogbookRulesScreenActivity, LogbookRulesScreenViewModel>();

            var titleDescriptionTextView = FindViewById<TextView>(Resource.Id.titleDescription);
            titleDescriptionTextView.Text = ViewModel.TitleDescription;
            // Only the exact value "center" centres the description; any other value, including
            // null, aligns it left.
            titleDescriptionTextView.Gravity = ViewModel.TitleDescriptionAlignment == "center"
                ? GravityFlags.Center
                : GravityFlags.Left;
            
            // The split sleeper rest row, its label, description and review text, and the save
            // button start hidden, and nothing in this activity makes them visible again.
            var sleeperRestTableRow = FindViewById<RelativeLayout>(Resource.Id.splitSleeperRestRow);
            sleeperRestTableRow.Visibility = ViewStates.Gone;
            var sleeperRestTableReview = FindViewById<TextView>(Resource.Id.splitSleeperRestTextReview);
            sleeperRestTableReview.Visibility = ViewStates.Gone;
            var saveButtonView = FindViewById<Button>(Resource.Id.savebutton);
            saveButtonView.Visibility = ViewStates.Gone;

            var countryLabel = FindViewById<TextView>(Resource.Id.countryLabel);
            countryLabel.Text = ViewModel.CountryLabel;
            var maxWorkDayDuration = FindViewById<TextView>(Resource.Id.maxWorkDayDurationLabel);
            maxWorkDayDuration.Text = ViewModel.MaxWorkDayDurationLabel;
            var maxWorkPeriodDuration = FindViewById<TextView>(Resource.Id.maxWorkPeriodDurationLabel);
            maxWorkPeriodDuration.Text = ViewModel.MaxWorkPeriodDurationLabel;
            var durationBeforeMinBreak = FindViewById<TextView>(Resource.Id.durationBeforeMinBreakLabel);
            durationBeforeMinBreak.Text = ViewModel.DurationBeforeMinBreakLabel;
            var minBreakHours = FindViewById<TextView>(Resource.Id.minBreakHoursLabel);
            minBreakHours.Text = ViewModel.MinBreakLabel;
            var minBreakAfterDay = FindViewById<TextView>(Resource.Id.minBreakAfterDayLabel);
            minBreakAfterDay.Text = ViewModel.MinBreakAfterDayLabel;
            var minBreakAfterPeriod = FindViewById<TextView>(Resource.Id.minBreakAfterPeriodLabel);
            minBreakAfterPeriod.Text = ViewModel.MinBreakAfterPeriodLabel;
            var splitSleeperRestLabel = FindViewById<TextView>(Resource.Id.splitSleeperRestLabel);
            splitSleeperRestLabel.Visibility = ViewStates.Gone;
            splitSleeperRestLabel.Text = ViewModel.SplitSleeperRestLabel;
            var countryTextView = FindViewById<TextView>(Resource.Id.countryTextReview);
            countryTextView.Visibility = ViewStates.Visible;
            var titleTextView = FindViewById<TextView>(Resource.Id.titleTextReview);
            titleTextView.Visibility = ViewStates.Visible;
            var hosErrorMessage = FindViewById<TextView>(Resource.Id.hos_rules_error_message);
            hosErrorMessage.Visibility = ViewStates.Visible;

            var countryLabelDescription = FindViewById<TextView>(Resource.Id.countryLabelDescription);
            countryLabelDescription.Text = ViewModel.CountryLabelDescription;
            var maxWorkDayDurationDescription = FindViewById<TextView>(Resource.Id.maxWorkDayDurationDescription);
            maxWorkDayDurationDescription.Text = ViewModel.MaxWorkDayDurationLabelDescription;
            var maxWorkPeriodDurationDescription = FindViewById<TextView>(Resource.Id.maxWorkPeriodDurationDescription);
            maxWorkPeriodDurationDescription.Text = ViewModel.MaxWorkPeriodDurationLabelDescription;
            var durationBeforeMinBreakDescription = FindViewById<TextView>(Resource.Id.durationBeforeMinBreakDescription);
            durationBeforeMinBreakDescription.Text = ViewModel.DurationBeforeMinBreakLabelDescription;
            var minBreakHoursDescription = FindViewById<TextView>(Resource.Id.minBreakHoursDescription);
            minBreakHoursDescription.Text = ViewModel.MinBreakLabelDescription;
            var minBreakAfterDayDescription = FindViewById<TextView>(Resource.Id.minBreakAfterDayDescription);
            minBreakAfterDayDescription.Text = ViewModel.MinBreakAfterDayLabelDescription;
            var minBreakAfterPeriodDescription = FindViewById<TextView>(Resource.Id.minBreakAfterPeriodDescription);
            minBreakAfterPeriodDescription.Text = ViewModel.MinBreakAfterPeriodLabelDescription;
            var splitSleeperRestDescription = FindViewById<TextView>(Resource.Id.splitSleeperRestDescription);
            splitSleeperRestDescription.Visibility = ViewStates.Gone;
            splitSleeperRestDescription.Text = ViewModel.SplitSleeperRestDescription;

            // Rule values for the review column, one text view per rule row, filled from the
            // matching view model properties.
            var countryReview = FindViewById<TextView>(Resource.Id.countryTextReview);
            countryReview.Text = ViewModel.Country;
            var firstReview = FindViewById<TextView>(Resource.Id.rule_1_textReview);
            firstReview.Text = ViewModel.First;
            var secondReview = FindViewById<TextView>(Resource.Id.rule_2_textReview);
            secondReview.Text = ViewModel.Second;
            var thirdReview = FindViewById<TextView>(Resource.Id.rule_3_textReview);
            thirdReview.Text = ViewModel.Thrid;
            var fourthReview = FindViewById<TextView>(Resource.Id.rule_4_textReview);
            fourthReview.Text = ViewModel.Fourth;
            var fifthReview = FindViewById<TextView>(Resource.Id.rule_5_textReview);
            fifthReview.Text = ViewModel.Fifth;
            var sixthReview = FindViewById<TextView>(Resource.Id.rule_6_textReview);
            sixthReview.Text = ViewModel.Sixth;


            var titleReview = FindViewById<TextView>(Resource.Id.titleTextReview);
            titleReview.Text = ViewModel.Title;
            var seventhReview = FindViewById<TextView>(Resource.Id.splitSleeperRestTextReview);
            seventhReview.Text = ViewModel.Seventh;

            var cancelButton = FindViewById<Button>(Resource.Id.cancelbutton);
            cancelButton.Text = ViewModel.ActionButtonText;
            var radioButton70 = FindViewById<RadioButton>(Resource.Id.ruleset_radioButton7);
            var radioButton60 = FindViewById<RadioButton>(Resource.Id.ruleset_radioButton8);

            // Checked states are read directly from the nested view model before any binding is
            // applied, so they reflect its values at creation time.
            radioButton60.Checked = ViewModel.ManageLogbookRulesScreenViewModel.Is60Hour;
            radioButton70.Checked = ViewModel.ManageLogbookRulesScreenViewModel.Is70Hour;

            // When toggling is not allowed, the buttons cannot be tapped and no click commands are
            // bound, so the displayed choice cannot change from this screen.
            if (!ViewModel.AllowDutyPeriodToggle)
            {
                radioButton70.Clickable = false;
                radioButton60.Clickable = false;
            }
            else
            {
                bindingSet.Bind(radioButton60).For("Click").To(t => t.ManageLogbookRulesScreenViewModel.Is60HourButton);
                bindingSet.Bind(radioButton70).For("Click").To(t => t.ManageLogbookRulesScreenViewModel.Is70HourButton);
            }

            var saveButton = FindViewById<Button>(Resource.Id.savebutton);

            bindingSet.Bind(saveButton).For("Click").To(t => t.SaveButton);
            bindingSet.Bind(cancelButton).For("Click").To(t => t.CancelButton);
            // Pushes the nested view model's SaveFailedWithError into this activity's property,
            // whose setter shows the message; Apply has to come after every Bind call for the
            // bindings to take effect.
            bindingSet.Bind(this).For(v => v.SaveFailedWithError).To(t => t.ManageLogbookRulesScreenViewModel.SaveFailedWithError);
            bindingSet.Apply();
        }
        
        /// <summary>
        /// Sets the text and fades it in over 300 ms while the pop-in scale animation runs, then
        /// schedules a hide after 5000 ms.
        /// </summary>
        private void ShowErrorMessage(string errorMessage)
        {
            _hosErrorMessage.Text = errorMessage;
            _hosErrorMessage.Animate().Alpha(1).SetDuration(300).SetInterpolator(new AccelerateInterpolator());
            PopupMenu(_hosErrorMessage).Start();

            // Clears any hide still pending from an earlier error, so a new message gets its full
            // five seconds instead of being cut short.
            _handler.RemoveCallbacksAndMessages(null);
            _handler.PostDelayed(() =>
            {
                RunOnUiThread(() =>
                {
                    _hosErrorMessage.Animate().Alpha(0).SetInterpolator(new AccelerateInterpolator());
                    // Resetting the scale to 0 makes the next pop-in grow from nothing, matching
                    // the start value of the grow animators.
                    _hosErrorMessage.ScaleX = 0;
                    _hosErrorMessage.ScaleY = 0;
                });
            }, 5000); //wait five seconds, dismiss alert box
        }

        /// <summary>
        /// Builds, without starting, a pop-in on the error message view: both axes grow together
        /// from 0 to maxSize, then shrink to 1. With the defaults that is 0 to 1.4 over 250 ms,
        /// then 1.4 to 1 over 50 ms, 300 ms in all, matching the 300 ms fade-in in
        /// ShowErrorMessage.
        /// </summary>
        Android.Animation.AnimatorSet PopupMenu(View view, float maxSize = 1.4f, long durationGrow = 250, long durationShrink = 50)
        {
            //horizontal grow/shrink
            var scaleHGrow = Android.Animation.ObjectAnimator.OfFloat(_hosErrorMessage, "scaleX", 0, maxSize).SetDuration(durationGrow);
            var scaleHShrink = Android.Animation.ObjectAnimator.OfFloat(_hosErrorMessage, "scaleX", maxSize, 1).SetDuration(durationShrink);

            //vertical grow/shrink
            var scaleVGrow = Android.Animation.ObjectAnimator.OfFloat(_hosErrorMessage, "scaleY", 0, maxSize).SetDuration(durationGrow);
            var scaleVShrink = Android.Animation.ObjectAnimator.OfFloat(_hosErrorMessage, "scaleY", maxSize, 1).SetDuration(durationShrink);

            var growSet = new Android.Animation.AnimatorSet();
            growSet.Play(scaleHGrow).With(scaleVGrow);

            var shrinkSet = new Android.Animation.AnimatorSet();
            shrinkSet.Play(scaleHShrink).With(scaleVShrink);

            var overallAnimatorSet = new Android.Animation.AnimatorSet();
            // Play(shrinkSet).After(growSet) runs the grow step first and the shrink step once it
            // ends.
            overallAnimatorSet.Play(shrinkSet).After(growSet);

            // The accelerate-decelerate interpolator set on the outer set is applied to each child
            // animation.
            overallAnimatorSet.SetInterpolator(new Android.Views.Animations.AccelerateDecelerateInterpolator());
            return overallAnimatorSet;
        }

        protected override void OnDestroy()
        {
            // Tells the view model to tear down before the activity's own base teardown runs.
            this.ViewModel.Destroy();
            base.OnDestroy();
        }
    }
}
