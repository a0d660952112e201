// Stand-in for the Siberix report library: a tree of nodes, each with a framed caption; the
// captions' texts go to the report in the order they are added.
using System.Collections.Generic;
using System.Text;
using Siberix.Graphics;

namespace Siberix.Report.Tree
{
    public interface ITree
    {
        INode Root { get; }
    }

    public interface INode
    {
        Caption Caption { get; }
        float Indent { get; set; }
        float Interval { get; set; }
        Lines Lines { get; set; }
        INode AddNode();
    }

    public class Caption
    {
        private readonly List<StringBuilder> document;

        internal Caption(List<StringBuilder> document) { this.document = document; }

        public FixedWidth Width { get; set; }
        public Borders Borders { get; set; }
        public Paddings Paddings { get; set; }
        public Background Background { get; set; }

        public Text.IText AddText() => new Text.TextRun(document);
    }

    public class Lines
    {
        public Lines(Pen pen) { }
    }

    internal sealed class TreeBlock : ITree
    {
        public TreeBlock(List<StringBuilder> document) { Root = new NodeBlock(document); }

        public INode Root { get; }
    }

    internal sealed class NodeBlock : INode
    {
        private readonly List<StringBuilder> document;

        public NodeBlock(List<StringBuilder> document)
        {
            this.document = document;
            Caption = new Caption(document);
        }

        public Caption Caption { get; }
        public float Indent { get; set; }
        public float Interval { get; set; }
        public Lines Lines { get; set; }

        /// <summary>
        /// The new node is not linked to this one, so captions come out flat in call order, without
        /// the nesting the library's tree shows.
        /// </summary>
        public INode AddNode() => new NodeBlock(document);
    }
}
