/*
 * One titled section of the sliding menu; AddSectionItem builds a MenuItem, appends it to
 * MenuItems in call order and returns it so the caller can adjust it further.
 */
using System.Collections.Generic;
using Java.Lang;

namespace MelreNex.Droid.NZ.Controls.SlidingMenu
{
    public class Menu : Object
    {
        public string Title { get; set; }
        public List<MenuItem> MenuItems { get; set; }

        public Menu(string title)
        {
            Title = title;
            MenuItems = new List<MenuItem>();
        }

        public MenuItem AddSectionItem(long id, string title, int icon, MenuItemAction action)
        {
            var menuItem = new MenuItem(id, title, icon, action);
            MenuItems.Add(menuItem);

            return menuItem;
        }
    }
}
