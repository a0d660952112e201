// Stand-in for the Siberix report library: the report's printing preferences, which callers set
// and hand on to the printer; the stand-in only keeps them.
namespace Siberix.Report.Preferences
{
    public interface IPreferences
    {
        PrintingPreferences Printing { get; }
    }

    public class PrintingPreferences
    {
        internal PrintingPreferences() { }

        public Printing.PaperOrientation PaperOrientation { get; set; }
    }

    internal sealed class ReportPreferences : IPreferences
    {
        public PrintingPreferences Printing { get; } = new PrintingPreferences();
    }
}

namespace Siberix.Report.Preferences.Printing
{
    public enum PaperSize
    {
        A3,
        A4,
        A5,
        Legal
    }

    public enum PaperOrientation
    {
        Landscape
    }
}
