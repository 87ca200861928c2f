using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelreNex.Droid.NZ;
using Android.Views.InputMethods;
using MelreNex.Droid.NZ.Listeners;
using Android.InputMethodServices;

namespace MelreNex.Droid.NZ.Listeners
{
	/// <summary>
	/// Blocks Enter in an EditText so that no new line is inserted.
	/// </summary>
	public class InputTextKeyListener : Java.Lang.Object, View.IOnKeyListener
	{

		public InputTextKeyListener()
		{
		}

		public bool OnKey(View v, Keycode k, KeyEvent e)
		{
			// Used to capture the enter key in editText and disable 'newline' function
			if (e.Action == KeyEventActions.Down && k.Equals(Keycode.Enter))
			{
				// Returning true on key down consumes Enter. Key up still returns false and goes
				// on to other handlers.
				return true;
			}
			return false;
		}
	}
}
