// Stand-in for SuperToasts (Com.Github.Johnpersano.Supertoasts): a card toast is shown as the host's toast.
using Android.Content;
using Android.Widget;

namespace Com.Github.Johnpersano.Supertoasts
{
    public class SuperToast : Java.Lang.Object
    {
        public const int BackgroundRedtranslucent = 1;
        public const int BackgroundOrangetranslucent = 2;

        public enum Type { Standard }
    }

    public class SuperCardToast : Java.Lang.Object
    {
        readonly Context context;
        string text;
        int duration;

        public SuperCardToast(Context context, SuperToast.Type type) { this.context = context; }

        public void SetBackgroundResource(int background) { }

        public void SetSwipeToDismiss(bool swipeToDismiss) { }

        public void SetText(string text) { this.text = text; }

        public void SetDuration(int duration) { this.duration = duration; }

        /// <summary>
        /// Shows an Android toast, not a SuperToasts card; background and swipe settings are
        /// dropped.
        /// </summary>
        public void Show() { Toast.MakeText(context, text, duration > 2000 ? ToastLength.Long : ToastLength.Short).Show(); }
    }
}
