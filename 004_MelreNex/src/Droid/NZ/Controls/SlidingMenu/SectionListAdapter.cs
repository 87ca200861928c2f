/*
 * Feeds an expandable list with menu sections as groups and their MenuItems as children. SetMenu
 * replaces the adapter's own list and refreshes the view, and the overrides index into that list
 * by group and child position. Each item's Enabled flag decides both whether its row can be
 * selected and whether it is drawn dimmed.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelreNex.Core.Shared;

namespace MelreNex.Droid.NZ.Controls.SlidingMenu
{
    public class SectionListAdapter : BaseExpandableListAdapter
    {
        /// <summary>
        /// Alpha values on the 0 to 255 scale used by ImageView.SetAlpha; 40 leaves a disabled icon
        /// at roughly 16% opacity.
        /// </summary>
        const int FULLY_VISIBLE = 255;
        const int TRANSLUCENT = 40;

        // Properties

        Context context;
        LayoutInflater inflater;
        List<Menu> sections { get; set; }

        // Initialization

        public SectionListAdapter(Context context)
        {
            sections = sections;
            inflater = LayoutInflater.From(context);
            this.context = context;
            sections = new List<Menu>();
        }

        /// <summary>
        /// Copies the given menus into the adapter's list, so later changes to the caller's list
        /// are not shown until SetMenu runs again.
        /// </summary>
        public void SetMenu(List<Menu> menu)
        {
            sections.Clear();
            sections.AddRange(menu);

            NotifyDataSetChanged();
        }

        // Child

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            // Positions come from the list view and must fall within sections and MenuItems,
            // otherwise List indexing throws.
            return sections[groupPosition].MenuItems[childPosition];
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return sections[groupPosition].MenuItems[childPosition].Id;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return sections[groupPosition].MenuItems.Count;
        }

        // Group

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return sections[groupPosition];
        }

        public override int GroupCount
        {
            get { return sections.Count; }
        }

        public override long GetGroupId(int groupPosition)
        {
            // Group ids are positions, while child ids come from MenuItem.Id.
            return groupPosition;
        }

        public override bool HasStableIds
        {
            get { return true; }
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return sections[groupPosition].MenuItems[childPosition].Enabled;
        }

        public override bool AreAllItemsEnabled()
        {
            // Reports that some rows may be disabled, matching IsChildSelectable above.
            return false;
        }


        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            // Reuses a recycled header view when the list supplies one and inflates a new one only
            // otherwise.
            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.slide_menu_item_header, parent, false);
            }

            TextView name = (TextView) convertView.FindViewById(Resource.Id.slide_menu_header);
            name.Text = ((Menu) GetGroup(groupPosition)).Title;

            return convertView;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.slide_menu_item_list, parent, false);
            }

            MenuItem menuItem = sections[groupPosition].MenuItems[childPosition];

            TextView name = (TextView) convertView.FindViewById(Resource.Id.slide_menu_item_text);
            name.Text = menuItem.Title;
            name.Enabled = menuItem.Enabled;

            ImageView icon = (ImageView) convertView.FindViewById(Resource.Id.slide_menu_item_icon);
            icon.SetImageResource(menuItem.IconResId);
            icon.Enabled = menuItem.Enabled;

            // Disabled items get a faint icon in addition to disabled text, icon and row, so they
            // read as inactive.
            if (!menuItem.Enabled)
            {
                icon.SetAlpha(TRANSLUCENT);
            }
            else
            {
                icon.SetAlpha(FULLY_VISIBLE);
            }
            convertView.Enabled = menuItem.Enabled;
            return convertView;
        }
    }
}
