using System.Windows.Forms;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Command button with the raised system look.
    /// </summary>
    public class miccmd3D : miccmd
    {
        public miccmd3D()
        {
            FlatStyle = FlatStyle.Standard;
        }
    }
}
