/*
 * Branch colour, width and angle with a read-only schema code; same members as IGrafoStyle.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public interface IIshikawaStyle {
        string ivcodSchema { get; }
        Color ioClrRama { get; set; }
        double ivvalAnchoRama { get; set; }
        double ivvalAngulo { get; set; }
    }
}
