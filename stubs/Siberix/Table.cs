// Stand-in for the Siberix report library: tables with a header row and body rows of cells; each
// cell's texts go to the report in the order they are added.
using System.Collections.Generic;
using System.Text;

namespace Siberix.Report.Table
{
    public interface ITable
    {
        Spacings Spacings { get; }
        Borders Borders { get; set; }
        IHeader Header { get; }
        IRow AddRow();
    }

    public interface IHeader
    {
        ICell AddCell();
    }

    public interface IRow
    {
        ICell AddCell();
    }

    public interface ICell
    {
        Background Background { get; set; }
        TextAlignment Alignment { get; }
        Borders Borders { get; set; }
        RelativeWidth Width { get; set; }
        Text.IText AddText();
    }

    internal sealed class TableBlock : ITable
    {
        private readonly List<StringBuilder> document;

        public TableBlock(List<StringBuilder> document)
        {
            this.document = document;
            // The header row shares the report's list, so its cell texts appear where they are
            // added among the body rows, not set above them as in the library's table.
            Header = new RowBlock(document);
        }

        public Spacings Spacings { get; } = new Spacings();
        public Borders Borders { get; set; }
        public IHeader Header { get; }

        public IRow AddRow() => new RowBlock(document);
    }

    internal sealed class RowBlock : IHeader, IRow
    {
        private readonly List<StringBuilder> document;

        public RowBlock(List<StringBuilder> document) { this.document = document; }

        public ICell AddCell() => new CellBlock(document);
    }

    internal sealed class CellBlock : Block, ICell
    {
        public CellBlock(List<StringBuilder> document) : base(document) { }

        public Background Background { get; set; }
        public TextAlignment Alignment { get; } = TextAlignment.Left;
        public Borders Borders { get; set; } = new Borders(null);
        public RelativeWidth Width { get; set; }
    }
}
