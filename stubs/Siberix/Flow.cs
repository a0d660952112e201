// Stand-in for the Siberix report library: a flow, a framed box whose texts run side by side; its
// texts go to the report in the order they are added.
using System.Collections.Generic;
using System.Text;

namespace Siberix.Report.Flow
{
    public interface IFlow
    {
        Borders Borders { get; set; }
        Spacings Spacings { get; }
        Paddings Paddings { get; }
        Background Background { get; set; }
        TextAlignment Alignment { get; }
        Text.IText AddText();
    }

    internal sealed class FlowBlock : Block, IFlow
    {
        public FlowBlock(List<StringBuilder> document) : base(document) { }

        public Borders Borders { get; set; }
        public Spacings Spacings { get; } = new Spacings();
        public Paddings Paddings { get; } = new Paddings(0);
        public Background Background { get; set; }
        public TextAlignment Alignment { get; } = TextAlignment.Left;
    }
}
