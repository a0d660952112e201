/*
 * Boolean filter that holds a yes/no value together with a loaded flag, which only the value
 * setter or Clonar turn on and Reset turns off. The collection sends a filter only when that flag
 * is set. ioDcFlt turns the value into a one-element "S"/"N" bit descriptor and nests any
 * dependent filters inside it. IsMatch compares a loaded value with a text such as "1" or "TRUE".
 * NuevaInstancia plus Clonar copy both the definition and the current state of a filter.
 */
using Selriro.MileVex.BrDc;
using Selriro.MileVex.UiBrDc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Selriro.MileVex.UiBr
{
    [Serializable()]
    public class FltBln : IFlt
    {
        [DataMember()]
        private string mivcod;
        [DataMember()]
        private string mivnom;
        [DataMember()]
        private bool mivbln;
        [DataMember()]
        private ePopularidadFlt miePopularidadFlt;
        [DataMember()]
        private bool mivblnCargado;
        /// <summary>
        /// Public and excluded from serialization, so a deserialized filter has no host until a
        /// caller assigns one again.
        /// </summary>
        [NonSerialized()]
        public IFltHost mioFltHost = null;
        [DataMember()]
        private bool mivblnDistinct = false;
        /// <summary>
        /// Null until a dependent is added; ioDcFlt nests the dependents' descriptors inside this
        /// filter's own.
        /// </summary>
        [DataMember()]
        private IFlt[] maoFltDependientes = null;

        /// <summary>
        /// A new filter starts unloaded, with value false and distinct off, so it is skipped until
        /// ivbln is assigned.
        /// </summary>
        public FltBln(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt)
        {
            mivcod = vivcod;
            mivnom = vivnom;
            mivblnCargado = false;
            miePopularidadFlt = viePopularidadFlt;
        }
        public FltBln(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, bool vivblnDistinct) : this(vivcod, vivnom, viePopularidadFlt)
        {
            mivblnDistinct = vivblnDistinct;
        }

        public string ivcod
        {
            get { return mivcod; }
            set { mivcod = value; }
        }

        public string ivnom
        {
            get
            {
                return mivnom;
            }
            set
            {
                mivnom = value;
            }
        }

        /// <summary>
        /// Replaces any earlier dependents with the given array itself instead of appending to it.
        /// </summary>
        public void AddDependientes(IFlt[] vaoFlts)
        {
            maoFltDependientes = vaoFlts;
        }

        /// <summary>
        /// Appends by copying into a new array each time, so an array read earlier from
        /// aoFltDependientes keeps its old length.
        /// </summary>
        public void AddDependiente(IFlt vioFlt)
        {
            if (maoFltDependientes == null)
                maoFltDependientes = new IFlt[] { vioFlt };
            else
            {
                List<IFlt> lcoFlts = new List<IFlt>(maoFltDependientes);
                lcoFlts.Add(vioFlt);
                maoFltDependientes = lcoFlts.ToArray();
            }
        }

        public IFlt[] aoFltDependientes
        {
            get
            {
                return maoFltDependientes;
            }
        }

        public bool ivblnDistinct
        {
            get
            {
                return mivblnDistinct;
            }
        }


        public bool ivblnCargado
        {
            get
            {
                return mivblnCargado;
            }
        }


        public eTipoFlt ieTipoFlt
        {
            get
            {
                return eTipoFlt.Bln;
            }
        }


        /// <summary>
        /// Empty while unloaded; otherwise the yes or no text from AuxTipoDatoEmbebidoCorto, which
        /// ToString shows after the name and a colon.
        /// </summary>
        public string ivstrValorCargado
        {
            get
            {
                if (!mivblnCargado)
                {
                    return "";
                }
                else
                {
                    if (mivbln)
                        return UiBrDc.AuxTipoDatoEmbebidoCorto.ivstrSI;
                    else
                        return UiBrDc.AuxTipoDatoEmbebidoCorto.ivstrNO;

                }
            }
        }

        /// <summary>
        /// Builds a new descriptor on every read without checking the loaded flag, so an unloaded
        /// filter yields "N" from the default false value.
        /// </summary>
        public DcFlt ioDcFlt
        {
            get
            {
                DcFlt lioDlt = new DcFlt();
                lioDlt.ivcod = mivcod;
                lioDlt.ieTipoDcFlt = eTipoDcFlt.Bit;
                lioDlt.avstr = new string[1];
                if (mivbln)
                    lioDlt.avstr[0] = "S";
                else
                    lioDlt.avstr[0] = "N";
                // Each dependent adds its own descriptor, built recursively through this same
                // property, whether or not that dependent is loaded.
                if (maoFltDependientes != null)
                {
                    List<DcFlt> lcoDlts = new List<DcFlt>();
                    foreach (IFlt lioFldt in maoFltDependientes)
                    {
                        lcoDlts.Add(lioFldt.ioDcFlt);
                    }
                    lioDlt.aoDcFlts = lcoDlts.ToArray();
                }
                return lioDlt;
            }
        }


        public ePopularidadFlt iePopularidadFlt
        {
            get
            {
                return miePopularidadFlt;
            }
            set
            {
                miePopularidadFlt = value;
            }
        }

        public bool ivbln
        {
            get
            {
                return mivbln;
            }
            // Assigning either value marks the filter loaded, so setting false still makes it send
            // "N".
            set
            {
                mivbln = value;
                mivblnCargado = true;
            }
        }


        public IFltHost ioFltHost
        {
            get => mioFltHost;
            set => mioFltHost = value;
        }

        /// <summary>
        /// Clears only the loaded flag and leaves the stored value untouched.
        /// </summary>
        public void Reset()
        {
            mivblnCargado = false;
        }
        /// <summary>
        /// Copies value and loaded state only; code, name, popularity, distinct setting, dependents
        /// and host stay as they are.
        /// </summary>
        public void Clonar(FltBln lio)
        {
            mivbln = lio.ivbln;
            mivblnCargado = lio.ivblnCargado;
        }

        /// <summary>
        /// The argument must be a FltBln, otherwise the cast throws InvalidCastException.
        /// </summary>
        public void Clonar(IFlt lio)
        {
            Clonar((FltBln)lio);
        }

        /// <summary>
        /// Copies the definition (code, name, popularity, distinct) but starts unloaded, with no
        /// dependents or host; pair it with Clonar to copy the state too.
        /// </summary>
        public IFlt NuevaInstancia()
        {
            FltBln loFlt = new FltBln(mivcod, mivnom, miePopularidadFlt, mivblnDistinct);
            return loFlt;
        }

        public override string ToString()
        {
            if (ivblnCargado)
            {
                return string.Format("{0}:{1}", ivnom, ivstrValorCargado);
            }
            else
            {
                return ivnom;
            }
        }
        /// <summary>
        /// Unloaded filters never match. "1", or "TRUE" or "S" in any case, match a true value, and
        /// any other text matches a false one: with value true, "0" gives false and "s" gives true.
        /// </summary>
        public bool IsMatch(string vivstr)
        {
            if (!ivblnCargado)
                return false;
            else if (vivstr == "1" || vivstr.ToUpper() == "TRUE" || vivstr.ToUpper() == "S")
            {
                return mivbln;
            }
            else
            {
                return !mivbln;
            }

        }
    }
}
