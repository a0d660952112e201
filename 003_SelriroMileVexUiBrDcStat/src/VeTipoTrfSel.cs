/*
 * Offers the full list of data transformations, from none through Box-Cox and the others to the
 * inverse Gaussian CDF, as localized name/enum pairs keyed by eTipoTrf. The static accessor
 * returns a new, independently filled collection each time, and coEnumItems lazily turns it into
 * an Int16-to-name map cached in that instance only. VeTipoTrfsNoEstadisticas reuses VeTipoTrf for
 * a shorter list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selriro.MileVex.UiBr ;

namespace Selriro.MileVex.UiBrDc.Stat
{
  public class VeTipoTrfs : KeyedCollection<eTipoTrf, VeTipoTrf>, IVSelEnum
  {
    public static VeTipoTrfs coVeTipoTrfs
    {
      get
      {
        return (new VeTipoTrfs());
      }
    }

    Dictionary<Int16, string> mcoEnumItems = null;

    internal VeTipoTrfs()
    {
      // SinTransformacion is added first, so it is item 0 in positional access.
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

      this.Add(new VeTipoTrf(StatResources.Trf_TransformacionLineal
                   , eTipoTrf.TransformacionLineal));

      this.Add(new VeTipoTrf(StatResources.Trf_GaussianInvCdf
                   , eTipoTrf.GaussianInvCdf));
    }

    protected override eTipoTrf GetKeyForItem(VeTipoTrf item)
    {
      return (item.ie); ;
    }

    public Dictionary<Int16, string> coEnumItems
    {
      get
      {
        // The map is filled once per instance; later additions to the collection or changes to
        // StatResources.Culture are not reflected in it.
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

  /// <summary>
  /// Immutable pair of a display name and its transformation type; the internal constructor limits
  /// creation to this assembly.
  /// </summary>
  public class VeTipoTrf
  {
    string mivnom;
    eTipoTrf mie;

    internal VeTipoTrf(string vivnom
                , eTipoTrf vie)
    {
      this.mivnom = vivnom;
      this.mie = vie;
    }

    public string ivnom
    {
      get { return (mivnom); }
    }

    public eTipoTrf ie
    {
      get { return (mie); }
    }

  }

}
