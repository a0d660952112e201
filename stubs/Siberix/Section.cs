// Stand-in for the Siberix report library: a report section with its page settings, page header
// and footer, and the elements added to it; every text in it goes to the report in order.
using System.Collections.Generic;
using System.Text;
using Siberix.Graphics;

namespace Siberix.Report.Section
{
    public interface ISection
    {
        PageSize PageSize { get; set; }
        Spacings PageSpacings { get; }
        PageNumbering PageNumbering { get; set; }
        PageOrientation PageOrientation { get; set; }
        IHeader AddHeader();
        IFooter AddFooter();
        Text.IText AddText();
        Gap AddGap();
        Table.ITable AddTable();
        IGroup AddGroup();
        Flow.IFlow AddFlow();
        Tree.ITree AddTree();
        ICanvas AddCanvas();
        void AddPageBreak();
    }

    public interface IHeader
    {
        float Height { get; set; }
        bool Repeat { get; set; }
        IImage AddImage(Image image, float x, float y);
        Text.IText AddText(float x, float y);
        Rule AddRule(float x, float y);
    }

    public interface IFooter
    {
        float Height { get; set; }
        bool Repeat { get; set; }
        IImage AddImage(Image image, float x, float y);
        Text.IText AddText(float x, float y);
    }

    public class PageNumbering
    {
        public Text.Style Style { get; set; }
        public string Template { get; set; }
        public bool Continue { get; set; }
        public bool SkipFirst { get; set; }
        public PageNumberAlignment Alignment { get; set; }
        public float OffsetX { get; set; }
    }

    public class Gap
    {
        internal Gap() { }

        public FixedHeight Height { get; set; }
    }

    public class Rule
    {
        internal Rule() { }

        public Pen Pen { get; set; }
    }

    internal sealed class SectionBlock : Block, ISection
    {
        public SectionBlock(List<StringBuilder> document) : base(document) { }

        public PageSize PageSize { get; set; } = PageSizes.A4;
        public Spacings PageSpacings { get; } = new Spacings();
        public PageNumbering PageNumbering { get; set; }
        public PageOrientation PageOrientation { get; set; }

        /// <summary>
        /// Header and footer texts join the same running list once, where they are added, instead
        /// of being laid out in a page band on each page as in the library.
        /// </summary>
        public IHeader AddHeader() => new PageBand(document);
        public IFooter AddFooter() => new PageBand(document);
        public Gap AddGap() => new Gap();
        public Table.ITable AddTable() => new Table.TableBlock(document);
        public IGroup AddGroup() => new GroupBlock(document);
        public Flow.IFlow AddFlow() => new Flow.FlowBlock(document);
        public Tree.ITree AddTree() => new Tree.TreeBlock(document);
        public ICanvas AddCanvas() => new CanvasBlock(document);
        /// <summary>
        /// Does nothing here, so text after a break runs straight on in the published lines, where
        /// the library starts a new page.
        /// </summary>
        public void AddPageBreak() { }
    }

    internal sealed class PageBand : Block, IHeader, IFooter
    {
        public PageBand(List<StringBuilder> document) : base(document) { }

        public float Height { get; set; }
        public bool Repeat { get; set; }

        public IImage AddImage(Image image, float x, float y) => new ImageBlock();
        public Text.IText AddText(float x, float y) => AddText();
        public Rule AddRule(float x, float y) => new Rule();
    }
}
