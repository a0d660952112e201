// Stand-in for the Siberix report library: images, groups and drawing canvases placed in a report.
// Images add no text; a canvas draws nothing and keeps only the strings drawn on it.
using System.Collections.Generic;
using System.Text;
using Siberix.Graphics;

namespace Siberix.Report
{
    public interface IImage
    {
        FixedHeight Height { get; set; }
        FixedWidth Width { get; set; }
        bool KeepRatio { get; set; }
        Spacings Spacings { get; }
    }

    public interface IGroup
    {
        Layout Layout { get; set; }
        IImage AddImage(Image image);
        Text.IText AddText();
        Table.ITable AddTable();
    }

    public interface ICanvas
    {
        FixedWidth Width { get; set; }
        FixedHeight Height { get; set; }
        Paddings Paddings { get; }
        Spacings Spacings { get; }
        Borders Borders { get; set; }
        Background Background { get; }
        Brush Brush { get; set; }
        Pen Pen { get; set; }
        Font Font { get; set; }
        void DrawLine(float x1, float y1, float x2, float y2);
        void DrawRectangle(float x, float y, float width, float height);
        void DrawRoundRect(float x, float y, float width, float height, float radiusX, float radiusY);
        void DrawEllipse(float x, float y, float width, float height);
        void DrawArc(float x, float y, float width, float height, float startAngle, float sweepAngle, PaintMode mode);
        void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4);
        void DrawPolygon(Point[] points);
        void DrawString(float x, float y, string text);
        void FillRectangle(float x, float y, float width, float height);
        void FillEllipse(float x, float y, float width, float height);
        void FillPolygon(Point[] points);
        float StringWidth(string text);
        void Rotate(float x, float y, float angle);
        void SaveState();
        void RestoreState();
    }

    internal sealed class ImageBlock : IImage
    {
        public FixedHeight Height { get; set; }
        public FixedWidth Width { get; set; }
        public bool KeepRatio { get; set; }
        public Spacings Spacings { get; } = new Spacings();
    }

    internal sealed class GroupBlock : Block, IGroup
    {
        public GroupBlock(List<StringBuilder> document) : base(document) { }

        public Layout Layout { get; set; }

        public IImage AddImage(Image image) => new ImageBlock();

        public Table.ITable AddTable() => new Table.TableBlock(document);
    }

    internal sealed class CanvasBlock : ICanvas
    {
        private readonly List<StringBuilder> document;

        public CanvasBlock(List<StringBuilder> document) { this.document = document; }

        public FixedWidth Width { get; set; }
        public FixedHeight Height { get; set; }
        public Paddings Paddings { get; } = new Paddings(0);
        public Spacings Spacings { get; } = new Spacings();
        public Borders Borders { get; set; }
        public Background Background { get; } = new Background(new Color(255, 255, 255));
        public Brush Brush { get; set; }
        public Pen Pen { get; set; }
        public Font Font { get; set; }

        public void DrawLine(float x1, float y1, float x2, float y2) { }
        public void DrawRectangle(float x, float y, float width, float height) { }
        public void DrawRoundRect(float x, float y, float width, float height, float radiusX, float radiusY) { }
        public void DrawEllipse(float x, float y, float width, float height) { }
        public void DrawArc(float x, float y, float width, float height, float startAngle, float sweepAngle, PaintMode mode) { }
        public void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4) { }
        public void DrawPolygon(Point[] points) { }
        /// <summary>
        /// Position, font, brush and pen are ignored, and each call becomes a line of its own in
        /// the published text, where the library places the string at x, y on the page.
        /// </summary>
        public void DrawString(float x, float y, string text) => document.Add(new StringBuilder(text));
        public void FillRectangle(float x, float y, float width, float height) { }
        public void FillEllipse(float x, float y, float width, float height) { }
        public void FillPolygon(Point[] points) { }
        /// <summary>
        /// Width is estimated as half the font size per character (10 characters at size 12 give
        /// 60), not measured from the font's glyph widths as the library does, and Font must be set
        /// first.
        /// </summary>
        public float StringWidth(string text) => text.Length * Font.Size / 2;
        public void Rotate(float x, float y, float angle) { }
        public void SaveState() { }
        public void RestoreState() { }
    }
}
