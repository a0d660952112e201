/*
 * Per-group preference for a Pareto chart: whether the data group whose id is ivnumIdDataGrup is
 * active.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IParetoDataGrupPref {
        bool ivblnActivo { get; set; }
        int ivnumIdDataGrup { get; set; }
    }
}
