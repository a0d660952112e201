/*
 * Holds the options of a pie, pyramid or radar chart and persists them through a DataContract:
 * chart kind, titles, which texts and values show, colouring by value with red and yellow maxima,
 * manual or automatic pyramid focus and angles, the radar data-circle radius, per-level openings,
 * extra filters, a calculated-indicator code and dictionary-styler codes.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Windows;
using Selriro.MileVex.UiBr;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>Layout and content options of a pie, pyramid or radar and its traffic-light thresholds.</summary>
    [DataContract]
    public class PirPref : IPirPref
    {
        [DataMember] public string ivstrTitulo { get; set; }
        [DataMember] public string ivstrSubTitulo { get; set; }
        [DataMember] public ePirTipo iePirTipo { get; set; }
        [DataMember] public bool ivblnMostrarTitulos { get; set; }
        [DataMember] public bool ivblnMostrarTextos { get; set; }
        [DataMember] public bool ivblnMostrarValor { get; set; }
        [DataMember] public bool ivblnColorPorValor { get; set; }
        /// <summary>
        /// These two thresholds are stored as given; the class does not check their order.
        /// </summary>
        [DataMember] public double ivvalMaxRojo { get; set; }
        [DataMember] public double ivvalMaxAmarillo { get; set; }
        /// <summary>
        /// Each Manual flag is paired with the value that follows it (focus, orientation angle,
        /// opening angle).
        /// </summary>
        [DataMember] public bool ivblnPirPiramideFocoManual { get; set; }
        [DataMember] public Point ioPirPiramideFoco { get; set; }
        [DataMember] public bool ivblnPirPiramideAnguloOrientacionManual { get; set; }
        [DataMember] public double ivvalPirPiramideAnguloOrientacion { get; set; }
        [DataMember] public bool ivblnPirPiramideAnguloAperturaManual { get; set; }
        [DataMember] public double ivvalPirPiramideAnguloApertura { get; set; }
        [DataMember] public double ivvalPirRadarDataCircleRadious { get; set; }
        [DataMember] public string[] avcodAperturasPorNivel { get; set; }
        /// <summary>
        /// Not a DataMember, so after deserialization it is null unless set; only the defaults
        /// constructor creates it.
        /// </summary>
        public ObservableCollection<IFlt> coFltsAdicionales { get; set; }
        [DataMember] public string ivcodIndicadorCalculado { get; set; }
        [DataMember] public string ivcodDictStylerClrInteriorSegmento { get; set; }
        [DataMember] public string ivcodDictStylerClrBordeSegmento { get; set; }
        [DataMember] public string ivcodDictRadarDataCircleRadious { get; set; }

        /// <summary>
        /// Leaves every member at its type default, including a null coFltsAdicionales and the
        /// default ePirTipo value.
        /// </summary>
        public PirPref() { }

        /// <summary>The argument is ignored: a pyramid with titles, texts and values, automatic geometry.</summary>
        public PirPref(bool vivblnCargarDefaults)
        {
            // Only these members get values; the value colouring, manual geometry flags and codes
            // stay false, 0 or null.
            iePirTipo = ePirTipo.Piramide;
            ivblnMostrarTitulos = true;
            ivblnMostrarTextos = true;
            ivblnMostrarValor = true;
            ivvalPirRadarDataCircleRadious = 4;
            coFltsAdicionales = new ObservableCollection<IFlt>();
        }
    }
}
