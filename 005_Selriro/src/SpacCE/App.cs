namespace SpacCE
{
    public partial class App : System.Windows.Application
    {
    }
}
