/*
 * Callback signature for a tooltip click, given the view that was clicked.
 */
namespace MelreNex.Droid.NZ.Controls.Tooltips
{
    public delegate void OnToolTipViewClicked(ToolTipView toolTipView);
}
