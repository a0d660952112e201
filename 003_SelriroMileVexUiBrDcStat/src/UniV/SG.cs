/*
 * Models a chart subgroup (SG) that holds one SGDim for each data dimension, and builds the
 * display text for each observation. SG keys its SGDim instances by IDSDim and creates them on
 * request. It also carries axis tick data (label, data coordinate and pixel position), active and
 * selected flags, and extra-value dictionaries that it creates when first read. SGDim receives its
 * sample through RegistrarInfo and computes the count and mean at once. Min, Max, R and S are
 * computed on first read behind flags that every data assignment clears. Each SGDimViewModel
 * formats one value using the parent SG's EspeCV index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc.Stat.Spc;

namespace Selriro.MileVex.UiBrDc.Stat.UniV
{
    /// <summary>
    /// SG: SubGrupo (un equipo, un modelo, un mes, un período, etc.) 
    ///     dentro del cual se ubica una muestra aleatoria de determinado tamaño.
    /// </summary>
    public sealed class SG : IEjeDiscretoTick
    {
        /// <summary>
        /// Both backing dictionaries stay null until their property is first read; see cvval and
        /// co.
        /// </summary>
        private Dictionary<string, double> mcvval = null;
        private Dictionary<string, object> mco = null;

        /// <summary>
        /// One SGDim per IDSDim. Entries are added by the data constructor, and by GetSGDim when a
        /// dimension is not yet present.
        /// </summary>
        private Dictionary<IDSDim, SGDim> mcoSGDims = new Dictionary<IDSDim, SGDim>();

        /// <summary>
        /// The pixel position is set from outside through ivvalPx, while the data coordinate and
        /// label are fixed at construction.
        /// </summary>
        private double mivvalPx;
        private double mivvalDt;
        private string mivstrLabel;

        /// <summary>
        /// Supongamos que DLX es un especimenDS, con DSDims NOM que son EspeCV, con Label F-229-58
        /// Entonces una instancia de SGDim tendrá SiUnid, y el DSDim correspondiente a NOM podrá ser un DSDimN,
        /// por lo cual se podría obtener la EspeCV (del DSDim) que corresponde a la instancia de SGDim
        /// 
        /// La mivnumIdxEspeEnDSDim requerida aquí es para informarle al SG qué Instancia de EspeCV (en el caso de 
        /// mivioEspecimenDS no nulo) se debe tomar para extraer la unidad al generar el Label.
        /// </summary>
        private int mivnumIdxEspeEnDSDim;

        /// <summary>
        /// Passes -1 as the EspeCV index, which makes the view models format values with relative
        /// decimals and no unit.
        /// </summary>
        public SG(string vivstrLabel, double vivvalDt)
            : this(vivstrLabel, vivvalDt, -1)
        {
        }

        public SG(string vivstrLabel, double vivvalDt, int vivnumIdxEspeEnDSDim)
        {
            ivstrLabel = vivstrLabel;
            ivvalDt = vivvalDt;
            mivnumIdxEspeEnDSDim = vivnumIdxEspeEnDSDim;
        }

        /// <summary>
        /// Builds a subgroup holding data for a single dimension. The SGDim is created with this SG
        /// as its parent, so its censoring errors can read the label and its view models can read
        /// the EspeCV index.
        /// </summary>
        public SG(string vivstrLabel, double vivvalDt, IDSDim vioDSDim, double[] vavvalData)
            : this(vivstrLabel, vivvalDt)
        {
            SGDim loSGDim = new SGDim(this, vioDSDim);
            loSGDim.RegistrarInfo(vavvalData);
            mcoSGDims.Add(vioDSDim, loSGDim);
        }

        /// <summary>
        /// With a null dimension, returns the first SGDim in the dictionary's enumeration, or null
        /// when there are none. With a known dimension, returns its SGDim. With an unknown one,
        /// creates an empty SGDim with zero observations, stores it and returns it, so repeated
        /// calls for the same dimension return the same instance.
        /// </summary>
        public SGDim GetSGDim(IDSDim vioDSDim)
        {
            SGDim loSGDim;
            if (vioDSDim == null)
            {
                if (mcoSGDims.Count > 0)
                {
                    loSGDim = mcoSGDims.Values.ToArray()[0];
                }
                else
                {
                    loSGDim = null;
                }
            } 
            else
            {
                if (!mcoSGDims.TryGetValue(vioDSDim, out loSGDim))
                {
                    loSGDim = new SGDim(this, vioDSDim);
                    mcoSGDims.Add(vioDSDim, loSGDim);
                }
            }
            return loSGDim;
        }

        /// <summary>
        /// True only when the dimension has an SGDim with at least one observation, so a dimension
        /// added empty by GetSGDim yields false. A null key makes the Dictionary lookup throw
        /// ArgumentNullException.
        /// </summary>
        public bool ivblnHayDatosParaSGDim(IDSDim vioDSDim)
        {
            SGDim loSGDim;
            if (!mcoSGDims.TryGetValue(vioDSDim, out loSGDim))
            {
                return false;
            } else {
                return (loSGDim.ivnumObs > 0);
            }
        }

        /// <summary>
        /// Returns a new array on each read, so arrays already returned do not reflect dimensions
        /// added later.
        /// </summary>
        public SGDim[] aoSGDims
        {
            get { return mcoSGDims.Values.ToArray(); }
        }

        # region Manejo del Estado: Activo, Seleccionado

        /// <summary>
        /// New subgroups start active and unselected.
        /// </summary>
        private bool mivblnActivo = true;
        private bool mivblnSeleccionado = false;

        public bool ivblnActivo
        {
            get { return mivblnActivo; }
            set { mivblnActivo = value; }
        }

        public bool ivblnSeleccionado
        {
            get { return mivblnSeleccionado; }
            set { mivblnSeleccionado = value; }
        }

        #endregion Manejo del Estado: Activo, Seleccionado

        #region Implementación de IEjeDiscretoTick

        public string ivstrLabel
        {
            get { return mivstrLabel; }
            private set { mivstrLabel = value; }
        }

        public double ivvalDt
        {
            get { return mivvalDt; }
            private set { mivvalDt = value; }
        }

        public double ivvalPx
        {
            get { return mivvalPx; }
            set { mivvalPx = value; }
        }
        #endregion Implementación de IEjeDiscretoTick

        #region Otros Datos Numéricos Adicionales

        /// <summary>
        /// Read by each SGDimViewModel when coSGDimViewModels is built. Changing it afterwards does
        /// not reformat view models already created; they are only rebuilt after new data is
        /// registered.
        /// </summary>
        public int ivnumIdxEspeEnDSDim
        {
            get { return mivnumIdxEspeEnDSDim; }
            set { mivnumIdxEspeEnDSDim = value; }
        }

        /// <summary>
        /// cvval: Colección de Valores básicos, indexada por código de variable.
        /// 
        /// Por ej.
        ///     Un resumen de observaciones para el Tick podría ser:{
        ///         { "x_m", 23.463d }, { "s", 0.543d }, { "s_x_m", 0.036d }
        /// 
        /// </summary>
        public Dictionary<string, double> cvval
        {
            // Reading creates an empty dictionary on demand, so callers can add entries without a
            // null check. Assigning null only makes the next read create a fresh empty dictionary.
            get
            {
                if (mcvval == null)
                {
                    mcvval = new Dictionary<string, double>();
                }
                return mcvval;
            }
            set
            {
                mcvval = value;
            }
        }

        /// <summary>
        /// co: Colección de Objetos extras asociados al Tick 
        /// </summary>
        public Dictionary<string, object> co
        {
            // Created on read in the same way as cvval, so a null assignment is replaced by an
            // empty dictionary at the next read.
            get
            {
                if (mco == null)
                {
                    mco = new Dictionary<string, object>();
                }
                return mco;
            }
            set
            {
                mco = value;
            }
        }

        #endregion Otros Datos Numéricos Adicionales
    }

    /// <summary>
    /// Subgrupo dentro de una Dimensión principal.
    /// 
    /// Por ej.
    ///     Si en la Dimensión Principal se están considerando las muestras de "Días de la semana",
    ///     un SGDim con un determinado avvalData podría ser el "Martes" o el "Viernes", etc.
    /// 
    /// </summary>
    public sealed class SGDim
    {
        /// <summary>
        /// Holds the sample and its cached statistics. The mean and count are set when the data is
        /// assigned, while the range, extremes and standard deviation wait for their first read.
        /// </summary>
        private double[] mavvalData;
        private double mivvalXm;
        private int mivnumObs;

        private bool mivblnHayDatosCensurados;
        /// <summary>
        /// Indices into mavvalData of the left-censored and right-censored observations; null or
        /// empty means none on that side.
        /// </summary>
        private int[] mavnumDatoCensuradoIzq;
        private int[] mavnumDatoCensuradoDer;

        private double mivvalR;
        private double mivvalMin;
        private double mivvalMax;
        private double mivvalS;

        private SG mioSGPadre = null;
        private IDSDim mioDSDim = null;
        private object mioTag = null;
        private string mivobs = null;

        private ObservableCollection<SGDimViewModel> mcoSGDimViewModels = null;

        #region Propiedades Trivales

        /// <summary>
        /// The flags are reset whenever new data is assigned, so Min, Max, R and S are recomputed
        /// from the current data.
        /// </summary>
        private bool mivblnMinMaxRCalculado = false; // Bandera para que el cálculo de Min/Max/R se ejecute sólo una vez
        private bool mivblnSCalculado = false; // Bandera para que el cálculo de S se ejecute sólo una vez.

        #endregion Propiedades Trivales

        /// <summary>
        /// Internal so that SGDim instances are created only by SG, which supplies the parent and
        /// the dimension.
        /// </summary>
        internal SGDim(SG vioSGPadre, IDSDim vioDSDim)
        {
            mioSGPadre = vioSGPadre;
            mioDSDim = vioDSDim;
        }

        #region Registro de Datos Reales

        /// <summary>
        /// Resetting data through any RegistrarInfo overload discards the previously computed
        /// Min/Max/R/S and any view models already built.
        /// </summary>
        public void RegistrarInfo(double[] vavvalData)
        {
            // Delegates with a null tag, which replaces any earlier tag.
            RegistrarInfo(vavvalData, null);
        }

        /// <summary>
        /// Keeps any previously registered censored index arrays. VerificarDatosCensurados checks
        /// them against the new data and throws if any stored index is beyond the new length.
        /// </summary>
        public void RegistrarInfo(double[] vavvalData, object vioTag)
        {
            avvalData = vavvalData;
            VerificarDatosCensurados();
            mioTag = vioTag;
        }

        /// <summary>
        /// The data is assigned before the censored arrays so validation runs against the new
        /// length. For example, with 5 values, index 4 is accepted and index 5 throws
        /// InvalidOperationException. This overload leaves the tag unchanged.
        /// </summary>
        public void RegistrarInfo(double[] vavvalData, int[] vavnumDatoCensuradoIzq, int[] vavnumDatoCensuradoDer)
        {
            avvalData = vavvalData;
            mavnumDatoCensuradoDer = vavnumDatoCensuradoDer;
            mavnumDatoCensuradoIzq = vavnumDatoCensuradoIzq;
            VerificarDatosCensurados();
        }

        public int[] avnumDatoCensuradoDer
        {
            get { return mavnumDatoCensuradoDer; }
            private set { mavnumDatoCensuradoDer = value; VerificarDatosCensurados(); }
        }

        public int[] avnumDatoCensuradoIzq
        {
            get { return mavnumDatoCensuradoIzq; }
            private set { mavnumDatoCensuradoIzq = value; VerificarDatosCensurados(); }
        }

        /// <summary>
        /// Checks every censored index against the data length, and sets the censored flag only
        /// when at least one non-empty array passes. The first out-of-range index throws, naming
        /// the subgroup label, the index's position in the censored array and the bad index, and
        /// leaves the flag unchanged.
        /// </summary>
        private void VerificarDatosCensurados()
        {
            bool lblinHayDatosCensurados = false;

            if (mavnumDatoCensuradoDer != null)
            {
                if (mavnumDatoCensuradoDer.Length > 0)
                {
                    for (int i = 0; i < mavnumDatoCensuradoDer.Length; i++)
                    {
                        if (mavnumDatoCensuradoDer[i] < 0 || mavnumDatoCensuradoDer[i] >= mavvalData.Length)
                        {
                            throw new InvalidOperationException(String.Format(
                                "En el SubGrupo [{0}] el Dato Censurado DERECHO de Orden [{1}] refiere al elemento [{2}] que NO EXISTE en el array de datos!",
                                mioSGPadre.ivstrLabel, i, mavnumDatoCensuradoDer[i]));
                        }
                    }
                    lblinHayDatosCensurados = true;
                }
            }
            if (mavnumDatoCensuradoIzq != null)
            {
                if (mavnumDatoCensuradoIzq.Length > 0)
                {
                    for (int i = 0; i < mavnumDatoCensuradoIzq.Length; i++)
                    {
                        if (mavnumDatoCensuradoIzq[i] < 0 || mavnumDatoCensuradoIzq[i] >= mavvalData.Length)
                        {
                            throw new InvalidOperationException(String.Format(
                                "En el SubGrupo [{0}] el Dato Censurado IZQUIERDO de Orden [{1}] refiere al elemento [{2}] que NO EXISTE en el array de datos!",
                                mioSGPadre.ivstrLabel, i, mavnumDatoCensuradoIzq[i]));
                        }
                    }
                    lblinHayDatosCensurados = true;
                }
            }

            // An empty array counts as no censoring, the same as null.
            mivblnHayDatosCensurados = lblinHayDatosCensurados;
        }

        public bool ivblnHayDatosCensurados
        {
            get { return mivblnHayDatosCensurados; }
        }

        public int ivnumObs
        {
            get { return mivnumObs; }
        }

        public object ioTag
        {
            get { return mioTag; }
            set { mioTag = value; }
        }

        public string ivobs
        {
            get { return mivobs; }
            set { mivobs = value; }
        }

        /// <summary>
        /// Assigning data clears the Min/Max/R and S caches and the view models, then sets the
        /// count and the mean. A null array is not accepted, since its Length is read. Example: {2,
        /// 4, 6} gives 3 observations and a mean of 12 / 3 = 4.
        /// </summary>
        public double[] avvalData
        {
            get { return mavvalData; }
            private set
            {
                mavvalData = value;
                mivblnMinMaxRCalculado = false;
                mivblnSCalculado = false;
                mcoSGDimViewModels = null;
                mivnumObs = mavvalData.Length;
                // With no observations the mean is not recomputed and keeps its previous value,
                // which is zero for a new SGDim.
                if (mivnumObs == 0)
                {
                    return;
                }
                if (mivnumObs == 1)
                {
                    mivvalXm = mavvalData[0];
                }
                double lvalSum = 0d;
                for (int i = 0; i < mavvalData.Length; i++)
                {
                    lvalSum = lvalSum + mavvalData[i];
                }
                mivvalXm = lvalSum / mivnumObs;
            }
        }

        public double ivvalXm
        {
            get { return mivvalXm; }
        }

        /// <summary>
        /// Empty data gives NaN extremes and a range of 0, and a single value is both extremes with
        /// a range of 0. Otherwise one pass tracks the extremes from infinite starting values. For
        /// {2, 4, 6}: Min 2, Max 6, R 6 − 2 = 4.
        /// </summary>
        private void CalcularMinMaxR()
        {
            if (mivnumObs == 0)
            {
                mivvalMin = double.NaN;
                mivvalMax = double.NaN;
                mivvalR = 0d;
            }
            else if (mivnumObs == 1)
            {
                mivvalMin = mavvalData[0];
                mivvalMax = mavvalData[0];
                mivvalR = 0d;
            }
            else
            {
                mivvalMin = double.PositiveInfinity;
                mivvalMax = double.NegativeInfinity;
                for (int i = 0; i < mivnumObs; i++)
                {
                    if (mavvalData[i] < mivvalMin)
                        mivvalMin = mavvalData[i];
                    if (mavvalData[i] > mivvalMax)
                        mivvalMax = mavvalData[i];
                }
                mivvalR = mivvalMax - mivvalMin;
            }

            mivblnMinMaxRCalculado = true;
        }

        /// <summary>
        /// Sample standard deviation with divisor n − 1 around the mean cached at data assignment;
        /// fewer than two observations give 0. For {2, 4, 6} with mean 4: the squared deviations
        /// are 4 + 0 + 4 = 8, 8 / 2 = 4, so S = 2.
        /// </summary>
        private void CalcularS()
        {
            if (mivnumObs <= 1)
            {
                mivvalS = 0d;
            }
            else
            {
                double lcum = 0d;
                for (int i = 0; i < mivnumObs; i++)
                {
                    lcum = lcum + System.Math.Pow(mivvalXm - mavvalData[i], 2d);
                }
                mivvalS = System.Math.Sqrt(lcum / (mivnumObs - 1));
            }

            mivblnSCalculado = true;
        }

        /// <summary>
        /// Min, Max and R share one calculation, so whichever of them is read first computes all
        /// three.
        /// </summary>
        public double ivvalMin
        {
            get
            {
                if (!mivblnMinMaxRCalculado)
                    CalcularMinMaxR();
                return mivvalMin;
            }
        }

        public double ivvalMax
        {
            get
            {
                if (!mivblnMinMaxRCalculado)
                    CalcularMinMaxR();
                return mivvalMax;
            }
        }

        public double ivvalR
        {
            get
            {
                if (!mivblnMinMaxRCalculado)
                    CalcularMinMaxR();
                return mivvalR;
            }
        }

        public double ivvalS
        {
            get
            {
                if (!mivblnSCalculado)
                    CalcularS();
                return mivvalS;
            }
        }

        public string ivcodDSDim 
        { 
            get { return mioDSDim.ivcodDSDim; } 
        }
        
        public string ivnomDSDim 
        { 
            get { return mioDSDim.ivnomDSDim; } 
        }
        
        public IDSDim ioDSim 
        { 
            get { return mioDSDim; } 
        }

        public SG ioSG 
        { 
            get { return mioSGPadre; } 
        }

        /// <summary>
        /// Built lazily from the current data; assigning new data rebuilds it on the next read.
        /// </summary>
        public ObservableCollection<SGDimViewModel> coSGDimViewModels
        {
            get
            {
                // Built once per data assignment, with one view model per observation in data
                // order, each keeping its index i into the array. Censoring is looked up per index
                // only when the flag is set. An index listed as both right-censored and
                // left-censored ends up Izquierda, because the left list is checked last.
                if (mcoSGDimViewModels == null)
                {
                    eTipoCensura lieTipoCensura = eTipoCensura.NoCensurado;
                    mcoSGDimViewModels = new ObservableCollection<SGDimViewModel>();
                    for (int i = 0; i < mivnumObs; i++)
                    {
                        if (mivblnHayDatosCensurados == true)
                        {
                            lieTipoCensura = eTipoCensura.NoCensurado;
                            if (mavnumDatoCensuradoDer != null)
                            {
                                for (int j = 0; j < mavnumDatoCensuradoDer.Length; j++)
                                {
                                    if (mavnumDatoCensuradoDer[j] == i)
                                    {
                                        lieTipoCensura = eTipoCensura.Derecha;
                                        break;
                                    }
                                }
                            }
                            if (mavnumDatoCensuradoIzq != null)
                            {
                                for (int j = 0; j < mavnumDatoCensuradoIzq.Length; j++)
                                {
                                    if (mavnumDatoCensuradoIzq[j] == i)
                                    {
                                        lieTipoCensura = eTipoCensura.Izquierda;
                                        break;
                                    }
                                }
                            }
                        }
                        // The EspeCV index is read from the parent SG at build time.
                        SGDimViewModel loSGDimViewModel = new SGDimViewModel(
                            mavvalData[i], mioDSDim, lieTipoCensura, this, mioSGPadre.ivnumIdxEspeEnDSDim, i);
                        mcoSGDimViewModels.Add(loSGDimViewModel);
                    }
                }

                return mcoSGDimViewModels;
            } 
        }

        #endregion Registro de Datos Reales
    }

    /// <summary>
    /// Display wrapper for one observation of a SGDim; its text is fixed at construction.
    /// </summary>
    public class SGDimViewModel
    {
        public SGDim ioSGDim { get; private set; }
     
        /// <summary>
        /// ivnumIdx: Índice del elemento del array de datos real asociado al objeto.
        /// </summary>
        public int ivnumIdx { get; private set; }

        private string mivstr;

        internal SGDimViewModel(double vivval, IDSDim vioDSDim, eTipoCensura vieTipoCensura, SGDim vioSGDim, int vivnumIdxEspeEnDSDim, int vivnumIdx)
        {
            ioSGDim = vioSGDim;
            ivnumIdx = vivnumIdx;

            StringBuilder loSB = new StringBuilder();
            // Only VlrN dimensions produce text; for any other type ivstr is an empty string.
            switch (vioDSDim.ieTipoDSDim)
            {
                case eTipoDSDim.VlrN:
                    {
                        // Censored values get a prefix, "> " for right-censored and "< " for
                        // left-censored, placed before the formatted number.
                        switch (vieTipoCensura)
                        {
                            case eTipoCensura.NoCensurado:
                                break;
                            case eTipoCensura.Derecha:
                                loSB.Append("> ");
                                break;
                            case eTipoCensura.Izquierda:
                                loSB.Append("< ");
                                break;
                        }
                        IDSDimN loIDSDimN = vioDSDim as IDSDimN;
                        if (loIDSDimN != null)
                        {
                            // With an EspeCV list and a non-negative index, the value uses that
                            // EspeCV's decimal count, followed by a space and its unit code, and
                            // the index must lie within the list. Otherwise, including the default
                            // -1 from SG's two-argument constructor, MathAux's relative formatting
                            // is used with no unit.
                            if (loIDSDimN.coEspeCVs != null && vivnumIdxEspeEnDSDim >= 0)
                            {
                                EspeCV loEspeCV = loIDSDimN.coEspeCVs[vivnumIdxEspeEnDSDim];
                                loSB.Append(String.Format("{0} {1}",
                                    MathAux.ivstrFormatDeciAbs(vivval, loEspeCV.ivnroDecimales),
                                    loEspeCV.ivcodUnid));
                            }
                            else
                            {
                                loSB.Append(MathAux.ivstrFormatDeciRel(vivval));
                            }
                        }
                        else
                        {
                            loSB.Append(MathAux.ivstrFormatDeciRel(vivval));
                        }
                    }
                    break;
            }
            mivstr = loSB.ToString();
        }

        public string ivstr
        {
            get { return mivstr; }
        }
    }
}
