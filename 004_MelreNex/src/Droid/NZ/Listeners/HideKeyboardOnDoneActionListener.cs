/*
 * Hides the soft keyboard when a text field reports the Done editor action, using the window token
 * of the view given at construction.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace MelreNex.Droid.NZ.Listeners
{
    public class HideKeyboardOnDoneActionListener : Java.Lang.Object, TextView.IOnEditorActionListener
    {
        private Context context;
        private View view;

        public HideKeyboardOnDoneActionListener(Context context, View view)
        {
            this.context = context;
            this.view = view;
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            if (actionId == ImeAction.Done)
            {
                InputMethodManager imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
				imm.HideSoftInputFromWindow(view.WindowToken, 0);
                // Returning true marks Done as handled; other actions return false, so default
                // handling still runs.
                return true;
            }
            return false;
        }
    }
}
