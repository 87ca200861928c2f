/*
 * Keeps the manual entry form's slide button in step with its sliding panel. The label switches
 * between open and close text, and the button shows an animated arrow pointing the way the panel
 * can move next. Both arrows stop while the panel is dragged, and collapsing also hides the soft
 * keyboard through the activity.
 */
using System;
using Android.Graphics.Drawables;
using Android.Widget;
using MelreNex.Droid.NZ.Controls;

namespace MelreNex.Droid.NZ.Activities
{
    class ManualEntryFormPanelListener : SlidingUpPanelLayout.PanelSlideListener
    {

        private Button slidemeButton;
        private LogbookManualEntryPreviousWorkActivity context;
        private AnimationDrawable animationSwipeup;
        private AnimationDrawable animationSwipedown;

        /// <summary>
        /// Starts with the swipe-up arrow running, to match a collapsed panel.
        /// </summary>
        public ManualEntryFormPanelListener(LogbookManualEntryPreviousWorkActivity context, Button slideMeButton)
        {

            slidemeButton = slideMeButton;
            this.context = context;
            // The casts require both drawable resources to be animation drawables.
            animationSwipeup = (AnimationDrawable)context.Resources.GetDrawable(Resource.Drawable.final_arrowanimation_swipeup);
            animationSwipedown = (AnimationDrawable)context.Resources.GetDrawable(Resource.Drawable.final_arrowanimation_swipedown);
            slidemeButton.SetCompoundDrawablesWithIntrinsicBounds(animationSwipeup, null, null, null);
            animationSwipeup.Start();
        }

        /// <summary>
        /// Called during dragging, so neither arrow animates while the panel moves.
        /// </summary>
        public void onPanelSlide(Android.Views.View panel, float slideOffset)
        {
            animationSwipeup.Stop();
            animationSwipedown.Stop();
        }

        public void onPanelCollapsed(Android.Views.View panel)
        {
            slidemeButton.Text = context.Resources.GetString(Resource.String.open_list_text);
            context.hideSoftkeyboard();
            slidemeButton.SetCompoundDrawablesWithIntrinsicBounds(animationSwipeup, null, null, null);
            animationSwipeup.Start();
        }

        public void onPanelExpanded(Android.Views.View panel)
        {
            slidemeButton.Text = context.Resources.GetString(Resource.String.close_list_text);
            slidemeButton.SetCompoundDrawablesWithIntrinsicBounds(animationSwipedown, null, null, null);
            animationSwipedown.Start();
        }

        /// <summary>
        /// Anchoring leaves the button's label and arrow as they were.
        /// </summary>
        public void onPanelAnchored(Android.Views.View panel)
        {

        }

    }
}
