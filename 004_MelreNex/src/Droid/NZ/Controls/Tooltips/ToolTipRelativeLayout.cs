/*
 * Container that hosts tooltips over its children: showToolTipForView creates a ToolTipView, binds
 * the ToolTip and anchor, adds it and returns it so the caller can dismiss it later.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MelreNex.Droid.NZ.Controls.Tooltips
{
    public class ToolTipRelativeLayout : RelativeLayout
    {
        public ToolTipRelativeLayout(Context context) : base(context)
        {

        }

        public ToolTipRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public ToolTipRelativeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {

        }
        public ToolTipView showToolTipForView(ToolTip toolTip, Android.Views.View view)
        {
            ToolTipView toolTipView = new ToolTipView(Context);
            // Bound before AddView, so positioning waits for the view's first pre-draw.
            toolTipView.setToolTip(toolTip, view);
            AddView(toolTipView);
            return toolTipView;
        }
    }
}
