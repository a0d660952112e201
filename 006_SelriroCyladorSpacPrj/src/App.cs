namespace Selriro.Cylador.SpacPrj
{
    public partial class App : System.Windows.Application
    {
    }
}
