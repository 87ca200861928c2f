/*
 * Sliding-menu entry holding its id, title, icon resource and action; new items start enabled, and
 * deriving from Java.Lang.Object lets the adapter return it from GetChild.
 */
using Java.Lang;

namespace MelreNex.Droid.NZ.Controls.SlidingMenu
{
    public class MenuItem : Object
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public int IconResId { get; set; }
        public bool Enabled { get; set; }
        public MenuItemAction Action { get; set; }

        public MenuItem(long id, string title, int icon, MenuItemAction action)
        {
            Id = id;
            Title = title;
            IconResId = icon;
            Action = action;
            Enabled = true;
        }
    }
}
