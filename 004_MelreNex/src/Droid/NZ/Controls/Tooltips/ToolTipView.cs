/*
 * Floating tooltip bubble pointing at an anchor view inside a RelativeLayout parent. setToolTip
 * applies a ToolTip's text, color, content view and shadow setting; placement waits for the first
 * pre-draw pass, which fixes the width, unless that pass has already run. applyToolTipPosition
 * then sets the bubble above the anchor, or below it when there is no room, aims an arrow at the
 * anchor's center and animates it in. A tap animates it back out, detaches it and raises
 * OnToolTipViewClicked.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Insights;
using System;
using System.Collections.Generic;

namespace MelreNex.Droid.NZ.Controls.Tooltips
{
    public class ToolTipView : LinearLayout, ViewTreeObserver.IOnPreDrawListener, View.IOnClickListener
    {
        public OnToolTipViewClicked OnToolTipViewClicked { get; set; }
        private IAppCenterUtils _appCenterUtils;

        private ImageView mTopPointerView;
        private View mTopFrame;
        private ViewGroup mContentHolder;
        private TextView mToolTipTV;
        private View mBottomFrame;
        private ImageView mBottomPointerView;
        private View mShadowView;
        private ToolTip mToolTip;
        private View mView;
        /// <summary>
        /// Set by the first pre-draw; until then mWidth is 0 and positioning is deferred.
        /// </summary>
        private bool mDimensionsKnown;
        private int mRelativeMasterViewY;
        private int mRelativeMasterViewX;
        private int mWidth;


        public ToolTipView(Context context) : base(context)
        {
            _appCenterUtils = Mvx.Resolve<IAppCenterUtils>();
            // OnPreDraw's cast to RelativeLayout.LayoutParams relies on the parent being a
            // RelativeLayout, which converts these params when the view is added.
            LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            Orientation = Android.Widget.Orientation.Vertical;
            LayoutInflater.From(Context).Inflate(Resource.Layout.tooltip, this, true);
            mTopPointerView = FindViewById<ImageView>(Resource.Id.arrow_up);
            mTopFrame = FindViewById<View>(Resource.Id.tooltip_top_frame);
            mContentHolder = FindViewById<ViewGroup>(Resource.Id.content_holder);
            mToolTipTV = FindViewById<TextView>(Resource.Id.content_text);
            mBottomFrame = FindViewById<View>(Resource.Id.tooltip_bottom_frame);
            mBottomPointerView = FindViewById<ImageView>(Resource.Id.arrow_down);
            mShadowView = FindViewById<View>(Resource.Id.shadow);

            // The view listens to its own taps, which dismiss it, and to pre-draw, which measures
            // it once.
            SetOnClickListener(this);
            ViewTreeObserver.AddOnPreDrawListener(this);
        }

        public bool OnPreDraw()
        {
            // Unregistering first makes this run only once, on the first frame after layout.
            ViewTreeObserver.RemoveOnPreDrawListener(this);
            mDimensionsKnown = true;
            // The content holder's width becomes the fixed width of the whole view and the mWidth
            // used to center and clamp it.
            mWidth = mContentHolder.Width;
            var layoutParams = (RelativeLayout.LayoutParams)LayoutParameters;
            layoutParams.Width = mWidth;
            LayoutParameters = layoutParams;

            if (mToolTip != null)
            {
                applyToolTipPosition();
            }

            return true;
        }

        public void setToolTip(ToolTip toolTip, View view)
        {
            mToolTip = toolTip;
            mView = view;
            // A string takes precedence over a resource id; with neither, the layout's own text
            // stays.
            if (mToolTip.getText() != null)
            {
                mToolTipTV.Text = mToolTip.getText();
            }
            else if (mToolTip.getTextResId() != 0)
            {
                mToolTipTV.SetText(mToolTip.getTextResId());
            }

            // Compares the color's integer value, so the all-zero Transparent default keeps the
            // layout's own colors.
            if (mToolTip.getColor() != 0)
            {
                SetColor(mToolTip.getColor());
            }

            if (mToolTip.getContentView() != null)
            {
                setContentView(mToolTip.getContentView());
            }

            // Shadow stays false unless withShadow(true) was called, so by default the shadow view
            // is hidden.
            if (!mToolTip.getShadow())
            {
                mShadowView.Visibility = ViewStates.Gone;
            }

            // When called before the first pre-draw, as ToolTipRelativeLayout does, OnPreDraw
            // applies the position instead.
            if (mDimensionsKnown)
            {
                applyToolTipPosition();
            }
        }

        private void applyToolTipPosition()
        {
            try
            {
                // Positioning needs the anchor, the parent and both arrows; without any of them it
                // silently does nothing.
                if (Parent == null || mView == null || mTopPointerView == null || mBottomPointerView == null)
                {
                    return;
                }

                int[] anchorViewLocation = new int[2];
                int[] parentViewLocation = new int[2];
                Rect windowVisibleDisplayFrame = new Rect();

                mView.GetLocationOnScreen(anchorViewLocation);
                mView.GetWindowVisibleDisplayFrame(windowVisibleDisplayFrame);
                ((View)Parent).GetLocationOnScreen(parentViewLocation);

                int anchorMeasuredWidth = mView.Width;
                int anchorMeasuredHeight = mView.Height;

                // Subtracting screen positions gives the anchor in parent coordinates, e.g. anchor
                // (200, 400) and parent (0, 100) give (200, 300).
                mRelativeMasterViewX = anchorViewLocation[0] - parentViewLocation[0];
                mRelativeMasterViewY = anchorViewLocation[1] - parentViewLocation[1];

                int pointerCenterX = mRelativeMasterViewX + (anchorMeasuredWidth / 2);
                float topOfToolTipMoveTo = mRelativeMasterViewY - Height;
                float bottomOfToolTipMoveTo = mRelativeMasterViewY + anchorMeasuredHeight;
                float newX;

                // Centers the bubble on the anchor but never left of 0: anchor width 100 gives
                // pointerCenterX 250, and mWidth 300 gives X 100.
                float translationX = System.Math.Max(0, (pointerCenterX - (mWidth / 2)));

                // Then pulls it back inside the visible frame's right edge: with Right 360, 100 +
                // 300 exceeds it, so X becomes 60.
                if (translationX + mWidth > windowVisibleDisplayFrame.Right)
                {
                    translationX = windowVisibleDisplayFrame.Right - mWidth;
                }

                SetX(translationX);
                // Must follow SetX, because the arrow offset is computed against this view's new
                // X.
                SetPointerCenterX(pointerCenterX);

                // The bubble goes above unless its top would be negative: Height 120 at anchor Y
                // 300 gives 180, so the down arrow shows; anchor Y 50 gives -70, so it drops below
                // with the up arrow.
                bool showArrowUp = topOfToolTipMoveTo < 0;

                mTopPointerView.Visibility = showArrowUp ? ViewStates.Visible : ViewStates.Gone;
                mBottomPointerView.Visibility = showArrowUp ? ViewStates.Gone : ViewStates.Visible;

                if (showArrowUp)
                {
                    newX = bottomOfToolTipMoveTo;
                }
                else
                {
                    newX = topOfToolTipMoveTo;
                }

                List<Animator> animators = new System.Collections.Generic.List<Animator>();

                // FROMMASTERVIEW starts with the bubble's center on the anchor's center, so it
                // grows out of the anchor; every type also scales up and fades in together.
                if (mToolTip.getAnimationType() == ToolTip.ANIMATIONTYPE_FROMMASTERVIEW)
                {
                    animators.Add(ObjectAnimator.OfFloat(this, "translationY", mRelativeMasterViewY + (mView.Height / 2) - (Height / 2), newX));
                    animators.Add(ObjectAnimator.OfFloat(this, "translationX",
                            mRelativeMasterViewX + (mView.Width / 2) - (mWidth / 2), translationX));
                }
                else if (mToolTip.getAnimationType() == ToolTip.ANIMATIONTYPE_FROMTOP)
                {
                    animators.Add(ObjectAnimator.OfFloat(this, "translationY", 0, newX));
                }

                animators.Add(ObjectAnimator.OfFloat(this, "scaleX", 0, 1));
                animators.Add(ObjectAnimator.OfFloat(this, "scaleY", 0, 1));
                animators.Add(ObjectAnimator.OfFloat(this, "alpha", 0, 1));

                AnimatorSet animatorSet = new AnimatorSet();
                animatorSet.PlayTogether(animators);
                animatorSet.Start();
            }
            catch (System.Exception e)
            {
                if (_appCenterUtils == null)
                    _appCenterUtils = Mvx.Resolve<IAppCenterUtils>();
                _appCenterUtils.Report(e, new System.Collections.Generic.Dictionary<string, string>
                {
                    {"mView", (mView == null).ToString()},
                    {"mTopPointerView", (mTopPointerView == null).ToString()},
                    {"mBottomPointerView", (mBottomPointerView == null).ToString()},
                    {"mRelativeMasterViewX", mRelativeMasterViewX.ToString()},
                    {"mRelativeMasterViewY", mRelativeMasterViewY.ToString()},
                    {"parent", Parent == null ? "null" : "defined"},
                    {"message", e.Message},
                    {"stackTrace", e.StackTrace},
                    {"innerMessage", e.InnerException != null ? e.InnerException.Message : ""},
                    {"innerStackTrace", e.InnerException != null ? e.InnerException.StackTrace : ""},
                });
            }
        }

        public void SetPointerCenterX(int pointerCenterX)
        {
            // Subtracting this view's X turns the parent-space center into an arrow offset: center
            // 250, view X 60 and arrow width 20 give 180.
            int arrowWidth = System.Math.Max(mTopPointerView.MeasuredWidth, mBottomPointerView.MeasuredWidth);
            mTopPointerView.SetX(pointerCenterX - (arrowWidth / 2) - this.GetX());
            mBottomPointerView.SetX(pointerCenterX - (arrowWidth / 2) - this.GetX());
        }

        public void SetColor(Color color)
        {
            // Multiply tints the existing drawables; only the content holder's background is
            // mutated first, giving it its own drawable state.
            mTopPointerView.SetColorFilter(color, PorterDuff.Mode.Multiply);
            mTopFrame.Background.SetColorFilter(color, PorterDuff.Mode.Multiply);
            mBottomPointerView.SetColorFilter(color, PorterDuff.Mode.Multiply);
            mBottomFrame.Background.SetColorFilter(color, PorterDuff.Mode.Multiply);
            mContentHolder.Background.Mutate().SetColorFilter(color, PorterDuff.Mode.Multiply);
        }

        private void setContentView(View view)
        {
            mContentHolder.RemoveAllViews();
            mContentHolder.AddView(view);
        }

        public void remove()
        {
            List<Animator> animators = new System.Collections.Generic.List<Animator>();

            // Reverses the entrance toward the anchor center saved during positioning, or up to Y
            // 0 for other types; requires setToolTip to have run, since it reads mToolTip and
            // mView.
            if (mToolTip.getAnimationType() == ToolTip.ANIMATIONTYPE_FROMMASTERVIEW)
            {
                animators.Add(ObjectAnimator.OfFloat(this, "translationY", this.GetY(),
                        mRelativeMasterViewY + (mView.Height / 2) - (Height / 2)));
                animators.Add(ObjectAnimator.OfFloat(this, "translationX", this.GetX(),
                        mRelativeMasterViewX + (mView.Width / 2) - (mWidth / 2)));
            }
            else
            {
                animators.Add(ObjectAnimator.OfFloat(this, "translationY", this.GetY(), 0));
            }

            animators.Add(ObjectAnimator.OfFloat(this, "scaleX", 1, 0));
            animators.Add(ObjectAnimator.OfFloat(this, "scaleY", 1, 0));
            animators.Add(ObjectAnimator.OfFloat(this, "alpha", 1, 0));

            AnimatorSet animatorSet = new AnimatorSet();
            animatorSet.PlayTogether(animators);
            animatorSet.AnimationEnd += (sender, e) =>
            {
                if (Parent != null)
                {
                    ((ViewGroup)Parent).RemoveView(this);
                }
            };
            animatorSet.Start();
        }

        public void OnClick(View view)
        {
            // Starts the exit animation and then notifies the listener, if any; the view stays in
            // its parent until the animation ends.
            remove();
            OnToolTipViewClicked?.Invoke(this);
        }
    }
}
