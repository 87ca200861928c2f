// Stand-in for the Java class com.pribevo.slidingmenu.lib.SlidingMenu of the sliding-menu library that
// 005's binding drives through JNIEnv (the library can't be had). Only what the app reaches: attached to
// an activity it takes the activity's content and puts its own view (the binding's peer) in its place,
// holding the menu behind and the content above. Showing the menu shows the menu's views and hides the
// content; showing the content does the reverse. Fade and touch mode are kept as state (nothing is
// drawn or dragged).
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace StandIn.SlidingMenuJava
{
    public class SlidingMenu
    {
        readonly Context context;
        readonly FrameLayout behind;
        readonly FrameLayout above;
        bool menuShowing;
        int touchModeAbove;
        float fadeDegree;

        public SlidingMenu(Context context)
        {
            this.context = context;
            behind = new FrameLayout(context) { Visibility = ViewStates.Gone };
            above = new FrameLayout(context);
        }

        public void SetMenu(View view) { Hold(behind, view); }
        public void SetMenu(int res) { SetMenu(LayoutInflater.From(context).Inflate(res, null)); }
        public void SetContent(View view) { Hold(above, view); }
        public bool IsMenuShowing() { return menuShowing; }

        public void SetTouchModeAbove(int mode) { touchModeAbove = mode; }
        public void SetFadeDegree(float degree) { fadeDegree = degree; }

        /// <summary>Both slide styles take the views the activity shows and put this menu in their place.</summary>
        public void AttachToActivity(Activity activity, int slideStyle) { AttachToActivity(activity, slideStyle, false); }

        public void AttachToActivity(Activity activity, int slideStyle, bool actionbarOverlay)
        {
            var view = (ViewGroup)JNIEnv.PeerOf(this);
            if (view.Parent != null)
                throw new Java.Lang.IllegalStateException("This SlidingMenu appears to already be attached");
            if (behind.Parent == null)
            {
                view.AddView(behind);
                view.AddView(above);
            }
            var root = activity.ContentRoot;
            if (root.ChildCount > 0)
                SetContent(root.GetChildAt(0));
            root.AddView(view);
        }

        public void ShowContent() { ShowContent(true); }
        public void Toggle() { Toggle(true); }

        public void Toggle(bool animate)
        {
            if (menuShowing)
                ShowContent(animate);
            else
                ShowMenu(animate);
        }

        public void ShowMenu(bool animate)
        {
            if (menuShowing)
                return;
            Show(true);
        }

        public void ShowContent(bool animate)
        {
            if (!menuShowing)
                return;
            Show(false);
        }

        void Show(bool menu)
        {
            menuShowing = menu;
            behind.Visibility = menu ? ViewStates.Visible : ViewStates.Gone;
            above.Visibility = menu ? ViewStates.Gone : ViewStates.Visible;
        }

        static void Hold(FrameLayout frame, View view)
        {
            (view?.Parent as ViewGroup)?.RemoveView(view);
            frame.RemoveAllViews();
            if (view != null)
                frame.AddView(view);
        }

    }
}
