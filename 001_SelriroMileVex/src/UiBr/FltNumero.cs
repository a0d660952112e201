/*
 * Holds a numeric filter whose comparison kind decides how many numbers the mavval array holds and
 * how they are read, displayed and sent. The kinds are fixed value, excluded value, open or closed
 * bounds, interval, excluded interval, list and excluded list. Setting the kind resizes the array
 * to one or two slots and keeps the first value. The typed value setters check the kind before
 * writing and mark the filter loaded. An optional dictionary from short codes to labels turns the
 * numbers into labels in the display text, and it is what IsMatch compares a label against;
 * without the dictionary IsMatch always returns false. ioDcFlt writes the numbers in invariant
 * culture under a transfer code chosen per kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using Selriro.MileVex.BrDc;

namespace Selriro.MileVex.UiBr
{
  [Serializable()]
  public class FltNumero : IFlt
  {
    [DataMemberAttribute()]
    private string mivcod;

    [DataMemberAttribute()]
    private string mivnom;

    /// <summary>
    /// One slot for the single-value and bound kinds, two for the interval kinds, and one or more
    /// for the list kinds. The base constructor starts it with one slot holding 0.
    /// </summary>
    [DataMemberAttribute()]
    private double[] mavval;

    [DataMemberAttribute()]
    private eTipoFltNumero mieTipoFltNumero;

    [DataMemberAttribute()]
    private ePopularidadFlt miePopularidadFlt;

    [DataMemberAttribute()]
    private bool mivblnCargado;


    [NonSerialized()]
    public IFltHost mioFltHost = null;

    /// <summary>
    /// In the shown code this is only stored, returned, and passed on by NuevaInstancia.
    /// </summary>
    [DataMemberAttribute()]
    private string mivnomFullyQNameOfVSelCol = null;

    /// <summary>
    /// Maps codes to labels. Each number is rounded with Convert.ToInt16 before it is looked up
    /// here.
    /// </summary>
    [DataMemberAttribute()]
    private Dictionary<short, string> mcoEnumItems = null;

    [DataMemberAttribute()]
    private bool mivblnDistinct = false;

    [DataMemberAttribute()]
    private IFlt[] maoFltDependientes = null;

    /// <summary>
    /// Every other constructor chains to this one. The filter starts as ValorFijo, not loaded, with
    /// a single value of 0.
    /// </summary>
    public FltNumero(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt)
    {
      mivcod = vivcod;
      mivnom = vivnom;
      mieTipoFltNumero = eTipoFltNumero.ValorFijo;
      mivblnCargado = false;
      miePopularidadFlt = viePopularidadFlt;
      mavval = new double[1];
    }

    public FltNumero(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, string vivnomFullyQNameOfVSelCol)
      : this(vivcod, vivnom, viePopularidadFlt)
    {
      mivnomFullyQNameOfVSelCol = vivnomFullyQNameOfVSelCol;
    }

    public FltNumero(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, string vivnomFullyQNameOfVSelCol, bool vivblnDistinct)
      : this(vivcod, vivnom, viePopularidadFlt, vivnomFullyQNameOfVSelCol)
    {
      mivblnDistinct = vivblnDistinct;
    }

    public FltNumero(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, Dictionary<short, string> vcoEnumItems)
      : this(vivcod, vivnom, viePopularidadFlt)
    {
      mcoEnumItems = vcoEnumItems;
    }

    public FltNumero(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, Dictionary<short, string> vcoEnumItems, bool vivblnDistinct)
      : this(vivcod, vivnom, viePopularidadFlt, vcoEnumItems)
    {
      mivblnDistinct = vivblnDistinct;
    }

    public FltNumero(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, string vivnomFullyQNameOfVSelCol, Dictionary<short, string> vcoEnumItems)
      : this(vivcod, vivnom, viePopularidadFlt, vivnomFullyQNameOfVSelCol)
    {
      mcoEnumItems = vcoEnumItems;
    }

    public FltNumero(string vivcod, string vivnom, ePopularidadFlt viePopularidadFlt, string vivnomFullyQNameOfVSelCol, Dictionary<short, string> vcoEnumItems, bool vivblnDistinct)
      : this(vivcod, vivnom, viePopularidadFlt, vivnomFullyQNameOfVSelCol, vcoEnumItems)
    {
      mivblnDistinct = vivblnDistinct;
    }

    public String ivcod { get { return mivcod; } set { mivcod = value; } }
    public String ivnom { get { return mivnom; } set { mivnom = value; } }

    public void AddDependientes(IFlt[] vaoFlts)
    {
      maoFltDependientes = vaoFlts;
    }

    public void AddDependiente(IFlt vioFlt)
    {
      if (maoFltDependientes==null) maoFltDependientes = new IFlt[] { vioFlt };
      else {
        List<IFlt> loAoFltDependientes = new List<IFlt>(maoFltDependientes);
        loAoFltDependientes.Add(vioFlt);
        maoFltDependientes = loAoFltDependientes.ToArray();
      }
    }

    public IFlt[] aoFltDependientes { get { return maoFltDependientes; } }

    public System.String ivnomFullyQNameOfVSelCol { get { return mivnomFullyQNameOfVSelCol; } }
    public bool ivblnDistinct { get { return mivblnDistinct; } }
    public System.Collections.Generic.Dictionary<short, string> coEnumItems { get { return mcoEnumItems; } }
    public Boolean ivblnCargado { get { return mivblnCargado; } }
    public eTipoFlt ieTipoFlt { get { return eTipoFlt.Numero; } }
    /// <summary>
    /// Each kind prefixes its operator symbol to the value. With a dictionary, the value is rounded
    /// by Convert.ToInt16, which rounds half to even, and shown as its label. For example, 3 with
    /// {3:"Alta"} under LimiteInferiorCerrado shows "&gt;= Alta". A rounded code missing from the
    /// dictionary throws KeyNotFoundException.
    /// </summary>
    public String ivstrValorCargado
    {
      get
      {
        if (!mivblnCargado)
        { 
          return "";
        }
        else
        {
          if (eTipoFltNumero.ValorFijo == mieTipoFltNumero) {
            if (mcoEnumItems == null)
            {
              return mavval[0].ToString();
            }
            else
            {
              return mcoEnumItems[Convert.ToInt16(mavval[0])];
            }
          }

          else if (eTipoFltNumero.ValorFijoExcluido == mieTipoFltNumero)
          {
            if (mcoEnumItems == null)
            {
              return "<> " + mavval[0].ToString();
            }
            else
            {
              return "<> " + mcoEnumItems[Convert.ToInt16(mavval[0])];
            }
          }

          else if (eTipoFltNumero.LimiteSuperiorAbierto == mieTipoFltNumero)
          {
            if (mcoEnumItems == null)
            {
              return "< " + mavval[0].ToString();
            }
            else
            {
              return "< " + mcoEnumItems[Convert.ToInt16(mavval[0])];
            }
          }

          else if (eTipoFltNumero.LimiteSuperiorCerrado == mieTipoFltNumero)
          {
            if (mcoEnumItems == null)
            {
              return "<= " + mavval[0].ToString();
            }
            else
            {
              return "<= " + mcoEnumItems[Convert.ToInt16(mavval[0])];
            }
          }

          else if (eTipoFltNumero.LimiteInferiorAbierto == mieTipoFltNumero)
          {
            if (mcoEnumItems == null)
            {
              return "> " + mavval[0].ToString();
            }
            else
            {
              return "> " + mcoEnumItems[Convert.ToInt16(mavval[0])];
            }
          }

          else if (eTipoFltNumero.LimiteInferiorCerrado == mieTipoFltNumero)
          {
            if (mcoEnumItems == null)
            {
              return ">= " + mavval[0].ToString();
            }
            else
            {
              return ">= " + mcoEnumItems[Convert.ToInt16(mavval[0])];
            }
          }

          else if (eTipoFltNumero.Intervalo == mieTipoFltNumero)
          {
            StringBuilder lsb = new StringBuilder();
            if (mcoEnumItems == null)
            {
              lsb.Append("[" + mavval[0].ToString() + "]-");
              lsb.Append("[" + mavval[1].ToString() + "]");
            }
            else
            {
              lsb.Append("[" + mcoEnumItems[Convert.ToInt16(mavval[0])] + "]-");
              lsb.Append("[" + mcoEnumItems[Convert.ToInt16(mavval[1])] + "]");
            }
            return lsb.ToString();
          }

          else
          {
            // Lista, ListaExcluida and every kind not matched above, IntervaloExcluido among them,
            // end up here. Each value is printed in its own brackets with no separator, so
            // ListaExcluida holding 1 and 4 shows "<>[1][4]".
            StringBuilder lsb = new StringBuilder();
            if (eTipoFltNumero.ListaExcluida == mieTipoFltNumero)
            {
              lsb.Append("<>");
            }
            for (int lnroPos = 0; lnroPos < mavval.Length; lnroPos++)
            {
              if (mcoEnumItems == null)
              {
                lsb.Append("[" + mavval[lnroPos].ToString() + "]");
              }
              else
              {
                lsb.Append("[" + mcoEnumItems[Convert.ToInt16(mavval[lnroPos])] + "]");
              }
            }
            return lsb.ToString();
          }
        }
      }
    }

    /// <summary>
    /// Transfer form: each numeric kind is sent as the eTipoDcFlt code that the data server
    /// agrees on for it.
    /// </summary>
    public DcFlt ioDcFlt
    {
      get
      {
        // The "G" format with InvariantCulture writes the decimal separator as a period whatever
        // the user's culture, so 1234.5 is sent as "1234.5". The loaded flag is not checked here.
        DcFlt lioDcFlt = new DcFlt();
        lioDcFlt.ivcod = mivcod;
        switch (mieTipoFltNumero)
        {
          case eTipoFltNumero.ValorFijo:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.NumIgual;
            lioDcFlt.avstr = new String[1];
            lioDcFlt.avstr[0] = mavval[0].ToString("G", CultureInfo.InvariantCulture);
            break;
          case eTipoFltNumero.ValorFijoExcluido:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.NumExcluido;
            lioDcFlt.avstr = new String[1];
            lioDcFlt.avstr[0] = mavval[0].ToString("G", CultureInfo.InvariantCulture);
            break;
          case eTipoFltNumero.LimiteInferiorAbierto:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.NumMin;
            lioDcFlt.avstr = new String[1];
            lioDcFlt.avstr[0] = mavval[0].ToString("G", CultureInfo.InvariantCulture);
            break;
          case eTipoFltNumero.LimiteSuperiorAbierto:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.NumMax;
            lioDcFlt.avstr = new String[1];
            lioDcFlt.avstr[0] = mavval[0].ToString("G", CultureInfo.InvariantCulture);
            break;
          case eTipoFltNumero.LimiteInferiorCerrado:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.NumMinIncluidoValor;
            lioDcFlt.avstr = new String[1];
            lioDcFlt.avstr[0] = mavval[0].ToString("G", CultureInfo.InvariantCulture);
            break;
          case eTipoFltNumero.LimiteSuperiorCerrado:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.NumMaxIncluidoValor;
            lioDcFlt.avstr = new String[1];
            lioDcFlt.avstr[0] = mavval[0].ToString("G", CultureInfo.InvariantCulture);
            break;
          case eTipoFltNumero.Intervalo:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.EntreNum;
            lioDcFlt.avstr = new String[2];
            lioDcFlt.avstr[0] = mavval[0].ToString("G", CultureInfo.InvariantCulture);
            lioDcFlt.avstr[1] = mavval[1].ToString("G", CultureInfo.InvariantCulture);
            break;
          case eTipoFltNumero.IntervaloExcluido:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.EntreNumExcluidos;
            lioDcFlt.avstr = new String[2];
            lioDcFlt.avstr[0] = mavval[0].ToString("G", CultureInfo.InvariantCulture);
            lioDcFlt.avstr[1] = mavval[1].ToString("G", CultureInfo.InvariantCulture);
            break;
          case eTipoFltNumero.Lista:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.ArrayNum;
            lioDcFlt.avstr = new String[mavval.Length];
            for (int lnroPos = 0; lnroPos < mavval.Length; lnroPos++)
            {
              lioDcFlt.avstr[lnroPos] = mavval[lnroPos].ToString("G", CultureInfo.InvariantCulture);
            }
            break;
          case eTipoFltNumero.ListaExcluida:
            lioDcFlt.ieTipoDcFlt = eTipoDcFlt.ArrayNumExcluidos;
            lioDcFlt.avstr = new String[mavval.Length];
            for (int lnroPos = 0; lnroPos < mavval.Length; lnroPos++)
            {
              lioDcFlt.avstr[lnroPos] = mavval[lnroPos].ToString("G", CultureInfo.InvariantCulture);
            }
            break;
          default:
            // Reached only by a kind with no case above.
            throw new Exception("eTipoFltNumero no hallado!");
        }
        return lioDcFlt;
      }
    }

    public eTipoFltNumero ieTipoFltNumero
    {
      get
      {
        return mieTipoFltNumero;
      }
      set
      {
        // The loaded flag is left alone. Moving from one value to an interval keeps that value as
        // the lower bound and sets the upper bound to 0. A list [4,7,9] switched to Intervalo
        // becomes [4,0], and an interval switched back to ValorFijo keeps only its lower bound.
        mieTipoFltNumero = value;

        if (mieTipoFltNumero == eTipoFltNumero.Intervalo || mieTipoFltNumero == eTipoFltNumero.IntervaloExcluido)
        {
          // asegurarse que el array tiene al menos dos elementos
          if (mavval.Length == 1)
          {
            double ldblval1 = mavval[0];
            mavval = new double[2];
            mavval[0] = ldblval1;
          }
            // asegurarse que el array tenga solamente dos elementos
          if (mavval.Length > 2)
          {
            double ldblval1 = mavval[0];
            mavval = new double[2];
            mavval[0] = ldblval1;
          }
        }
        else
        {
          // asegurarse que el array no tenga mas de un elemento
          if (mavval.Length > 1)
          {
            double ldblval1 = mavval[0];
            mavval = new double[1];
            mavval[0] = ldblval1;
          }
        }
      }
    }
    public ePopularidadFlt iePopularidadFlt { get { return miePopularidadFlt; } set { miePopularidadFlt = value; } }
    /// <summary>
    /// Only the six single-value kinds use slot 0 here. Reading under an interval or list kind
    /// gives NaN, and writing under one throws ApplicationException.
    /// </summary>
    public double ivval
    {
      get
      {
        if (eTipoFltNumero.ValorFijo == mieTipoFltNumero ||
            eTipoFltNumero.ValorFijoExcluido == mieTipoFltNumero ||
            eTipoFltNumero.LimiteInferiorAbierto == mieTipoFltNumero ||
            eTipoFltNumero.LimiteInferiorCerrado == mieTipoFltNumero ||
            eTipoFltNumero.LimiteSuperiorAbierto  == mieTipoFltNumero ||
            eTipoFltNumero.LimiteSuperiorCerrado == mieTipoFltNumero )
        {
          return mavval[0];
        }
        return Double.NaN;
      }
      set
      {

        if (eTipoFltNumero.ValorFijo == mieTipoFltNumero ||
            eTipoFltNumero.ValorFijoExcluido == mieTipoFltNumero ||
            eTipoFltNumero.LimiteInferiorAbierto == mieTipoFltNumero ||
            eTipoFltNumero.LimiteInferiorCerrado == mieTipoFltNumero ||
            eTipoFltNumero.LimiteSuperiorAbierto == mieTipoFltNumero ||
            eTipoFltNumero.LimiteSuperiorCerrado == mieTipoFltNumero)
        {
          mavval[0] = value;
        }
        else
        {
          throw new ApplicationException("El tipo de filtro no esta asignado como 'Valor Fijo', no se puede ingresar un valor independiente.");
        }

        mivblnCargado = true;
      }
    }
    /// <summary>
    /// Slot 0 holds the lower bound for both the lower-bound kinds and the interval kinds. Any
    /// other kind reads NaN and throws on write.
    /// </summary>
    public double ivvalDesde
    {
      get
      {
        if (eTipoFltNumero.LimiteInferiorAbierto != mieTipoFltNumero &&
            eTipoFltNumero.LimiteInferiorCerrado != mieTipoFltNumero &&
            eTipoFltNumero.Intervalo != mieTipoFltNumero &&
            eTipoFltNumero.IntervaloExcluido != mieTipoFltNumero)
          return Double.NaN;
        else
          return mavval[0];
      }
      set
      {
        if (eTipoFltNumero.LimiteInferiorAbierto != mieTipoFltNumero &&
            eTipoFltNumero.LimiteInferiorCerrado != mieTipoFltNumero &&
            eTipoFltNumero.Intervalo != mieTipoFltNumero &&
            eTipoFltNumero.IntervaloExcluido != mieTipoFltNumero)
          throw new ApplicationException("El tipo de filtro no esta asignado como 'Intervalo', no se puede ingresar un valor Desde.");
        mavval[0] = value;
        mivblnCargado = true;
      }
    }
    /// <summary>
    /// The upper-bound kinds keep their single value in slot 0, while the interval kinds use slot
    /// 1. For Intervalo [2,8], this returns 8.
    /// </summary>
    public double ivvalHasta
    {
      get
      {
        if (eTipoFltNumero.LimiteSuperiorAbierto != mieTipoFltNumero &&
            eTipoFltNumero.LimiteSuperiorCerrado != mieTipoFltNumero &&
            eTipoFltNumero.Intervalo != mieTipoFltNumero &&
            eTipoFltNumero.IntervaloExcluido != mieTipoFltNumero)
          return Double.NaN;
        else if (eTipoFltNumero.Intervalo == mieTipoFltNumero || eTipoFltNumero.IntervaloExcluido == mieTipoFltNumero)
          return mavval[1];
        else
          return mavval[0];
      }
      set
      {
        if (eTipoFltNumero.LimiteSuperiorAbierto != mieTipoFltNumero &&
            eTipoFltNumero.LimiteSuperiorCerrado != mieTipoFltNumero &&
            eTipoFltNumero.Intervalo != mieTipoFltNumero &&
            eTipoFltNumero.IntervaloExcluido != mieTipoFltNumero)
          throw new ApplicationException("El tipo de filtro no esta asignado como 'Intervalo', no se puede ingresar un valor Hasta.");
        if (eTipoFltNumero.Intervalo == mieTipoFltNumero || eTipoFltNumero.IntervaloExcluido == mieTipoFltNumero)
          mavval[1] = value;
        else
          mavval[0] = value;
        mivblnCargado = true;
      }
    }
    /// <summary>
    /// An empty array throws. A kind other than Lista or ListaExcluida is switched to Lista
    /// directly, without the resizing setter. The array is stored by reference and the getter
    /// returns it too, so later changes a caller makes to it change the filter.
    /// </summary>
    public double[] avval
    {
      get
      {
        return mavval;
      }
      set
      {
        if (value != null)
        {
          if (value.Length == 0) throw new ApplicationException("Array cannot have 0 elements!");
        }
        if (eTipoFltNumero.Lista != mieTipoFltNumero &&
            eTipoFltNumero.ListaExcluida != mieTipoFltNumero)
        {
          mieTipoFltNumero = eTipoFltNumero.Lista;
        }
        mavval = value;
        mivblnCargado = true;
      }
    }

    public IFltHost ioFltHost { get => mioFltHost; set => mioFltHost = value; }

    public void Reset()
    {
      mivblnCargado = false;
    }

    /// <summary>
    /// Copies the values into a new array, so changes to the source do not reach the copy. The kind
    /// is assigned directly, so the source's array length is kept as is. The dictionary is shared
    /// by reference; code, name, column name and the distinct flag are left unchanged.
    /// </summary>
    public void Clonar(FltNumero lio)
    {
      mavval = new Double[lio.avval.Length];
      lio.avval.CopyTo(mavval, 0);
      mieTipoFltNumero = lio.ieTipoFltNumero;
      mcoEnumItems = lio.coEnumItems;
      mivblnCargado = lio.ivblnCargado;
    }

    /// <summary>
    /// Builds an unloaded ValorFijo filter with the same configuration, sharing the same
    /// dictionary. Values come only from a later Clonar call.
    /// </summary>
    public IFlt NuevaInstancia()
    {
      FltNumero lioFltNumero =
      new FltNumero(mivcod, mivnom, miePopularidadFlt, mivnomFullyQNameOfVSelCol, mcoEnumItems, mivblnDistinct);
      return lioFltNumero;
    }

    public void Clonar(IFlt lio)
    {
      Clonar((FltNumero)lio);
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
    /// The argument is a label, not a number. ValorFijo and ValorFijoExcluido compare the label of
    /// the stored value with it. The range kinds find the first dictionary entry whose label
    /// matches and compare that entry's key with the bounds. With {1:"Baja",2:"Media",3:"Alta"} and
    /// LimiteSuperiorCerrado at 2, "Media" gives true, while "Alta" and an unknown label give
    /// false.
    /// </summary>
    public bool IsMatch(string vivstr)
    {
      if (mcoEnumItems == null) return false;
      if (!mivblnCargado)
      {
        return false;
      }
      else
      {
        if (eTipoFltNumero.ValorFijo == mieTipoFltNumero)
        {
          // Rounds the stored value to a code and throws KeyNotFoundException if that code is not
          // in the dictionary.
          return mcoEnumItems[Convert.ToInt16(mavval[0])] == vivstr;
        }

        else if (eTipoFltNumero.ValorFijoExcluido == mieTipoFltNumero)
        {
          return mcoEnumItems[Convert.ToInt16(mavval[0])] != vivstr;
        }

        else if (eTipoFltNumero.LimiteSuperiorAbierto == mieTipoFltNumero)
        {
          foreach (var lkvp in mcoEnumItems) { if (lkvp.Value == vivstr) { return lkvp.Key < mavval[0]; } }
        }

        else if (eTipoFltNumero.LimiteSuperiorCerrado == mieTipoFltNumero)
        {
          foreach (var lkvp in mcoEnumItems) { if (lkvp.Value == vivstr) { return lkvp.Key <= mavval[0]; } }
        }

        else if (eTipoFltNumero.LimiteInferiorAbierto == mieTipoFltNumero)
        {
          foreach (var lkvp in mcoEnumItems) { if (lkvp.Value == vivstr) { return lkvp.Key > mavval[0]; } }
        }

        else if (eTipoFltNumero.LimiteInferiorCerrado == mieTipoFltNumero)
        {
          foreach (var lkvp in mcoEnumItems) { if (lkvp.Value == vivstr) { return lkvp.Key >= mavval[0]; } }
        }

        else if (eTipoFltNumero.Intervalo == mieTipoFltNumero)
        {
          // Both ends are inclusive: with [1,2], keys 1 and 2 match and key 3 does not.
          foreach (var lkvp in mcoEnumItems) { if (lkvp.Value == vivstr) { return lkvp.Key >= mavval[0] && lkvp.Key <= mavval[1]; } }
        }

        else if (eTipoFltNumero.IntervaloExcluido == mieTipoFltNumero)
        {
          // True only outside the closed interval, so with [1,2] only key 3 in the example
          // dictionary matches.
          foreach (var lkvp in mcoEnumItems) { if (lkvp.Value == vivstr) { return lkvp.Key < mavval[0] || lkvp.Key > mavval[1]; } }
        }
        else
        {
          // List kinds: true when any value rounds to the key of the name; ListaExcluida negates
          // this membership test.
          foreach (var lkvp in mcoEnumItems) { if (lkvp.Value == vivstr) { foreach (var ltmp in mavval) { if (Convert.ToInt16(ltmp) == lkvp.Key) return eTipoFltNumero.ListaExcluida != mieTipoFltNumero; } } }
          // Reached when no value matched the label, including when the label is not in the
          // dictionary at all. Lista then gives false and ListaExcluida gives true.
          return eTipoFltNumero.ListaExcluida == mieTipoFltNumero;
        }
        // Range kinds whose label is found in no dictionary entry end here as not matching.
        return false;
      }
    }
  }
}
