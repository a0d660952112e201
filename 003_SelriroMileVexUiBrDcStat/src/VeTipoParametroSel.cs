/*
 * Pairs each statistical parameter choice with its display name in a collection keyed by
 * eTipoParametro, and exposes the pairs as an Int16-to-name map built on the first read of
 * coEnumItems. A new collection, with labels freshly read from StatResources, is created on every
 * access to the static accessor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selriro.MileVex.UiBr ;

namespace Selriro.MileVex.UiBrDc.Stat
{
  public class VeTipoParametros: KeyedCollection<eTipoParametro,VeTipoParametro>, IVSelEnum
  {
    public static VeTipoParametros coVeTipoParametros
    {
      get
      {
        return(new VeTipoParametros());
      }
    }

    Dictionary<Int16, string> mcoEnumItems = null;

    internal VeTipoParametros()
    {

      this.Add(new VeTipoParametro(StatResources.Promedio
                      , eTipoParametro.Promedio));

      // The resource label and the enum member differ in name here: StdDev pairs with
      // DesvioEstandarLP, and StdDevDentro with DesvioEstandarCP.
      this.Add(new VeTipoParametro(StatResources.StdDev
                     , eTipoParametro.DesvioEstandarLP));

      this.Add(new VeTipoParametro(StatResources.StdDevDentro
                     , eTipoParametro.DesvioEstandarCP));


      // The four capability indices use fixed literal names, so unlike the three entries above
      // they do not change with StatResources.Culture.
      this.Add(new VeTipoParametro("Cp"
                     , eTipoParametro.Cp));


      this.Add(new VeTipoParametro("Pp"
                     , eTipoParametro.Pp));

      this.Add(new VeTipoParametro("Cpk"
                     , eTipoParametro.Cpk));

      this.Add(new VeTipoParametro("Ppk"
                     , eTipoParametro.Ppk));
    }

    protected override eTipoParametro GetKeyForItem(VeTipoParametro item)
    {
      return (item.ie); ;
    }

    public Dictionary<Int16, string> coEnumItems
    {
      get
      {
        if (this.mcoEnumItems == null)
        {
          this.mcoEnumItems = new Dictionary<Int16, string>();

          for (int i = 0; i < this.Count; i++)
          {
            // Keys are the enum values cast to Int16; since the collection already refuses
            // duplicate enum keys, this Add meets each enum value once.
            this.mcoEnumItems.Add((Int16)this[i].ie, this[i].ivnom);
          }
        }
        return (this.mcoEnumItems);
      }
    }



  }
  public class VeTipoParametro
  {

    string mivnom;
    eTipoParametro mie;

    internal VeTipoParametro(string vivnom
                            , eTipoParametro vie)
    {
      this.mivnom = vivnom;
      this.mie = vie;
    }

    public string ivnom
    {
      get { return (mivnom); }
    }

    public eTipoParametro ie
    {
      get { return (mie); }
    }

  }
}
