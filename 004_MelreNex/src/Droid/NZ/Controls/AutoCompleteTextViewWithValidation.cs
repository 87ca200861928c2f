/*
 * Autocomplete text field that carries a validation message: assigning Error stores it and passes
 * the view and message to UiUtils.UpdateValidationOnTextView, and every constructor hooks
 * TextChanged so that the first edit after an error clears it through that same setter.
 */
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using MelreNex.Droid.NZ.Util;
using System;

namespace MelreNex.Droid.NZ.Controls
{
    public class AutoCompleteTextViewWithValidation : AutoCompleteTextView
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
		
		public AutoCompleteTextViewWithValidation(Context context) : base(context)
		{
			TextChanged += OnTextChanged;
		}
		
		public AutoCompleteTextViewWithValidation(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			TextChanged+= OnTextChanged;
		}
		
		public AutoCompleteTextViewWithValidation(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			TextChanged+= OnTextChanged;
		}
		
		private void OnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
		{
			// Resets only when a message is present, so ordinary typing never calls the update
			// helper.
			if(!String.IsNullOrEmpty(Error))
			{
				Error = null;
			}
        }
    }
}
