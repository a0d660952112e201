/*
 * Holds a date filter whose from/to range is either computed from a relative period kind or set by
 * hand, and exposes that range as display text, as a transfer object and as a test against a date
 * string. Setting the period kind recomputes the range through the static DeterminarRangoFecha.
 * That method reads the week-start day and day-start minute offset, which are static and so shared
 * by all instances. Setting either bound directly switches the kind back to Manual and marks the
 * filter loaded. The loaded flag gates the display text, ToString and IsMatch. Reset clears only
 * that flag and leaves the last range in place.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Selriro.MileVex.BrDc;
using Selriro.MileVex.UiBrDc;

namespace Selriro.MileVex.UiBr
{
  [Serializable()]
  public class FltFecha : IFlt
  {
    [DataMemberAttribute()]
    private string mivcod;

    [DataMemberAttribute()]
    private string mivnom;

    [DataMemberAttribute()]
    private ePopularidadFlt miePopularidadFlt;

    [DataMemberAttribute()]
    private eTipoFltFecha mieTipoFltFecha;

    [DataMemberAttribute()]
    private bool mivblnCargado;

    /// <summary>
    /// Week start day, numbered like DayOfWeek (0 is Sunday, 6 is Saturday). The static constructor
    /// sets it to 1, Monday, and as a static it applies to every instance at once.
    /// </summary>
    public static Int16 ivnroDiaIniSem { get; set; }
    /// <summary>
    /// Minutes added to midnight to move where a day begins for the day, week, month and year
    /// kinds; the last-N-hours kinds ignore it. With 360, Hoy starts at 06:00 today. It is 0 unless
    /// set.
    /// </summary>
    public static Int16 ivnroMinIniDia { get; set; }
    /// <summary>
    /// Reads the local clock at call time, so a stored range stays fixed until the kind is set
    /// again. Current periods are open-ended with DateTime.MaxValue as the upper bound. Past
    /// periods end one second before the next period starts. Manual and any other unlisted kind
    /// fall to the default branch and get the full MinValue..MaxValue range.
    /// </summary>
    public static void DeterminarRangoFecha(eTipoFltFecha vieTipoFltFecha, out DateTime rivdtmDesde, out DateTime rivdtmHasta)
    {
      switch (vieTipoFltFecha)
      {
        case eTipoFltFecha.Hoy:
          rivdtmDesde = DateTime.Today.AddMinutes(ivnroMinIniDia);
          rivdtmHasta = DateTime.MaxValue;
          break;
        case eTipoFltFecha.Ayer:
          // With offset 360 and today the 10th, the range is the 9th at 06:00:00 to the 10th at
          // 05:59:59.
          rivdtmDesde = DateTime.Today.AddDays(-1).AddMinutes(ivnroMinIniDia);
          rivdtmHasta = DateTime.Today.AddMinutes(ivnroMinIniDia).AddSeconds(-1);
          break;
        case eTipoFltFecha.EstaSemana:
          // Days back to the last week start, 0 to 6, so a Sunday with weeks from Monday goes back 6.
          rivdtmDesde = DateTime.Today.AddDays(-(((int)DateTime.Now.DayOfWeek - ivnroDiaIniSem + 7) % 7)).AddMinutes(ivnroMinIniDia);
          rivdtmHasta = DateTime.MaxValue;
          break;
        case eTipoFltFecha.SemanaPasada:
          // The 7 days before this week's start as EstaSemana computes it (ivnroDiaIniSem, at the
          // day-start offset): from that start minus 7 days to one second before that start.
          rivdtmDesde = DateTime.Today.AddDays(-(((int)DateTime.Now.DayOfWeek - ivnroDiaIniSem + 7) % 7) - 7).AddMinutes(ivnroMinIniDia);
          rivdtmHasta = rivdtmDesde.AddDays(7).AddSeconds(-1);
          break;
        case eTipoFltFecha.EsteMes:
          rivdtmHasta = DateTime.MaxValue;
          rivdtmDesde = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)).AddMinutes(ivnroMinIniDia);
          break;
        case eTipoFltFecha.MesPasado:
          DateTime ldtmHoy = DateTime.Today;
          DateTime ldtmFirstOfMonth = new DateTime(ldtmHoy.Year, ldtmHoy.Month, 1);
          // AddMonths(-1) on the first of the month crosses year ends. In January the range runs
          // from the first of December of the previous year, plus the offset, up to one second
          // before the first of January, plus the offset.
          rivdtmDesde = ldtmFirstOfMonth.AddMonths(-1).AddMinutes(ivnroMinIniDia);
          rivdtmHasta = ldtmFirstOfMonth.AddMinutes(ivnroMinIniDia).AddSeconds(-1);
          break;
        case eTipoFltFecha.EsteAnio:
          rivdtmDesde = (new DateTime(DateTime.Now.Year, 1, 1)).AddMinutes(ivnroMinIniDia);
          rivdtmHasta = DateTime.MaxValue;
          break;
        case eTipoFltFecha.AnioPasado:
          // One second before this year's first of January at the offset; the lower bound is the
          // same instant one year earlier.
          rivdtmHasta = (new DateTime(DateTime.Now.Year, 1, 1)).AddMinutes(ivnroMinIniDia).AddSeconds(-1);
          rivdtmDesde = (new DateTime(DateTime.Now.Year - 1, 1, 1)).AddMinutes(ivnroMinIniDia);
          break;
        case eTipoFltFecha.Ultimas8hrs:
          // The last-N-hours kinds count back from the current time with no day offset, so each
          // call gives a different lower bound.
          rivdtmDesde = DateTime.Now.AddHours(-8);
          rivdtmHasta = DateTime.MaxValue;
          break;
        case eTipoFltFecha.Ultimas12hrs:
          rivdtmDesde = DateTime.Now.AddHours(-12);
          rivdtmHasta = DateTime.MaxValue;
          break;
        case eTipoFltFecha.Ultimas24hrs:
          rivdtmDesde = DateTime.Now.AddHours(-24);
          rivdtmHasta = DateTime.MaxValue;
          break;
        default:
          rivdtmHasta = DateTime.MaxValue;
          rivdtmDesde = DateTime.MinValue;
          break;
      }
    }

    static FltFecha()
    {
      ivnroDiaIniSem = 1;
    }

    /// <summary>
    /// Not serialized, so it is null after deserialization until the host is assigned again.
    /// </summary>
    [NonSerialized()]
    public IFltHost mioFltHost = null;

    [DataMemberAttribute()]
    private bool mivblnDistinct = false;

    [DataMemberAttribute()]
    private bool mivblnFechaSinHora = false;

    [DataMemberAttribute()]
    private IFlt[] maoFltDependientes = null;

    [DataMemberAttribute()]
    private DateTime mivdtmDesde = DateTime.MinValue;

    [DataMemberAttribute()]
    private DateTime mivdtmHasta = DateTime.MaxValue;


    private FltFecha() { }
    /// <summary>
    /// A new filter is Manual and not loaded. Its range is MinValue..MaxValue from the field
    /// initializers.
    /// </summary>
    public FltFecha(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt)
    {
      mivcod = vivcod;
      mivnom = vivnom;
      mieTipoFltFecha = eTipoFltFecha.Manual;
      mivblnCargado = false;
      miePopularidadFlt = viePopularidadFlt;
    }

    public FltFecha(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, bool vivblnDistinct)
      : this(vivcod, vivnom, viePopularidadFlt)
    {
      mivblnDistinct = vivblnDistinct;
    }

    public String ivcod
    {
      get { return mivcod; } set { mivcod = value; }
    }
    public String ivnom
    {
      get { return mivnom; } set { mivnom = value; }
    }

    public void AddDependientes(IFlt[] vaoFlts)
    {
      // Replaces the whole set and keeps a reference to the caller's array.
      maoFltDependientes = vaoFlts;
    }

    public void AddDependiente(IFlt vioFlt)
    {
      // Builds a new array on every add, so an array returned earlier by aoFltDependientes does
      // not change when more are added.
      if (maoFltDependientes==null) maoFltDependientes = new IFlt[] { vioFlt };
      else {
        System.Collections.Generic.List<IFlt> loAoFltDependientes = new System.Collections.Generic.List < IFlt > (maoFltDependientes);
        loAoFltDependientes.Add(vioFlt);
        maoFltDependientes = loAoFltDependientes.ToArray();
      }
    }

    public IFlt[] aoFltDependientes { get { return maoFltDependientes; } }

    public Boolean ivblnDistinct { get { return mivblnDistinct; } }

    public System.Boolean ivblnCargado { get { return mivblnCargado; } }
    public System.Boolean ivblnFechaSinHora { get { return mivblnFechaSinHora; } set { mivblnFechaSinHora = value; } }

    public eTipoFlt ieTipoFlt { get { return eTipoFlt.Fecha; } }
    /// <summary>
    /// Empty when not loaded. A single value when both bounds are equal; otherwise "[from]-[to]",
    /// using the short date format "d" when the time part is hidden. The current culture is used
    /// throughout.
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
          if (mivdtmDesde == mivdtmHasta)
          {
            return mivdtmDesde.ToString();
          }
          else
          {
            StringBuilder lsb = new StringBuilder();
            if (mivblnFechaSinHora)
            {
              lsb.Append("[" + mivdtmDesde.ToString("d") + "]-");
              lsb.Append("[" + mivdtmHasta.ToString("d") + "]");
            }
            else
            {
              lsb.Append("[" + mivdtmDesde.ToString() + "]-");
              lsb.Append("[" + mivdtmHasta.ToString() + "]");
            }
            return lsb.ToString();
          }
        }
      }
    }

    /// <summary>
    /// Always the EntreTms kind with two sortable strings, yyyyMMddHHmmss or yyyyMMdd when
    /// FechaSinHora is set. The loaded flag is not checked here, so a filter that was never set
    /// sends its MinValue and MaxValue.
    /// </summary>
    public DcFlt ioDcFlt
    {
      get
      {
        DcFlt lioDcFlt = new DcFlt();
        lioDcFlt.ivcod = mivcod;
        lioDcFlt.ieTipoDcFlt = eTipoDcFlt.EntreTms;
        lioDcFlt.avstr = new System.String[2];
        if (!mivblnFechaSinHora)
        {
          lioDcFlt.avstr[0] = mivdtmDesde.ToString("yyyyMMddHHmmss");
          lioDcFlt.avstr[1] = mivdtmHasta.ToString("yyyyMMddHHmmss");
        }
        else
        {
          lioDcFlt.avstr[0] = mivdtmDesde.ToString("yyyyMMdd");
          lioDcFlt.avstr[1] = mivdtmHasta.ToString("yyyyMMdd");
        }
        return lioDcFlt;
      }
    }

    public eTipoFltFecha ieTipoFltFecha
    {
      get
      {
        return mieTipoFltFecha;
      }
      set
      {
        mieTipoFltFecha = value;
        // Every kind except Manual counts as loaded. Choosing Manual also resets the range to
        // MinValue..MaxValue through the default branch.
        mivblnCargado = eTipoFltFecha.Manual != mieTipoFltFecha;
        DeterminarRangoFecha(mieTipoFltFecha, out mivdtmDesde, out mivdtmHasta);
      }
    }
    public ePopularidadFlt iePopularidadFlt { get { return miePopularidadFlt; } set { miePopularidadFlt = value; } }
    public DateTime ivdtmDesde
    {
      get
      {
        return mivdtmDesde;
      }
      set
      {
        mivdtmDesde = value;
        // Only this bound changes; the other keeps its old value, which may be an open MinValue or
        // MaxValue.
        mieTipoFltFecha = eTipoFltFecha.Manual;
        mivblnCargado = true;
      }
    }
    public DateTime ivdtmHasta
    {
      get
      {
        return mivdtmHasta;
      }
      set
      {
        mivdtmHasta = value;
        mieTipoFltFecha = eTipoFltFecha.Manual;
        mivblnCargado = true;
      }
    }

    public IFltHost ioFltHost { get => mioFltHost; set => mioFltHost = value; }

    public void Reset()
    {
      mivblnCargado = false;
    }

    public void Clonar(FltFecha lio)
    {
      // The fields are copied directly, so the copy keeps the source's kind and loaded state.
      mieTipoFltFecha = lio.ieTipoFltFecha;
      mivdtmDesde = lio.ivdtmDesde;
      mivdtmHasta = lio.ivdtmHasta;
      mivblnCargado = lio.ivblnCargado;
    }

    public IFlt NuevaInstancia()
    {
      // The new filter is unloaded and Manual. Range and kind reach it only through a later Clonar
      // call.
      FltFecha lioFltFecha = new FltFecha(mivcod, mivnom, miePopularidadFlt, mivblnDistinct);
      return lioFltFecha;
    }

    public void Clonar(IFlt lio)
    {
      // The cast throws InvalidCastException for any IFlt that is not a FltFecha.
      Clonar((FltFecha)lio);
    }

    public override String ToString()
    {
      if (ivblnCargado)
      {
        return String.Format("{0}:{1}", ivnom, ivstrValorCargado);
      }
      else
      {
        return ivnom;
      }
    }

    /// <summary>
    /// Parses with DateTime.TryParse in the current culture and compares inclusively at both ends.
    /// Text that cannot be parsed, or an unloaded filter, gives false.
    /// </summary>
    public bool IsMatch(string vivstr)
    {
      if (!ivblnCargado) return false;
      DateTime ldtmval;
      if (DateTime.TryParse(vivstr, out ldtmval))
      {
        return ldtmval >= mivdtmDesde && ldtmval <= mivdtmHasta;
      }
      return false;
    }
  }
}
