/*
 * Parameterless callback that runs for a sliding menu item.
 */
namespace MelreNex.Droid.NZ.Controls.SlidingMenu
{
	public delegate void MenuItemAction ();
}
