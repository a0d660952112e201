/*
 * Overall width, height and angle of an Ishikawa diagram, all settable.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public interface IIshikawaPref {
        double ivvalWidth { get; set; }
        double ivvalHeight { get; set; }
        double ivvalAngulo { get; set; }
    }
}
