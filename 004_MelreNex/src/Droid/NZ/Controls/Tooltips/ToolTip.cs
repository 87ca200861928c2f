/*
 * Settings for one tooltip, built fluently: each with method stores a value and returns the same
 * instance so calls chain, and ToolTipView reads them back through the getters. Text and a text
 * resource id are exclusive, since setting either clears the other. Defaults are no text, a
 * transparent color, no content view, entry from the anchor and no shadow.
 */
using Android.Graphics;
using Android.Views;

namespace MelreNex.Droid.NZ.Controls.Tooltips
{
    public class ToolTip
    {
        /// <summary>
        /// ToolTipView animates FROMMASTERVIEW out of the anchor's center and FROMTOP down from Y
        /// 0; any other value gets only the scale and fade.
        /// </summary>
        public const int ANIMATIONTYPE_FROMMASTERVIEW = 101;
        public const int ANIMATIONTYPE_FROMTOP = 102;

        private string text;
        private int textResId;
        private Color color;
        private View contentView;
        private int animationType;
        private bool shadow;

        public ToolTip()
        {
            text = null;
            textResId = 0;
            color = Color.Transparent;
            contentView = null;
            animationType = ANIMATIONTYPE_FROMMASTERVIEW;
        }

        public ToolTip withText(string text)
        {
            this.text = text;
            textResId = 0;
            return this;
        }

        /// <summary>
        /// ToolTipView treats a resId of 0 as no text.
        /// </summary>
        public ToolTip withText(int resId)
        {
            textResId = resId;
            text = null;
            return this;
        }

        public ToolTip withColor(Color color)
        {
            this.color = color;
            return this;
        }

        public ToolTip withContentView(View view)
        {
            contentView = view;
            return this;
        }

        public ToolTip withAnimationType(int animationType)
        {
            this.animationType = animationType;
            return this;
        }

        public ToolTip withShadow(bool shadow)
        {
            this.shadow = shadow;
            return this;
        }

        #region Getters
        public string getText()
        {
            return text;
        }

        public int getTextResId()
        {
            return textResId;
        }

        public Color getColor()
        {
            return color;
        }

        public View getContentView()
        {
            return contentView;
        }

        public int getAnimationType()
        {
            return animationType;
        }

        public bool getShadow()
        {
            return shadow;
        }
        #endregion
    }
}
