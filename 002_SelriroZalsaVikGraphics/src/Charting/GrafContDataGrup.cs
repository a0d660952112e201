using UniV = Selriro.MileVex.UiBrDc.Stat.UniV;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selriro.ZalsaVik.Graphics.Charting;
using Selriro.MileVex.UiBrDc.Stat;


namespace Selriro.ZalsaVik.Graphics.Charting{
    /// <summary>
    /// Clase auxiliar para la creacion de un grafico de linea.
    /// Se utilizan para los datos de los ejes, las series de datos de las lineas
    /// grafico de lineas con multiples lineas.
    /// Tambien se utiliza para definir los datos que se visualizan (su posicion en los ejes,
    /// de las lineas y de los puntos representativos de esos puntos en las lineas.
    /// </summary>
    public sealed class GrafContDataGrup:IDataGrupDiscreto, IGrafContDataGrupPref
    {
        private List<UniV.SG> mcoSGs = null;
        private GrafContDataGrupPref mioGrafContDataGrupPref = new GrafContDataGrupPref(true);

        private string           mivnomDataGrup;
        private string           mivnomDataGrupAbreviado;

        private Dictionary<string, Double> mcvvals = new Dictionary<string, double>();
        private Dictionary<string, Object> mcos    = new Dictionary<string, Object>();

        /// <summary>
        /// Constructor de la clase.
        /// Se le indica en vaoSGs las series de datos, el nombre del grupo
        /// y las preferencias de representación del grupo de datos.
        /// </summary>
        public GrafContDataGrup(UniV.SG[] vaoSGs,
                                String    vivnomDataGrup,
                                IGrafContDataGrupPref vioGrafContDataGrupPref)
        {
            // The list is a copy, so later changes to the caller's array are not seen. A null
            // array throws.
            mcoSGs  = new List<UniV.SG>(vaoSGs);
            mivnomDataGrup = vivnomDataGrup;
            // The preferences must be a GrafContDataGrupPref or null. Null falls back to default
            // preferences, and any other implementation of the interface makes this cast throw.
            mioGrafContDataGrupPref = ((GrafContDataGrupPref)vioGrafContDataGrupPref)??(new GrafContDataGrupPref(true));
        }

        /// <summary>
        /// Constructor de la clase sin series de datos.
        /// </summary>
        public GrafContDataGrup()
        {
            mcoSGs  = new List<UniV.SG>();
        }
        public   Dictionary<String, Double> cvvals { get { return mcvvals; } }
        public   Dictionary<String, Object> cos { get { return mcos; } }

        /// <summary>
        /// Array de ticks definidos para este grupo de datos.
        /// </summary>
        public   IEjeDiscretoTick[] aoTicks
        {
            get
            {
                // Each call returns a new array. Because of array covariance it is still typed as
                // SG, so storing another tick type into it throws.
                UniV.SG[] toRet = mcoSGs.ToArray();
                return toRet;
            }
        }
        public   UniV.SG[] aoSGs
        {
            get
            {
                {
                    return mcoSGs.ToArray();
                }
            }
        }
        public   List<UniV.SG> coSGs
        {
            get
            {

                // This returns the live list, so changes made through it alter the group; aoSGs
                // returns a copy.
                return mcoSGs;
            }
        }
        public   string ivnomDataGrup { get { return mivnomDataGrup; } set { mivnomDataGrup = value;OnPropertyChanged("ivnomDataGrup"); } }
        public  string ivnomDataGrupAbreviado { get { if (String.IsNullOrEmpty(mivnomDataGrupAbreviado))return mivnomDataGrup;else return mivnomDataGrupAbreviado; } set { mivnomDataGrupAbreviado = value;OnPropertyChanged("ivnomDataGrupAbreviado"); } }

        public bool ivblnActivo
        {
            get { return ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivblnActivo; }
            set
            {
                // Setting the same value returns early, so no event is raised.
                if (((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivblnActivo == value)return;
                ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivblnActivo = value;
                if (ivnumIdDataGrupOActivacionChanged != null)
                {
                    // The identifier does not change here, so it is passed as both the old and the
                    // new value; only the active flag differs.
                    ivnumIdDataGrupOActivacionChanged(this,
                        ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivnumIdDataGrup,
                        ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivnumIdDataGrup,
                        ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivblnActivo);
                }
                OnPropertyChanged("ivblnActivo");
            }
        }

        /// <summary>
        /// Keeps event subscribers out of the serialized field.
        /// </summary>
        [field: NonSerialized]
        public event ivnumIdDataGrupOActivacionChangedHandler ivnumIdDataGrupOActivacionChanged;


        public int ivnumIdDataGrup {
            get { return ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivnumIdDataGrup; }
            set
            {
                if (((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivnumIdDataGrup == value) return;
                // The old identifier is kept before it is overwritten so that handlers receive
                // both the previous and the new value.
                int vnumIdDataGrup = ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivnumIdDataGrup;
                ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivnumIdDataGrup = value;
                if (ivnumIdDataGrupOActivacionChanged != null)
                {
                    ivnumIdDataGrupOActivacionChanged(this,
                        vnumIdDataGrup,
                        ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivnumIdDataGrup,
                        ((GrafContDataGrupPref)(mioGrafContDataGrupPref)).ivblnActivo);
                }
                OnPropertyChanged("ivnumIdDataGrup");
            }
        }


        /// <summary>
        /// Funcion que añade la información de gráfico a la informacion actual.
        /// </summary>
        /// <param name="vio"></param>
        public void AddInfoDeDataGrup(GrafContDataGrup vio)
        {
            {
                mcoSGs.AddRange(vio.aoSGs);
                // Series are always appended, but the name is only changed when the current name
                // is not empty. The change goes through the property setter, so PropertyChanged is
                // raised.
                if (!String.IsNullOrEmpty(mivnomDataGrup))
                {
                    // A leading '[' marks a name that has already been merged. Example: "A" merged
                    // with "B" gives "[A]-[B]", and merging "C" after that gives "[A]-[B]-[C]".
                    if(mivnomDataGrup[0]=='[')
                    {
                        ivnomDataGrup = mivnomDataGrup + "-["+vio.ivnomDataGrup+"]";
                    }
                    else
                    {
                        ivnomDataGrup = "[" + mivnomDataGrup + "]-[" + vio.ivnomDataGrup + "]";
                    }
                }
            }
        }

        internal GrafContDataGrupPref ioGrafContDataGrupPref { get { return mioGrafContDataGrupPref; } }


        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this,new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
