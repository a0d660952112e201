/*
 * Describes one numeric data dimension for control charts: its code, name, data format, a list of
 * EspeCV specs, and a unit code and decimal count derived from those specs. The static
 * ceTipoGrafContPosibles checks the active subgroups of every group for a common observation count
 * and, from that count and the data format, builds an ordered list of suitable chart types.
 * ioGrafContEnsambleEstandar then builds a chart ensemble from the explicitly set type, or from
 * the first candidate when none is set. Units are kept as one semicolon-joined string of distinct
 * codes, and the decimal count is the largest seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.MileVex.UiBrDc.Stat.UniV;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    public sealed class GrafContDataDSDimN : IDSDimN, IDSDim
    {
        #region implementation

        private eFormatoDatoDSDimN mieFormatoDatoDSDimN;
        private string mivcod;
        private string mivnom;
        private string mivcodUnid;
        /// <summary>
        /// Starts at 2, but the constructor taking a spec list resets it to 0 before taking the
        /// maximum over the specs, so 2 survives only when that list is null.
        /// </summary>
        private short mivnroDecimales = 2;

        /// <summary>
        /// Can be null if a null list is passed to a constructor; AddEspeCV creates a list on first
        /// use in that case.
        /// </summary>
        private List<EspeCV> mcoEspeCVs = null;

        /// <summary>
        /// Null means no chart type has been chosen, so ioGrafContEnsambleEstandar falls back to
        /// the first entry from ceTipoGrafContPosibles.
        /// </summary>
        private eTipoGrafCont? mieTipoGrafCont = null;

        private bool mivblnFI = true;


        /// <summary>
        /// Returns an empty list when there are no groups. Otherwise it first finds a shared
        /// observation count: lnroObsCte takes the count of the first active subgroup, and any
        /// active subgroup with a different count resets it to 0. For example, counts 5, 5, 4 give
        /// 0. If no subgroup is active, the count also stays 0.
        /// </summary>
        public static List<eTipoGrafCont> ceTipoGrafContPosibles(IDSDimN vioDSDim, List<GrafContDataGrup> vcoGrafContDataGrups)
        {
            List<eTipoGrafCont> loSal = new List<eTipoGrafCont>();

            if (vcoGrafContDataGrups.Count == 0)
                return loSal;

            int lnroObsCte = 0;
            bool lblnclOPreseteinado = false;
            foreach (GrafContDataGrup loGrafContDataGrup in vcoGrafContDataGrups)
            {
                foreach (SG loSG in loGrafContDataGrup.aoSGs)
                {
                    if (loSG.ivblnActivo)
                    {
                        if (!lblnclOPreseteinado)
                        {
                            lnroObsCte = loSG.GetSGDim(vioDSDim).ivnumObs;
                            lblnclOPreseteinado = true;
                        }
                        else
                        {
                            if (lnroObsCte != loSG.GetSGDim(vioDSDim).ivnumObs)
                            {
                                lnroObsCte = 0;
                                break;
                            }
                        }
                    }
                }

                // The break above leaves only the subgroup loop. This check also leaves the group
                // loop once a mismatch has zeroed the count, so the scan ends there.
                if (lblnclOPreseteinado && lnroObsCte == 0)
                    break;
            }

            // List order matters, because ioGrafContEnsambleEstandar uses entry 0 as the default
            // chart type.
            switch (vioDSDim.ieFormatoDatoDSDimN)
            {
                case eFormatoDatoDSDimN.DatoPorcentual:
                    {
                        loSal.Add(eTipoGrafCont.p);
                        loSal.Add(eTipoGrafCont.XRm);
                        // This reads the dimension passed in, not this class; this class's own
                        // property always returns false.
                        if (vioDSDim.ivblnCuentasAreaDeOportunidadFija)
                            loSal.Add(eTipoGrafCont.np);
                        break;
                    }
                case eFormatoDatoDSDimN.DatoUnitario:
                    {
                        loSal.Add(eTipoGrafCont.u);
                        if (vioDSDim.ivblnCuentasAreaDeOportunidadFija)
                        {
                            loSal.Add(eTipoGrafCont.c);
                            loSal.Add(eTipoGrafCont.XRm);
                        }
                        else
                        {
                            loSal.Add(eTipoGrafCont.Xs);
                        }
                        break;
                    }
                // Plain measurements choose by the shared count. A count of 0 (sizes differ, or
                // none active) gives Xs only, and 1 gives XRm. Counts from 2 to 9 put XR first,
                // and 10 or more put Xs first. For example, 5 gives XR, Xs, ThreeWayR, ThreeWayS,
                // RunChart, then CUSUM.
                default:
                    {
                        if (lnroObsCte == 0)
                        {
                            loSal.Add(eTipoGrafCont.Xs);
                        }
                        else if (lnroObsCte == 1)
                        {
                            loSal.Add(eTipoGrafCont.XRm);
                        }
                        else
                        {
                            if (lnroObsCte < 10)
                            {
                                loSal.Add(eTipoGrafCont.XR);
                                loSal.Add(eTipoGrafCont.Xs);
                            }
                            else
                            {
                                loSal.Add(eTipoGrafCont.Xs);
                                loSal.Add(eTipoGrafCont.XR);
                            }
                            loSal.Add(eTipoGrafCont.ThreeWayR);
                            loSal.Add(eTipoGrafCont.ThreeWayS);
                        }
                        loSal.Add(eTipoGrafCont.RunChart);
                        break;
                    }
            }
            // CUSUM is offered for every data format, but only when all active subgroups share a
            // positive observation count.
            if (lnroObsCte > 0)
                loSal.Add(eTipoGrafCont.CUSUM);

            return loSal;
        }

        /// <summary>
        /// Returns null when there are no candidate types. It also returns null when the chosen
        /// type has no case below, which is true of u, c, np, RunChart and CUSUM. The type p is
        /// drawn with the XRm ensemble.
        /// </summary>
        public static GrafContEnsamble ioGrafContEnsambleEstandar(GrafContDataDSDimN vioDSDim, List<GrafContDataGrup> vcoGrafContDataGrups, EjeDiscreto vioEjeX)
        {
            eTipoGrafCont leTipoGrafCont;
            if (vioDSDim.ieTipoGrafCont == null)
            {
                List<eTipoGrafCont> ltipoGrafContPosibles = ceTipoGrafContPosibles(vioDSDim, vcoGrafContDataGrups);
                if (ltipoGrafContPosibles.Count == 0)
                    return null;
                leTipoGrafCont = ltipoGrafContPosibles[0];
            }
            else
                leTipoGrafCont = vioDSDim.ieTipoGrafCont.Value;

            switch (leTipoGrafCont)
            {
                case eTipoGrafCont.XR:
                    return new GrafContEnsambleXR(vioDSDim, vcoGrafContDataGrups.ToArray(), vioEjeX);
                case eTipoGrafCont.XRm:
                case eTipoGrafCont.p:
                    return new GrafContEnsambleXRm(vioDSDim, vcoGrafContDataGrups.ToArray(), vioEjeX);
                case eTipoGrafCont.Xs:
                    return new GrafContEnsambleXs(vioDSDim, vcoGrafContDataGrups.ToArray(), vioEjeX);
                case eTipoGrafCont.ThreeWayR:
                    return new GrafContEnsamble3wR(vioDSDim, vcoGrafContDataGrups.ToArray(), vioEjeX);
                case eTipoGrafCont.ThreeWayS:
                    return new GrafContEnsamble3wS(vioDSDim, vcoGrafContDataGrups.ToArray(), vioEjeX);
            }
            return null;
        }

        #endregion

        #region implementation of GrafContDataDSDimN

        public System.Collections.Generic.Dictionary<string, double> cvvalParams = new System.Collections.Generic.Dictionary<string, double>();

        /// <summary>
        /// Derives unit and decimals from the specs. Decimals become the largest ivnroDecimales,
        /// starting from 0. The distinct non-empty units are joined with ";", so "mm", "mm", "in"
        /// gives "mm;in". With no units, mivcodUnid stays null.
        /// </summary>
        public GrafContDataDSDimN(string vivcod, string vivnom, eFormatoDatoDSDimN vieFormatoDatoDSDim, List<EspeCV> vcoEspeCVs)
        {
            mivcod = vivcod;
            mivnom = vivnom;
            mieFormatoDatoDSDimN = vieFormatoDatoDSDim;
            mcoEspeCVs = vcoEspeCVs;

            if (mcoEspeCVs != null)
            {
                List<string> lcoUnids = new List<string>();
                mivnroDecimales = 0;
                foreach (EspeCV loEspeCv in mcoEspeCVs)
                {
                    if (!string.IsNullOrEmpty(loEspeCv.ivcodUnid))
                    {
                        if (!lcoUnids.Contains(loEspeCv.ivcodUnid))
                        {
                            lcoUnids.Add(loEspeCv.ivcodUnid);
                        }
                    }
                    if (loEspeCv.ivnroDecimales > mivnroDecimales)
                        mivnroDecimales = loEspeCv.ivnroDecimales;
                }
                if (lcoUnids.Count == 1)
                    mivcodUnid = lcoUnids[0];
                else if (lcoUnids.Count > 1)
                    mivcodUnid = string.Join(";", lcoUnids.ToArray()); ;
            }
        }

        /// <summary>
        /// Takes the unit and decimals as given and does not derive them from the specs, so they
        /// may disagree with vcoEspeCVs.
        /// </summary>
        public GrafContDataDSDimN(string vivcod, string vivnom, string vivcodUnid, short vivnroDecimales, eFormatoDatoDSDimN vieFormatoDatoDSDim, List<EspeCV> vcoEspeCVs)
        {
            mivcod = vivcod;
            mivnom = vivnom;
            mieFormatoDatoDSDimN = vieFormatoDatoDSDim;
            mcoEspeCVs = vcoEspeCVs;
            mivcodUnid = vivcodUnid;
            mivnroDecimales = vivnroDecimales;
        }

        /// <summary>
        /// Passes an empty list, so decimals become 0 rather than the field default of 2.
        /// </summary>
        public GrafContDataDSDimN(string vivcod, string vivnom, eFormatoDatoDSDimN vieFormatoDatoDSDim) : this(vivcod, vivnom, vieFormatoDatoDSDim, new List<EspeCV>())
        {
        }

        public eFormatoDatoDSDimN ieFormatoDatoDSDimN
        {
            get { return mieFormatoDatoDSDimN; }
        }

        public string ivcod
        {
            get { return mivcod; }
        }

        public string ivnom
        {
            get { return mivnom; }
        }

        public List<EspeCV> coEspeCVs
        {
            get { return mcoEspeCVs; }
        }

        public eTipoGrafCont? ieTipoGrafCont
        {
            get { return mieTipoGrafCont; }
            set { mieTipoGrafCont = value; }
        }

        /// <summary>
        /// Keeps the same unit and decimal rules as the list constructor, but works incrementally.
        /// It splits the stored unit string on ';' and appends only a code not already present. For
        /// example, "mm;in" plus "in" stays unchanged, while plus "kg" it becomes "mm;in;kg".
        /// Decimals can only grow.
        /// </summary>
        public void AddEspeCV(EspeCV vioEspeCV)
        {
            if (!string.IsNullOrEmpty(vioEspeCV.ivcodUnid))
            {
                string[] lccodUnidCoPreexistente = null;
                if (!string.IsNullOrEmpty(mivcodUnid))
                {
                    lccodUnidCoPreexistente = mivcodUnid.Split(';');
                    if (!lccodUnidCoPreexistente.Contains(vioEspeCV.ivcodUnid))
                    {
                        mivcodUnid = mivcodUnid + ";" + vioEspeCV.ivcodUnid;
                    }
                }
                else
                    mivcodUnid = vioEspeCV.ivcodUnid;
            }

            if (vioEspeCV.ivnroDecimales > mivnroDecimales)
                mivnroDecimales = vioEspeCV.ivnroDecimales;

            if (mcoEspeCVs == null) mcoEspeCVs = new List<EspeCV>();
            mcoEspeCVs.Add(vioEspeCV);
        }

        public bool ivblnFI
        {
            get
            {
                return mivblnFI;
            }
            set
            {
                mivblnFI = value;
            }
        }

        /// <summary>
        /// Always false here. When ceTipoGrafContPosibles gets this class, it therefore never
        /// offers np for percentage data, and it offers Xs rather than c and XRm for unit data.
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

        /// <summary>
        /// The setter replaces the whole joined string. AddEspeCV later splits whatever is stored
        /// on ';' to check for duplicates.
        /// </summary>
        public string ivcodUnid
        {
            get
            {
                return mivcodUnid;
            }
            set
            {
                mivcodUnid = value;
            }
        }

        public short ivnroDecimales
        {
            get
            {
                return mivnroDecimales;
            }
            set
            {
                mivnroDecimales = value;
            }
        }

        #endregion

        #region implementation of IDSDim

        public string ivcodDSDim
        {
            get { return mivcod; }
        }

        public string ivnomDSDim
        {
            get { return mivnom; }
        }

        /// <summary>
        /// This class always reports the Dim kind of dimension.
        /// </summary>
        public eTipoDSDim ieTipoDSDim
        {
            get { return eTipoDSDim.Dim; }
        }

        public string ivobs
        {
            get { return ""; }
        }

        #endregion
    }
}
