// Stand-in for the Siberix report library: text blocks with their styles and patterns. A text
// block keeps its plain content (rich content loses its tags; its entities are decoded) for the
// published report.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Siberix.Graphics;

namespace Siberix.Report.Text
{
    public interface IText
    {
        Style Style { get; set; }
        TextHeading Heading { get; set; }
        RelativeWidth Width { get; set; }
        TextAlignment Alignment { get; set; }
        void AddContent(string content, Style style = null);
        void AddContent(Image image);
        void AddRichContent(string content);
        void AddLineBreak();
        void ApplyPattern(Pattern pattern);
    }

    public class Pattern
    {
        public Style Style { get; set; }
        public float Interval { get; set; }
        public Spacings Spacings { get; } = new Spacings();
        public TextHeading Heading { get; set; }
        public TextAlignment Alignment { get; set; } = TextAlignment.Left;
    }

    public class Style
    {
        public Style(Font font, Brush brush) { Brush = brush; }

        public Brush Brush { get; }
    }

    internal sealed class TextRun : IText
    {
        private readonly StringBuilder text = new StringBuilder();

        public TextRun(List<StringBuilder> document) { document.Add(text); }

        public Style Style { get; set; }
        public TextHeading Heading { get; set; }
        public RelativeWidth Width { get; set; }
        public TextAlignment Alignment { get; set; } = TextAlignment.Left;

        /// <summary>
        /// The style argument is ignored here, while the library formats this run with it.
        /// </summary>
        public void AddContent(string content, Style style = null) => text.Append(content);
        public void AddContent(Image image) { }
        public void AddRichContent(string content) => text.Append(System.Net.WebUtility.HtmlDecode(Regex.Replace(content, "<[^>]*>", string.Empty)));
        public void AddLineBreak() => text.AppendLine();
        /// <summary>
        /// Only the pattern's style is taken, and its interval, spacings, heading and alignment,
        /// which the library applies, are dropped.
        /// </summary>
        public void ApplyPattern(Pattern pattern) => Style = pattern.Style;
    }
}
