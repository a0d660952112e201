// Stand-in for the Siberix report library: the report, which gathers the text of its sections in
// the order it is added and publishes it as a plain text file, one block of text per line.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Siberix.Report
{
    public class Report
    {
        private readonly List<StringBuilder> document = new List<StringBuilder>();

        public Siberix.Report.Preferences.IPreferences Preferences { get; } = new Siberix.Report.Preferences.ReportPreferences();

        public Bookmarks Bookmarks { get; } = new Bookmarks();

        public Section.ISection AddSection() => new Section.SectionBlock(document);

        public void Load(TextReader reader)
        {
            foreach (XText node in XDocument.Load(reader).DescendantNodes().OfType<XText>())
            {
                if (!string.IsNullOrWhiteSpace(node.Value))
                    document.Add(new StringBuilder(node.Value.Trim()));
            }
        }

        public void Publish(string path, FileFormat format)
        {
            File.WriteAllLines(path, document.Select(text => text.ToString().TrimEnd()).Where(text => text.Length > 0));
        }
    }

    public class Bookmarks
    {
        public void AddLevel(bool expanded) { }
    }

    internal abstract class Block
    {
        protected readonly List<StringBuilder> document;

        protected Block(List<StringBuilder> document) { this.document = document; }

        public Text.IText AddText() => new Text.TextRun(document);
    }
}
