/*
 * Binds a list of ManualEntryError items to manual_entry_error_item rows. Each row shows the error
 * message and, when there is one, a description. The two text views are cached in a
 * ManualEntryErrorListViewHolder in the row's Tag, so a recycled row rebinds without looking them
 * up again.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Binding.ExtensionMethods;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.ViewModels;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Droid.NZ.Adapters
{
	/// <summary>
	/// This adapter is use to create a listview consist of manual entry errors
	/// </summary>
	public class LogbookManualEntryErrorsListViewAdapter : MvxAdapter
	{
		/// <summary>
		/// Context used to inflate rows; the JNI constructor leaves it unset.
		/// </summary>
		private readonly Context _context;
		private readonly IAppConfigurationManager _appConfigurationManager;
		private readonly ICommonFunctions _commonFunctions;

		public LogbookManualEntryErrorsListViewAdapter(Context context) : base(context)
		{
			this._context = context;
			this._appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
			this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
		}

		public LogbookManualEntryErrorsListViewAdapter(Context context, IMvxAndroidBindingContext bindingContext)
			: base(context, bindingContext)
		{
			this._context = context;
			this._appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
			this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
		}

		/// <summary>
		/// Used by the Android runtime when it re-wraps an existing Java peer.
		/// </summary>
		protected LogbookManualEntryErrorsListViewAdapter(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			this._appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
			this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Items in ItemsSource must be ManualEntryError, or this cast throws
			// InvalidCastException.
			var listItem = (ManualEntryError)GetRawItem(position);
			LayoutInflater inflater = LayoutInflater.From(this._context);

			ManualEntryErrorListViewHolder viewHolder = null;

			if (convertView == null)
			{
				viewHolder = new ManualEntryErrorListViewHolder();
				// attachToRoot is false because the ListView attaches the returned row itself.
				convertView = inflater.Inflate(Resource.Layout.manual_entry_error_item, parent, false);

				viewHolder.ErrorMessageTextView = convertView.FindViewById<TextView>(Resource.Id.error_message_text);
				viewHolder.ErrorDescriptionTextView = convertView.FindViewById<TextView>(Resource.Id.error_description_text);
				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = (ManualEntryErrorListViewHolder)convertView.Tag;
			}

			viewHolder.ListPosition = position;
			// Every field is rebound on each call because a recycled row still holds an earlier
			// error's text.
			viewHolder.ErrorMessageTextView.Text = listItem.ErrorMessage;

			// A null or empty description hides its view with Gone, so the row takes up no space
			// for it; a recycled row has its text cleared too.
			if (!string.IsNullOrEmpty(listItem.ErrorDescription))
			{
				viewHolder.ErrorDescriptionTextView.Text = listItem.ErrorDescription;
				viewHolder.ErrorDescriptionTextView.Visibility = ViewStates.Visible;
			}
			else
			{
				viewHolder.ErrorDescriptionTextView.Text = string.Empty;
				viewHolder.ErrorDescriptionTextView.Visibility = ViewStates.Gone;
			}

			return convertView;
		}
	}
}
