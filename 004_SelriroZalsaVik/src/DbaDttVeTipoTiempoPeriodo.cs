/*
 * Lists the date-filter choices of eTipoFltFecha as a collection keyed by the enum value, each
 * paired with display text read from Resources.GlosarioToolsUi when the collection is built. The
 * constructor adds twelve entries in a fixed order, and index-based reads and both lookup
 * dictionaries follow that order. coEnumItems and coEnumNomDeEnumStrings build their dictionaries
 * from the entries on first read. They keep them in fields for later reads of the same instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Selriro.MileVex;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik
{
  public class VeTipoFltFechas : KeyedCollection<Selriro.MileVex.UiBrDc.eTipoFltFecha, VeTipoFltFecha>, IVSelEnum
  {
    /// <summary>
    /// Each read builds a new collection, so the cached dictionaries are never shared between two
    /// reads of this property; keep one instance to reuse them.
    /// </summary>
    public static VeTipoFltFechas coVeTipoFltFechas { get { return new VeTipoFltFechas(); } }
    System.Collections.Generic.Dictionary<short, string> mcoEnumItems = null;
    System.Collections.Generic.Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

    internal VeTipoFltFechas()
    {
      // KeyedCollection.Add throws ArgumentException on a repeated key, so each enum value may
      // appear only once in this list.
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroManual, Selriro.MileVex.UiBrDc.eTipoFltFecha.Manual));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroUlt8Hrs, Selriro.MileVex.UiBrDc.eTipoFltFecha.Ultimas8hrs));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroUlt12Hrs, Selriro.MileVex.UiBrDc.eTipoFltFecha.Ultimas12hrs));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroUlt24Hrs, Selriro.MileVex.UiBrDc.eTipoFltFecha.Ultimas24hrs));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroHoy, Selriro.MileVex.UiBrDc.eTipoFltFecha.Hoy));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroAyer, Selriro.MileVex.UiBrDc.eTipoFltFecha.Ayer));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroEstaSemana, Selriro.MileVex.UiBrDc.eTipoFltFecha.EstaSemana));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroSemanaPasada, Selriro.MileVex.UiBrDc.eTipoFltFecha.SemanaPasada));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroEsteMes, Selriro.MileVex.UiBrDc.eTipoFltFecha.EsteMes));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroMesPasado, Selriro.MileVex.UiBrDc.eTipoFltFecha.MesPasado));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroEsteAnio, Selriro.MileVex.UiBrDc.eTipoFltFecha.EsteAnio));
      this.Add(new VeTipoFltFecha(Resources.GlosarioToolsUi.UiBr_FiltroAnioPasado, Selriro.MileVex.UiBrDc.eTipoFltFecha.AnioPasado));
    }

    /// <summary>
    /// Keys each entry by its enum value, so this[eTipoFltFecha.Hoy] returns the entry whose text
    /// came from UiBr_FiltroHoy.
    /// </summary>
    protected override Selriro.MileVex.UiBrDc.eTipoFltFecha GetKeyForItem(VeTipoFltFecha item) { return item.ie; }

    public System.Collections.Generic.Dictionary<short, string> coEnumItems
    {
      get
      {
        // Built only on the first read, so entries added to the collection after that do not
        // appear in the returned dictionary.
        if (mcoEnumItems == null)
        {
          mcoEnumItems = new System.Collections.Generic.Dictionary<short, string>();
          for (int i = 0; i < Count; i++)
          {
            // The key is the enum value cast to short, so a member whose value is 3 gets key 3.
            mcoEnumItems.Add((short)this[i].ie, this[i].ivnom);
          }
        }
        return mcoEnumItems;
      }
    }

    public System.Collections.Generic.Dictionary<string, string> coEnumNomDeEnumStrings
    {
      get
      {
        if (mcoEnumNomDeEnumStrings == null)
        {
          mcoEnumNomDeEnumStrings = new System.Collections.Generic.Dictionary<string, string>();
          for (int i = 0; i < Count; i++)
          {
            // Keyed by the member name that ToString returns, so eTipoFltFecha.Hoy gives the key
            // "Hoy".
            mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
          }
        }
        return mcoEnumNomDeEnumStrings;
      }
    }
  }

  public class VeTipoFltFecha
  {
    private string mivnom;
    private Selriro.MileVex.UiBrDc.eTipoFltFecha mie;

    internal VeTipoFltFecha(string vivnom, Selriro.MileVex.UiBrDc.eTipoFltFecha vie)
    {
      mivnom = vivnom;
      mie = vie;
    }
    /// <summary>
    /// Returns the same text as ivnom.
    /// </summary>
    public string ivnomTitulo
    {
      get
      {
        return mivnom;
      }
    }
    public string ivnom
    {
      get
      {
        return mivnom;
      }
    }
    public Selriro.MileVex.UiBrDc.eTipoFltFecha ie
    {
      get
      {
        return mie;
      }
    }
  }

}
