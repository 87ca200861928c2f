/*
 * An Android input filter that rejects any edit that would make the field's text fail to parse as
 * a double or exceed a fixed maximum. It applies the proposed change to a copy of the current text
 * and tests the result, then either accepts the input or replaces it with nothing.
 */
using System;
using Android.Text;
using Java.Lang;
using Char = Java.Lang.Character;

namespace MelreNex.Droid.NZ.Filters
{
    public class DecimalDigitsInputFilter
    : Java.Lang.Object, IInputFilter
    {

        /// <summary>
        /// The inclusive upper bound: a value equal to _max passes, anything greater is blocked.
        /// </summary>
        private readonly int _max;
        public DecimalDigitsInputFilter(int max)
        {
            this._max = max;
        }

        /// <summary>
        /// Returning null accepts the source text unchanged; returning an empty string drops the
        /// typed characters.
        /// </summary>
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            try
            {
                // Deletions arrive with an empty source and skip to the final return, where the
                // empty replacement matches the deletion, so they are allowed.
                if (!string.IsNullOrEmpty(source.ToString()))
                {
                    // The edit is tested by applying it to the existing text, e.g. "9" then "5"
                    // gives "95", which a max of 90 rejects.
                    StringBuilder existing = new StringBuilder(dest);
                    existing.Replace(dstart, dend, source.ToString().Substring(start, end - start));
                    double inputVal;
                    // Parsing uses the current culture. Text such as "." or "-" alone fails to
                    // parse and is rejected, while "12." parses and is allowed.
                    if (double.TryParse(existing.ToString(), out inputVal))
                    {
                        //check greater than max
                        if (inputVal > this._max)
                        {
                            return new Java.Lang.String(string.Empty);
                        }
                        return null;
                    }
                    return new Java.Lang.String(string.Empty);
                }
            }
            catch (System.Exception)
            {
            }
            // Reached for empty sources and for any exception, which leaves the existing text as
            // it was.
            return new Java.Lang.String(string.Empty);


        }
    }
}
