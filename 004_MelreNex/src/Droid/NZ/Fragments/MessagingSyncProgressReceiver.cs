/*
 * Animates the sync progress bar from local broadcasts. The constructor gives the view an animated
 * background, the in-progress action starts the animation, and any other action stops it.
 */
using System;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Content;

namespace MelreNex.Droid.NZ.Fragments
{
	public class MessagingSyncProgressReceiver : BroadcastReceiver
	{
		private View syncProgressBar;
		private AnimationDrawable syncBarAnimation;

		public MessagingSyncProgressReceiver(View syncProgressBar)
		{
		    this.syncProgressBar = syncProgressBar;
		    this.syncProgressBar.SetBackgroundResource(Resource.Animation.syncProgressBarAnimation);
		    this.syncBarAnimation = this.syncProgressBar.Background as AnimationDrawable;
		}

		public override void OnReceive (Context context, Intent intent)
		{
		    String action = intent.Action;
		    if (action == "MessagingSyncInProgress") {
		    	this.syncBarAnimation.Start();
		    }
			else {
		    	this.syncBarAnimation.Stop();
		    	// Resetting to frame 0 leaves the bar on its first frame rather than wherever the
		    	// animation stopped.
		    	this.syncBarAnimation.SelectDrawable(0);
			}
		}
	}
}
