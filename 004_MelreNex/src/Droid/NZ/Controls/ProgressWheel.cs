/*
 * Draws a circular progress ring: a grey rim, a coloured bar that sweeps clockwise from the top by
 * `progress` degrees, a filled inner circle, and centred header, main and hint text. Constructors
 * store colours, sizes and texts, then Initialize creates the nested handler. Bounds and paints
 * are computed only when the view is attached to a window. Progress setters change `progress`
 * (0–360 degrees) and post message 0. The handler then either steps the value toward `toProgress`
 * (animate mode) or simply redraws.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;

namespace MelreNex.Droid.NZ.Controls
{
    public class ProgressWheel : View
    {
        /// <summary>
        /// Both radii are recomputed in setupBounds from the layout size.
        /// </summary>
        private int fullRadius = 100;
        private int circleRadius = 80;
        private int barWidth = 20;
        private int rimWidth = 20;
        private int mainTextSize = 70;
        private int headerSize = 18;
        private int hintSize = 14;
        /// <summary>
        /// The padding defaults are replaced by the view's real padding in setupBounds.
        /// </summary>
        private int paddingTop = 5;
        private int paddingBottom = 5;
        private int paddingLeft = 5;
        private int paddingRight = 5;
        private Color barColor = Color.ParseColor("#AA000000");
        private Color circleColor = Color.ParseColor("#FFFFFF");
        private Color rimColor = Color.ParseColor("#ADADAD");
        private Color textColor = Color.ParseColor("#FF000000");
        private Color headerColor = Color.ParseColor("#BABABA");
        private Color hintColor = Color.ParseColor("#D4D4D4");
        private Color warningColor = Color.ParseColor("#E60000");
        private Paint barPaint = new Paint();
        private Paint circlePaint = new Paint();
        private Paint rimPaint = new Paint();
        private Paint headerPaint = new TextPaint(PaintFlags.AntiAlias | PaintFlags.FilterBitmap);
        private Paint textPaint = new TextPaint(PaintFlags.AntiAlias | PaintFlags.FilterBitmap);
        private Paint hintPaint = new TextPaint(PaintFlags.AntiAlias | PaintFlags.FilterBitmap);
        private RectF rectBounds = new RectF();
        private RectF circleBounds = new RectF();
        private string headerText = string.Empty;
        private string mainText = string.Empty;
        private string hintText = string.Empty;
        /// <summary>
        /// Sweep angle in degrees, where 360 is a full ring; toProgress is the target the handler
        /// animates toward.
        /// </summary>
        private int progress;
        private int toProgress;
        private bool animate;
        /// <summary>
        /// Degrees added per handler tick and the milliseconds between ticks.
        /// </summary>
        private int spinSpeed = 3;
        private int delayMillis = 3;
        private Handler spinHandler;
        /// <summary>
        /// When above zero, the header is drawn as one line at this absolute y; otherwise it is
        /// stacked above the centre.
        /// </summary>
        private float headerYPos;

        public ProgressWheel(Context context) : base(context)
        {
            Initialize(string.Empty);
        }

        public ProgressWheel(Context context, int colorValue, string headerText, string hintText, string initText,
            int mainTextSize, int headerSize, int hintSize, int barSize, float headerYPos) : base(context)
        {
            // colorValue is a colour resource id, not an ARGB value.
            barColor = Resources.GetColor(colorValue);
            this.headerText = headerText;
            this.hintText = hintText;
            this.mainTextSize = mainTextSize;
            this.headerSize = headerSize;
            this.hintSize = hintSize;
            animate = false;
            this.headerYPos = headerYPos;
            barWidth = barSize;
            rimWidth = barSize;
            Initialize(initText);
        }

        public ProgressWheel(Context context, int colorValue, string headerText, string hintText, string initText,
            int mainTextSize, int headerSize, int hintSize, int barSize, bool animate = false) : base(context)
        {
            barColor = Resources.GetColor(colorValue);
            this.headerText = headerText;
            this.hintText = hintText;
            this.mainTextSize = mainTextSize;
            this.headerSize = headerSize;
            this.hintSize = hintSize;
            this.animate = animate;
            barWidth = barSize;
            rimWidth = barSize;
            Initialize(initText);
        }

        /// <summary>
        /// Leaves the header, hint and bar sizes at their field defaults.
        /// </summary>
        public ProgressWheel(Context context, int colorValue, string headerText, string hintText, string initText,
            int mainTextSize, bool animate) : base(context)
        {
            barColor = Resources.GetColor(colorValue);
            this.headerText = headerText;
            this.hintText = hintText;
            this.mainTextSize = mainTextSize;
            this.animate = animate;
            Initialize(initText);
        }

        public ProgressWheel(Context context, int colorValue, int barWidth, string initText, int mainTextSize,
            bool animate) : base(context)
        {
            barColor = Resources.GetColor(colorValue);
            headerText = string.Empty;
            hintText = string.Empty;
            this.mainTextSize = mainTextSize;
            this.animate = animate;
            this.barWidth = barWidth;
            rimWidth = barWidth;
            Initialize(initText);
        }

        public ProgressWheel(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(string.Empty);
        }

        public ProgressWheel(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(string.Empty);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // A start of 360 with a sweep of 360 draws the full rim ring; it is drawn first so the
            // bar paints over it.
            canvas.DrawArc(circleBounds, 360, 360, false, rimPaint);
            // Starting at -90 puts zero at twelve o'clock, e.g. progress 90 fills the quarter from
            // top to right.
            canvas.DrawArc(circleBounds, -90, progress, false, barPaint);
            // Because every constructor keeps rimWidth equal to barWidth, this centre is the
            // centre of circleBounds.
            canvas.DrawCircle(circleBounds.Width() / 2f + rimWidth + paddingLeft,
                circleBounds.Height() / 2f + rimWidth + paddingTop, circleRadius, circlePaint);
            float X;
            // Baseline that vertically centres the main text; header and hint positions are
            // measured from it.
            var YCenter = Height / 2 + textPaint.TextSize / 2f;
            if (headerYPos > 0f)
            {
                X = headerPaint.MeasureText(headerText) / 2f;
                canvas.DrawText(headerText, Width / 2 - X, headerYPos, headerPaint);
            }
            else
            {
                // Lines are drawn last to first, each one text height higher. With header size 18,
                // one line sits at YCenter-72. Three lines start with offset 18*4=72, so the last
                // line is at YCenter-90 and the first at YCenter-126.
                var split = headerText.Split('\n');
                var headerOffset = split.Length > 1 ? headerPaint.TextSize * (split.Length + 1) : headerPaint.TextSize * 3;
                for (var i = split.Length - 1; i >= 0; i--)
                {
                    var header = split[i];
                    X = headerPaint.MeasureText(header) / 2f;
                    canvas.DrawText(header, Width / 2 - X, YCenter - headerPaint.TextSize - headerOffset, headerPaint);
                    headerOffset += headerPaint.TextSize;
                }
            }

            var conditionText = string.Empty;
            if (animate)
            {
                // In animate mode the percentage comes from the current sweep, e.g. 180 degrees
                // shows "50%", and mainText is not drawn.
                conditionText = Math.Floor(progress / 360.0 * 100).ToString("F0") + "%";
                X = textPaint.MeasureText(conditionText) / 2f;
                canvas.DrawText(conditionText, Width / 2 - X, Height / 2 + (textPaint.TextSize / 2f - 3f), textPaint);
            }
            else
            {
                X = textPaint.MeasureText(mainText) / 2f;
                canvas.DrawText(mainText, Width / 2 - X, Height / 2 + (textPaint.TextSize / 2f - 5f), textPaint);
            }
            
            // The hint is centred horizontally, 1.5 hint heights below the text baseline.
            X = hintPaint.MeasureText(hintText) / 2f;
            canvas.DrawText(hintText, Width / 2 - X, YCenter + hintPaint.TextSize + hintPaint.TextSize * 0.5f,
                hintPaint);
        }

        private void Initialize(string initText)
        {
            // Handler() binds to the Looper of the thread that constructs the view, so progress
            // messages run on that thread.
            spinHandler = new MyHandler(this);
            mainText = initText;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Bounds use LayoutParameters.Width and Height directly, so the view needs layout
            // params with concrete pixel sizes before it is attached. setupPaints then resets
            // textPaint to textColor, replacing any warning colour set earlier.
            setupBounds();
            setupPaints();
            Invalidate();
        }

        private void setupPaints()
        {
            barPaint.Color = barColor;
            barPaint.AntiAlias = true;
            barPaint.SetStyle(Paint.Style.Stroke);
            barPaint.StrokeWidth = barWidth;
            rimPaint.Color = rimColor;
            rimPaint.AntiAlias = true;
            rimPaint.SetStyle(Paint.Style.Stroke);
            rimPaint.StrokeWidth = rimWidth;
            circlePaint.Color = circleColor;
            circlePaint.AntiAlias = true;
            circlePaint.SetStyle(Paint.Style.Fill);
            textPaint.Color = textColor;
            textPaint.TextSize = mainTextSize;
            headerPaint.Color = headerColor;
            headerPaint.TextSize = headerSize;
            hintPaint.Color = hintColor;
            hintPaint.TextSize = hintSize;
        }

        private void setupBounds()
        {
            paddingTop = PaddingTop;
            paddingBottom = PaddingBottom;
            paddingLeft = PaddingLeft;
            paddingRight = PaddingRight;
            rectBounds = new RectF(paddingLeft, paddingTop, LayoutParameters.Width - paddingRight,
                LayoutParameters.Height - paddingBottom);
            // Inset by barWidth so the centred stroke stays inside the padding. Example: width
            // 200, padding 5, bar 20 gives 25..175.
            circleBounds = new RectF(paddingLeft + barWidth, paddingTop + barWidth,
                LayoutParameters.Width - paddingRight - barWidth, LayoutParameters.Height - paddingBottom - barWidth);
            // Same example: fullRadius = (200-5-20)/2 = 87 and circleRadius = 87-20+1 = 68.
            fullRadius = (LayoutParameters.Width - paddingRight - barWidth) / 2;
            circleRadius = fullRadius - barWidth + 1;
        }

        /// <summary>
        /// Clears both the sweep and the main text, then redraws immediately.
        /// </summary>
        public void resetCount()
        {
            progress = 0;
            setMainText(string.Empty);
            Invalidate();
        }

        /// <summary>
        /// Removing pending message 0 ends the animation loop. No redraw is requested, so the old
        /// sweep stays visible until the next invalidate.
        /// </summary>
        public void stopSpinning()
        {
            progress = 0;
            spinHandler.RemoveMessages(0);
        }

        public void spin()
        {
            spinHandler.SendEmptyMessage(0);
        }

        /// <summary>
        /// Adds one degree and sets matching text, e.g. 18 degrees gives "5%". The text is only
        /// drawn when animate is false.
        /// </summary>
        public void incrementProgress()
        {
            progress++;
            setMainText(Math.Round(progress / (float) 360 * 100) + "%");
            spinHandler.SendEmptyMessage(0);
        }

        /// <summary>
        /// The value is taken as degrees with no clamping.
        /// </summary>
        public void setProgress(int i)
        {
            progress = i;
            spinHandler.SendEmptyMessage(0);
        }

        /// <summary>
        /// percent is a fraction of the full ring. Animate mode restarts from 0 toward
        /// floor(360*percent), unclamped, e.g. 0.25 gives 90. Otherwise percent is clamped to 0..1
        /// and applied at once, e.g. 0.5 gives 180. Convert.ToInt16 rounds to the nearest integer
        /// and throws if the value falls outside the short range.
        /// </summary>
        public void setProgressPercent(float percent, string mainText)
        {
            if (animate)
            {
                progress = 0;
                toProgress = Convert.ToInt16(Math.Floor(360 * percent));
            }
            else
            {
                if (percent < 0)
                    percent = 0;
                else if (percent > 1)
                    percent = 1;
                progress = Convert.ToInt16(360 * percent);
            }
            
            setMainText(mainText);
            // Any main text containing "-" is drawn in warningColor until the next call here or
            // setTextColor.
            textPaint.Color = mainText.Contains("-") ? warningColor : textColor;

            // Both branches post message 0. Only in animate mode does the handler keep re-posting
            // it.
            if (animate)
            {
                spin();
            }
            else
            {
                spinHandler.SendEmptyMessage(0);
            }
        }

        /// <summary>
        /// The text setters do not invalidate, so a change shows on the next redraw.
        /// </summary>
        public void setHintText(string hintText)
        {
            this.hintText = hintText;
        }

        public void setMainText(string mainText)
        {
            this.mainText = mainText;
        }

        public void setHeaderText(string headerText)
        {
            this.headerText = headerText;
        }

        /// <summary>
        /// Updating both the field and the paint keeps the colour when setupPaints runs again on
        /// reattach.
        /// </summary>
        public void setTextColor(Color textColor)
        {
            this.textColor = textColor;
            textPaint.Color = this.textColor;
        }

        public void setBarColor(Color barColor)
        {
            this.barColor = barColor;
            barPaint.Color = barColor;
        }

        public string getMainText()
        {
            return mainText;
        }

        /// <summary>
        /// The constructor casts the view to ProgressWheel, so any other View type throws
        /// InvalidCastException.
        /// </summary>
        public class MyHandler : Handler
        {
            private readonly ProgressWheel _wheel;

            public MyHandler(View view)
            {
                _wheel = (ProgressWheel) view;
            }

            /// <summary>
            /// In animate mode, while progress is more than spinSpeed short of the target, the next
            /// tick is scheduled and progress steps up. Otherwise it snaps to the target, which
            /// ends the loop. Target 90 with speed 3 steps 0, 3, …, 87, then snaps to 90. A
            /// progress above the target snaps down. Every message triggers a redraw.
            /// </summary>
            public override void HandleMessage(Message msg)
            {
                if (_wheel.animate)
                {
                    if (_wheel.progress < _wheel.toProgress - _wheel.spinSpeed)
                    {
                        _wheel.spinHandler.SendEmptyMessageDelayed(0, _wheel.delayMillis);
                        _wheel.progress += _wheel.spinSpeed;
                    }
                    else
                        _wheel.progress = _wheel.toProgress;
                }

                _wheel.Invalidate();
            }
        }
    }
}
