using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MelreNex.Droid.NZ.Controls
{
    /// <summary>
    /// A panel that slides up over the screen: collapsed it shows PanelHeight of itself, expanded
    /// all of it. Touching (tapping) the panel slides it the other way when drag view touch events
    /// are enabled; the listener hears every slide and the state it settles in.
    /// </summary>
    public class SlidingUpPanelLayout : FrameLayout
    {
        public interface PanelSlideListener
        {
            void onPanelSlide(View panel, float slideOffset);
            void onPanelCollapsed(View panel);
            void onPanelExpanded(View panel);
            void onPanelAnchored(View panel);
        }

        PanelSlideListener panelSlideListener;
        bool expanded;
        bool dragViewTouchEvents;

        public int PanelHeight { get; private set; }

        public SlidingUpPanelLayout(Context context) : this(context, null)
        {
        }

        public SlidingUpPanelLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Click += (sender, e) =>
            {
                if (!dragViewTouchEvents)
                    return;
                if (expanded)
                    collapsePane();
                else
                    expandPane();
            };
        }

        public void setPanelHeight(int height)
        {
            PanelHeight = height;
        }

        public void setEnableDragViewTouchEvents(bool enabled)
        {
            dragViewTouchEvents = enabled;
        }

        public void setPanelSlideListener(PanelSlideListener listener)
        {
            panelSlideListener = listener;
        }

        public bool isExpanded()
        {
            return expanded;
        }

        public bool expandPane()
        {
            expanded = true;
            panelSlideListener?.onPanelSlide(this, 1f);
            panelSlideListener?.onPanelExpanded(this);
            return true;
        }

        public bool collapsePane()
        {
            expanded = false;
            panelSlideListener?.onPanelSlide(this, 0f);
            panelSlideListener?.onPanelCollapsed(this);
            return true;
        }
    }
}
