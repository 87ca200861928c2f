/*
 * Binds a caller-supplied list of quick messages to a list view, showing each message's text in a
 * quick_message_list_item row.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Models;


namespace MelreNex.Droid.NZ.Adapters
{
    public class QuickMessageListAdapter : BaseAdapter<IQuickMessageModel>
    {
        Activity context;
        IList<QuickMessageModel> items = new List<QuickMessageModel>();

        public QuickMessageListAdapter(Activity context, IList<QuickMessageModel> items) : base()
        {
            this.context = context;
            // The caller's list is stored by reference, so the rows reflect that same list object.
            this.items = items;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override IQuickMessageModel this[int position]
        {
            get { return items[position]; }
        }

        /// <summary>
        /// The position serves as the item ID.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            QuickMessageModel item = items[position];
            View view = convertView;
            // A recycled row is reused as it is. Only the message text is set here, so this
            // adapter leaves nothing else on the row that would need resetting.
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.quick_message_list_item, parent, false);

            view.FindViewById<TextView>(Resource.Id.txt_quick_message_item_text).Text = item.Text;

            return view;
        }
    }
}
