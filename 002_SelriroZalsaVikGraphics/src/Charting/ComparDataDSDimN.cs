using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using media = System.Windows.Media;
using re = System.Windows.Media.Animation;
using System.ComponentModel;
using System.Drawing;
namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Clase de datos de información para el Scatter Gráfico que implementa la interfaz IComparDataDSDimPref
    /// Propósito:
    /// Tal y como está diseñado el sistema de generación de comparativa de dos gráficos,
    /// si un X o una Y es una escala discreta o un grupo, tiene que ser un string como nombre, y entonces la linea
    /// que lo asocia es DataDSDim1D y no DataDSDimN
    /// 
    /// Propósito:
    /// Esta clase se usa para definir un punto en un eje DSDimN (escala numérica o de bigDecimal),
    /// para las escalas o puntos del eje X e Y.
    /// Usa un valor enumerado para definir la naturaleza de escala del eje, de forma que si han de interpretarse
    /// los puntos como valores numéricos, o como bigDecimal.
    /// Además, tiene un array de ControlesVisualesModeloAnalisis, que permite detalles de valors adicionales
    /// (por ejemplo, detallar la naturaleza concreta de esa escala).
    /// Además, para la materilización visual de esos puntos en el gráfico, la clase también contiene atributos
    /// Número de Id:
    /// - mivcod
    /// Nombre:
    /// - mivnom
    /// definidores de la forma del punto:
    /// - ieTipoDrPoint
    /// - ioClrInteriorPunto
    /// - ioClrBordePunto
    /// - ivvalAnchoTotalPunto
    /// - ivblnActivo
    /// </summary>
    public class ComparDataDSDimN : IDSDimN, IDataGrup, IComparDataDSDimPref, IComparDataDSDimStyle, INotifyPropertyChanged
    {
        #region Atributos privados
        //No uso la clase Scatter porque no tendría control sobre el drawing, y de todas formas la he mejorado un pelín
        /// <summary>
        /// Enum que define el tipo de escala que es el eje DSDimN, es decir,
        /// define cuál es el valor del punto (valor elegido del eje):
        /// - E (Entero)
        /// - N (NUmérico, double)
        /// - D (BigDecimal)
        /// </summary>
        protected eFormatoDatoDSDimN mieFormatoDatoDSDimN;

        /// <summary>
        /// Id único del punto.
        /// </summary>
        protected string mivcod;

        /// <summary>
        /// Nombre del punto, para el Textbox descriptivo
        /// </summary>
        protected string mivnom;

        /// <summary>
        /// Código de la unidad (y no nombre). En DataSetScatterN, contiene el código de la unidad de las especializaciones de valor
        /// que lleva embebidas el punto
        /// </summary>
        protected string mivcodUnid = null;

        /// <summary>
        /// Nombre abreviado de la unidad. Uso potencial: indicar la unidad en los rotulos de los ejes
        /// </summary>
        protected string mivnomAbreviado = null;

        //Cambiar las unidades en el punto de dispersión a nivel de punto no tendría sentido, porque al fin y al cabo,
        //lo único que muestra es un número en la etiqueta, y luego si la escala de la dimensión está en unas unidades, siempre habrán
        //de respetarse las unidades de esa escala de la dimensión

        /// <summary>
        /// Número de decimales a mostrar del punto.De momento no se usa en lo
        /// relativo a la impresión en el gráfico.
        /// </summary>
        protected Int16 mivnroDecimales = -1;

        protected List<EspeCV> mcoEspeCVs = null;

        /// <summary>
        /// Clase que guarda las preferencias de estilo del marcador del punto.
        /// </summary>
        private ComparDataDSDimStyle mioComparDataDSDimStyle = null;

        /// <summary>
        /// Clase que guarda las preferencias de visualización del punto.
        /// </summary>
        private ComparDataDSDimPref mioComparDataDSDimPref = null;

        /// <summary>
        /// Dictionary para guardar el valor del punto en el cont
        /// </summary>
        private Dictionary<String, double> mcvvals = new Dictionary<String, Double>();

        /// <summary>
        /// Dictinary para guardar los objetos gráficos que esté teniendo en cuenta (especialmente cuando se posiciona)
        /// </summary>
        private Dictionary<String, Object> mcos = new Dictionary<String, Object>();


        #endregion

        /// <summary>
        /// Constructor que elige sus propias preferencias de visualización
        /// </summary>
        /// <param name="vivcod">vivcod código</param>
        /// <param name="vivnom">vivnom name</param>
        /// <param name="vieFormatoDatoDSDim">vieTipoDatosDSDimN does</param>
        public ComparDataDSDimN(string vivcod, string vivnom, eFormatoDatoDSDimN vieFormatoDatoDSDim)
            : this(vivcod, vivnom, vieFormatoDatoDSDim, new List<EspeCV>())
        {
        }

        /// <summary>
        /// Constructor que elige sus propias preferencias de visualización
        /// </summary>
        /// <param name="vivcod">vivcod código</param>
        /// <param name="vivnom">vivnom name</param>
        /// <param name="vieFormatoDatoDSDim">vieTipoDatosDSDimN does</param>
        public ComparDataDSDimN(String vivcod, String vivnom, eFormatoDatoDSDimN vieFormatoDatoDSDim, List<EspeCV> vcoEspeCVs)
            : this(vivcod, vivnom, vieFormatoDatoDSDim, vcoEspeCVs, null, null)
        {
        }

        /// <summary>
        /// Constructor que permite pasarle las preferencias de visualización en lugar de "hardcodearlas"
        /// </summary>
        /// <param name="vivcod">vivcod código</param>
        /// <param name="vivnom">vivnom name</param>
        /// <param name="vieFormatoDatoDSDim">vieTipoDatosDSDimN does</param>
        public ComparDataDSDimN(String vivcod, String vivnom, eFormatoDatoDSDimN vieFormatoDatoDSDim, List<EspeCV> vcoEspeCVs, ComparDataDSDimStyle vioComparDataDSDimStyle, ComparDataDSDimPref vioComparDataDSDimPref)
        {
            // A null style or preference gets a fresh default. A passed instance is kept by
            // reference, so items built with the same instance share marker style and activation.
            mioComparDataDSDimStyle = vioComparDataDSDimStyle == null ? new ComparDataDSDimStyle(true) : vioComparDataDSDimStyle;
            mioComparDataDSDimPref = vioComparDataDSDimPref == null ? new ComparDataDSDimPref(true) : vioComparDataDSDimPref;

            mivcod = vivcod;
            mivnom = vivnom;
            mieFormatoDatoDSDimN = vieFormatoDatoDSDim;
            mcoEspeCVs = vcoEspeCVs;
            if (mcoEspeCVs != null)
            {
                // Distinct non-empty unit codes, kept in order of first appearance. Null or empty
                // codes are skipped.
                List<string> lcoUnidBB = new List<string>();//Guardar la lista de unidades distintas
                // Starts at 0 only when a list is given. With a null list the field keeps its
                // initial -1.
                mivnroDecimales = 0;//Calcular nro máximo de decimales a mostrar en el punto
                foreach (EspeCV a in mcoEspeCVs)
                {
                    if (!string.IsNullOrEmpty(a.ivcodUnid))
                    {
                        if (!lcoUnidBB.Contains(a.ivcodUnid))
                        {
                            lcoUnidBB.Add(a.ivcodUnid);
                        }
                    }
                    // Short comparison. For example, specializations with 2 and 3 decimals give 3.
                    if (a.ivnroDecimales > mivnroDecimales) mivnroDecimales = a.ivnroDecimales;
                }
                //Construir la unidad global del punto de dispersión en base a las unidades individuales de las escalas:
                if (lcoUnidBB.Count == 1) mivcodUnid = lcoUnidBB[0];
                else if (lcoUnidBB.Count > 1) mivcodUnid = String.Join(";", lcoUnidBB.ToArray());
            }
        }

        /// <summary>
        /// En este constructor no importa que esté losCoBB formados en el
        /// momento de la definición de la instancia, porque le pasa la unidad y el número de decimales
        /// como parámetro.
        /// </summary>
        public ComparDataDSDimN(string vivcod, string vivnom, string vivcodUnid, Int16 vivnroDecimales,
            eFormatoDatoDSDimN vieFormatoDatoDSDim, List<EspeCV> vcoEspeCVs,
            ComparDataDSDimStyle vioComparDataDSDimStyle, ComparDataDSDimPref vioComparDataDSDimPref)
        {
            mioComparDataDSDimStyle = vioComparDataDSDimStyle == null ? new ComparDataDSDimStyle(true) : vioComparDataDSDimStyle;
            mioComparDataDSDimPref = vioComparDataDSDimPref == null ? new ComparDataDSDimPref(true) : vioComparDataDSDimPref;

            mivcod = vivcod;
            mivnom = vivnom;
            mieFormatoDatoDSDimN = vieFormatoDatoDSDim;
            mcoEspeCVs = vcoEspeCVs;
            // Unit and decimals are taken as given and are not derived from the specializations.
            mivcodUnid = vivcodUnid;
            mivnroDecimales = vivnroDecimales;
        }

        #region IDSDim Member

        public eFormatoDatoDSDimN ieFormatoDatoDSDimN
        {
            get { return mieFormatoDatoDSDimN; }
            set { mieFormatoDatoDSDimN = value; }
        }

        public string ivcod
        {
            get { return mivcod; }
        }

        public virtual string ivnom
        {
            get { return mivnom; }
            // Shares its field with ivnomDataGrup, but this setter raises no PropertyChanged.
            set{
                mivnom = value;
            }
        }
        #endregion

        public List<EspeCV> coEspeCVs
        {
            get { return mcoEspeCVs; }
        }

        public void AddEspeCV(EspeCV vioEspeCV)
        {
            if (!string.IsNullOrEmpty(vioEspeCV.ivcodUnid))
            {
                string[] laUnidades = null;
                if (!string.IsNullOrEmpty(mivcodUnid))
                {
                    // A unit is added only when it is not already in the ';'-separated list,
                    // compared exactly. For example "kg;m" plus "s" gives "kg;m;s", while "kg;m"
                    // plus "m" leaves it unchanged.
                    laUnidades = mivcodUnid.Split(';');
                    if (!laUnidades.Contains(vioEspeCV.ivcodUnid))
                    {
                        mivcodUnid = mivcodUnid + ";" + vioEspeCV.ivcodUnid;
                    }
                }
                else mivcodUnid = vioEspeCV.ivcodUnid;
            }
            // The decimal count only ever grows, so it stays the largest count of any
            // specialization added.
            if (vioEspeCV.ivnroDecimales > mivnroDecimales) mivnroDecimales = vioEspeCV.ivnroDecimales;
            if (mcoEspeCVs == null) mcoEspeCVs = new List<EspeCV>();
            mcoEspeCVs.Add(vioEspeCV);
        }

        public ComparDataDSDimStyle ioComparDataDSDimStyle
        {
            get { return mioComparDataDSDimStyle; }
        }

        public string ivnomDataGrup {
            get {
                return mivnom;
            }
            set {
                // Same field as ivnom. Only this setter notifies bindings.
                mivnom = value;
                OnPropertyChanged("ivnomDataGrup");
            }
        }

        public string ivnomDataGrupAbreviado {
            get {
                // Falls back to the full name when no abbreviation is set, or when it is empty.
                if (string.IsNullOrEmpty(mivnomAbreviado)) return mivnom;
                else return mivnomAbreviado;
            }
            set {
                mivnomAbreviado = value;
                OnPropertyChanged("ivnomDataGrupAbreviado");
            }
        }

        public Dictionary<string, double> cvvals
        {
            get { return mcvvals; }
        }
        public Dictionary<string, object> cos
        {
            get { return mcos; }
        }

        /// <summary>
        /// This point type never carries an area of opportunity: always false, 0 and null.
        /// </summary>
        public bool ivblnCuentasAreaDeOportunidadFija
        {
            get { return false; }
        }

        public double ivvalCuentasAreaDeOportunidad
        {
            get { return 0; }
        }

        public IDSDimN ioCuentasDSDimNconAreaDeOportunidad
        {
            get { return null; }
        }

        public string ivcodUnid
        {
            get { return mivcodUnid; }
            set { mivcodUnid = value; }
        }

        public short ivnroDecimales
        {
            get { return mivnroDecimales; }
            set { mivnroDecimales = value; }
        }


        /// <summary>
        /// Same value as ivcod.
        /// </summary>
        public string ivcodDSDim {
            get {
                return mivcod;
            }
        }

        public string ivnomDSDim {
            get {
                return mivnom;
            }
        }

        public eTipoDSDim ieTipoDSDim {
            get {
                return eTipoDSDim.VlrN;
            }
        }

        public string ivobs {
            get {
                return "";
            }
        }


        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region IDataGrup Members
        public eTipoDrPoint ieTipoDrPoint
        {
            get { return mioComparDataDSDimStyle.ieTipoDrPoint; }
            set
            {
                // The style object holds the value. This property forwards to it and notifies
                // bindings.
                mioComparDataDSDimStyle.ieTipoDrPoint = value;
                OnPropertyChanged("ieTipoDrPoint");
            }
        }

        public media.Color ioClrInteriorPunto
        {
            get { return mioComparDataDSDimStyle.ioClrInteriorPunto; }
            set
            {
                mioComparDataDSDimStyle.ioClrInteriorPunto = value;
                OnPropertyChanged("ioClrInteriorPunto");
            }
        }

        public media.Color ioClrBordePunto
        {
            get { return mioComparDataDSDimStyle.ioClrBordePunto; }
            set
            {
                mioComparDataDSDimStyle.ioClrBordePunto = value;
                OnPropertyChanged("ioClrBordePunto");
            }
        }

        public double ivvalAnchoTotalPunto
        {
            get { return mioComparDataDSDimStyle.ivvalAnchoTotalPunto; }
            set
            {
                mioComparDataDSDimStyle.ivvalAnchoTotalPunto = value;
                OnPropertyChanged("ivvalAnchoTotalPunto");
            }
        }

        public bool ivblnActivo
        {
            get { return mioComparDataDSDimPref.ivblnActivo; }
            set
            {
                // Returning on an unchanged value means handlers and bindings are notified only on
                // real changes.
                if (mioComparDataDSDimPref.ivblnActivo == value) return;
                mioComparDataDSDimPref.ivblnActivo = value;
                if (ivnumIdDataGrupOActivacionChanged != null)
                {
                    // Old and new id are the same value here, so a handler can tell an activation
                    // change from an id change. The preference is updated first, so handlers read
                    // the new state.
                    ivnumIdDataGrupOActivacionChanged(this, mioComparDataDSDimPref.ivnumIdDataGrup, mioComparDataDSDimPref.ivnumIdDataGrup, mioComparDataDSDimPref.ivblnActivo);
                }
                OnPropertyChanged("ivblnActivo");
            }
        }

        public int ivnumIdDataGrup
        {
            get { return mioComparDataDSDimPref.ivnumIdDataGrup; }
            set
            {
                if (mioComparDataDSDimPref.ivnumIdDataGrup == value) return;
                // The old id must be read before the preference is overwritten, since the
                // preference is the only place it is stored.
                int lioldIdDimGrup = mioComparDataDSDimPref.ivnumIdDataGrup;
                mioComparDataDSDimPref.ivnumIdDataGrup = value;
                if (ivnumIdDataGrupOActivacionChanged != null)
                {
                    // The event fires before PropertyChanged, with old id, new id and current
                    // activation.
                    ivnumIdDataGrupOActivacionChanged(this, lioldIdDimGrup, mioComparDataDSDimPref.ivnumIdDataGrup, mioComparDataDSDimPref.ivblnActivo);
                }
                OnPropertyChanged("ivnumIdDataGrup");
            }
        }

        /// <summary>
        /// Guarda copia de las preferencias (estilo y pref) de la instancia.
        /// En printa no serviría, porque ya no martiene referencia a la instancia.
        /// </summary>
        public CyladorChartConfig ioCyladorChartConfig {
            get { 
                // The returned config holds the same preference and style instances, not copies.
                // Changes made through it reach this item.
                CyladorChartConfig loRet = new CyladorChartConfig();
                loRet.ioPref = this.mioComparDataDSDimPref;
                loRet.ioStyle = this.mioComparDataDSDimStyle;
                return loRet;
            }
            set {
                // Replaces the instances, and marker properties then read from the new ones. No
                // change notification is raised.
                mioComparDataDSDimPref = value.ioPref as ComparDataDSDimPref;
                mioComparDataDSDimStyle = value.ioStyle as ComparDataDSDimStyle;
            }
        }

        #endregion

        /// <summary>
        /// Evento para informar de un cambio en el Id o en la activación del DataGrup, si es que se produce.
        /// </summary>
        [field: NonSerialized]
        public event ivnumIdDataGrupOActivacionChangedHandler ivnumIdDataGrupOActivacionChanged;
    }
}
