using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Clase para los valores a abarcar por el gráfico Pareto. Un Pareto puede tener múltiples grups de datos.
    /// La clase implementa el INotifyPropertyChanged para que el binding funcione corretamente.
    /// </summary>
    public sealed class ParetoDataGrup : IParetoDataGrupPref, IParetoDataGrupStyle, INotifyPropertyChanged
    {
        /// <summary>
        /// Lista con los datos del grup.
        /// </summary>
        public List<double> cvvalData { get; set; }

        /// <summary>
        /// Lista con los datos del grup de referencia. Se pinta una serie adicional con los datos de referencia.
        /// </summary>
        public List<double> cvvalDataRef { get; set; }

        /// <summary>
        /// Id clase del grupo. Se utiliza para tenerlo en cuenta en el tooltip.
        /// </summary>
        public string ivnomDataGrup { get; set; }

        /// <summary>
        /// Clase con las propiedades de estilo del DataGrup
        /// </summary>
        private ParetoDataGrupStyle mioParetoDataGrupStyle = null;

        /// <summary>
        /// Clase con las propiedades de preferencias del DataGrup
        /// </summary>
        private ParetoDataGrupPref mioParetoDataGrupPref = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vavvalData">Valores del DataGrup</param>
        /// <param name="vavvalDataRef">Valores del DataGrup de referencia</param>
        /// <param name="vivnomDataGrup">Id clase del DataGrup</param>
        /// <param name="vioParetoDataGrupPref">Clase con las preferencias del DataGrup</param>
        /// <param name="vioParetoDataGrupStyle">Clase con los estilos del DataGrup</param>
        public ParetoDataGrup(double[] vavvalData, double[] vavvalDataRef, string vivnomDataGrup, IParetoDataGrupPref vioParetoDataGrupPref, IParetoDataGrupStyle vioParetoDataGrupStyle)
        {
            // Copies the array, so later edits to it do not reach the group. A null array throws
            // ArgumentNullException.
            cvvalData = new List<double>(vavvalData);

            // A missing reference array becomes an empty list, so cvvalDataRef is never null after
            // this constructor.
            if (vavvalDataRef != null)
                cvvalDataRef = new List<double>(vavvalDataRef);
            else
                cvvalDataRef = new List<double>();

            this.ivnomDataGrup = vivnomDataGrup;
            // The cast needs the concrete ParetoDataGrupStyle: any other IParetoDataGrupStyle
            // implementation throws InvalidCastException here. A null argument passes the cast and
            // gets a default style instead. The instance passed in is stored as is, so the setters
            // below change the caller's object too.
            this.mioParetoDataGrupStyle = (ParetoDataGrupStyle)vioParetoDataGrupStyle ?? new ParetoDataGrupStyle(true, -1);
            // Same rule for preferences: only ParetoDataGrupPref is accepted, and null gets a
            // default that starts active.
            this.mioParetoDataGrupPref = (ParetoDataGrupPref)vioParetoDataGrupPref ?? new ParetoDataGrupPref(true);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vcvvalData">Valores del DataGrup</param>
        /// <param name="vcvvalDataRef">Valores del DataGrup de referencia</param>
        /// <param name="vivnomDataGrup">Id clase del DataGrup</param>
        /// <param name="vioParetoDataGrupPref">Clase con las preferencias del DataGrup</param>
        /// <param name="vioParetoDataGrupStyle">Clase con los estilos del DataGrup</param>
        public ParetoDataGrup(List<double> vcvvalData, List<double> vcvvalDataRef, string vivnomDataGrup, IParetoDataGrupPref vioParetoDataGrupPref, IParetoDataGrupStyle vioParetoDataGrupStyle)
        {
            // Unlike the array constructor, the caller's lists are kept by reference, so later
            // edits to them show up here without any PropertyChanged.
            cvvalData = vcvvalData;
            // No null fallback here: a null reference list stays null, and ivvalDataRef then
            // throws NullReferenceException.
            cvvalDataRef = vcvvalDataRef;
            ivnomDataGrup = vivnomDataGrup;
            this.mioParetoDataGrupStyle = (ParetoDataGrupStyle)vioParetoDataGrupStyle ?? new ParetoDataGrupStyle(true, -1);
            this.mioParetoDataGrupPref = (ParetoDataGrupPref)vioParetoDataGrupPref ?? new ParetoDataGrupPref(true);
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        public ParetoDataGrup()
        {
            cvvalData = new List<double>();
            cvvalDataRef = new List<double>();
            // Empty name rather than null, so readers of the name need no null check after this
            // constructor.
            ivnomDataGrup = "";
            this.mioParetoDataGrupStyle = new ParetoDataGrupStyle(true, -1);
            this.mioParetoDataGrupPref = new ParetoDataGrupPref(true);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vavvalData">Valores del DataGrup</param>
        /// <param name="vivnomDataGrup">Id clase del DataGrup</param>
        /// <param name="vioParetoDataGrupPref">Clase con las preferencias del DataGrup</param>
        /// <param name="vioParetoDataGrupStyle">Clase con los estilos del DataGrup</param>
        public ParetoDataGrup(double[] vavvalData, string vivnomDataGrup, IParetoDataGrupPref vioParetoDataGrupPref, IParetoDataGrupStyle vioParetoDataGrupStyle) : this(vavvalData, null, vivnomDataGrup, vioParetoDataGrupPref, vioParetoDataGrupStyle)
        {
        }
 
        /// <param name="vivnroIdx">Índice con el valor a buscar</param>
        /// <returns>Retorna el valor en la posición seleccionada</returns>
        public double ivvalData(int vivnroIdx)
        {
            // The index must be in 0..Count-1, or ArgumentOutOfRangeException is thrown.
            return cvvalData[vivnroIdx];
        }

        /// <param name="vivnroIdx">Índice con el valor de referencia a buscar</param>
        /// <returns>Retorna el valor de referencia en la posición seleccionada</returns>
        public double ivvalDataRef(int vivnroIdx)
        {
            // With no reference data the list is empty, so any index throws here.
            return cvvalDataRef[vivnroIdx];
        }

        /// <summary>
        ///  Clase dónde se guardan las propiedades de estilo del DataGrup
        /// </summary>
        internal ParetoDataGrupStyle ioParetoDataGrupStyle { get { return mioParetoDataGrupStyle; } }

        /// <summary>
        /// Esquema de color del DataGrup
        /// </summary>
        public string ivcodSchema
        {
            get
            {
                return mioParetoDataGrupStyle.ivcodSchema;
            }
            set
            {
                // Only this property skips the event when the value is unchanged. The other
                // setters raise it on every assignment, even with an equal value.
                if (mioParetoDataGrupStyle.ivcodSchema == value)
                    return;

                mioParetoDataGrupStyle.ivcodSchema = value;
                OnPropertyChanged("ivcodSchema");
            }
        }

        /// <summary>
        /// Color del interior de las barras del DataGrup
        /// </summary>
        public Color ioClrInteriorClase
        {
            get
            {
                return mioParetoDataGrupStyle.ioClrInteriorClase;
            }
            set
            {
                mioParetoDataGrupStyle.ioClrInteriorClase = value;
                OnPropertyChanged("ioClrInteriorClase");
            }
        }

        /// <summary>
        /// Color de los texts del interior de las barras del DataGrup
        /// </summary>
        public Color ioClrTextoInteriorClase
        {
            get
            {
                return mioParetoDataGrupStyle.ioClrTextoInteriorClase;
            }
            set
            {
                mioParetoDataGrupStyle.ioClrTextoInteriorClase = value;
                OnPropertyChanged("ioClrTextoInteriorClase");
            }
        }

        /// <summary>
        /// Color del border de las barras del DataGrup
        /// </summary>
        public Color ioClrBordeClase
        {
            get
            {
                return mioParetoDataGrupStyle.ioClrBordeClase;
            }
            set
            {
                mioParetoDataGrupStyle.ioClrBordeClase = value;
                OnPropertyChanged("ioClrBordeClase");
            }
        }

        /// <summary>
        /// Grueso del trazo del border de las barras del DataGrup
        /// </summary>
        public double ivvalAnchoBordeClase
        {
            get
            {
                return mioParetoDataGrupStyle.ivvalAnchoBordeClase;
            }
            set
            {
                mioParetoDataGrupStyle.ivvalAnchoBordeClase = value;
                OnPropertyChanged("ivvalAnchoBordeClase");
            }
        }

        /// <summary>
        /// Evento que se ejecuta cuando cambia alguna propiedad del DataGrup
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Método para generar el evento que se ejecuta cuando cambia alguna propiedad del DataGrup
        /// </summary>
        /// <param name="propertyName">Nombre de la propiedad que ha cambiado</param>
        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised, and the change is still stored.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Indica si se debe de presentar o no el DataGrup. Para poder ocultar DataGrups del Pareto.
        /// </summary>
        public bool ivblnActivo
        {
            get
            {
                return mioParetoDataGrupPref.ivblnActivo;
            }
            set
            {
                // The value is stored in the preference object shared with the caller; bound views
                // learn of it only through this event.
                mioParetoDataGrupPref.ivblnActivo = value;
                OnPropertyChanged("ivblnActivo");
            }
        }

        /// <summary>
        /// Id identificador de DataGrupo
        /// </summary>
        public int ivnumIdDataGrup
        {
            get
            {
                return mioParetoDataGrupPref.ivnumIdDataGrup;
            }
            set
            {
                mioParetoDataGrupPref.ivnumIdDataGrup = value;
                OnPropertyChanged("ivnumIdDataGrup");
            }
        }
    }
}
