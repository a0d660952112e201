/*
 * Builds the same transformation choices as VeTipoTrfs in the same order but without
 * GaussianInvCdf, keyed by eTipoTrf, and exposes them through a lazily built Int16-to-name map.
 * Each read of the static accessor creates a new instance with labels read from StatResources at
 * that moment.
 */
using Selriro.MileVex.UiBr;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Selriro.MileVex.UiBrDc.Stat
{
  public class VeTipoTrfsNoEstadisticas : KeyedCollection<eTipoTrf, VeTipoTrf>, IVSelEnum
  {
    public static VeTipoTrfsNoEstadisticas coVeTipoTrfsNoEstadisticas
    {
      get
      {
        return (new VeTipoTrfsNoEstadisticas());
      }
    }

    Dictionary<Int16, string> mcoEnumItems = null;

    internal VeTipoTrfsNoEstadisticas()
    {
      this.Add(new VeTipoTrf(StatResources.Trf_SinTransformacion
                             , eTipoTrf.SinTransformacion));

      this.Add(new VeTipoTrf(StatResources.Trf_BoxCox
                             , eTipoTrf.BoxCox));

      this.Add(new VeTipoTrf(StatResources.Trf_Log
                , eTipoTrf.Log));

      this.Add(new VeTipoTrf(StatResources.Trf_Raiz
                   , eTipoTrf.Raiz));

      this.Add(new VeTipoTrf(StatResources.Trf_Potencia
                   , eTipoTrf.Potencia));

      this.Add(new VeTipoTrf(StatResources.Trf_ArcSin
                   , eTipoTrf.ArcSin));

      this.Add(new VeTipoTrf(StatResources.Trf_LogIt
                   , eTipoTrf.LogIt));

      this.Add(new VeTipoTrf(StatResources.Trf_Inversa
                   , eTipoTrf.Inversa));

      // The list ends here, so looking up eTipoTrf.GaussianInvCdf by key in this collection throws
      // KeyNotFoundException, unlike in VeTipoTrfs.
      this.Add(new VeTipoTrf(StatResources.Trf_TransformacionLineal
                   , eTipoTrf.TransformacionLineal));
    }

    protected override eTipoTrf GetKeyForItem(VeTipoTrf item)
    {
      // The enum value stored in each item is its key, so Contains and the key indexer work
      // directly with eTipoTrf values.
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
}
