/*
 * Lists the three eTipoVisibilidad choices as a collection keyed by the enum value, each paired
 * with display text from Resources.GlosarioToolsUi, in the same pattern as the date-filter list.
 * The two dictionary properties are filled on first read, cached per instance and ordered as the
 * constructor inserts the entries.
 */
using System.Collections.ObjectModel;

using Selriro.MileVex;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik
{
  public class VeTipoVisibilidads : KeyedCollection<Selriro.MileVex.UiBrDc.eTipoVisibilidad, VeTipoVisibilidad>, IVSelEnum
  {
    /// <summary>
    /// Builds a new collection on every read, so its cached dictionaries last only as long as the
    /// returned instance.
    /// </summary>
    public static VeTipoVisibilidads coVeTipoVisibilidads { get { return new VeTipoVisibilidads(); } }
    System.Collections.Generic.Dictionary<short, string> mcoEnumItems = null;
    System.Collections.Generic.Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

    internal VeTipoVisibilidads()
    {
      this.Add(new VeTipoVisibilidad(Resources.GlosarioToolsUi.eTipoRevisorVersion_Usua, Selriro.MileVex.UiBrDc.eTipoVisibilidad.Usua));
      this.Add(new VeTipoVisibilidad(Resources.GlosarioToolsUi.eTipoRevisorVersion_Grup, Selriro.MileVex.UiBrDc.eTipoVisibilidad.Grup));
      this.Add(new VeTipoVisibilidad(Resources.GlosarioToolsUi.UiBr_Todos, Selriro.MileVex.UiBrDc.eTipoVisibilidad.Todos));
    }

    protected override Selriro.MileVex.UiBrDc.eTipoVisibilidad GetKeyForItem(VeTipoVisibilidad item) { return item.ie; }

    public System.Collections.Generic.Dictionary<short, string> coEnumItems
    {
      get
      {
        if (mcoEnumItems == null)
        {
          mcoEnumItems = new System.Collections.Generic.Dictionary<short, string>();
          for (int i = 0; i < Count; i++)
          {
            // Dictionary.Add throws if two entries cast to the same short; the keyed collection
            // already rejects a repeated enum value.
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
            mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
          }
        }
        return mcoEnumNomDeEnumStrings;
      }
    }
  }

  public class VeTipoVisibilidad
  {
    private string mivnom;
    private Selriro.MileVex.UiBrDc.eTipoVisibilidad mie;

    internal VeTipoVisibilidad(string vivnom, Selriro.MileVex.UiBrDc.eTipoVisibilidad vie)
    {
      mivnom = vivnom;
      mie = vie;
    }
    public string ivnom
    {
      get
      {
        return mivnom;
      }
    }
    /// <summary>
    /// Returns the same text as ivnom; the two properties differ only in name.
    /// </summary>
    public string ivnomTitulo
    {
      get
      {
        return mivnom;
      }
    }
    public Selriro.MileVex.UiBrDc.eTipoVisibilidad ie
    {
      get
      {
        return mie;
      }
    }
  }

}
