namespace MelreNex.Droid.NZ.Controls.PdfBuilder
{
    /// <summary>
    /// Page size and margins in PDF units. Y grows downward, so content lies between MarginTop and
    /// Height - MarginBottom. Example: height 842 with margins of 36 gives Y from 36 to 806.
    /// </summary>
    public class PdfPageLayoutInfo
    {
        /// <summary>
        /// Max Absolute Height of the page
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Max Absolute Width of the page
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Left Padding that should not be used
        /// This is constant for the entire document, so if at any time you use a X location, 
        /// You should never go below the min box.
        /// To get min use GetMinX()
        /// </summary>
        public double MarginLeft { get; set; }

        /// <summary>
        /// Right Padding that should not be used
        /// This is constant for the entire document, so if at any time you use a X location, 
        /// You should never go beyond the max box.
        /// To get max use GetMaxX()
        /// </summary>
        public double MarginRight { get; set; }

        /// <summary>
        /// Top Padding
        /// When Y increases we go down the page,
        /// Meaning 
        /// * Start of page starts at MarginTop
        /// * The absolute minimum box is (MarginLeft, MarginTop) --> (Left Padding, Top Padding)
        /// * The absolute maximum is (MarginRight, MarginBottom) --> (Width - Right Padding, Height - Bottom Padding)
        /// To get min use GetMinY()
        /// </summary>
        public double MarginTop { get; set; }

        /// <summary>
        /// Bottom Padding
        /// When Y increases we go down the page,
        /// So end of page ends at MarginBottom
        /// To get max use GetMaxY()
        /// </summary>
        public double MarginBottom { get; set; }

        public double GetMaxY()
        {
            //Should never be beyond bottom padding
            return this.Height - this.MarginBottom;
        }

        public double GetMinY()
        {
            return this.MarginTop;
        }

        public double GetMinX()
        {
            return this.MarginLeft;
        }

        /// <summary>
        /// Example: width 595 with margins of 40 gives X from 40 to 555.
        /// </summary>
        public double GetMaxX()
        {
            return this.Width - this.MarginRight;
        }
    }
}
