using System;
using System.Windows;
using media = System.Windows.Media;
using System.Collections.Generic;
using System.Linq;
using Selriro.MileVex.UiBrDc.Stat;
using System.ComponentModel;
namespace Selriro.ZalsaVik.Graphics.Charting
{
    public sealed class ComparDataGrup : IDataGrupDiscreto, IDataGrup, IComparDataGrupPref
    {
        //No uso la clase Scatter porque no tendría control sobre el drawing, y de todas formas la he mejorado un pelín

        #region Atributos Privados
        private String mivnomDataGrup;  //Se dan la doble información del nombre por compatibilidad con IDataGrup y con IDSDim
        private String mivnomDataGrupAbreviado;

        private List<ComparSG> mcoComparSGs = null;

        /// <summary>
        /// Clase que guarda las preferencias de visualización del punto.
        /// </summary>
        private ComparDataGrupPref mioComparDataGrupPref = new ComparDataGrupPref(true);

        /// <summary>
        /// Dictionary para guardar el valor del punto en el cont
        /// </summary>
        private Dictionary<String, double> mcvvals = new Dictionary<String, Double>();

        /// <summary>
        /// Dictinary para guardar los objetos gráficos que esté teniendo en cuenta (especialmente cuando se posiciona)
        /// </summary>
        private Dictionary<String, Object> mcos = new Dictionary<String, Object>();

        #endregion

        #region events
        /// <summary>
        /// Evento para informar de un cambio en el Id o en la activación del DataGrup, si es que se produce.
        /// </summary>
        [field: NonSerialized]
        public event ivnumIdDataGrupOActivacionChangedHandler ivnumIdDataGrupOActivacionChanged;
        #endregion
        /// <summary>
        /// Lo que devuelve no es la referencia a la estructura interna sino una copia.
        /// </summary>
        public ComparSG[] aoSGs
        {
            // A new array each call. Callers can reorder it without touching the group.
            get { return mcoComparSGs.ToArray(); }
        }

        public List<ComparSG> coComparSGs
        {
            get { return mcoComparSGs; }
        }

        public string ivnomDataGrup {
            get {
                return mivnomDataGrup;
            }
            set {
                mivnomDataGrup = value;
                OnPropertyChanged("ivnomDataGrup");
            }
        }

        public string ivnomDataGrupAbreviado {
            get {
                if (string.IsNullOrEmpty(mivnomDataGrupAbreviado)) return mivnomDataGrup;
                else return mivnomDataGrupAbreviado;
            }
            set {
                mivnomDataGrupAbreviado = value;
                OnPropertyChanged("ivnomDataGrupAbreviado");
            }
        }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="vaoComparSGs">Array de SGs</param>
        /// <param name="vivnomDataGrup">Nombre del objeto</param>
        /// <param name="vioComparDataGrupPref">Preferencias de visualización</param>
        public ComparDataGrup(ComparSG[] vaoComparSGs, String vivnomDataGrup, IComparDataGrupPref vioComparDataGrupPref)
        {
            // The array is copied into a new list, so later changes to the caller's array do not
            // reach the group. The subgroup objects themselves are shared.
            mcoComparSGs = new List<ComparSG>(vaoComparSGs);
            mivnomDataGrup = vivnomDataGrup;

            // A null preference gets a default. A non-null preference of another
            // IComparDataGrupPref type fails this cast with InvalidCastException.
            mioComparDataGrupPref = (ComparDataGrupPref)vioComparDataGrupPref ?? new ComparDataGrupPref(true);
        }

        /// <summary>
        /// Constructor sin SGs; se pueden añadir después los diferentes DataGrupos
        /// que se quieran mostrar.
        /// </summary>
        public ComparDataGrup()
        {
            // The name stays null and the preference stays the field-initialized default.
            mcoComparSGs = new List<ComparSG>();
        }

        #region IDataGrup Members

        public Dictionary<String, double> cvvals
        {
            get { return mcvvals; }
        }
        public Dictionary<String, object> cos
        {
            get { return mcos; }
        }


        public IEjeDiscretoTick[] aoTicks
        {
            get
            {
                // Array covariance. Storing anything other than a ComparSG into the returned array
                // throws ArrayTypeMismatchException.
                IEjeDiscretoTick[] loRet = mcoComparSGs.ToArray();
                return loRet;
            }
        }


        public bool ivblnActivo
        {
            get { return mioComparDataGrupPref.ivblnActivo; }
            set
            {
                if (mioComparDataGrupPref.ivblnActivo == value) return;
                mioComparDataGrupPref.ivblnActivo = value;
                if (ivnumIdDataGrupOActivacionChanged != null)
                {
                    // Old and new id are equal here, marking an activation change rather than an
                    // id change.
                    ivnumIdDataGrupOActivacionChanged(this, mioComparDataGrupPref.ivnumIdDataGrup, mioComparDataGrupPref.ivnumIdDataGrup, mioComparDataGrupPref.ivblnActivo);
                }
                OnPropertyChanged("ivblnActivo");
            }
        }

        public int ivnumIdDataGrup
        {
            get { return mioComparDataGrupPref.ivnumIdDataGrup; }
            set
            {
                if (mioComparDataGrupPref.ivnumIdDataGrup == value) return;
                // Read before overwriting, because the preference holds the only copy.
                int lioldIdDimGrup = mioComparDataGrupPref.ivnumIdDataGrup;
                mioComparDataGrupPref.ivnumIdDataGrup = value;
                if (ivnumIdDataGrupOActivacionChanged != null)
                {
                    ivnumIdDataGrupOActivacionChanged(this, lioldIdDimGrup, mioComparDataGrupPref.ivnumIdDataGrup, mioComparDataGrupPref.ivblnActivo);
                }
                OnPropertyChanged("ivnumIdDataGrup");
            }
        }
        #endregion

        
        #region métodos

        public void AddInfoDeDataGrup(ComparDataGrup vio)
        {
            // Takes a copy through aoSGs, so merging a group into itself doubles its subgroups.
            mcoComparSGs.AddRange(vio.aoSGs);
            // With a null or empty own name, subgroups are still appended but the name is left
            // unchanged.
            if (!string.IsNullOrEmpty(mivnomDataGrup))
            {
                if (mivnomDataGrup[0] != '[')
                {
                    // A name not starting with '[' is taken as unmerged and is wrapped. For
                    // example "A" plus "B" gives "[A]-[B]", and adding "C" then gives
                    // "[A]-[B]-[C]".
                    ivnomDataGrup = '[' + mivnomDataGrup + "]-[" + vio.ivnomDataGrup + ']';
                }
                else 
                {
                    ivnomDataGrup = mivnomDataGrup + "-[" + vio.ivnomDataGrup + ']';
                }
            }
        }
        #endregion

        #region members internos
        /// <summary>
        /// Exposes the live preference instance, not a copy.
        /// </summary>
        internal ComparDataGrupPref ioComparDataGrupPref {
            get {
                return mioComparDataGrupPref;
            }
        }
        #endregion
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

        /// <summary>
        /// Guarda una copia de las preferencias (estilo y pref) de la instancia.
        /// En printa no serviría, porque ya no martiene referencia a la instancia.
        /// </summary>
        public CyladorChartConfig ioCyladorChartConfig {
            get { 
                CyladorChartConfig loRet = new CyladorChartConfig();
                loRet.ioPref = this.mioComparDataGrupPref;
                return loRet;
            }
            set {
                mioComparDataGrupPref = value.ioPref as ComparDataGrupPref;
            }
        }
    }
}
