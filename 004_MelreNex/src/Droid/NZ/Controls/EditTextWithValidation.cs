/*
 * Plain text field with the same validation behavior: setting Error stores the message and hands
 * it to UiUtils.UpdateValidationOnTextView, and any text change while a message is set clears it
 * through that setter.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using MelreNex.Droid.NZ.Util;

namespace MelreNex.Droid.NZ.Controls
{
    public class EditTextWithValidation : EditText
    {
		
		private string _error;
		public string Error
		{
			get { return _error; }
			set 
			{
				_error = value;
				UiUtils.UpdateValidationOnTextView(this, Error);
			}
		}
		
		public EditTextWithValidation(Context context) : base(context)
		{
			TextChanged += OnTextChanged;
		}
		
		public EditTextWithValidation(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			TextChanged+= OnTextChanged;
		}
		
		public EditTextWithValidation(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			TextChanged+= OnTextChanged;
		}
		
		private void OnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
		{
			// Skipping when empty avoids calling the helper on every keystroke.
			if(!String.IsNullOrEmpty(Error))
			{
				Error = null;
			}
		}
    }
}
