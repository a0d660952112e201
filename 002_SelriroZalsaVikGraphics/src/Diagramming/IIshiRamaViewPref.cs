using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    /// <summary>
    /// Per-branch view preferences: text placement and geometry, plus the cause classification.
    /// </summary>
    public interface IIshiRamaViewPref {
        double ivvalPuntoDeInsercion { get; set; }
        double ivvalRatioHWenTexto { get; set; }
        double ivvalMargenTexto { get; set; }
        double ivvalAnchoBorderTexto { get; set; }
        double ivvalFi { get; set; }//En radianes. Es un val contenido en IIshikawaPref. Pero se hace neceario en la vista para no aplicar transformación sobre el elemento visual de texto.
       double ivvalRho { get; set; }//Es default proveniente de viIshikawaPref, pero puede ser modificado por el usuario. Pero por defecto es siempre lo que se indica en ivIshikawaPref
        eUbicacionTexto ieUbicacionTexto { get; set; }
        eTipoIshikawaCausa ieTipoIshikawaCausa { get; set; }
    }
}
