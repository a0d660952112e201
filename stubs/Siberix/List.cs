// Stand-in for the Siberix report library: list and list item, which callers only declare.
namespace Siberix.Report.List
{
    public interface IList
    {
    }

    public interface IItem
    {
    }
}
