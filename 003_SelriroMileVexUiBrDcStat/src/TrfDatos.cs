/*
 * Maps raw values to y = f(z) through the linear step z = x·ivvalMultiplier + ivvalAdd, and back
 * through AntiTransformar, which undoes f and then the linear step. The static
 * DeterminarMultiplierYAdd overloads pick a multiplier and add that bring the data and spec limits
 * inside f's domain. DeterminarParametrosOptimos then fits Box-Cox λ or the exponent on the z
 * values produced by the current multiplier and add, so the linear step should be settled first.
 * EnDominio is the one domain rule shared by the per-value check and the range fitting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Selriro.MileVex.UiBrDc.GenFunc;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc.Stat.UniV;

namespace Selriro.MileVex.UiBrDc.Stat
{
    /// <summary>
    /// Transformación de datos y = f(z) con z = x·ivvalMultiplier + ivvalAdd. Box-Cox toma el
    /// parámetro Lambda y Potencia el Exponente (coTrfDatosParam); Log es ln, ArcSin es arcsin(√z),
    /// LogIt ln(z/(1-z)), GaussianInvCdf la inversa de la normal estándar acumulada (probit).
    /// Cambiar el tipo, el multiplicador, lo sumado o un parámetro avisa por PropertyChanged.
    /// </summary>
    [Serializable]
    public class TrfDatos : INotifyPropertyChanged
    {
        /// <summary>
        /// Keeps the subscriber list out of binary serialization, so a copy made through
        /// ObjectCopier starts with no listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private eTipoTrf mieTipoTrf;
        /// <summary>
        /// Multiplier 1 and add 0 make the linear step the identity.
        /// </summary>
        private double mivvalMultiplier = 1;
        private double mivvalAdd = 0;
        /// <summary>
        /// Replaced wholesale on each type change; the constructor's call through ieTipoTrf
        /// guarantees it is never null afterwards.
        /// </summary>
        private List<TrfDatosParam> mcoTrfDatosParam;

        public TrfDatos() : this(eTipoTrf.SinTransformacion)
        {
        }

        public TrfDatos(eTipoTrf vieTipoTrf)
        {
            // Goes through the setter so the parameter list is built and filled with the type's
            // defaults.
            ieTipoTrf = vieTipoTrf;
        }

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>Setting another type gives it its parameters at their defaults.</summary>
        public eTipoTrf ieTipoTrf
        {
            get { return mieTipoTrf; }
            set
            {
                // The null test makes the first set, from the constructor, always run; later sets
                // with the same type keep the current parameter values.
                if (mcoTrfDatosParam != null && mieTipoTrf == value) return;
                mieTipoTrf = value;
                mcoTrfDatosParam = new List<TrfDatosParam>();
                if (value == eTipoTrf.BoxCox) mcoTrfDatosParam.Add(new TrfDatosParam(StatResources.TrfDatos_Lambda, 0.5));
                if (value == eTipoTrf.Potencia) mcoTrfDatosParam.Add(new TrfDatosParam(StatResources.TrfDatos_Exponente, 2));
                // Forwards an edit to any parameter as a coTrfDatosParam change of this object.
                foreach (TrfDatosParam loParam in mcoTrfDatosParam)
                    loParam.PropertyChanged += (s, e) => NotifyPropertyChanged("coTrfDatosParam");
                NotifyPropertyChanged("ieTipoTrf");
                NotifyPropertyChanged("coTrfDatosParam");
            }
        }

        /// <summary>
        /// Returns the live list: changing a parameter's ivval here changes the next Transformar
        /// result.
        /// </summary>
        public List<TrfDatosParam> coTrfDatosParam
        {
            get { return mcoTrfDatosParam; }
        }

        public double ivvalMultiplier
        {
            get { return mivvalMultiplier; }
            // Raises PropertyChanged on every set, even when the value does not change.
            set { mivvalMultiplier = value; NotifyPropertyChanged("ivvalMultiplier"); }
        }

        public double ivvalAdd
        {
            get { return mivvalAdd; }
            set { mivvalAdd = value; NotifyPropertyChanged("ivvalAdd"); }
        }

        private double ivvalParam
        {
            // Parameterless types read as 0, which only BoxCox and Potencia use.
            get { return mcoTrfDatosParam.Count > 0 ? mcoTrfDatosParam[0].ivval : 0; }
        }

        private static bool EnDominio(eTipoTrf vieTipoTrf, double vivvalParam, double z)
        {
            switch (vieTipoTrf)
            {
                case eTipoTrf.BoxCox:
                case eTipoTrf.Log:
                    return z > 0;
                case eTipoTrf.Raiz:
                    return z >= 0;
                case eTipoTrf.Potencia:
                    // Non-integer exponents need z > 0. Zero needs a positive integer exponent,
                    // and negative z an odd one, the case AntiTransformar's sign-keeping root can
                    // invert. Example: z=-2 is accepted with p=3 (gives -8) and rejected with p=2.
                    return z > 0 || vivvalParam == System.Math.Floor(vivvalParam) && (z == 0 ? vivvalParam > 0 : z < 0 && vivvalParam % 2 != 0);
                case eTipoTrf.ArcSin:
                    return z >= 0 && z <= 1;
                case eTipoTrf.LogIt:
                case eTipoTrf.GaussianInvCdf:
                    return z > 0 && z < 1;
                case eTipoTrf.Inversa:
                    return z != 0;
                default:
                    // Covers SinTransformacion and TransformacionLineal: any value but NaN.
                    return !double.IsNaN(z);
            }
        }

        public bool ivblnOkParaTransformar(double vivval)
        {
            // The domain is checked on z, after the linear step, not on the raw value.
            return EnDominio(mieTipoTrf, ivvalParam, vivval * mivvalMultiplier + mivvalAdd);
        }

        public double Transformar(double vivval)
        {
            // Example: multiplier 2 and add 1 turn x=3 into z=7, so Log gives ln 7.
            double z = vivval * mivvalMultiplier + mivvalAdd;
            double p = ivvalParam;
            switch (mieTipoTrf)
            {
                // λ=0 takes the limit of (z^λ-1)/λ, which is ln z.
                case eTipoTrf.BoxCox: return p == 0 ? System.Math.Log(z) : (System.Math.Pow(z, p) - 1) / p;
                case eTipoTrf.Log: return System.Math.Log(z);
                case eTipoTrf.Raiz: return System.Math.Sqrt(z);
                case eTipoTrf.Potencia: return System.Math.Pow(z, p);
                case eTipoTrf.ArcSin: return System.Math.Asin(System.Math.Sqrt(z));
                case eTipoTrf.LogIt: return System.Math.Log(z / (1 - z));
                case eTipoTrf.Inversa: return 1 / z;
                case eTipoTrf.GaussianInvCdf: return Distributions.Instancia.normal_01_cdf_inv(z);
                case eTipoTrf.TransformacionLineal: return z;
                // SinTransformacion, like any other unlisted type, returns the raw value and
                // ignores the multiplier and add.
                default: return vivval;
            }
        }

        public double AntiTransformar(double vivval)
        {
            double p = ivvalParam;
            double z;
            switch (mieTipoTrf)
            {
                case eTipoTrf.BoxCox: z = p == 0 ? System.Math.Exp(vivval) : System.Math.Pow(vivval * p + 1, 1 / p); break;
                case eTipoTrf.Log: z = System.Math.Exp(vivval); break;
                case eTipoTrf.Raiz: z = vivval * vivval; break;
                // Negative y is taken as the odd power of a negative z, so the root keeps the
                // sign.
                case eTipoTrf.Potencia: z = vivval < 0 ? -System.Math.Pow(-vivval, 1 / p) : System.Math.Pow(vivval, 1 / p); break;
                case eTipoTrf.ArcSin: z = System.Math.Pow(System.Math.Sin(vivval), 2); break;
                case eTipoTrf.LogIt: z = 1 / (1 + System.Math.Exp(-vivval)); break;
                case eTipoTrf.Inversa: z = 1 / vivval; break;
                case eTipoTrf.GaussianInvCdf: z = Distributions.Instancia.normal_01_cdf(vivval); break;
                case eTipoTrf.TransformacionLineal: z = vivval; break;
                // Mirrors Transformar's default: nothing to undo, including the linear step.
                default: return vivval;
            }
            // Undoes the linear step last, the reverse of Transformar's order.
            return (z - mivvalAdd) / mivvalMultiplier;
        }

        /// <summary>The transformation written on vivstrY, e.g. "ln(2·mm+1)"; vivstrY itself without one.</summary>
        public string ivstrAplicadaAY(string vivstrY)
        {
            string z = vivstrY;
            // A negative add gets no "+", so it joins the text with whatever sign its formatted
            // number carries.
            if (mivvalMultiplier != 1) z = MathAux.ivstrFormatDeciRel(mivvalMultiplier) + "·" + z;
            if (mivvalAdd != 0) z = z + (mivvalAdd > 0 ? "+" : "") + MathAux.ivstrFormatDeciRel(mivvalAdd);
            string p = MathAux.ivstrFormatDeciRel(ivvalParam);
            switch (mieTipoTrf)
            {
                case eTipoTrf.BoxCox: return string.Format("BoxCox({0}; λ={1})", z, p);
                case eTipoTrf.Log: return string.Format("ln({0})", z);
                case eTipoTrf.Raiz: return string.Format("√({0})", z);
                case eTipoTrf.Potencia: return string.Format("({0})^{1}", z, p);
                case eTipoTrf.ArcSin: return string.Format("arcsin(√({0}))", z);
                case eTipoTrf.LogIt: return string.Format("logit({0})", z);
                case eTipoTrf.Inversa: return string.Format("1/({0})", z);
                case eTipoTrf.GaussianInvCdf: return string.Format("Φ⁻¹({0})", z);
                case eTipoTrf.TransformacionLineal: return z;
                default: return vivstrY;
            }
        }

        public FormattedText iostrAplicadaAY(string vivstrY, Typeface vioTypeface, double vivvalFontSize, Brush vioBrush)
        {
            // Same text as ivstrAplicadaAY, laid out left to right in the current culture for
            // drawing.
            return new FormattedText(ivstrAplicadaAY(vivstrY), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, vioTypeface, vivvalFontSize, vioBrush);
        }

        public bool EsIgualA(TrfDatos vioTrfDatos)
        {
            // Parameters are compared by value, in order; names are not compared.
            return vioTrfDatos != null && mieTipoTrf == vioTrfDatos.mieTipoTrf && mivvalMultiplier == vioTrfDatos.mivvalMultiplier
                && mivvalAdd == vioTrfDatos.mivvalAdd && mcoTrfDatosParam.Select(p => p.ivval).SequenceEqual(vioTrfDatos.mcoTrfDatosParam.Select(p => p.ivval));
        }

        /// <summary>
        /// The first vivnumDatos values transformed. vivvalMin and vivvalMax are the extremes of the
        /// spec limits; a limit out of the domain is not an error (the transformed spec drops it),
        /// a data value is: it throws ApplicationException.
        /// </summary>
        public IEnumerable<double> AplicarTrfAArray(double[] vavval, int vivnumDatos, double vivvalMin, double vivvalMax)
        {
            // An iterator: nothing runs until enumeration. The exception is thrown when the bad
            // value is reached, after the values before it were already yielded.
            for (int i = 0; i < vivnumDatos; i++)
            {
                if (!ivblnOkParaTransformar(vavval[i]))
                    throw new ApplicationException(string.Format(StatResources.UniSet_DatoNoPuedeTransformarse, vavval[i], ivstrAplicadaAY("*")));
                yield return Transformar(vavval[i]);
            }
        }

        /// <summary>
        /// True, with a multiplier and add in rivvalMultiplier/rivvalAdd, when the ones given leave
        /// some of the first vivnumDatos values, or the range vivvalMin..vivvalMax, outside the
        /// transformation's domain.
        /// </summary>
        public static bool DeterminarMultiplierYAdd(eTipoTrf vieTipoTrf, List<TrfDatosParam> vcoTrfDatosParam, double[] vavval, int vivnumDatos,
            double vivvalMin, double vivvalMax, ref double rivvalMultiplier, ref double rivvalAdd)
        {
            for (int i = 0; i < vivnumDatos; i++)
            {
                // Widens the caller's range so the data as well as the given extremes must fit.
                vivvalMin = System.Math.Min(vivvalMin, vavval[i]);
                vivvalMax = System.Math.Max(vivvalMax, vavval[i]);
            }
            return DeterminarMultiplierYAdd(vieTipoTrf, vcoTrfDatosParam, vivvalMin, vivvalMax, ref rivvalMultiplier, ref rivvalAdd);
        }

        /// <summary>As above over the raw data and spec limits of every set.</summary>
        public static bool DeterminarMultiplierYAdd(eTipoTrf vieTipoTrf, List<TrfDatosParam> vcoTrfDatosParam, UniSet[] vaoUniSets,
            double vivvalMin, double vivvalMax, ref double rivvalMultiplier, ref double rivvalAdd)
        {
            foreach (UniSet loUniSet in vaoUniSets)
            {
                // A spec with no limits reports MaxValue/MinValue, which leaves the running min
                // and max unchanged.
                if (loUniSet.ioEspeCVActualSinTrf != null)
                {
                    vivvalMin = System.Math.Min(vivvalMin, loUniSet.ioEspeCVActualSinTrf.ivvalMin);
                    vivvalMax = System.Math.Max(vivvalMax, loUniSet.ioEspeCVActualSinTrf.ivvalMax);
                }
                foreach (double x in loUniSet.avvalXSinTransformacion)
                {
                    vivvalMin = System.Math.Min(vivvalMin, x);
                    vivvalMax = System.Math.Max(vivvalMax, x);
                }
            }
            return DeterminarMultiplierYAdd(vieTipoTrf, vcoTrfDatosParam, vivvalMin, vivvalMax, ref rivvalMultiplier, ref rivvalAdd);
        }

        /// <summary>
        /// Positive domains get the range shifted to start at 1 % of its width (at 0 for the root);
        /// (0,1) domains get it mapped onto 0.01..0.99 (0..1 for arcsin).
        /// </summary>
        private static bool DeterminarMultiplierYAdd(eTipoTrf vieTipoTrf, List<TrfDatosParam> vcoTrfDatosParam, double vivvalMin, double vivvalMax,
            ref double rivvalMultiplier, ref double rivvalAdd)
        {
            // An empty range, with no data to widen it, returns false and keeps the given
            // multiplier and add.
            if (vivvalMin > vivvalMax) return false;
            double lvalParam = vcoTrfDatosParam != null && vcoTrfDatosParam.Count > 0 ? vcoTrfDatosParam[0].ivval : 0;
            double lvalZ1 = vivvalMin * rivvalMultiplier + rivvalAdd;
            double lvalZ2 = vivvalMax * rivvalMultiplier + rivvalAdd;
            // Both ends in the domain is enough, as each domain is an interval. Inversa is the
            // exception: z must also not cross zero, hence the same-sign test.
            if (EnDominio(vieTipoTrf, lvalParam, lvalZ1) && EnDominio(vieTipoTrf, lvalParam, lvalZ2)
                && (vieTipoTrf != eTipoTrf.Inversa || lvalZ1 * lvalZ2 > 0)) return false;
            double lvalRango = vivvalMax - vivvalMin;
            // A zero-width range, e.g. every value 5, uses max(|5|,1) = 5 as its width.
            if (lvalRango == 0) lvalRango = System.Math.Max(System.Math.Abs(vivvalMax), 1);
            switch (vieTipoTrf)
            {
                case eTipoTrf.ArcSin:
                    // Sends min to 0 and max to 1. Example: 10..30 gives multiplier 0.05 and add
                    // -0.5.
                    rivvalMultiplier = 1 / lvalRango;
                    rivvalAdd = -vivvalMin * rivvalMultiplier;
                    break;
                case eTipoTrf.LogIt:
                case eTipoTrf.GaussianInvCdf:
                    // Example: 10..30 gives multiplier 0.049 and add -0.48, so 10 → 0.01 and 30 →
                    // 0.99.
                    rivvalMultiplier = 0.98 / lvalRango;
                    rivvalAdd = 0.01 - vivvalMin * rivvalMultiplier;
                    break;
                case eTipoTrf.Raiz:
                    // Keeps the multiplier's size but makes it positive, so min maps to the
                    // smallest z, exactly 0.
                    rivvalMultiplier = System.Math.Abs(rivvalMultiplier);
                    rivvalAdd = -vivvalMin * rivvalMultiplier;
                    break;
                default:
                    rivvalMultiplier = System.Math.Abs(rivvalMultiplier);
                    // Min lands at 1 % of the scaled width. Example: -4..6 with multiplier 1 gives
                    // add 4.1, so -4 → 0.1.
                    rivvalAdd = (0.01 * lvalRango - vivvalMin) * rivvalMultiplier;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Box-Cox and Potencia: takes the parameter in -5..5 (step 0.01) that maximizes the normal
        /// log-likelihood of the transformed first vivnumDatos values; values out of the domain are
        /// left out.
        /// </summary>
        public void DeterminarParametrosOptimos(double[] vavval, int vivnumDatos, double vivvalMin, double vivvalMax)
        {
            if (mieTipoTrf != eTipoTrf.BoxCox && mieTipoTrf != eTipoTrf.Potencia) return;
            // Uses the current multiplier and add, and drops z ≤ 0, where the Box-Cox form and ln
            // are undefined.
            double[] z = vavval.Take(vivnumDatos).Select(x => x * mivvalMultiplier + mivvalAdd).Where(v => v > 0).ToArray();
            // With fewer than 3 usable values the parameter keeps its current value.
            if (z.Length < 3) return;
            // Σ ln z feeds the (λ-1)·Σ ln z Jacobian term of the likelihood.
            double lvalSumLn = z.Sum(v => System.Math.Log(v));
            double lvalMejor = 0, lvalMejorL = double.NegativeInfinity;
            // 1001 candidates, from λ = -5.00 to 5.00.
            for (int k = -500; k <= 500; k++)
            {
                double l = k / 100.0;
                // Tests k rather than l so λ=0 takes the ln branch exactly.
                double[] y = z.Select(v => k == 0 ? System.Math.Log(v) : (System.Math.Pow(v, l) - 1) / l).ToArray();
                double m = y.Average();
                // Profile log-likelihood: -n/2·ln(σ̂²) + (λ-1)·Σ ln z, with σ̂² the variance of y
                // divided by n.
                double lvalL = -z.Length / 2.0 * System.Math.Log(y.Sum(v => (v - m) * (v - m)) / z.Length) + (l - 1) * lvalSumLn;
                // A strict > keeps the first, smallest λ among ties.
                if (lvalL > lvalMejorL) { lvalMejorL = lvalL; lvalMejor = l; }
            }
            // An exponent of 0 would send every value to 1, so Potencia keeps its current exponent
            // instead.
            if (mieTipoTrf == eTipoTrf.Potencia && lvalMejor == 0) return;
            // Writes the only parameter BoxCox and Potencia create.
            mcoTrfDatosParam[0].ivval = lvalMejor;
        }
    }
}
