/*
 * Holds one univariate data set and computes statistics from it: raw values, optional subgroup and
 * item keys, censoring marks and a selection of indices. It derives descriptive statistics,
 * process-capability indices, confidence-interval strings and normality-test p-values. When a
 * TrfDatos transform is applied, a parallel list of transformed values and lazily transformed
 * specifications replace the raw ones in every calculation. Results are cached at three lazy
 * levels, each guarded by a flag that getters check: the sort (median, quartiles), Calcular (mean,
 * overall SD, shape, Pp family) and CalcularCP (within SD, Cp family). Every data, spec or
 * transform change consults the same flags to rebuild only what was already built. Each rebuild
 * compares new and stored values and raises PropertyChanged only for the values that moved and
 * their dependent strings. Fast-load mode defers all of this work until the mode is switched off.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using Selriro.MileVex.UiBrDc.GenFunc;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc.Stat.Spc;

#endregion// Using Directives

namespace Selriro.MileVex.UiBrDc.Stat.UniV {
  /// <summary>
  /// Serializable, with both events marked NonSerialized, so subscribers are not written out with
  /// the data. The class implements INotifyPropertyChanged for binding and IDataGrup so it can take
  /// part in a group of data sets identified by id and an active flag.
  /// </summary>
  [Serializable]
  public class UniSet : INotifyPropertyChanged, IDataGrup {

    #region ICs
    #region GetDescripcionParametro
    /// <summary>
    /// Builds a display label from a parameter kind and an interval kind. The parameter gives the
    /// name: a literal for the four indices, a resource for the SDs and the mean, and an empty
    /// string for anything else. The interval's confidence level (90, 95 or 99) is then inserted
    /// into the UniSet_ICDescripcion format. All three variants of a level (two-sided, lower,
    /// upper) give the same text. For example, Cpk with IC95Mayor yields the format applied to
    /// "Cpk" and "95". Any other interval kind, including the point estimate, returns the bare
    /// name.
    /// </summary>
    public static string GetDescripcionParametro(
      eTipoParametro vieTipoParametro, eTipoIC vieTipoIC) {
      string lstrNombreParametro;
      switch (vieTipoParametro) {
        case eTipoParametro.Pp:
          lstrNombreParametro = "Pp";
          break;
        case eTipoParametro.Ppk:
          lstrNombreParametro = "Ppk";
          break;
        case eTipoParametro.Cp:
          lstrNombreParametro = "Cp";
          break;
        case eTipoParametro.Cpk:
          lstrNombreParametro = "Cpk";
          break;
        case eTipoParametro.DesvioEstandarCP:
          lstrNombreParametro = StatResources.StdDevDentroAbrev;
          break;
        case eTipoParametro.DesvioEstandarLP:
          lstrNombreParametro = StatResources.StdDevAbrev;
          break;
        case eTipoParametro.Promedio:
          lstrNombreParametro = StatResources.Promedio;
          break;
        default:
          lstrNombreParametro = "";
          break;
      }
      // One-sided and two-sided variants of a level share the same label, so this switch only
      // separates the three confidence levels.
      switch (vieTipoIC) {
        case eTipoIC.IC90:
        case eTipoIC.IC90Menor:
        case eTipoIC.IC90Mayor:
          return string.Format(StatResources.UniSet_ICDescripcion, lstrNombreParametro, "90");
        case eTipoIC.IC95:
        case eTipoIC.IC95Menor:
        case eTipoIC.IC95Mayor:
          return string.Format(StatResources.UniSet_ICDescripcion, lstrNombreParametro, "95");
        case eTipoIC.IC99:
        case eTipoIC.IC99Menor:
        case eTipoIC.IC99Mayor:
          return string.Format(StatResources.UniSet_ICDescripcion, lstrNombreParametro, "99");
        default:
          return lstrNombreParametro;
      }
    }
    #endregion
    #endregion

    #region atributos privados
    /// <summary>
    /// Backing fields for the first calculation level. Calcular writes them and the getters below
    /// expose them. A null capability value means the index could not be computed, because a limit
    /// is missing, there is no spec, or the SD is zero.
    /// </summary>
    private double mivvalPromedio;
    private double mivvalDesvioEstandarLP;
    private double mivvalMinIncluyendoLimites;
    private double mivvalMaxIncluyendoLimites;
    private double mivvalMinSoloDatos;
    private double mivvalMaxSoloDatos;
    private int mivnumBajoLIE;
    private int mivnumSobreLSE;
    private double? mivvalPp;
    private double? mivvalPpU;
    private double? mivvalPpL;
    private double? mivvalPpk;
    private double? mivvalPpm;
    /// <summary>
    /// Backing fields for the within-subgroup level, written only by CalcularCP.
    /// </summary>
    private double mivvalDesvioEstandarCP;
    private int? mivnroObsPorSubgrupos;
    private int? mivnumSubgrupos;
    private double? mivvalCp;
    private double? mivvalCpU;
    private double? mivvalCpL;
    private double? mivvalCpk;
    private double? mivvalCpm;
    private double mivvalSesgo;
    private double mivvalCurtosis;
    private double mivvalMediana;
    private double mivvalQ1;
    private double mivvalQ3;
    /// <summary>
    /// Raw values in insertion order. Index i here, in the key lists, in the transformed list and
    /// in mcvnumIdxCensurados all refer to the same observation.
    /// </summary>
    private List<double> mcvvalX;
    /// <summary>
    /// Item and subgroup keys, parallel to mcvvalX. Each list exists only when its flag is set, and
    /// it is null otherwise.
    /// </summary>
    private List<int> mcvnumKeys;
    private List<int> mcvnumSGKeys;
    /// <summary>
    /// Sorted copy of the active values (transformed when a transform is set). It is shared by
    /// Ordenar and avnumIdxOriginalesDeXOrdenadas, and both rebuild it from scratch.
    /// </summary>
    private double[] mavvalXOrdenadas;
    /// <summary>
    /// Two specifications can be held at once, an original and a test one. The *Trf fields cache
    /// their transformed versions; those caches are cleared whenever a spec or the transform
    /// changes and refilled on first read.
    /// </summary>
    private EspeCV mioEspeCVOriginal;
    private EspeCV mioEspeCVDePrueba;
    private EspeCV mioEspeCVOriginalTrf;
    private EspeCV mioEspeCVDePruebaTrf;
    private bool mivblnUtilizarEspeCVDePrueba;
    /// <summary>
    /// Level flags: once set, every later data or spec change recomputes that level immediately
    /// instead of waiting for a getter.
    /// </summary>
    private bool mivblnNivel_1_Calculado = false;
    private bool mivblnNivel_Cp_Calculado = false;
    /// <summary>
    /// Effective degrees of freedom from CalcularCP, used as the df for the within-SD confidence
    /// interval.
    /// </summary>
    private int mivnumDFEfectivos = 0;
    private eTipoDistribucion mieTipoDistribucion = eTipoDistribucion.Normal;
    private eTipoTestDeNormalidad mieTipoTestDeNormalidad = eTipoTestDeNormalidad.AndersonDarling;
    private Dictionary<string, double> mcvvals = new Dictionary<string, double>();
    private Dictionary<string, object> mcos = new Dictionary<string, object>();
    private bool mivblnHayKeys = false;
    private bool mivblnHaySGKeys = false;
    /// <summary>
    /// Indices of selected observations. The list is public and can be mutated directly, but only
    /// ResetSel and AddIdxSel drop the cached view models built from it.
    /// </summary>
    public List<int> mcvnumIdxSel = new List<int>();
    /// <summary>
    /// Maps an observation index to its censoring type. Only non-default types are stored, and any
    /// entry makes Calcular use the censored-data estimator for mean and SD.
    /// </summary>
    public Dictionary<int, eTipoCensura> mcvnumIdxCensurados = new Dictionary<int, eTipoCensura>();
    private string mivnomDim = null;
    private string mivcodUnid = null;
    private string mivnomDataGrup = null;
    /// <summary>Null if abreviado == descripcion</summary>
    private string mivnomAbreviado = null;
    private string mivstrDesde = null;
    private string mivstrHasta = null;
    private int mivnumIdDataGrup = 1;
    private bool mivblnActivo = true;
    /// <summary>
    /// Starts as a default TrfDatos; AplicarTrf replaces it and never sets it to null.
    /// </summary>
    private TrfDatos mioTrf = new TrfDatos();
    /// <summary>
    /// Transformed values, parallel to mcvvalX. It is rebuilt wholesale by AplicarTrfInterno and by
    /// leaving fast-load mode, and is extended one value at a time by AddTrfYResto.
    /// </summary>
    private List<double> mcvvalXTransformados = null;
    private bool mivblnOrdenado = false;
    /// <summary>
    /// Permutation from sorted position to original index, built lazily and set to null after every
    /// data change.
    /// </summary>
    private int[] mavnumIdxOriginalesDeXOrdenadas = null;
    private bool mivblnCargaRapidaActivada = false;
    /// <summary>
    /// Reason text for the capability tooltip, set by CalcularCP. It is empty when Cp values were
    /// computed.
    /// </summary>
    private string mivstrToolTipCapacidad = "";
    /// <summary>
    /// Lazily built view models for the selected indices.
    /// </summary>
    private ObservableCollection<UniSetDatoViewModel> mcoUniSetDatoSelViewModels = null;
    #endregion
    #region constructores
    /// <summary>
    /// Delegates to the full constructor with no dimension, unit, group name, and id 0. This
    /// overrides the field default of 1.
    /// </summary>
    public UniSet(bool vivblnHaySGKeys, bool vivblnHayKeys)
      : this(vivblnHaySGKeys, vivblnHayKeys, null, null) {
    }

    public UniSet(bool vivblnHaySGKeys, bool vivblnHayKeys, string vivnomDim, string vivcodUnid)
      : this(vivblnHaySGKeys, vivblnHayKeys, vivnomDim, vivcodUnid, null, 0) {
    }

    /// <summary>devuelve un UniSet vacío</summary>
    public UniSet(bool vivblnHaySGKeys, bool vivblnHayKeys, string vivnomDim, string vivcodUnid, string vivnomDataGrup, short vivnumIdDataGrup) {
      // Lists start with room for 256 entries, and the key lists are created only when requested.
      // Adding with keys to a set built without them would throw, because the list is null.
      mcvvalX = new List<double>(256);
      mivblnHayKeys = vivblnHayKeys;
      mivblnHaySGKeys = vivblnHaySGKeys;
      // Key lists are created only when their flag is true. Add overloads that write keys
      // unconditionally need both flags set.
      if (vivblnHayKeys) mcvnumKeys = new List<int>(256);
      if (vivblnHaySGKeys) mcvnumSGKeys = new List<int>(256);

      mivcodUnid = vivcodUnid;
      mivnomDim = vivnomDim;
      mivnomDataGrup = vivnomDataGrup;
      mivnumIdDataGrup = vivnumIdDataGrup;

      mivblnOrdenado = false;
      mavnumIdxOriginalesDeXOrdenadas = null;

      mivblnNivel_1_Calculado = false;
      mivblnNivel_Cp_Calculado = false;
    }

    /// <summary>
    /// Builds a set from arrays. Keys are copied only for non-null arrays, and the key flags follow
    /// from that.
    /// </summary>
    public UniSet(double[] vavvalX, int[] vavnumSGKeys, int[] vavnumKeys, int vivnumDatos) :
      this(vavvalX, vavnumSGKeys, vavnumKeys, vivnumDatos, null, null) {
    }
    public UniSet(double[] vavvalX, int[] vavnumSGKeys, int[] vavnumKeys, int vivnumDatos, string vivnomDim, string vivcodUnid) {
      if (vavnumKeys != null) {
        mivblnHayKeys = true;
        mcvnumKeys = new List<int>(vavnumKeys);
      }
      if (vavnumSGKeys != null) {
        mivblnHaySGKeys = true;
        mcvnumSGKeys = new List<int>(vavnumSGKeys);
      }
      mcvvalX = new List<double>(vavvalX);
      // vivnumDatos keeps only the first vivnumDatos entries. For example, a 10-element array with
      // vivnumDatos = 6 drops the last 4 values and trims each key list longer than 6 to 6. A
      // negative count or one at or above the array length keeps everything.
      if (vivnumDatos >= 0 && vivnumDatos < mcvvalX.Count) {
        mcvvalX.RemoveRange(vivnumDatos, mcvvalX.Count - vivnumDatos);
        if (mivblnHayKeys && vivnumDatos < mcvnumKeys.Count) mcvnumKeys.RemoveRange(vivnumDatos, mcvnumKeys.Count - vivnumDatos);
        if (mivblnHaySGKeys && vivnumDatos < mcvnumSGKeys.Count) mcvnumSGKeys.RemoveRange(vivnumDatos, mcvnumSGKeys.Count - vivnumDatos);
      }
      mivcodUnid = vivcodUnid;
      mivnomDim = vivnomDim;
    }
    #endregion
    #region public parameters
    #region Manipulacion de datos
    /// <summary>
    /// Appends a raw value. In fast-load mode nothing else happens, so the transformed list, the
    /// sort and the statistics stay stale until fast load is switched off.
    /// </summary>
    public void Add(double vivval) {
      mcvvalX.Add(vivval);
      if (mivblnCargaRapidaActivada) return;
      AddTrfYResto(vivval);
    }
    /// <summary>
    /// The transformed value is appended in step with the raw value, or replaces the one at
    /// vivnumIdx when given. A value the transform rejects throws ApplicationException with the
    /// value and the transform's description.
    /// </summary>
    private void AddTrfYResto(double vivval, int vivnumIdx = -1) {
      // With no transform the transformed list is not touched at all, and the indexer and
      // calculations read mcvvalX directly.
      if (mioTrf.ieTipoTrf != eTipoTrf.SinTransformacion) {
        if (mioTrf.ivblnOkParaTransformar(vivval)) {
          if (vivnumIdx < 0) mcvvalXTransformados.Add(mioTrf.Transformar(vivval));
          else mcvvalXTransformados[vivnumIdx] = mioTrf.Transformar(vivval);
        } else {
          throw new ApplicationException(
            string.Format(
              StatResources.UniSet_DatoNoPuedeTransformarse,
              vivval, mioTrf.ivstrAplicadaAY("*")
            )
          );
        }
      }
      // The sort is cached, so it is cleared and rebuilt at once if it existed. Otherwise it stays
      // lazy until a median, quartile or percentile is requested.
      if (mivblnOrdenado) {
        mivblnOrdenado = false;
        Ordenar();
      }
      // The sorted-index permutation is always dropped here because positions may have shifted.
      mavnumIdxOriginalesDeXOrdenadas = null;
      // Only levels that were already computed are refreshed, so a set whose statistics were never
      // read pays no recalculation cost per added value.
      if (mivblnNivel_1_Calculado) Calcular();
      if (mivblnNivel_Cp_Calculado) CalcularCP();
    }
    /// <summary>
    /// Writes the single key into whichever key lists exist, so with both flags set the same number
    /// becomes both the item key and the subgroup key.
    /// </summary>
    public void Add(double vivval, int vivnumKeyOSGKey) {
      mcvvalX.Add(vivval);
      if (mivblnHayKeys) mcvnumKeys.Add(vivnumKeyOSGKey);
      if (mivblnHaySGKeys) mcvnumSGKeys.Add(vivnumKeyOSGKey);
      if (mivblnCargaRapidaActivada) return;
      AddTrfYResto(vivval);
    }
    /// <summary>
    /// The parameter order here is subgroup key first, then item key.
    /// </summary>
    public void Add(double vivval, int vivnumSGKey, int vivnumKey) {
      mcvvalX.Add(vivval);
      mcvnumKeys.Add(vivnumKey);
      mcvnumSGKeys.Add(vivnumSGKey);
      if (mivblnCargaRapidaActivada) return;
      AddTrfYResto(vivval);
    }
    /// <summary>
    /// The parameter order here is item key first, then subgroup key. A censoring type equal to the
    /// enum default is treated as uncensored and not recorded.
    /// </summary>
    public void Add(double vivval, int vivnumKey, int vivnumSGKey, eTipoCensura vieTipoCensura) {
      mcvvalX.Add(vivval);
      if (vieTipoCensura != default(eTipoCensura))
        mcvnumIdxCensurados.Add(mcvvalX.Count - 1, vieTipoCensura);
      mcvnumKeys.Add(vivnumKey);
      mcvnumSGKeys.Add(vivnumSGKey);
      if (mivblnCargaRapidaActivada) return;
      AddTrfYResto(vivval);
    }

    /// <summary>
    /// Fast-load switch. Turning it on only sets the flag. Turning it off rebuilds the full
    /// transformed list, re-sorts if a sort was cached, and recomputes the levels already computed,
    /// so that a batch of Adds costs one recalculation.
    /// </summary>
    public bool ivblnCargaRapidaActivada {
      get {
        return mivblnCargaRapidaActivada;
      }
      set {
        // Only the on-to-off transition does work. Setting the same value, or switching on, just
        // stores the flag.
        if (mivblnCargaRapidaActivada && !value) {
          mivblnCargaRapidaActivada = false;
          if (mioTrf.ieTipoTrf != eTipoTrf.SinTransformacion) {
            mcvvalXTransformados = new List<double>(mcvvalX.Count);
            for (int i = 0; i < mcvvalX.Count; i++) {
              double lvalDato = mcvvalX[i];
              // Every value must pass the transform's check. The first rejected value aborts with
              // the same message AddTrfYResto uses, leaving the transformed list partially filled.
              if (mioTrf.ivblnOkParaTransformar(lvalDato)) {
                mcvvalXTransformados.Add(mioTrf.Transformar(lvalDato));
              } else {
                throw new ApplicationException(
                  string.Format(
                    StatResources.UniSet_DatoNoPuedeTransformarse,
                    lvalDato, mioTrf.ivstrAplicadaAY("*")
                  )
                );
              }
            }
          }
          if (mivblnOrdenado) {
            mivblnOrdenado = false;
            Ordenar();
          }
          mavnumIdxOriginalesDeXOrdenadas = null;
          if (mivblnNivel_1_Calculado) Calcular();
          if (mivblnNivel_Cp_Calculado) CalcularCP();
        } else {
          mivblnCargaRapidaActivada = value;
        }
      }
    }

    /// <summary>
    /// Sets the original spec and drops its transformed cache. The unit code is taken from the
    /// spec, or reset to an empty string when the spec is null. Statistics are recomputed only when
    /// the original spec is the one in use.
    /// </summary>
    public void AsignarEspeCV(EspeCV vioEspeCV) {
      mioEspeCVOriginal = vioEspeCV;
      mioEspeCVOriginalTrf = null;
      if (mioEspeCVOriginal != null) {
        mivcodUnid = mioEspeCVOriginal.ivcodUnid;
      } else
        mivcodUnid = "";
      if (!ivblnUtilizarEspeCVDePrueba) {
        if (mivblnNivel_1_Calculado) Calcular();
        if (mivblnNivel_Cp_Calculado) CalcularCP();
      }
    }
    /// <summary>
    /// Sets the test spec. Recalculation happens only if the test spec is currently active, since
    /// otherwise nothing computed depends on it.
    /// </summary>
    public void AsignarEspeCVDePrueba(EspeCV vioEspeCV) {
      mioEspeCVDePrueba = vioEspeCV;
      mioEspeCVDePruebaTrf = null;
      if (ivblnUtilizarEspeCVDePrueba) {
        if (mivblnNivel_1_Calculado) Calcular();
        if (mivblnNivel_Cp_Calculado) CalcularCP();
      }
    }
    /// <summary>
    /// Switches between original and test spec. Every computed level is recomputed on each set,
    /// even when the value does not change.
    /// </summary>
    public bool ivblnUtilizarEspeCVDePrueba {
      get {
        return mivblnUtilizarEspeCVDePrueba;
      }
      set {
        mivblnUtilizarEspeCVDePrueba = value;
        if (mivblnNivel_1_Calculado) Calcular();
        if (mivblnNivel_Cp_Calculado) CalcularCP();
      }
    }

    public string ivcodUnid {
      get {
        return mivcodUnid;
      }
      set {
        mivcodUnid = value;
      }
    }
    /// <summary>
    /// Unit label after the transform's description has been applied to it through ivstrAplicadaAY.
    /// </summary>
    public string ivcodUnidConTrf {
      get {
        if (mioTrf == null) return mivcodUnid;
        else return mioTrf.ivstrAplicadaAY(mivcodUnid);
      }
    }
    public string ivnomDim {
      get {
        return mivnomDim;
      }
      set {
        mivnomDim = value;
      }
    }

    /// <summary>
    /// Reads the active value: transformed if a transform is set, otherwise raw. The setter
    /// replaces the raw value and then recomputes the transformed value at the same index through
    /// AddTrfYResto, which also refreshes sort and statistics.
    /// </summary>
    public double this[int vivnumIdx] {
      get {
        if (mioTrf.ieTipoTrf != eTipoTrf.SinTransformacion)
          return mcvvalXTransformados[vivnumIdx];
        else
          return mcvvalX[vivnumIdx];
      }
      set {
        mcvvalX[vivnumIdx] = value;
        AddTrfYResto(value, vivnumIdx);
      }
    }
    public int ivnumKeyDeIdx(int vivnumIdx) {
      return mcvnumKeys[vivnumIdx];
    }
    public int ivnumSGKeyDeIdx(int vivnumIdx) {
      return mcvnumSGKeys[vivnumIdx];
    }
    public string ivstrHasta {
      get {
        return mivstrHasta;
      }
      set {
        mivstrHasta = value;
      }
    }
    public string ivstrDesde {
      get {
        return mivstrDesde;
      }
      set {
        mivstrDesde = value;
      }
    }

    public int ivnumDatos {
      get {
        return mcvvalX.Count;
      }
    }
    /// <summary>
    /// Returns a fresh array copy of the active values, so changes to it do not affect the set.
    /// </summary>
    public double[] avvalX {
      get {
        if (mioTrf.ieTipoTrf != eTipoTrf.SinTransformacion)
          return mcvvalXTransformados.ToArray();
        else
          return mcvvalX.ToArray();
      }
    }
    public double[] avvalXSinTransformacion {
      get {
        return mcvvalX.ToArray();
      }
    }
    public int[] avnumKeys {
      get {
        return mcvnumKeys.ToArray();
      }
    }
    /// <summary>
    /// Returns the cached sorted array itself rather than a copy, so callers must not modify it.
    /// </summary>
    public double[] avvalXOrdenadas {
      get {
        if (!mivblnOrdenado) Ordenar();
        return mavvalXOrdenadas;
      }
    }
    /// <summary>
    /// Builds the permutation lazily by sorting a copy of the active values together with an index
    /// array 0..n−1. For example, values [5, 2, 8] give sorted [2, 5, 8] and indices [1, 0, 2]. The
    /// same call also refreshes mavvalXOrdenadas.
    /// </summary>
    public int[] avnumIdxOriginalesDeXOrdenadas {
      get {
        if (mavnumIdxOriginalesDeXOrdenadas == null) {
          if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion) {
            mavvalXOrdenadas = mcvvalX.ToArray();
          } else {
            mavvalXOrdenadas = mcvvalXTransformados.ToArray();
          }
          mavnumIdxOriginalesDeXOrdenadas = new int[mavvalXOrdenadas.Length];
          for (int i = 0; i < mavvalXOrdenadas.Length; i++) {
            mavnumIdxOriginalesDeXOrdenadas[i] = i;
          }
          Array.Sort(mavvalXOrdenadas, mavnumIdxOriginalesDeXOrdenadas);
        }
        return mavnumIdxOriginalesDeXOrdenadas;
      }
    }

    /// <summary>
    /// The spec in raw units, chosen by ivblnUtilizarEspeCVDePrueba. It does not depend on the
    /// transform.
    /// </summary>
    public EspeCV ioEspeCVActualSinTrf {
      get {
        if (mivblnUtilizarEspeCVDePrueba) {
          return mioEspeCVDePrueba;
        } else {
          return mioEspeCVOriginal;
        }
      }
    }
    /// <summary>
    /// With a transform set, the original spec is transformed once and cached until AsignarEspeCV
    /// or AplicarTrfInterno clears the cache.
    /// </summary>
    public EspeCV ioEspeCVOriginal {
      get {
        if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion) return mioEspeCVOriginal;
        if (mioEspeCVOriginalTrf == null && mioEspeCVOriginal != null)
          mioEspeCVOriginalTrf = TransformarEspeCV(mioEspeCVOriginal);
        return mioEspeCVOriginalTrf;
      }
    }
    /// <summary>
    /// The spec used by Calcular and CalcularCP. It is the chosen spec, transformed when a
    /// transform is set, so limits and data are always compared in the same units.
    /// </summary>
    public EspeCV ioEspeCVActual {
      get {
        if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion) return ioEspeCVActualSinTrf;
        if (mivblnUtilizarEspeCVDePrueba) {
          if (mioEspeCVDePruebaTrf == null && mioEspeCVDePrueba != null)
            mioEspeCVDePruebaTrf = TransformarEspeCV(mioEspeCVDePrueba);
          return mioEspeCVDePruebaTrf;
        }
        return ioEspeCVOriginal;
      }
    }
    /// <summary>
    /// Each of LIE, VN and LSE is transformed only when present and accepted by the transform. A
    /// rejected limit becomes null, and the capability indices that need it then stay null.
    /// </summary>
    private EspeCV TransformarEspeCV(EspeCV vioEspeCV) {
      double? lvalLIE = null;
      double? lvalVN = null;
      double? lvalLSE = null;
      if (vioEspeCV.ivvalLIE.HasValue
        && mioTrf.ivblnOkParaTransformar(vioEspeCV.ivvalLIE.Value))
        lvalLIE = mioTrf.Transformar(vioEspeCV.ivvalLIE.Value);
      if (vioEspeCV.ivvalVN.HasValue
        && mioTrf.ivblnOkParaTransformar(vioEspeCV.ivvalVN.Value))
        lvalVN = mioTrf.Transformar(vioEspeCV.ivvalVN.Value);
      if (vioEspeCV.ivvalLSE.HasValue
        && mioTrf.ivblnOkParaTransformar(vioEspeCV.ivvalLSE.Value))
        lvalLSE = mioTrf.Transformar(vioEspeCV.ivvalLSE.Value);
      return new EspeCV(lvalLIE, lvalVN, lvalLSE);
    }
    /// <summary>
    /// Applies the current transform to a single value, or returns it unchanged when there is none.
    /// </summary>
    public double Tranformar(double vivval) {
      if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion) return vivval;
      else return mioTrf.Transformar(vivval);
    }
    public TrfDatos ioTrfDatos {
      get {
        return mioTrf;
      }
    }

    /// <summary>
    /// The first-level getters all run Calcular on first access. Calcular returns early for an
    /// empty set without setting its flag, so an empty set retries on every read and keeps the
    /// default zeros.
    /// </summary>
    public double ivvalPromedio {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalPromedio;
      }
    }
    public double ivvalDesvioEstandarLP {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalDesvioEstandarLP;
      }
    }
    public double ivvalMinIncluyendoLimites {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalMinIncluyendoLimites;
      }
    }
    public double ivvalMaxIncluyendoLimites {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalMaxIncluyendoLimites;
      }
    }
    public double ivvalMinSoloDatos {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalMinSoloDatos;
      }
    }
    public double ivvalMaxSoloDatos {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalMaxSoloDatos;
      }
    }
    public double ivvalSesgo {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalSesgo;
      }
    }
    public double ivvalCurtosis {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalCurtosis;
      }
    }
    public int ivnumBajoLIE {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivnumBajoLIE;
      }
    }
    public int ivnumSobreLSE {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivnumSobreLSE;
      }
    }
    /// <summary>
    /// Fraction of observations strictly below LIE. For example, 3 of 60 gives 0.05. An empty set
    /// gives NaN, and the string variants below give an empty string instead.
    /// </summary>
    public double ivvalProporcionBajoLIE {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        if (ivnumDatos > 0) return (double)mivnumBajoLIE / ivnumDatos;
        else return double.NaN;
      }
    }
    public double ivvalProporcionSobreLSE {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        if (ivnumDatos > 0) return (double)mivnumSobreLSE / ivnumDatos;
        else return double.NaN;
      }
    }
    /// <summary>
    /// Formatted as a percentage in the current culture, so 3 of 60 shows as 5.00 % or similar,
    /// depending on the culture's percent pattern.
    /// </summary>
    public string ivstrPorcentajeBajoLIE {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        if (ivnumDatos > 0)
          return ((double)mivnumBajoLIE / ivnumDatos).ToString("P", CultureInfo.CurrentCulture);
        else return "";
      }
    }
    public string ivstrPorcentajeSobreLSE {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        if (ivnumDatos > 0)
          return ((double)mivnumSobreLSE / ivnumDatos).ToString("P", CultureInfo.CurrentCulture);
        else return "";
      }
    }
    public double? ivvalPp {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalPp;
      }
    }
    public double? ivvalPpU {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalPpU;
      }
    }
    public double? ivvalPpL {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalPpL;
      }
    }
    public double? ivvalPpk {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalPpk;
      }
    }
    public double? ivvalPpm {
      get {
        if (!mivblnNivel_1_Calculado) Calcular();
        return mivvalPpm;
      }
    }
    /// <summary>
    /// Returned as nullable but backed by a plain double, so it always has a value once CalcularCP
    /// has run.
    /// </summary>
    public double? ivvalDesvioEstandarCP {
      get {
        if (!mivblnNivel_Cp_Calculado) CalcularCP();
        return mivvalDesvioEstandarCP;
      }
    }
    public int? ivnroObsPorSubgrupos {
      get {
        if (!mivblnNivel_Cp_Calculado) CalcularCP();
        return mivnroObsPorSubgrupos;
      }
    }
    public int? ivnumSubgrupos {
      get {
        if (!mivblnNivel_Cp_Calculado) CalcularCP();
        return mivnumSubgrupos;
      }
    }
    public double? ivvalCp {
      get {
        if (!mivblnNivel_Cp_Calculado) CalcularCP();
        return mivvalCp;
      }
    }
    public double? ivvalCpU {
      get {
        if (!mivblnNivel_Cp_Calculado) CalcularCP();
        return mivvalCpU;
      }
    }
    public double? ivvalCpL {
      get {
        if (!mivblnNivel_Cp_Calculado) CalcularCP();
        return mivvalCpL;
      }
    }
    public double? ivvalCpk {
      get {
        if (!mivblnNivel_Cp_Calculado) CalcularCP();
        return mivvalCpk;
      }
    }
    public double? ivvalCpm {
      get {
        if (!mivblnNivel_Cp_Calculado) CalcularCP();
        return mivvalCpm;
      }
    }
    /// <summary>
    /// Percentile of the active values on a 0–100 scale, with the sort built first if needed.
    /// </summary>
    public double ivvalPercentil(short vivnro0a100) {
      if (!mivblnOrdenado) Ordenar();
      return ivvalPercentilInterno(mavvalXOrdenadas, vivnro0a100);
    }
    /// <summary>
    /// The position uses n from the raw list, which always has the same count as the transformed
    /// one.
    /// </summary>
    private double ivvalPercentilInterno(double[] vcvval, short vivnro) {
      int lnumDatos = mcvvalX.Count;
      // The position vivnro × (n + 1) / 100 is real and the value lies between its two neighbours
      // in proportion to its fraction. Example: 25 with n = 10 gives 2.75, so Q1 = sorted[1] + 0.75
      // × (sorted[2] - sorted[1]).
      double lvalPosicion = vivnro * (lnumDatos + 1) / 100.0;
      int lnumIdx = Convert.ToInt32(System.Math.Floor(lvalPosicion));
      // Positions below 1 clamp to the smallest value and positions at or above n clamp to the
      // largest. For example, with n = 2, the 25th percentile gives 0.75, so sorted[0] is
      // returned; the 75th gives 2.25, so sorted[1] is returned.
      if (lnumIdx == 0) return vcvval[0];
      else if (lnumIdx >= lnumDatos) return vcvval[lnumDatos - 1];
      else return vcvval[lnumIdx - 1] + (lvalPosicion - lnumIdx) * (vcvval[lnumIdx] - vcvval[lnumIdx - 1]);
    }
    public double ivvalMediana {
      get {
        if (!mivblnOrdenado) Ordenar();
        return mivvalMediana;
      }
    }
    public double ivvalQ1 {
      get {
        if (!mivblnOrdenado) Ordenar();
        return mivvalQ1;
      }
    }
    public double ivvalQ3 {
      get {
        if (!mivblnOrdenado) Ordenar();
        return mivvalQ3;
      }
    }
    /// <summary>
    /// Quartile skewness (Q1 − 2·median + Q3)/(Q3 − Q1). For example, Q1 = 2, median = 3 and Q3 = 6
    /// give 2/4 = 0.5. Equal quartiles return 0 instead of dividing by zero.
    /// </summary>
    public double ivvalSesgoBowley {
      get {
        if (!mivblnOrdenado) Ordenar();
        if (ivvalQ1 == ivvalQ3) return 0;
        else return (ivvalQ1 - 2 * ivvalMediana + ivvalQ3) / (ivvalQ3 - ivvalQ1);
      }
    }
    /// <summary>
    /// Pearson's median skewness 3·(mean − median)/SD. For example, mean 10, median 9.4 and SD 1.2
    /// give 1.5. A zero SD returns 0.
    /// </summary>
    public double ivvalSesgoPearson {
      get {
        if (!mivblnOrdenado) Ordenar();
        if (!mivblnNivel_1_Calculado) Calcular();
        if (mivvalDesvioEstandarLP == 0) return 0;
        else return 3 * (mivvalPromedio - ivvalMediana) / mivvalDesvioEstandarLP;
      }
    }

    public bool ivblnHayKeys {
      get {
        return mivblnHayKeys;
      }
    }

    public bool ivblnHaySGKeys {
      get {
        return mivblnHaySGKeys;
      }
    }
    public void DeterminarIC() {
    }

    /// <summary>
    /// Stores the distribution kind and notifies only on an actual change. Nothing in this class
    /// reads it in calculations.
    /// </summary>
    public eTipoDistribucion ieTipoDistribucion {
      get {
        return mieTipoDistribucion;
      }
      set {
        if (mieTipoDistribucion == value) return;
        mieTipoDistribucion = value;
        OnPropertyChanged("ieTipoDistribucion");
      }
    }
    #endregion
    #region Seleccion de datos
    /// <summary>
    /// True when at least one observation index is selected.
    /// </summary>
    public bool ivblnHayDatosSel {
      get {
        return mcvnumIdxSel.Count > 0;
      }
    }
    /// <summary>
    /// Counts selected observations whose active value lies in the closed range [vivvalDesde,
    /// vivvalHasta]. It binary-searches the sorted values for both ends, widens each end over
    /// duplicates, and then checks each sorted position's original index against the selection.
    /// </summary>
    public int ivnumDatosSelEnIntervalo(double vivvalDesde, double vivvalHasta) {
      // Reading this property first makes sure mavvalXOrdenadas and the index permutation agree,
      // because it rebuilds both when the permutation was cleared.
      int[] lavnumIdxOriginalesDeXOrdenadas = avnumIdxOriginalesDeXOrdenadas;
      int lnumIdxOrdenadoDesde = Array.BinarySearch(mavvalXOrdenadas, vivvalDesde);
      int lnumIdxOrdenadoHasta;
      int lnumDatosSelEnInterv;
      // A negative result is the complement of the first larger element. If even that is past the
      // end, every value is below vivvalDesde and the count is 0.
      if (lnumIdxOrdenadoDesde < 0) {
        int lnumXComplement = ~lnumIdxOrdenadoDesde;
        if (lnumXComplement >= mavvalXOrdenadas.Length) return 0;
        lnumIdxOrdenadoDesde = lnumXComplement;
      } else {
        // An exact hit may land in the middle of a run of equal values, so this steps back to the
        // first one to include them all.
        while (lnumIdxOrdenadoDesde > 0) {
          if (mavvalXOrdenadas[lnumIdxOrdenadoDesde - 1] == vivvalDesde) lnumIdxOrdenadoDesde--;
          else break;
        }
      }
      lnumIdxOrdenadoHasta = Array.BinarySearch(mavvalXOrdenadas, vivvalHasta);
      // For a missing upper bound, the last element not above it is one before the insertion
      // point. If vivvalHasta is below every value, this gives −1 and the loop below runs zero
      // times.
      if (lnumIdxOrdenadoHasta < 0) {
        int lnumXComplement = ~lnumIdxOrdenadoHasta;
        if (lnumXComplement >= mavvalXOrdenadas.Length) {
          lnumIdxOrdenadoHasta = mavvalXOrdenadas.Length - 1;
        } else {
          lnumIdxOrdenadoHasta = lnumXComplement - 1;
        }
      } else {
        // Steps forward to the last of a run of equal values at the upper bound.
        while (lnumIdxOrdenadoHasta < mavvalXOrdenadas.Length - 1) {
          if (mavvalXOrdenadas[lnumIdxOrdenadoHasta + 1] == vivvalHasta) lnumIdxOrdenadoHasta++;
          else break;
        }
      }
      lnumDatosSelEnInterv = 0;
      // For example, sorted [1, 2, 2, 3, 5] with range [2, 3] spans positions 1..3. Each original
      // index at those positions is looked up in the selection list, a linear search per position.
      for (int i = lnumIdxOrdenadoDesde; i <= lnumIdxOrdenadoHasta; i++) {
        if (mcvnumIdxSel.Contains(
          avnumIdxOriginalesDeXOrdenadas[i])) lnumDatosSelEnInterv++;
      }
      return lnumDatosSelEnInterv;
    }
    /// <summary>
    /// Replaces the selection with a new empty list, so outside references to the old list keep the
    /// old contents. It also drops the view-model cache. An empty selection is left as is.
    /// </summary>
    public void ResetSel() {
      if (mcvnumIdxSel.Count > 0) {
        mcvnumIdxSel = new List<int>();
        mcoUniSetDatoSelViewModels = null;
      }
    }
    public List<int> cvnumIdxSel {
      get {
        return mcvnumIdxSel;
      }
    }
    /// <summary>
    /// Duplicates are not checked. Adding an index twice makes it count twice in
    /// ivnumDatosSelEnIntervalo and appear twice in the view models.
    /// </summary>
    public void AddIdxSel(int vivnumIdx) {
      mcvnumIdxSel.Add(vivnumIdx);
      mcoUniSetDatoSelViewModels = null;
    }
    #endregion
    #endregion
    #region private stuff
    /// <summary>
    /// Sorts a copy of the active values, then derives median and quartiles and notifies the ones
    /// that changed. The flag is set before the quartiles are read, because ivvalPercentil would
    /// otherwise call Ordenar again.
    /// </summary>
    private void Ordenar() {
      if (mivblnOrdenado) return;
      if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion) {
        mavvalXOrdenadas = mcvvalX.ToArray();
      } else {
        mavvalXOrdenadas = mcvvalXTransformados.ToArray();
      }
      Array.Sort(mavvalXOrdenadas);
      mivblnOrdenado = true;
      // An empty set has no median or quartiles; the stored values are kept, as Calcular does.
      if (ivnumDatos == 0) return;
      double lvalMediana;
      // An even count averages the two middle values: sorted 1, 2, 4, 7 gives (2 + 4)/2 = 3. An
      // odd count takes the single middle value, index (n − 1)/2.
      if (ivnumDatos % 2 == 0) {
        lvalMediana
          = (
            mavvalXOrdenadas[ivnumDatos / 2]
            + mavvalXOrdenadas[ivnumDatos / 2 - 1]
          )
          / 2;
      } else {
        lvalMediana = mavvalXOrdenadas[(ivnumDatos - 1) / 2];
      }
      if (lvalMediana != mivvalMediana) {
        mivvalMediana = lvalMediana;
        OnPropertyChanged("ivvalMediana");
      }
      double lvalQ1 = ivvalPercentil(25);
      if (lvalQ1 != mivvalQ1) {
        mivvalQ1 = lvalQ1;
        OnPropertyChanged("ivvalQ1");
      }
      double lvalQ3 = ivvalPercentil(75);
      if (lvalQ3 != mivvalQ3) {
        mivvalQ3 = lvalQ3;
        OnPropertyChanged("ivvalQ3");
      }
    }
    /// <summary>
    /// Runs the first level on the transformed values when a transform is set, otherwise on the raw
    /// ones, always against the spec in matching units.
    /// </summary>
    private void Calcular() {
      if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion) {
        Calcular(mcvvalX, ioEspeCVActual);
      } else {
        Calcular(mcvvalXTransformados, ioEspeCVActual);
      }
    }
    /// <summary>
    /// Computes mean, overall SD, skewness, kurtosis, minimum and maximum both with and without the
    /// spec limits, counts outside the limits, and the Pp family. It then stores and notifies what
    /// changed. An empty list returns before the flag is set.
    /// </summary>
    private void Calcular(List<double> vcvval, EspeCV vioEspeCV) {
      if (vcvval.Count == 0) return;
      double lvalPromedio, lvalDesvioEstandarLP = 0, lvalSesgo = 0, lvalCurtosis = 0;
      double lvalSumaDeDatos = 0;
      double lvalSumaDeCuadradosDelosDatos = 0;
      double lvalSumaDeCubosDelosDatos = 0;
      double lvalSumaDeADelaCuartaDeLosDatos = 0;
      double lvalMin = System.Double.MaxValue;
      double lvalMax = System.Double.MinValue;
      int lnumDatos = vcvval.Count;
      double lvalDato;
      EspeCV lioEspeCViva = vioEspeCV;
      // Old counts are kept so notifications fire only when a count actually changed, since the
      // counters are reset and refilled in place.
      int lnumBajoLIEviejo = mivnumBajoLIE;
      int lnumSobreLSEviejo = mivnumSobreLSE;
      mivnumBajoLIE = 0;
      mivnumSobreLSE = 0;

      for (int i = 0; i < lnumDatos; i++) {
        lvalDato = vcvval[i];
        lvalSumaDeDatos += lvalDato;
        if (lvalDato < lvalMin) lvalMin = lvalDato;
        if (lvalDato > lvalMax) lvalMax = lvalDato;
        if (lioEspeCViva != null) {
          // Comparisons are strict, so a value equal to a limit is counted as in spec.
          if (lioEspeCViva.ivvalLIE != null
            && lvalDato < lioEspeCViva.ivvalLIE) mivnumBajoLIE++;
          if (lioEspeCViva.ivvalLSE != null
            && lvalDato > lioEspeCViva.ivvalLSE) mivnumSobreLSE++;
        }
      }
      // Data-only extremes are copied before the limits and the nominal are folded in. For
      // example, data 5..9 with LIE 4 and LSE 12 give data-only 5 and 9 but including-limits 4 and
      // 12.
      double lvalMinSoloDatos = lvalMin;
      double lvalMaxSoloDatos = lvalMax;
      if (lioEspeCViva != null) {
        if (lioEspeCViva.ivvalLIE != null) {
          double lvalLie = (double)lioEspeCViva.ivvalLIE;
          if (lvalLie < lvalMin) lvalMin = lvalLie;
          if (lvalLie > lvalMax) lvalMax = lvalLie;
        }
        if (lioEspeCViva.ivvalVN != null) {
          double lvalVIEVN = (double)lioEspeCViva.ivvalVN;
          if (lvalVIEVN < lvalMin) lvalMin = lvalVIEVN;
          if (lvalVIEVN > lvalMax) lvalMax = lvalVIEVN;
        }
        if (lioEspeCViva.ivvalLSE != null) {
          double lvalSie = (double)lioEspeCViva.ivvalLSE;
          if (lvalSie < lvalMin) lvalMin = lvalSie;
          if (lvalSie > lvalMax) lvalMax = lvalSie;
        }
      }
      // Without censoring, the mean is the plain average and the SD comes later from the sample
      // formula. With censoring, both come from CyladorStatUtils, and the SD step below is
      // skipped.
      if (mcvnumIdxCensurados.Count == 0) {
        lvalPromedio = lvalSumaDeDatos / lnumDatos;
      } else {
        CyladorStatUtils.DeterminarXmSdeDatosCensurados(
          vcvval.ToArray(), mcvnumIdxCensurados,
          out lvalPromedio, out lvalDesvioEstandarLP, out lvalDato
        );
      }

      // Central moments are accumulated in a second pass, after the mean is known. The even powers
      // use mean − x and the odd power uses x − mean, which gives the same squares and fourth
      // powers.
      for (int i = 0; i < lnumDatos; i++) {
        lvalDato = vcvval[i];
        lvalSumaDeCuadradosDelosDatos
          += System.Math.Pow(lvalPromedio - lvalDato, 2);
        lvalSumaDeCubosDelosDatos
          += System.Math.Pow(lvalDato - lvalPromedio, 3);
        lvalSumaDeADelaCuartaDeLosDatos
          += System.Math.Pow(lvalPromedio - lvalDato, 4);
      }
      // A single observation leaves SD, skewness and kurtosis at 0. Skewness needs n > 2 and
      // kurtosis needs n > 4, the points at which their correction factors have non-zero
      // denominators.
      if (lnumDatos > 1) {
        if (mcvnumIdxCensurados.Count == 0) {
          lvalDesvioEstandarLP = System.Math.Sqrt(
            lvalSumaDeCuadradosDelosDatos / (lnumDatos - 1)
          );
        }
        try {
          if (lnumDatos > 2) {
            // Sample skewness n·Σ(x − m)³ / ((n − 1)(n − 2)·s³). For example, n = 3 with values 1,
            // 2, 6: mean 3, s ≈ 2.646, Σ(x − m)³ = −8 − 1 + 27 = 18, so skewness = 18·3/2/18.52 ≈
            // 1.458.
            lvalSesgo = lvalSumaDeCubosDelosDatos * lnumDatos
              / ((double)(lnumDatos - 1) * (lnumDatos - 2))
              / System.Math.Pow(lvalDesvioEstandarLP, 3);
            if (lnumDatos > 4) {
              // Excess kurtosis with small-sample correction: n(n + 1)Σ(x − m)⁴ / ((n − 1)(n −
              // 2)(n − 3)s⁴) − 3(n − 1)² / ((n − 2)(n − 3)). The divisions are done in double
              // precision, and any exception in the block leaves both shape values at 0.
              lvalCurtosis = lvalSumaDeADelaCuartaDeLosDatos
                * lnumDatos * (lnumDatos + 1)
                / ((double)(lnumDatos - 1) * (lnumDatos - 2) * (lnumDatos - 3))
                / System.Math.Pow(lvalDesvioEstandarLP, 4)
                - 3 * System.Math.Pow(lnumDatos - 1, 2)
                / (lnumDatos - 2) / (lnumDatos - 3);
            }
          }
        } catch (Exception) {
        }
      }

      double? lOPp = null;
      double? lOPpk = null;
      double? lOPpU = null;
      double? lOPpL = null;
      double? lOPpm = null;

      // The Pp family needs a spec and a strictly positive SD. Constant data leaves every index
      // null.
      if (lioEspeCViva != null && lvalDesvioEstandarLP > 0) {
        // Pp = (LSE − LIE)/(6σ). For example, LIE 4, LSE 16, σ 1 and mean 11 give Pp = 2, PpL =
        // (11 − 4)/3 ≈ 2.333, PpU = (16 − 11)/3 ≈ 1.667 and Ppk = min ≈ 1.667.
        if (lioEspeCViva.ivvalLIE != null && lioEspeCViva.ivvalLSE != null)
          lOPp = ((double)lioEspeCViva.ivvalLSE
            - (double)lioEspeCViva.ivvalLIE)
            / lvalDesvioEstandarLP
            / 6;
        if (lioEspeCViva.ivvalLIE != null)
          lOPpL = (lvalPromedio - (double)lioEspeCViva.ivvalLIE)
            / lvalDesvioEstandarLP
            / 3;
        if (lioEspeCViva.ivvalLSE != null) {
          lOPpU = (-lvalPromedio + (double)lioEspeCViva.ivvalLSE)
            / lvalDesvioEstandarLP
            / 3;
          // With a single limit, Ppk equals the one-sided index that exists. With both, it is the
          // smaller of the two.
          if (lioEspeCViva.ivvalLIE == null)
            lOPpk = lOPpU;
          else
            lOPpk = System.Math.Min(lOPpL.Value, lOPpU.Value);
        } else if (lioEspeCViva.ivvalLIE != null)
          lOPpk = lOPpL;
        // Ppm is delegated to the spec with the overall SD and the mean.
        lOPpm = lioEspeCViva.ivvalXpm(lvalDesvioEstandarLP, lvalPromedio);
      }

      // The flag is set before the stored values are updated, so property reads triggered by the
      // notifications below find the level already computed and do not re-enter Calcular.
      mivblnNivel_1_Calculado = true;

      bool lblnCambiaAlgunoDeLosYaCalculadosPara1erNivel = false;

      // Nullable comparisons are lifted, so a change between null and a number counts as a change
      // and is notified.
      if (lOPp != mivvalPp) {
        mivvalPp = lOPp;
        OnPropertyChanged("ivvalPp");
      }
      if (lOPpk != mivvalPpk) {
        mivvalPpk = lOPpk;
        OnPropertyChanged("ivvalPpk");
      }
      if (lOPpm != mivvalPpm) {
        mivvalPpm = lOPpm;
        OnPropertyChanged("ivvalPpm");
      }
      if (lOPpU != mivvalPpU) {
        mivvalPpU = lOPpU;
        OnPropertyChanged("ivvalPpU");
        OnPropertyChanged("ivstrPpU");
        OnPropertyChanged("ivstrTTipPpU");
      }
      if (lOPpL != mivvalPpL) {
        mivvalPpL = lOPpL;
        OnPropertyChanged("ivvalPpL");
        OnPropertyChanged("ivstrPpL");
        OnPropertyChanged("ivstrTTipPpL");
      }

      if (lvalMin != mivvalMinIncluyendoLimites) {
        mivvalMinIncluyendoLimites = lvalMin;
        OnPropertyChanged("ivvalMinIncluyendoLimites");
      }
      if (lvalMax != mivvalMaxIncluyendoLimites) {
        mivvalMaxIncluyendoLimites = lvalMax;
        OnPropertyChanged("ivvalMaxIncluyendoLimites");
      }
      if (lvalMinSoloDatos != mivvalMinSoloDatos) {
        mivvalMinSoloDatos = lvalMinSoloDatos;
        OnPropertyChanged("ivvalMinSoloDatos");
      }
      if (lvalMaxSoloDatos != mivvalMaxSoloDatos) {
        mivvalMaxSoloDatos = lvalMaxSoloDatos;
        OnPropertyChanged("ivvalMaxSoloDatos");
      }
      if (lvalPromedio != mivvalPromedio) {
        mivvalPromedio = lvalPromedio;
        OnPropertyChanged("ivvalPromedio");
        OnPropertyChanged("ivstrPromedio");
        lblnCambiaAlgunoDeLosYaCalculadosPara1erNivel = true;
      }
      if (lvalDesvioEstandarLP != mivvalDesvioEstandarLP) {
        mivvalDesvioEstandarLP = lvalDesvioEstandarLP;
        OnPropertyChanged("ivvalDesvioEstandarLP");
        OnPropertyChanged("ivstrDesvioEstandarLP");
        lblnCambiaAlgunoDeLosYaCalculadosPara1erNivel = true;
      }
      if (lvalSesgo != mivvalSesgo) {
        mivvalSesgo = lvalSesgo;
        OnPropertyChanged("ivvalSesgo");
        OnPropertyChanged("ivstrSesgo");
        lblnCambiaAlgunoDeLosYaCalculadosPara1erNivel = true;
      }
      if (lvalCurtosis != mivvalCurtosis) {
        mivvalCurtosis = lvalCurtosis;
        OnPropertyChanged("ivvalCurtosis");
        OnPropertyChanged("ivstrCurtosis");
        lblnCambiaAlgunoDeLosYaCalculadosPara1erNivel = true;
      }
      // The p-value string depends on mean, SD and shape, so it is notified once if any of them
      // moved.
      if (lblnCambiaAlgunoDeLosYaCalculadosPara1erNivel) {
        OnPropertyChanged("ivstrPValueTestDeNormalidad");
      }
      if (mivnumBajoLIE != lnumBajoLIEviejo) {
        OnPropertyChanged("ivnumBajoLIE");
        OnPropertyChanged("ivvalProporcionBajoLIE");
      }
      if (mivnumSobreLSE != lnumSobreLSEviejo) {
        OnPropertyChanged("ivnumSobreLSE");
        OnPropertyChanged("ivvalProporcionSobreLSE");
      }
    }
    /// <summary>
    /// Second level on the same active values and spec as Calcular.
    /// </summary>
    private void CalcularCP() {
      if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion) {
        CalcularCP(mcvvalX, ioEspeCVActual);
      } else {
        CalcularCP(mcvvalXTransformados, ioEspeCVActual);
      }
    }
    /// <summary>
    /// Estimates the within-subgroup SD, then derives the Cp family from it, the subgroup count,
    /// the common subgroup size and the effective degrees of freedom. Subgroups come from the
    /// subgroup keys when present; otherwise a moving range of consecutive values is used.
    /// </summary>
    private void CalcularCP(List<double> vcvval, EspeCV vioEspeCV) {
      double? lOCp = null;
      double? lOCpm = null;
      double? lOCpk = null;
      double? lOCpU = null;
      double? lOCpL = null;
      double lvalDesvioEstandarDentro = 0;
      int lnumSubgrupos = 0;
      int lnumDFEfectivos = 0;
      int lnroDatosPorSubgrupos = 0;
      mivstrToolTipCapacidad = "";
      // Fewer than 5 values only sets the tooltip reason. The flag stays unset and the stored Cp
      // values keep whatever they held before.
      if (vcvval.Count < 5) {
        mivstrToolTipCapacidad = StatResources.UniSet_CapacidadNoCalc_SinDatos;
      } else {
        int[] lavnumKeyS = null;
        double[] lavvalX = null;
        if (mivblnHaySGKeys) {
          lavnumKeyS = mcvnumSGKeys.ToArray();
          lavvalX = vcvval.ToArray();
          // Sorting keys with values groups each subgroup's observations into a contiguous run,
          // which is what the single pass below relies on.
          Array.Sort(lavnumKeyS, lavvalX);
          // Both dictionaries are keyed by subgroup size. The first sums the per-subgroup SDs (or
          // moving ranges for size 1); the second counts how many subgroups of that size were
          // seen.
          Dictionary<int, double> lmdNumObsVSqDesvioEstandarLP = new Dictionary<int, double>();
          Dictionary<int, int> lmdNumObsVCountLP = new Dictionary<int, int>();

          int lnumObservacionEnSubgrupo = 0;
          double lvalPromedioDelSubGrupo = 0;
          double lvalSumaCuadDRepEnSubGrupo = 0;
          double lvalDesvioEstandarSubgrupo = 0;
          int lnumSubGAnt = lavnumKeyS[0];
          int lnumIdxInicioSubGrupo = 0;
          bool lblnEsFinSubgrupo = false;
          bool lblnUltOBSFuePrimeraDeSubgrupo = false;
          for (int i = 0; i < lavnumKeyS.Length; i++) {
            lvalPromedioDelSubGrupo += lavvalX[i];
            lnumObservacionEnSubgrupo++;
            // A subgroup ends at the last element or where the next key differs from the current
            // subgroup's key.
            if (i == lavnumKeyS.Length - 1)
              lblnEsFinSubgrupo = true;
            else
              lblnEsFinSubgrupo = lavnumKeyS[i + 1] != lnumSubGAnt;
            if (lblnEsFinSubgrupo) {
              if (lnumObservacionEnSubgrupo > 1) {
                // se trata de un verdadero subgrupo
                lvalPromedioDelSubGrupo
                  = lvalPromedioDelSubGrupo / lnumObservacionEnSubgrupo;

                lvalSumaCuadDRepEnSubGrupo = 0;
                // Sample SD of the subgroup, with divisor size − 1, from its own mean.
                for (int j = lnumIdxInicioSubGrupo; j <= i; j++) {
                  lvalSumaCuadDRepEnSubGrupo
                    += System.Math.Pow(
                      lvalPromedioDelSubGrupo - lavvalX[j], 2
                    );
                }
                lvalDesvioEstandarSubgrupo
                  = System.Math.Sqrt(
                      lvalSumaCuadDRepEnSubGrupo
                      / (lnumObservacionEnSubgrupo - 1)
                    );
                if (!lmdNumObsVSqDesvioEstandarLP.ContainsKey(
                  lnumObservacionEnSubgrupo
                )) {
                  lmdNumObsVSqDesvioEstandarLP.Add(
                    lnumObservacionEnSubgrupo,
                    lvalDesvioEstandarSubgrupo
                  );
                  lmdNumObsVCountLP.Add(lnumObservacionEnSubgrupo, 1);
                } else {
                  lmdNumObsVSqDesvioEstandarLP[lnumObservacionEnSubgrupo]
                    += lvalDesvioEstandarSubgrupo;
                  lmdNumObsVCountLP[lnumObservacionEnSubgrupo]++;
                }
                lblnUltOBSFuePrimeraDeSubgrupo = false;
              } else if (lnumObservacionEnSubgrupo == 1) {
                if (lblnUltOBSFuePrimeraDeSubgrupo) {
                  if (!lmdNumObsVSqDesvioEstandarLP.ContainsKey(1)) {
                    lmdNumObsVSqDesvioEstandarLP.Add(
                      1,
                      System.Math.Abs(lavvalX[i] - lavvalX[i - 1])
                    );
                    lmdNumObsVCountLP.Add(lnumObservacionEnSubgrupo, 1);
                  } else {
                    lmdNumObsVSqDesvioEstandarLP[1]
                      += System.Math.Abs(lavvalX[i] - lavvalX[i - 1]);
                    lmdNumObsVCountLP[1] += 1;
                  }
                }
                lblnUltOBSFuePrimeraDeSubgrupo = true;
              }
              // The accumulators reset only when more data follows, and the next key becomes the
              // current subgroup id.
              if (i != lavnumKeyS.Length - 1) {
                lvalPromedioDelSubGrupo = 0;
                lnumObservacionEnSubgrupo = 0;
                lnumIdxInicioSubGrupo = i + 1;
                lnumSubGAnt = lavnumKeyS[i + 1];
              }
            }
          }
          int lnumObsSub = 0;
          double lvalDesvSub;
          double lvalDesvSubABiased;
          int lnumSubRD = 0;
          double lsumDFEfectivos = 0;
          // Pools by size. Each size's average SD is divided by c4(size) for sizes above 1, or its
          // average moving range by d2(2) for size 1, then weighted by count − 1. For example,
          // keys 1,1,1,2,2,2 give two size-3 subgroups: average SD/c4(3), weight 1.
          foreach (KeyValuePair<int, double> keyValuePair in lmdNumObsVSqDesvioEstandarLP) {
            lnumObsSub = keyValuePair.Key;
            int lnumCountOficial = lmdNumObsVCountLP[lnumObsSub];
            if (lnumObsSub > 1) {
              lvalDesvSub = keyValuePair.Value / lnumCountOficial;
              lvalDesvSubABiased
                = lvalDesvSub / ConstantesSpc.ivvalc4(lnumObsSub);
              lvalDesvioEstandarDentro
                += (lnumCountOficial - 1) * lvalDesvSubABiased;
              lnumSubRD += (lnumCountOficial - 1);
              // For sizes up to 20, the effective df adds factor × count × (size − 1). With the
              // size-3 example that is 0.915·2·2 = 3.66, rounded to 4 by Convert.ToInt32 at the
              // end. Larger sizes subtract 0.24·(size − 1) from count × (size − 1) instead.
              if (lnumObsSub <= 20) {
                //dicDefaultEffectiveDFForUnequalSubgroupSize
                double lsrd = 0;
                switch (lnumObsSub) {
                  case 2:
                    lsrd = 0.876;
                    break;
                  case 3:
                    lsrd = 0.915;
                    break;
                  case 4:
                    lsrd = 0.936;
                    break;
                  case 5:
                    lsrd = 0.949;
                    break;
                  case 6:
                    lsrd = 0.957;
                    break;
                  case 7:
                    lsrd = 0.963;
                    break;
                  case 8:
                    lsrd = 0.968;
                    break;
                  case 9:
                    lsrd = 0.972;
                    break;
                  case 10:
                    lsrd = 0.975;
                    break;
                  case 11:
                    lsrd = 0.977;
                    break;
                  case 12:
                    lsrd = 0.979;
                    break;
                  case 13:
                    lsrd = 0.980;
                    break;
                  case 14:
                    lsrd = 0.982;
                    break;
                  case 15:
                    lsrd = 0.983;
                    break;
                  case 16:
                    lsrd = 0.984;
                    break;
                  case 17:
                    lsrd = 0.985;
                    break;
                  case 18:
                    lsrd = 0.986;
                    break;
                  case 19:
                    lsrd = 0.987;
                    break;
                  case 20:
                    lsrd = 0.987;
                    break;
                }
                lsumDFEfectivos
                  += lsrd * lnumCountOficial * (lnumObsSub - 1);
              } else {
                lsumDFEfectivos += lnumCountOficial * (lnumObsSub - 1)
                  - 0.24 * (lnumObsSub - 1);
              }
            } else if (lnumObsSub == 1) {
              double lvalFactor = keyValuePair.Value / lnumCountOficial;
              double lvalFactorBiased = lvalFactor
                / ConstantesSpc.ivvald2(2);
              lvalDesvioEstandarDentro
                += (lnumCountOficial - 1) * lvalFactorBiased;
              lnumSubRD += (lnumCountOficial - 1);
              // Moving ranges contribute 0.62 per range to the effective df.
              lsumDFEfectivos += 0.62 * lnumCountOficial;
            }
            // Counts subgroups per size. For size 1 this is the number of moving ranges, not the
            // number of single subgroups.
            lnumSubgrupos += lnumCountOficial;
          }
          // Weights sum to zero when every size occurs only once. The division is then skipped and
          // the estimate stays 0, which leads to the no-sigma tooltip below.
          if (lnumSubRD > 0) {
            lvalDesvioEstandarDentro /= lnumSubRD;
          }
          // The subgroup size is reported only when all subgroups have the same size, and 0
          // otherwise.
          if (lmdNumObsVSqDesvioEstandarLP.Count == 1) {
            lnroDatosPorSubgrupos = lnumObsSub;
          } else {
            lnroDatosPorSubgrupos = 0;
          }
          lnumDFEfectivos = Convert.ToInt32(lsumDFEfectivos);
        } else {
          // Without subgroup keys, consecutive values form moving ranges of two. For example, 10,
          // 12, 11, 13, 12 give ranges 2, 1, 2, 1, summing to 6; 6/(1.128·4) ≈ 1.33. That yields 4
          // subgroups, size 2 and df round(0.62·4) = 2.
          double lSumMR = 0;
          for (int i = 1; i < vcvval.Count; i++) {
            lSumMR += System.Math.Abs(vcvval[i] - vcvval[i - 1]);
          }
          lvalDesvioEstandarDentro = lSumMR / (1.128 * (vcvval.Count - 1));
          lnumSubgrupos = vcvval.Count - 1;
          lnroDatosPorSubgrupos = 2;
          lnumDFEfectivos = Convert.ToInt32(0.62 * lnumSubgrupos);
        }

        // The Cp family is computed only with a spec and a within SD above 1E-6. Otherwise the
        // tooltip says which of the two was missing.
        if (vioEspeCV != null && lvalDesvioEstandarDentro > 1E-6) {
          if (vioEspeCV.ivvalLIE != null && vioEspeCV.ivvalLSE != null) {
            // Cp = (LSE − LIE)/(6σ within). Cpm replaces σ with √(σ² + (mean − VN)²) and needs the
            // nominal value as well as both limits.
            lOCp = ((double)vioEspeCV.ivvalLSE
              - (double)vioEspeCV.ivvalLIE) / lvalDesvioEstandarDentro / 6;
            if (vioEspeCV.ivvalVN != null)
              lOCpm = ((double)vioEspeCV.ivvalLSE
                - (double)vioEspeCV.ivvalLIE)
                / System.Math.Sqrt(lvalDesvioEstandarDentro * lvalDesvioEstandarDentro
                + System.Math.Pow(ivvalPromedio - (double)vioEspeCV.ivvalVN, 2))
                / 6;
          }
          // CpL, CpU and Cpm use the long-term mean; reading it runs Calcular when needed.
          if (vioEspeCV.ivvalLIE != null)
            lOCpL = (ivvalPromedio - (double)vioEspeCV.ivvalLIE)
              / lvalDesvioEstandarDentro / 3;
          if (vioEspeCV.ivvalLSE != null) {
            lOCpU = (-ivvalPromedio + (double)vioEspeCV.ivvalLSE)
              / lvalDesvioEstandarDentro / 3;
            if (vioEspeCV.ivvalLIE == null)
              lOCpk = lOCpU;
            else
              lOCpk = System.Math.Min((double)lOCpL, (double)lOCpU);
          } else if (vioEspeCV.ivvalLIE != null)
            lOCpk = lOCpL;
        } else {
          if (vioEspeCV == null) {
            mivstrToolTipCapacidad = StatResources.UniSet_CapacidadNoCalc_SinEspe;
          } else {
            mivstrToolTipCapacidad = StatResources.UniSet_CapacidadNoCalc_SinSigma;
          }
        }

        // As in Calcular, the flag is set before notifications so bound reads do not re-enter
        // CalcularCP.
        mivblnNivel_Cp_Calculado = true;

        if (lOCp != mivvalCp) {
          mivvalCp = lOCp;
          OnPropertyChanged("ivvalCp");
        }
        if (lOCpm != mivvalCpm) {
          mivvalCpm = lOCpm;
          OnPropertyChanged("ivvalCpm");
        }
        if (lOCpk != mivvalCpk) {
          mivvalCpk = lOCpk;
          OnPropertyChanged("ivvalCpk");
        }
        if (lOCpU != mivvalCpU) {
          mivvalCpU = lOCpU;
          OnPropertyChanged("ivvalCpU");
          OnPropertyChanged("ivstrCpU");
          OnPropertyChanged("ivstrTTipCpU");
        }
        if (lOCpL != mivvalCpL) {
          mivvalCpL = lOCpL;
          OnPropertyChanged("ivvalCpL");
          OnPropertyChanged("ivstrCpL");
          OnPropertyChanged("ivstrTTipCpL");
        }

        if (lvalDesvioEstandarDentro != mivvalDesvioEstandarCP) {
          mivvalDesvioEstandarCP = lvalDesvioEstandarDentro;
          OnPropertyChanged("ivvalDesvioEstandarCP");
          OnPropertyChanged("ivstrDesvioEstandarCP");
        }
        if (lnumSubgrupos != mivnumSubgrupos) {
          mivnumSubgrupos = lnumSubgrupos;
          OnPropertyChanged("ivnumSubgrupos");
        }
        if (lnumDFEfectivos != mivnumDFEfectivos) {
          mivnumDFEfectivos = lnumDFEfectivos;
          OnPropertyChanged("ivnumDFEfectivos");
        }
        if (lnroDatosPorSubgrupos != mivnroObsPorSubgrupos) {
          mivnroObsPorSubgrupos = lnroDatosPorSubgrupos;
          OnPropertyChanged("ivnroObsPorSubgrupos");
        }
      }
    }

    /// <summary>
    /// A null transform resets to no transformation. An equal transform is ignored. Otherwise the
    /// new transform is stored and its PropertyChanged is subscribed, so later edits to it re-apply
    /// automatically through vioTrf_PropertyChanged.
    /// </summary>
    public void AplicarTrf(TrfDatos vioTrf) {
      if (vioTrf == null) {
        mioTrf = new TrfDatos(eTipoTrf.SinTransformacion);
      } else {
        if (vioTrf.EsIgualA(mioTrf)) return;
        mioTrf = vioTrf;
      }
      mioTrf.PropertyChanged += new PropertyChangedEventHandler(vioTrf_PropertyChanged);
      AplicarTrfInterno();
      OnPropertyChanged("ioTrfDatos");
    }
    /// <summary>
    /// Recomputes the transformed list from the raw one, then refreshes sort, permutation, spec
    /// caches and computed levels. The min and max across both specs are passed to AplicarTrfAArray
    /// alongside the data.
    /// </summary>
    private void AplicarTrfInterno() {
      double lvalMin = double.MaxValue;
      double lvalMax = double.MinValue;
      // Bounds start from the test spec and widen with the original one. With no spec at all they
      // stay at MaxValue and MinValue.
      if (mioEspeCVDePrueba != null) {
        lvalMin = mioEspeCVDePrueba.ivvalMin;
        lvalMax = mioEspeCVDePrueba.ivvalMax;
      }
      if (mioEspeCVOriginal != null) {
        lvalMin = mioEspeCVOriginal.ivvalMin < lvalMin ? mioEspeCVOriginal.ivvalMin : lvalMin;
        lvalMax = mioEspeCVOriginal.ivvalMax > lvalMax ? mioEspeCVOriginal.ivvalMax : lvalMax;
      }
      mcvvalXTransformados = new List<double>(
        mioTrf.AplicarTrfAArray(mcvvalX.ToArray(), mcvvalX.Count, lvalMin, lvalMax)
      );
      if (mivblnOrdenado) {
        mivblnOrdenado = false;
        Ordenar();
      }
      mavnumIdxOriginalesDeXOrdenadas = null;
      // The cached transformed specs are dropped before the recalculation below.
      mioEspeCVOriginalTrf = null;
      mioEspeCVDePruebaTrf = null;
      // Only levels computed before are recomputed. The flags are cleared first and set again by
      // the recalculation.
      if (mivblnNivel_1_Calculado) {
        mivblnNivel_1_Calculado = false;
        Calcular();
      }
      if (mivblnNivel_Cp_Calculado) {
        mivblnNivel_Cp_Calculado = false;
        CalcularCP();
      }
    }
    private void vioTrf_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      AplicarTrfInterno();
    }
    #region DataGrupViewModel
    /// <summary>
    /// Built on first read from the current selection, one view model per selected index, carrying
    /// its censoring type or the enum default. It stays cached until ResetSel or AddIdxSel.
    /// </summary>
    public ObservableCollection<UniSetDatoViewModel> coUniSetDatoSelViewModels {
      get {
        if(mcoUniSetDatoSelViewModels == null) {
          eTipoCensura lenuTC = default(eTipoCensura);
          bool lblnHayCensurados = mcvnumIdxCensurados.Count > 0;
          mcoUniSetDatoSelViewModels = new ObservableCollection<UniSetDatoViewModel>();
          foreach(int lnumIdx in mcvnumIdxSel) {
            // Censoring lookups are skipped entirely when nothing is censored. Otherwise the type
            // is reset before each lookup so a miss yields the default.
            if(lblnHayCensurados) {
              lenuTC = default(eTipoCensura);
              mcvnumIdxCensurados.TryGetValue(lnumIdx, out lenuTC);
            }
            UniSetDatoViewModel lloViewMod = new UniSetDatoViewModel(lnumIdx, this, lenuTC);
            mcoUniSetDatoSelViewModels.Add(lloViewMod);
          }
        }
        return mcoUniSetDatoSelViewModels;
      }
    }
    #endregion

    #region Strings para enlaces
    /// <summary>
    /// The string properties read the stored fields directly and never trigger a calculation, so
    /// they are empty until the matching level has run. Bindings get notified by name when the
    /// values change.
    /// </summary>
    public string ivstrPpU {
      get {
        if (!mivvalPpU.HasValue) {
          return "";
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mivvalPpU.Value, 3);
        }
      }
    }
    public string ivstrPpL {
      get {
        if (!mivvalPpL.HasValue) {
          return "";
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mivvalPpL.Value, 3);
        }
      }
    }
    public string ivstrPp {
      get {
        if (!mivvalPp.HasValue) {
          return "";
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mivvalPp.Value, 3);
        }
      }
    }
    public string ivstrPpk {
      get {
        if (!mivvalPpk.HasValue) {
          return "";
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mivvalPpk.Value, 3);
        }
      }
    }
    /// <summary>
    /// Tooltip distance to the upper limit in SD units: Z = 3·PpU. For example, PpU 1.667 shows Z =
    /// 5.001 with three decimals.
    /// </summary>
    public string ivstrTTipPpU {
      get {
        if (!mivvalPpU.HasValue) {
          return "";
        } else {
          return string.Format(@"Z= {0}", Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(3 * mivvalPpU.Value, 3));
        }
      }
    }

    public string ivstrTTipPpL {
      get {
        if (!mivvalPpL.HasValue) {
          return "";
        } else {
          // The lower-side Z is negated (−3·PpL), so it is negative whenever the mean is above
          // LIE.
          return string.Format(@"Z= {0}", Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(-3 * mivvalPpL.Value, 3));
        }
      }
    }

    public string ivstrCpU {
      get {
        if (!mivvalCpU.HasValue) {
          return "";
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mivvalCpU.Value, 3);
        }
      }
    }
    public string ivstrCpL {
      get {
        if (!mivvalCpL.HasValue) {
          return "";
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mivvalCpL.Value, 3);
        }
      }
    }
    public string ivstrCp {
      get {
        if (!mivvalCp.HasValue) {
          return "";
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mivvalCp.Value, 3);
        }
      }
    }
    public string ivstrCpk {
      get {
        if (!mivvalCpk.HasValue) {
          return "";
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mivvalCpk.Value, 3);
        }
      }
    }
    public string ivstrTTipCpU {
      get {
        if (!mivvalCpU.HasValue) {
          return "";
        } else {
          return string.Format(@"Z= {0}", Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(3 * mivvalCpU.Value, 3));
        }
      }
    }

    public string ivstrTTipCpL {
      get {
        if (!mivvalCpL.HasValue) {
          return "";
        } else {
          return string.Format(@"Z= {0}", Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(-3 * mivvalCpL.Value, 3));
        }
      }
    }
    public string ivstrDesvioEstandarLP {
      get {
        return GetStrParametro(eTipoParametro.DesvioEstandarLP, eTipoIC.EstimadorPuntual);
      }
    }
    public string ivstrPromedio {
      get {
        return GetStrParametro(eTipoParametro.Promedio, eTipoIC.EstimadorPuntual);
      }
    }
    /// <summary>
    /// Range of the data alone, excluding limits. Without a transform and with a spec, it is
    /// formatted to one more decimal than the spec declares; otherwise relative formatting with 4
    /// is used.
    /// </summary>
    public string ivstrRango {
      get {
        int? lnumPrec = null;
        if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion && ioEspeCVActual != null) {
          lnumPrec = 1 + ioEspeCVActual.ivnroDecimales;
        }
        if (!lnumPrec.HasValue) {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciRel(
            ivvalMaxSoloDatos - ivvalMinSoloDatos,
            (short)4
          );
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(
            ivvalMaxSoloDatos - ivvalMinSoloDatos,
            (int)lnumPrec
          );
        }
      }
    }
    public string ivstrMediana {
      get {
        int? lnumPrec = null;
        if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion && ioEspeCVActual != null) {
          lnumPrec = 1 + ioEspeCVActual.ivnroDecimales;
        }
        if (!lnumPrec.HasValue) {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciRel(
            ivvalMediana, (short)4
          );
        } else {
          return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(
            ivvalMediana, (int)lnumPrec
          );
        }
      }
    }
    public string ivstrDesvioEstandarCP {
      get {
        return GetStrParametro(eTipoParametro.DesvioEstandarCP, eTipoIC.EstimadorPuntual);
      }
    }
    public string ivstrToolTipCapacidad {
      get {
        return mivstrToolTipCapacidad;
      }
    }
    /// <summary>
    /// Formats a parameter as a point estimate or a confidence interval. Missing Cp, Cpk, Pp or Ppk
    /// returns an empty string before anything else. Reading those properties runs the needed
    /// calculation level.
    /// </summary>
    public string GetStrParametro(eTipoParametro vieTipoParametro, eTipoIC vieTipoIC) {
      if (vieTipoParametro == eTipoParametro.Cp)
        if (!ivvalCp.HasValue) return "";
      if (vieTipoParametro == eTipoParametro.Cpk)
        if (!ivvalCpk.HasValue) return "";
      if (vieTipoParametro == eTipoParametro.DesvioEstandarCP)
        if (!ivvalDesvioEstandarCP.HasValue) return "";
      if (vieTipoParametro == eTipoParametro.Pp)
        if (!ivvalPp.HasValue) return "";
      if (vieTipoParametro == eTipoParametro.Ppk)
        if (!ivvalPpk.HasValue) return "";

      // Point estimates: mean and SDs get the spec's decimals plus one, or 3 decimals when there
      // is no untransformed spec. The capability indices always get 4 decimals.
      if (vieTipoIC == eTipoIC.EstimadorPuntual) {
        switch (vieTipoParametro) {
          case eTipoParametro.Promedio:
          case eTipoParametro.DesvioEstandarLP:
          case eTipoParametro.DesvioEstandarCP:
            int? lnumPrec = null;
            if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion && ioEspeCVActual != null) {
              lnumPrec = 1 + ioEspeCVActual.ivnroDecimales;
            }
            if (!lnumPrec.HasValue) {
              switch (vieTipoParametro) {
                case eTipoParametro.Promedio:
                  return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalPromedio, 3);
                case eTipoParametro.DesvioEstandarLP:
                  return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalDesvioEstandarLP, 3);
                case eTipoParametro.DesvioEstandarCP:
                  if (!ivvalDesvioEstandarCP.HasValue) return "";
                  return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalDesvioEstandarCP.Value, 3);
              }
            } else {
              switch (vieTipoParametro) {
                case eTipoParametro.Promedio:
                  return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalPromedio, (int)lnumPrec);
                case eTipoParametro.DesvioEstandarLP:
                  return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalDesvioEstandarLP, (int)lnumPrec);
                case eTipoParametro.DesvioEstandarCP:
                  if (!ivvalDesvioEstandarCP.HasValue) return "";
                  return Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalDesvioEstandarCP.Value, (int)lnumPrec);
              }
            }
            break;
          case eTipoParametro.Pp:
            return (!ivvalPp.HasValue) ? ""
              : Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalPp.Value, 4);
          case eTipoParametro.Ppk:
            return (!ivvalPpk.HasValue) ? ""
              : Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalPpk.Value, 4);
          case eTipoParametro.Cp:
            return (!ivvalCp.HasValue) ? ""
              : Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalCp.Value, 4);
          case eTipoParametro.Cpk:
            return (!ivvalCpk.HasValue) ? ""
              : Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalCpk.Value, 4);
        }
      } else {
        // Confidence level as a probability: 0.9, 0.95, or 0.99 for anything else, including
        // unknown kinds.
        double lvalAlfa = 0;
        if (vieTipoIC == eTipoIC.IC90 ||
          vieTipoIC == eTipoIC.IC90Mayor ||
          vieTipoIC == eTipoIC.IC90Menor) lvalAlfa = 0.9;
        else if (vieTipoIC == eTipoIC.IC95 ||
          vieTipoIC == eTipoIC.IC95Mayor ||
          vieTipoIC == eTipoIC.IC95Menor) lvalAlfa = 0.95; else lvalAlfa = 0.99;

        // True for any one-sided kind. Menor kinds (lblnEsHastaDerIC) produce only an upper bound
        // and print "< value"; Mayor kinds produce only a lower bound and print "> value". A
        // one-sided bound uses the full α tail instead of α/2.
        bool lblnEsAlaIzqDomMayorIC = vieTipoIC == eTipoIC.IC90Mayor ||
          vieTipoIC == eTipoIC.IC90Menor ||
          vieTipoIC == eTipoIC.IC95Mayor ||
          vieTipoIC == eTipoIC.IC95Menor ||
          vieTipoIC == eTipoIC.IC99Mayor ||
          vieTipoIC == eTipoIC.IC99Menor;
        bool lblnEsHastaDerIC = vieTipoIC == eTipoIC.IC90Menor ||
          vieTipoIC == eTipoIC.IC95Menor ||
          vieTipoIC == eTipoIC.IC99Menor;

        // Capability indices, the mean and the overall SD use n - 1. The within SD uses the
        // effective degrees of freedom of CalcularCP, run here when it has not run yet.
        int lnumGradosLib = 0;
        switch (vieTipoParametro) {
          case eTipoParametro.Pp:
          case eTipoParametro.Ppk:
          case eTipoParametro.Cp:
          case eTipoParametro.Cpk:
          case eTipoParametro.DesvioEstandarLP:
          case eTipoParametro.Promedio:
            lnumGradosLib = ivnumDatos - 1;
            break;
          case eTipoParametro.DesvioEstandarCP:
            if (!mivblnNivel_Cp_Calculado) CalcularCP();
            lnumGradosLib = mivnumDFEfectivos;
            break;
        }
        double lval1 = 0, lval2 = 0;
        int lnumPrec = 0;
        // The bounds computed below depend on the side. Two-sided kinds compute both lval1 and
        // lval2; a one-sided kind computes only the bound it prints and leaves the other equal to
        // the estimate.
        switch (vieTipoParametro) {
          case eTipoParametro.Pp:
          case eTipoParametro.Cp:
            lnumPrec = 0;
            if (vieTipoParametro == eTipoParametro.Cp)
              lval1 = ivvalCp.Value;
            else
              lval1 = ivvalPp.Value;
            lval2 = lval1;

            // Pp and Cp bounds scale the estimate by √(χ²(p, df)/df). The lower bound uses the
            // small-tail quantile and the upper bound the large-tail one, with df = n − 1.
            if (!lblnEsAlaIzqDomMayorIC || !lblnEsHastaDerIC) {
              lval1 *= System.Math.Sqrt(
                Distributions.Instancia.chi_square_cdf_inv(
                  lblnEsAlaIzqDomMayorIC ?
                  1 - lvalAlfa :
                  (1 - lvalAlfa) / 2, lnumGradosLib
                )
                / lnumGradosLib
              );
            }
            if (!lblnEsAlaIzqDomMayorIC || lblnEsHastaDerIC) {
              lval2 *= System.Math.Sqrt(
                Distributions.Instancia.chi_square_cdf_inv(
                  lblnEsAlaIzqDomMayorIC ?
                  lvalAlfa :
                  1 - (1 - lvalAlfa) / 2, lnumGradosLib
                )
                / lnumGradosLib
              );
            }
            break;
          case eTipoParametro.Ppk:
          case eTipoParametro.Cpk:
            lnumPrec = 0;
            if (vieTipoParametro == eTipoParametro.Cpk)
              lval1 = ivvalCpk.Value;
            else
              lval1 = ivvalPpk.Value;
            lval2 = lval1;

            // Bounds = index ∓ |z| × √(index² / (2df) + 1 / (9(df + 1))), with df + 1 = n.
            if (!lblnEsAlaIzqDomMayorIC || !lblnEsHastaDerIC) {
              // Worked example of the bound formula: Cpk 1.5, n 50, 95 % two-sided gives √(2.25/98
              // + 1/450) ≈ 0.159. That spread times 1.96 ≈ 0.311 gives bounds of about 1.19 and
              // 1.81.
              lval1 -= System.Math.Abs(
                Distributions.Instancia.normal_01_cdf_inv(
                  lblnEsAlaIzqDomMayorIC ?
                  1 - lvalAlfa :
                  (1 - lvalAlfa) / 2
                )
              ) * System.Math.Sqrt(lval1 * lval1 / (2 * lnumGradosLib)
                  + 1.0 / (9.0 * (lnumGradosLib + 1.0)));
            }
            if (!lblnEsAlaIzqDomMayorIC || lblnEsHastaDerIC) {
              lval2 += System.Math.Abs(
                Distributions.Instancia.normal_01_cdf_inv(
                  lblnEsAlaIzqDomMayorIC ?
                  lvalAlfa :
                  1 - (1 - lvalAlfa) / 2
                )
              ) * System.Math.Sqrt(lval2 * lval2 / (2 * lnumGradosLib)
                  + 1.0 / (9.0 * (lnumGradosLib + 1.0)));
            }
            break;
          case eTipoParametro.Promedio:
            //Se calcula IC utilizando la distribucion Student.
            lnumPrec = 0;
            if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion && ioEspeCVActual != null) {
              lnumPrec = 1 + ioEspeCVActual.ivnroDecimales;
            }
            lval1 = ivvalPromedio;
            lval2 = lval1;

            if (!lblnEsAlaIzqDomMayorIC || !lblnEsHastaDerIC) {
              // Mean bounds are mean ∓ |t(p, n − 1)|·s/√n. For example, mean 10, s 2 and n 25 give
              // s/√n = 0.4, so the half-width is |t| × 0.4. The absolute value makes the
              // lower-tail quantile usable for both sides.
              lval1 -= System.Math.Abs(
                Distributions.Instancia.student_cdf_inv(
                  lblnEsAlaIzqDomMayorIC ?
                  1 - lvalAlfa :
                  ((1 - lvalAlfa) / 2), lnumGradosLib
                )
              ) * ivvalDesvioEstandarLP / System.Math.Sqrt(ivnumDatos);
            }
            if (!lblnEsAlaIzqDomMayorIC || lblnEsHastaDerIC) {
              lval2 += System.Math.Abs(
                Distributions.Instancia.student_cdf_inv(
                  lblnEsAlaIzqDomMayorIC ?
                  lvalAlfa :
                  (1 - (1 - lvalAlfa) / 2), lnumGradosLib
                )
              ) * ivvalDesvioEstandarLP / System.Math.Sqrt(ivnumDatos);
            }
            break;
          case eTipoParametro.DesvioEstandarLP:
          case eTipoParametro.DesvioEstandarCP:
            lnumPrec = 0;
            //Se calcula IC utilizando la distribución Chi-Cuadrado.
            if (mioTrf.ieTipoTrf == eTipoTrf.SinTransformacion && ioEspeCVActual != null) {
              lnumPrec = 1 + ioEspeCVActual.ivnroDecimales;
            }
            lval1 = vieTipoParametro == eTipoParametro.DesvioEstandarCP ? ivvalDesvioEstandarCP.Value : ivvalDesvioEstandarLP;
            lval2 = lval1;

            // SD bounds are √(s²·df/χ²). The lower bound divides by the large-tail quantile and
            // the upper by the small-tail one, the reverse of the Pp/Cp case because the SD sits
            // in the numerator here.
            if (!lblnEsAlaIzqDomMayorIC || !lblnEsHastaDerIC) {
              lval1 =
                System.Math.Sqrt(
                  lval1 * lval1 *
                  lnumGradosLib /
                  Distributions.Instancia.chi_square_cdf_inv(
                    lblnEsAlaIzqDomMayorIC ?
                    lvalAlfa :
                    1 - (1 - lvalAlfa) / 2,
                    lnumGradosLib
                  )
                );
            }
            if (!lblnEsAlaIzqDomMayorIC || lblnEsHastaDerIC) {
              lval2 =
                System.Math.Sqrt(
                  lval2 * lval2 *
                  lnumGradosLib /
                  Distributions.Instancia.chi_square_cdf_inv(
                    lblnEsAlaIzqDomMayorIC ?
                    1 - lvalAlfa :
                    (1 - lvalAlfa) / 2,
                    lnumGradosLib
                  )
                );
            }
            break;
        }
        // Two-sided results use the UniSet_ICIntervalo format with both bounds. One-sided ones
        // show a single bound with "<" or ">". Precision 0 selects relative formatting with 4;
        // otherwise the fixed decimal count is used.
        if (!lblnEsAlaIzqDomMayorIC) {
          if (lnumPrec == 0)
            return string.Format(
              StatResources.UniSet_ICIntervalo,
              Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciRel(
                lval1, (short)4
              ),
              Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciRel(
                lval2, (short)4
              )
            );
          else
            return string.Format(
              StatResources.UniSet_ICIntervalo,
              Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(lval1, lnumPrec),
              Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(lval2, lnumPrec));
        } else {
          if (lnumPrec == 0)
            if (lblnEsHastaDerIC)
              return string.Format("< {0}",
                Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciRel(
                  lval2, (short)4
                )
              );
            else
              return string.Format("> {0}",
                Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciRel(
                  lval1, (short)4
                )
              );
          else
            if (lblnEsHastaDerIC)
              return string.Format("< {0}",
                Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(
                  lval2, lnumPrec
                )
              );
            else
              return string.Format("> {0}",
                Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(
                  lval1, lnumPrec
                )
              );
        }
      }
      return "";
    }
    #endregion
    #region merge
    /// <summary>
    /// Merges another set into this one. Keys survive only if both sets have them, and the active
    /// spec is dropped when the two differ. Raw values are appended, the transform is re-applied
    /// over all of them, and then the keys are appended and cached results refreshed.
    /// </summary>
    public void AddInfoDeUniSet(UniSet vioUniSet) {
      //Verifico keys
      if (ivblnHayKeys && !vioUniSet.ivblnHayKeys) {
        mivblnHayKeys = false;
        mcvnumKeys = null;
      }
      if (ivblnHaySGKeys && !vioUniSet.ivblnHaySGKeys) {
        mivblnHaySGKeys = false;
        mcvnumSGKeys = null;
      }

      //verifico especificaciones
      if (ioEspeCVActual != null) {
        // When only one of the two sets has an active spec, the spec of this set is kept.
        if (vioUniSet.ioEspeCVActual != null) {
          if (!vioUniSet.ioEspeCVActual.EsIgualA(ioEspeCVActual)) {
            AsignarEspeCV(null);
          }
        }
      }
      // Raw values are appended so this set's own transform, not the other's, is applied to the
      // merged data.
      mcvvalX.AddRange(vioUniSet.avvalXSinTransformacion);

      if (ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion) {
        AplicarTrfInterno();
      }
      // Keys are appended after the values, so the key lists stay aligned index by index with
      // mcvvalX.
      if (mivblnHayKeys) {
        mcvnumKeys.AddRange(vioUniSet.mcvnumKeys);
      }
      if (mivblnHaySGKeys) {
        mcvnumSGKeys.AddRange(vioUniSet.mcvnumSGKeys);
      }
      if (mivblnOrdenado) {
        mivblnOrdenado = false;
        Ordenar();
      }
      mavnumIdxOriginalesDeXOrdenadas = null;
      if (mivblnNivel_1_Calculado) {
        mivblnNivel_1_Calculado = false;
        Calcular();
      }
      if (mivblnNivel_Cp_Calculado) {
        mivblnNivel_Cp_Calculado = false;
        CalcularCP();
      }
    }
    #endregion
    #endregion
    #region Property Changed
    [field: NonSerializedAttribute()]
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises PropertyChanged synchronously on the calling thread for each name passed. Nothing
    /// happens when there are no subscribers.
    /// </summary>
    private void OnPropertyChanged(string propertyName) {
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion
    #region Normalidad
    /// <summary>
    /// P-value of the selected normality test as text. Values under 0.001, including the 0 returned
    /// for constant or too-small data, show as "&lt; 0.001"; others show three decimals with the
    /// current culture's decimal separator.
    /// </summary>
    public string ivstrPValueTestDeNormalidad {
      get {
        double vldblPValue;
        switch (mieTipoTestDeNormalidad) {
          case eTipoTestDeNormalidad.AndersonDarling:
            vldblPValue = ivvalPValueAndersonDarling;
            break;
          case eTipoTestDeNormalidad.ShapiroWilk:
            vldblPValue = ivvalPValueShapiroWilk;
            break;
          default:
            vldblPValue = 0;
            break;
        }
        //Los p-Value menores a 0.001 deben se informados como que son 
        //menores a 0.001.
        if (vldblPValue < 0.001) return "< 0.001"; else return vldblPValue.ToString("0.000");
      }
    }
    /// <summary>
    /// Changing the test always notifies both the test kind and the p-value string, even when the
    /// value is the same.
    /// </summary>
    public eTipoTestDeNormalidad ieTipoTestDeNormalidad {
      get {
        return mieTipoTestDeNormalidad;
      }
      set {
        mieTipoTestDeNormalidad = value;
        OnPropertyChanged("ieTipoTestDeNormalidad");
        OnPropertyChanged("ivstrPValueTestDeNormalidad");
      }
    }
    public double ivvalPValueAndersonDarling {
      get {
        double vldblA2 = 0;
        return GetValPValueAndersonDarling(ref vldblA2);
      }
    }
    /// <summary>
    /// Anderson–Darling on the sorted active values. Each value is standardised with the stored
    /// mean and SD and mapped through the standard normal CDF into fu. A² = −n − (1/n)·Σ(2i − 1)[ln
    /// fu(i) + ln(1 − fu(n + 1 − i))] is then passed to ivvalPValueAD. A² is also returned through
    /// the ref parameter.
    /// </summary>
    public double GetValPValueAndersonDarling(ref double rivvalA2) {
      rivvalA2 = 0;
      // Both caches are filled first, because the statistic reads mivvalPromedio and
      // mivvalDesvioEstandarLP directly and needs the sorted array.
      if (!mivblnNivel_1_Calculado) Calcular();
      if (!mivblnOrdenado) Ordenar();
      // A near-zero SD or fewer than 3 values return a p-value of 0, with A² left at 0.
      if (ivvalDesvioEstandarLP < 1E-15)
        return 0;
      else if (ivnumDatos < 3)
        return 0;
      else {
        //declaración de variables y su inicialización
        int num_datos = ivnumDatos;
        bool lblnTieneTrf = ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion;
        double std_dev_lp = mivvalPromedio;
        double[] dat = avvalXOrdenadas;
        double[] fu = new double[ivnumDatos];
        double c;

        for (int i = 0; i < num_datos; i++) {
          c = (dat[i] - std_dev_lp) / mivvalDesvioEstandarLP;
          fu[i] = Distributions.Instancia.normal_01_cdf(c);
        }
        rivvalA2 = 0;
        // Pairs the i-th smallest CDF value with the i-th largest, so fu must be ascending, which
        // the sorted input guarantees.
        for (int i = 1; i <= num_datos; i++) {
          rivvalA2 = rivvalA2
            + (2 * i - 1) * (System.Math.Log(fu[i - 1]) + System.Math.Log(1 - fu[num_datos - i]));
        }
        rivvalA2 = -rivvalA2 / num_datos - num_datos;
        return ivvalPValueAD(rivvalA2, num_datos);
      }
    }
    /// <summary>
    /// Scales A² by 1 + 0.75/n + 2.25/n² and evaluates one of four exponential fits depending on
    /// the range. For example, n = 20 and A² = 0.5 give a factor of 1.043125 and 0.5216, which
    /// falls in the 0.34–0.6 band: exp(0.9177 − 2.2319 − 0.3755) ≈ 0.185.
    /// </summary>
    private double ivvalPValueAD(double vivvalA2, int vivnumDS) {
      double xnobs = vivvalA2 * (1 + 0.75 / vivnumDS + 2.25 / (vivnumDS * vivnumDS));
      if (xnobs < 0.2) return 1 - System.Math.Exp(-13.436 + 101.14 * xnobs - 223.73 * xnobs * xnobs);
      else if (xnobs < 0.34) return 1 - System.Math.Exp(-8.318 + 42.796 * xnobs - 59.938 * xnobs * xnobs);
      else if (xnobs < 0.6) return System.Math.Exp(0.9177 - 4.279 * xnobs - 1.38 * xnobs * xnobs);
      else return System.Math.Exp(1.2937 - 5.709 * xnobs + 0.0186 * xnobs * xnobs);
    }
    public double ivvalPValueShapiroWilk {
      get {
        double vldblW = 0;
        return GetValPValueShapiroWilk(ref vldblW);
      }
    }
    /// <summary>
    /// Shapiro–Wilk on the sorted active values. It builds n/2 symmetric coefficients, computes W
    /// as the squared correlation between the signed coefficients and the range-scaled data, and
    /// converts W to a p-value through a normalising transform of ln(1 − W). W is returned through
    /// the ref parameter.
    /// </summary>
    public double GetValPValueShapiroWilk(ref double rivvalW) {
      rivvalW = 0;
      if (!mivblnNivel_1_Calculado) Calcular();
      if (!mivblnOrdenado) Ordenar();
      if (ivvalDesvioEstandarLP < 1E-15) return 0;
      else if (ivnumDatos < 3) return 0;
      else {
        int lnumDatos = ivnumDatos;
        bool lblnTieneTrf = ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion;
        double lvalSDeLP = mivvalPromedio;
        double[] ladatSrt = avvalXOrdenadas;
        double[] laAai = new double[ivnumDatos];
        int lnumNTrum = lnumDatos;
        // The coefficient arrays are read by poly, which ignores index 0, so each array starts
        // with a 0 placeholder.
        double[] c1 = new double[] { 0, 0, 0.221157, -0.147981, -2.07119, 4.434685, -2.706056 };
        double[] c2 = new double[] { 0, 0, 0.042981, -0.293762, -1.752461, 5.682633, -3.582633 };
        double[] c3 = new double[] { 0, 0.544, -0.39978, 0.025054, -0.0006714 };
        double[] c4 = new double[] { 0, 1.3822, -0.77857, 0.062767, -0.0020322 };
        double[] c5 = new double[] { 0, -1.5861, -0.31082, -0.083751, 0.0038915 };
        double[] c6 = new double[] { 0, -0.4803, -0.082676, 0.0030302 };
        double[] g = new double[] { 0, 0.164, 0.533 };
        double[] h = new double[] { 0, 0.1736, 0.315 };
        double[] smal = new double[] { 0, 0.256, -0.00635 };
        double[] lamda = new double[] { 0, -2.273, 0.459 };
        double cc1 = 1.2816;
        double cc2 = 1.6449;
        double cc3 = 2.3263;
        double cc4 = 1.7509;
        double cc5 = 0.56268;
        double cc6 = 0.8378;
        double bb1 = 0.556;
        double bb2 = 0.622;
        double sqrth = 0.70711;
        double pi6 = 1E-305;
        double altitud_normal = 1.909859;
        double priso13 = 1.047198;
        // Only the lower half of the coefficients is stored: n2 = n/2 with integer division. The
        // upper half is obtained by sign in the loops below, and the middle value of an odd n gets
        // 0.
        int n2 = Convert.ToInt32(lnumDatos / 2);
        double lvalStat = 1;
        // With three values there is one coefficient, the constant sqrth.
        if (lnumDatos == 3) {
          laAai[0] = sqrth;
        } else {
          double an = lnumNTrum + 0.25;
          double summ2 = 0;
          double ssumm2;
          double fac;
          // Starting magnitudes come from PPND((j − 0.375)/(n + 0.25)) for j = 1..n/2. Their
          // squared sum is doubled to cover both halves.
          for (int j = 1; j <= n2; j++) {
            laAai[j - 1] = PPND((j - 0.375) / an);
            summ2 += System.Math.Pow(laAai[j - 1], 2);
          }
          summ2 *= 2;
          ssumm2 = System.Math.Sqrt(summ2);
          double rsn = 1 / System.Math.Sqrt(lnumNTrum);
          // The extreme coefficient is replaced by a polynomial in 1/√n minus its scaled starting
          // value. For more than 5 values the second one is replaced too. fac then rescales the
          // remaining coefficients so that the whole set keeps unit sum of squares.
          double a10l = poly(c1, 6, rsn) - laAai[0] / ssumm2;
          int nord;
          double c9l;
          if (lnumDatos > 5) {
            nord = 3;
            c9l = -laAai[1] / ssumm2 + poly(c2, 6, rsn);
            fac = System.Math.Sqrt(
              (summ2 - 2 * System.Math.Pow(laAai[0], 2) - 2 * System.Math.Pow(laAai[1], 2))
              / (1 - 2 * System.Math.Pow(a10l, 2) - 2 * System.Math.Pow(c9l, 2))
            );
            laAai[0] = a10l;
            laAai[1] = c9l;
          }
          else {
            nord = 2;
            fac = System.Math.Sqrt((summ2 - 2 * System.Math.Pow(laAai[0], 2))
              / (1 - 2 * System.Math.Pow(a10l, 2)));
            laAai[0] = a10l;
          }
          // Remaining coefficients are negated and divided by fac, which turns the negative
          // lower-tail PPND results into positive magnitudes.
          for (int j = nord; j <= n2; j++) {
            laAai[j - 1] = -laAai[j - 1] / fac;
          }
        }
        int lnumNDatosARechazar = lnumDatos - lnumNTrum;
        if (lnumNDatosARechazar < 0 || (lnumNDatosARechazar > 0 && lnumDatos < 20)) return 0;
        double lump = Convert.ToDouble(lnumNDatosARechazar) / lnumDatos;
        if (lump > 0.8) {
          return 0;
        } else {
          double lpw;
          if (rivvalW < 0) {
            lpw = 1 + rivvalW;
          }
          else {
            // Data are divided by the range before use, and a range below 1E-15 returns 0 instead
            // of dividing by zero.
            double lrang = ladatSrt[lnumNTrum - 1] - ladatSrt[0];
            if (lrang < 1E-15) return 0;
            double lunscal = ladatSrt[0] / lrang;
            double lcent = lunscal;
            double lcentl = -laAai[0];
            int li = lnumDatos - 1;
            // First pass: sums the scaled values and the signed coefficients for their means. It
            // also checks the ascending order, throwing when a scaled value drops by more than
            // 1E-15. li runs as n − i + 1, so position i takes −a(i) in the lower half and +a(n −
            // i + 1) in the upper half.
            for (int i = 2; i <= lnumNTrum; i++) {
              double luscal = ladatSrt[i - 1] / lrang;
              if (lunscal - luscal > 1E-15) throw new ApplicationException("XX-XI en W- TEST");
              lcent = lcent + luscal;
              if (i != li) lcentl += System.Math.Sign(i - li) * laAai[(i < li ? i : li) - 1];
              lunscal = luscal;
              li -= 1;
            }
            lcentl = lcentl / lnumNTrum;
            lcent = lcent / lnumNTrum;
            double xssq = 0;
            double yssq = 0;
            double xsy = 0;
            li = lnumDatos;
            // Second pass: accumulates the cross product and both sums of squares about the means.
            // For n = 5 the signed coefficients are −a1, −a2, 0, +a2, +a1.
            for (int i = 1; i <= lnumNTrum; i++) {
              double lxi;
              if (i!=li) lxi = System.Math.Sign(i - li) * laAai[(i < li ? i : li) - 1] - lcentl;
              else lxi = -lcentl;
              double lyi = ladatSrt[i - 1] / lrang - lcent;
              xssq += lxi * lxi;
              yssq += lyi * lyi;
              xsy += lxi * lyi;
              li -= 1;
            }
            // (√(xx·yy) − xy)(√(xx·yy) + xy)/(xx·yy) equals 1 − r², so lpw is 1 − W and W is the
            // squared correlation.
            double lasss = System.Math.Sqrt(xssq * yssq);
            lpw = (lasss - xsy) * (lasss + xsy) / (xssq * yssq);
          }
          rivvalW = 1 - lpw;
          //# special case n = 3
          if (lnumDatos == 3) {
            double larcsz = System.Math.Sqrt(rivvalW);
            lvalStat = altitud_normal 
              * (System.Math.Atan(larcsz / System.Math.Sqrt(-larcsz * larcsz + (3 / 3))) - priso13);
            return lvalStat;
          } else {
            double llnscal1 = System.Math.Log(lpw);
            double llnscal2 = System.Math.Log(lnumNTrum);
            double lynewm = 0;
            double lscal = 1;
            // Above 11 values, mean and scale of ln(1 − W) come from polynomials in ln n. From 4
            // to 11, ln(1 − W) is first mapped to −ln(γ − ln(1 − W)) with γ = poly(lamda, 2, n),
            // and results at or above γ return 1E-08 at once.
            if (lnumDatos > 11) {
              lynewm = poly(c5, 4, llnscal2);
              lscal = System.Math.Exp(poly(c6, 3, llnscal2));
            }
            else {
              double lgamma = poly(lamda, 2, lnumDatos);
              if (llnscal1 >= lgamma) return 1E-08;
              llnscal1 = -System.Math.Log(lgamma - llnscal1);
              lynewm = poly(c3, 4, lnumDatos);
              lscal = System.Math.Exp(poly(c4, 4, lnumDatos));
            }
            //# adjust normalization for trm alpha
            if (lnumNDatosARechazar > 0) {
              double lval1 = -System.Math.Log(lump);
              double lvalcoeff = 1 + llnscal2 * cc6;
              double lval2 = cc1 + lvalcoeff * System.Math.Pow(poly(g, 2, System.Math.Pow(bb1, llnscal2)), lval1);
              double lval3 = cc2 + lvalcoeff * System.Math.Pow(poly(h, 2, System.Math.Pow(bb2, llnscal2)), lval1);
              double lval4 = cc3 + lvalcoeff * System.Math.Pow(poly(smal, 2, llnscal2), lval1);
              double lvaly = ((lval2 + lval3 + lval4) / 3);
              double lypsl = (cc1 * (lval2 - lvaly) + cc2 * (lval3 - lvaly) + cc3 * (lval4 - lvaly)) / cc5;
              double lymsl = lvaly - lypsl * cc4;
              lynewm = lynewm + lymsl * lscal;
              lscal = lypsl * lscal;
            }
            // The p-value is the upper tail of the standard normal at (y − mean)/scale, so larger
            // W gives a larger p.
            lvalStat = 1 - Distributions.Instancia.normal_01_cdf((llnscal1 - lynewm) / lscal);
            return lvalStat;
          }
        }
      }
    }
    /// <summary>
    /// Returns a value with the sign of q = P − 0.5, and 0 at P = 0.5. For |q| ≤ 0.42 it is a
    /// rational function of q²; beyond that, r = √(−ln(min(P, 1 − P))) feeds a second rational
    /// function, negated for P below 0.5. P at or beyond 0 or 1 returns 0.
    /// </summary>
    private double PPND(double P) {
      double dp0 = 2.50662823884;
      double dp1 = -18.61500062529;
      double dp2 = 41.39119773534;
      double dp3 = -25.44106049637;
      double dq0 = -8.4735109309;
      double dq1 = 23.08336743743;
      double dq2 = -21.06224101826;
      double dq3 = 3.13082909833;
      double da0 = -2.78718931138;
      double da1 = -2.29796479134;
      double da2 = 4.85014127135;
      double da3 = 2.32121276858;
      double db0 = 3.54388924762;
      double db1 = 1.63706781897;

      double q = P - 0.5;
      if (System.Math.Abs(q) <= 0.42) {
        double Q2 = q * q;
        return q * (((dp3 * Q2 + dp2) * Q2 + dp1) * Q2 + dp0)
                   / ((((dq3 * Q2 + dq2) * Q2 + dq1) * Q2 + dq0) * Q2 + 1.0);
      } else {
        double xPPND = P;
        if (q > 0.0) xPPND = 1.0 - P;
        if (xPPND <= 0.0) return 0; else
          xPPND = System.Math.Sqrt(-System.Math.Log(xPPND));
        double lxx = (((da3 * xPPND + da2) * xPPND + da1) * xPPND + da0)
                     / ((db1 * xPPND + db0) * xPPND + 1.0);
        if (q <= 0.0) lxx = -lxx;
        return lxx;
      }
    }
    /// <summary>
    /// Evaluates c[1] + c[2]·x + … + c[nord]·x^(nord − 1) in nested form, never reading c[0]. For
    /// example, poly(g, 2, x) = 0.164 + 0.533·x, and for nord 3 the loop turns c[3]·x into (c[3]·x
    /// + c[2])·x.
    /// </summary>
    private double poly(double[] c, int nord, double x) {
      //								  Algorithm AS 181.2   Appl. Statist.  (1982) Vol. 31, No. 2
      //Evaluates the polynomial of degree NORD, whose coefficients are
      //input in array C(1:NORD), at the point X.
      //------------------------------------------------------------------
      double p = c[1];
      if (nord == 1) return 0;
      else {
        double p1 = x * c[nord];
        if (nord != 2) {
          //   For speedy computation of such polynomials of low degrees,
          //   add a superfluous conditional branch to unroll the DO-loop.
          int n2 = nord - 2;
          int j1 = n2 + 1;
          for (int j = 1; j <= n2; j++) {
            p1 = (p1 + c[j1]) * x;
            j1 -= 1;
          }
        }
        p += p1;
        return p;
      }
    }
    #endregion
    #region IDataGrup Members

    [field: NonSerializedAttribute()]
    public event ivnumIdDataGrupOActivacionChangedHandler ivnumIdDataGrupOActivacionChanged;

    /// <summary>
    /// Free-form value and object bags exposed through IDataGrup. This class only creates them.
    /// </summary>
    public Dictionary<string, double> cvvals {
      get { return mcvvals; }
    }

    public Dictionary<string, object> cos {
      get { return mcos; }
    }
    public string ivnomDataGrup {
      get {
        return mivnomDataGrup;
      }
      set {
        mivnomDataGrup = value;
      }
    }
    /// <summary>
    /// Falls back to the full group name when no abbreviation (null or empty) was set.
    /// </summary>
    public string ivnomDataGrupAbreviado {
      get {
        if (string.IsNullOrEmpty(mivnomAbreviado))
          return mivnomDataGrup;
        else
          return mivnomAbreviado;
      }
      set {
        mivnomAbreviado = value;
        OnPropertyChanged("ivnomDataGrupAbreviado");
      }
    }
    /// <summary>
    /// Changing the id raises ivnumIdDataGrupOActivacionChanged with old and new ids before
    /// PropertyChanged, so group listeners can re-index. Setting the same id does nothing.
    /// </summary>
    public int ivnumIdDataGrup {
      get {
        return mivnumIdDataGrup;
      }
      set {
        if (mivnumIdDataGrup == value) return;
        int lvnumIdViejo = mivnumIdDataGrup;
        mivnumIdDataGrup = value;
        if (ivnumIdDataGrupOActivacionChanged != null) {
          ivnumIdDataGrupOActivacionChanged(this, lvnumIdViejo, mivnumIdDataGrup, mivblnActivo);
        }
        OnPropertyChanged("ivnumIdDataGrup");
      }
    }
    /// <summary>
    /// Toggling activation raises the same group event, passing the unchanged id as both old and
    /// new, together with the new active flag.
    /// </summary>
    public bool ivblnActivo {
      get { return mivblnActivo; }
      set {
        if (mivblnActivo == value) return;
        mivblnActivo = value;
        if (ivnumIdDataGrupOActivacionChanged != null) {
          ivnumIdDataGrupOActivacionChanged(this, mivnumIdDataGrup, mivnumIdDataGrup, mivblnActivo);
        }
        OnPropertyChanged("ivblnActivo");
      }
    }

    #endregion
  }
}
