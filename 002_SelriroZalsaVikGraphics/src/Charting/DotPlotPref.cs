using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using System.Runtime.Serialization;
using System.Drawing;
using Point = System.Windows.Point;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    //===========================
    //   PREFERENCIAS DOT PLOT
    //===========================
    /// <summary>Preferencias del DotPlot.</summary>
    /// <remarks>
    /// Esta clase funciona junto con DotPlotStyle que contiene todas las configuraciones de estilo gráfico, colores, fuentes, etc.
    /// Aquí concentramos todas las opciones de configuración no relacionadas con el estilo gráfico, es decir, las preferencias funcionales
    /// del dotPlot.
    /// </remarks>
    [DataContract]
    public class DotPlotPref : IDotPlotPref
    {
        #region Constructores

        /// <summary>Constructor para la serialización/deserialización, para uso interno del serializador.</summary>
        public DotPlotPref()
        {
        }

        /// <summary>Constructor con opciones</summary>
        public DotPlotPref(bool vivblnCargarDefaults)
        {
            // The boolean argument is never read: this overload always loads these defaults, while
            // the parameterless constructor leaves every flag false and every column null for the
            // serializer to fill.
            ivblnMostrarEjeX = true;
            ivblnMostrarEjeY = true;
            // The sigma limits start hidden along with their labels, while the mean and its labels
            // start visible; median and quartiles are not set here, so they stay false.
            ivblnMostrarXm3Sigma = false;
            ivblnMostrarXm2Sigma = false;
            ivblnMostrarEspe = true;
            // Horizontal by default; the stacked-in-the-middle option below only has an effect in
            // horizontal layout, as its summary says.
            ivblnHorizontal = true;
            ivblnMostrarLabelsEspe = true;
            ivblnMostrarLabelsXm3Sigma = false;
            ivblnMostrarLabelsXm2Sigma = false;
            // Points are stacked in the middle of the Y area by default, so a fresh chart shows
            // the centred layout.
            ivblnPuntosApiladosEnMedio = true;
        }

        #endregion

        /// <summary>Obtiene o asigna la columna del diccionario para las etiquetas de eje Y de la gráfica.</summary>
        [DataMember]
        public string ivcodDictEjeY { get; set; }

        #region Opciones para mostrar u ocultar ciertos elementos

        /// <summary>Obtiene o asigna si se debe mostrar los puntos del DotPlot al medio del area del eje Y (solo horizontalmente)</summary>
        [DataMember]
        public bool ivblnPuntosApiladosEnMedio { get; set; }
        /// <summary>Obtiene o asigna si se debe mostrar o no la media al DotPlot.</summary>
        [DataMember]
        public bool ivblnMostrarEspe { get; set; }
        /// <summary>Obtiene o asigna si se debe mostrar o no los límites menos tres sigma al DotPlot.</summary>
        [DataMember]
        public bool ivblnMostrarXm3Sigma { get; set; }
        /// <summary>Obtiene o asigna si se debe mostrar o no los límites menos dos sigma al DotPlot.</summary>
        [DataMember]
        public bool ivblnMostrarXm2Sigma { get; set; }
        /// <summary>Obtiene o asigna si se debe mostrar o no la mediana y los cuartiles Q1 y Q3 al DotPlot.</summary>
        [DataMember]
        public bool ivblnMostrarMedianaQ1Q3 { get; set; }

        /// <summary>Obtiene o asigna si se debe mostrar o no las etiquetas con valores del ESPE.</summary>
        [DataMember]
        public bool ivblnMostrarLabelsEspe { get; set; }
        /// <summary>Obtiene o asigna si se debe mostrar o no las etiquetas con valores del Xm3Sigma.</summary>
        [DataMember]
        public bool ivblnMostrarLabelsXm3Sigma { get; set; }
        /// <summary>Obtiene o asigna si se debe mostrar o no las etiquetas con valores del Xm2Sigma.</summary>
        [DataMember]
        public bool ivblnMostrarLabelsXm2Sigma { get; set; }
        /// <summary>Obtiene o asigna si se debe mostrar o no las etiquetas con valores de la mediana y los cuartiles Q1 y Q3.</summary>
        [DataMember]
        public bool ivblnMostrarLabelsMedianaQ1Q3 { get; set; }

        /// <summary>Obtiene o asigna si se debe mostrar el eje X con sus valores.</summary>
        [DataMember]
        public bool ivblnMostrarEjeX { get; set; }
        /// <summary>Obtiene o asigna si se debe mostrar el eje Y con sus valores.</summary>
        [DataMember]
        public bool ivblnMostrarEjeY { get; set; }

        #endregion

        #region Propiedades relacionadas con estilo de marcado y clases DataRingDot

        /// <summary>Obtiene o asigna si se debe ver el grafico horizontalmente. Si es falso, se ve verticalmente. Sabremos si es horizontal o vertical según si la división es por columnas o por filas.</summary>
        [DataMember]
        public bool ivblnHorizontal { get; set; }

        /// <summary>Obtiene o asigna la columna del diccionario para asignar a cada punto un estilo diferente según el valor en esa columna.</summary>
        [DataMember]
        public string ivcodDictStylerClrInteriorPunto { get; set; }
        /// <summary>Obtiene o asigna la columna del diccionario para asignar a cada punto un estilo diferente según el valor en esa columna.</summary>
        [DataMember]
        public string ivcodDictStylerTipoDrPoint { get; set; }
        /// <summary>Obtiene o asigna la columna del diccionario para asignar a cada punto un estilo diferente según el valor en esa columna.</summary>
        [DataMember]
        public string ivcodDictStylerClrBordePunto { get; set; }
        /// <summary>Obtiene o asigna la columna del diccionario para asignar a cada punto un estilo diferente según el valor en esa columna.</summary>
        [DataMember]
        public string ivcodDictStylerGrosorBordePunto { get; set; }
        /// <summary>Obtiene o asigna la columna del diccionario para asignar a cada punto un estilo diferente según el valor en esa columna.</summary>
        [DataMember]
        public string ivcodDictStylerAnchoTotalPunto { get; set; }

        #endregion
    }
}
