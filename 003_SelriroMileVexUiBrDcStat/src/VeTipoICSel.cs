/*
 * Lists the selectable interval types (a point estimate, then 90, 95 and 99 levels, each as
 * two-sided, lower and upper variants) as localized label/enum pairs keyed by the eTipoIC value.
 * The static accessor builds a fresh collection whose constructor reads every label from
 * StatResources, and coEnumItems then flattens it into an Int16-to-label map built on first use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selriro.MileVex.UiBr ;

namespace Selriro.MileVex.UiBrDc.Stat
{
  public class VeTipoICs : KeyedCollection<eTipoIC,VeTipoIC>, IVSelEnum
  {
    public static VeTipoICs coVeTipoICs
    {
      get
      {
        // Each access constructs a new instance, so labels reflect the resource culture at that
        // moment and the coEnumItems cache is never shared between callers.
        return (  new VeTipoICs()) ;
      }
    }

    /// <summary>
    /// Stays null until coEnumItems is first read.
    /// </summary>
    Dictionary<Int16, string> mcoEnumItems = null;

    internal VeTipoICs()
    {

      // Insertion order here is the order seen through this[i] and by coEnumItems; adding a second
      // item whose eTipoIC is already present throws, because KeyedCollection rejects duplicate
      // keys.
      this.Add(new VeTipoIC(StatResources.EstimadorPuntual
                       , eTipoIC.EstimadorPuntual));


      this.Add(new VeTipoIC(StatResources.IC90
                       , eTipoIC.IC90));

      this.Add(new VeTipoIC(StatResources.IC90Menor
                       , eTipoIC.IC90Menor));

      this.Add(new VeTipoIC(StatResources.IC90Mayor
                       , eTipoIC.IC90Mayor));


      this.Add(new VeTipoIC(StatResources.IC95
                       , eTipoIC.IC95));

      this.Add(new VeTipoIC(StatResources.IC95Menor
                       , eTipoIC.IC95Menor));

      this.Add(new VeTipoIC(StatResources.IC95Mayor
                       , eTipoIC.IC95Mayor));


      this.Add(new VeTipoIC(StatResources.IC99
                       , eTipoIC.IC99));

      this.Add(new VeTipoIC(StatResources.IC99Menor
                       , eTipoIC.IC99Menor));

      this.Add(new VeTipoIC(StatResources.IC99Mayor
                       , eTipoIC.IC99Mayor));

    }

    protected override eTipoIC GetKeyForItem(VeTipoIC item)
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
            this.mcoEnumItems.Add((Int16)this[i].ie, this[i].ivnom);
          }
        }
        return (this.mcoEnumItems);
      }
    }



  }
  public class VeTipoIC
  {

    string mivnom;
    eTipoIC mie;

    internal VeTipoIC(string vivnom
                    , eTipoIC vie)
    {
      this.mivnom = vivnom;
      this.mie = vie;
    }

    public string ivnom
    {
      get { return (mivnom); }
    }

    public eTipoIC ie
    {
      get { return (mie); }
    }

  }

}
