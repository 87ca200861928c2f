// Stand-in for Xfinium.Pdf.Graphics' fonts (PdfFont, PdfStandardFont, PdfStandardFontFace) and its text
// measuring (PdfTextEngine): PDFsharp fonts measured by PDFsharp. The standard faces are drawn with a
// TrueType font of the machine found at run time (Liberation, else DejaVu: Debian's fonts-liberation or
// fonts-dejavu-core), as PDFsharp needs font files on Linux.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace Xfinium.Pdf.Graphics
{
    public abstract class PdfFont
    {
        public double Size { get; set; }

        internal abstract XFont XFont { get; }
    }

    public enum PdfStandardFontFace
    {
        Helvetica,
        HelveticaBold
    }

    public class PdfStandardFont : PdfFont
    {
        static PdfStandardFont()
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new StandardFontResolver();
            }
        }

        public PdfStandardFont(PdfStandardFontFace face, double size)
        {
            Face = face;
            Size = size;
        }

        public PdfStandardFontFace Face { get; set; }

        internal override XFont XFont
        {
            get
            {
                var style = Face == PdfStandardFontFace.HelveticaBold ? XFontStyleEx.Bold : XFontStyleEx.Regular;
                return new XFont("Helvetica", Size, style, new XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode));
            }
        }
    }

    /// <summary>Measures text as PdfGraphics.DrawString with layout options draws it.</summary>
    public static class PdfTextEngine
    {
        static readonly XGraphics measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);

        /// <summary>The height of the text wrapped to width (no wrapping when width is 0).</summary>
        public static double GetStringHeight(string text, PdfFont font, double width)
        {
            var xfont = font.XFont;
            return Wrap(text, xfont, width).Count * xfont.GetHeight();
        }

        internal static double Measure(string text, XFont font)
        {
            lock (measure)
            {
                return measure.MeasureString(text, font).Width;
            }
        }

        /// <summary>Splits at line breaks, then fills each line with as many words as fit in width.</summary>
        internal static List<string> Wrap(string text, XFont font, double width)
        {
            var lines = new List<string>();
            var paragraphs = (text ?? string.Empty).Replace("\r", string.Empty).Split('\n');
            var count = paragraphs.Length > 1 && paragraphs[paragraphs.Length - 1].Length == 0 ? paragraphs.Length - 1 : paragraphs.Length;
            for (int i = 0; i < count; i++)
            {
                var line = string.Empty;
                foreach (var word in paragraphs[i].Split(' '))
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (width > 0 && line.Length > 0 && Measure(candidate, font) > width)
                    {
                        lines.Add(line);
                        candidate = word;
                    }
                    line = candidate;
                }
                lines.Add(line);
            }
            return lines;
        }
    }

    /// <summary>Finds the files for the standard faces under the machine's font folders.</summary>
    class StandardFontResolver : IFontResolver
    {
        static readonly string[] Regular = { "LiberationSans-Regular.ttf", "DejaVuSans.ttf", "FreeSans.ttf" };
        static readonly string[] Bold = { "LiberationSans-Bold.ttf", "DejaVuSans-Bold.ttf", "FreeSansBold.ttf" };

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            var names = bold ? Bold : Regular;
            var files = FontFolders().SelectMany(folder => Directory.EnumerateFiles(folder, "*.ttf", SearchOption.AllDirectories)).ToList();
            foreach (var name in names)
            {
                var file = files.FirstOrDefault(f => Path.GetFileName(f) == name);
                if (file != null)
                {
                    return new FontResolverInfo(file, false, italic);
                }
            }
            throw new FileNotFoundException("No font file for " + familyName + " (" + string.Join(", ", names) + ") under " + string.Join(", ", FontFolders()));
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }

        static IEnumerable<string> FontFolders()
        {
            var data = Environment.GetEnvironmentVariable("XDG_DATA_DIRS");
            var roots = (string.IsNullOrEmpty(data) ? "/usr/local/share:/usr/share" : data).Split(':').Select(d => Path.Combine(d, "fonts")).ToList();
            var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            roots.Add(Path.Combine(home, ".local/share/fonts"));
            roots.Add(Path.Combine(home, ".fonts"));
            return roots.Distinct().Where(Directory.Exists);
        }
    }
}
