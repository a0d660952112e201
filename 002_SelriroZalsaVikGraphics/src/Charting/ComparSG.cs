using UniV = Selriro.MileVex.UiBrDc.Stat.UniV;
using System;
using System.Collections.Generic;
using System.Linq;

using Selriro.MileVex.UiBrDc.Stat;
using UndSG = Selriro.MileVex.UiBrDc.Stat.UniV.SG;


namespace Selriro.ZalsaVik.Graphics.Charting
{
  /// <summary>
  /// A grouped point on a discrete axis holding per-DSDim statistics for one label and time delta.
  /// </summary>
  public sealed class ComparSG : IEjeDiscretoTick
  {
    /// <summary>
    /// Copies state from the single-variable point and rebuilds one ComparSGDim per dimension; the
    /// dictionaries are assigned by reference, not copied.
    /// </summary>
    public ComparSG(UndSG vioSG) : this(vioSG.ivstrLabel, vioSG.ivvalDt)
    {
      cvval = vioSG.cvval;
      co = vioSG.co;
      ivblnActivo = vioSG.ivblnActivo;
      ivblnSeleccionado = vioSG.ivblnSeleccionado;
      ivnumIdxEspeEnDSDim = vioSG.ivnumIdxEspeEnDSDim;

      foreach (UniV.SGDim ioSGDim in vioSG.aoSGDims)
      {
        ComparSGDim ioComparSGDim = GetComparSGDim(ioSGDim.ioDSim);
        // Registers count, minimum, maximum, mean and deviation; a repeated dimension reuses the
        // same entry.
        ioComparSGDim.RegistrarInfo(ioSGDim.ivnumObs, ioSGDim.ivvalMin, ioSGDim.ivvalMax, ioSGDim.ivvalXm, ioSGDim.ivvalS);
      }
    }
    public ComparSG(string vivstrLabel, double vivvalDt)
    {
      ivstrLabel = vivstrLabel;
      ivvalDt = vivvalDt;
    }

    #region Propiedades
    private Dictionary<string, double> mcvval = null;
    private Dictionary<string, Object> mco = null;

    /// <summary>
    /// Keyed by the IDSDim instance, so lookups depend on that type's equality.
    /// </summary>
    private Dictionary<IDSDim, ComparSGDim> mcoComparSGDims = new Dictionary<IDSDim, ComparSGDim>();
    private double mivvalPx;
    private double mivvalDt;
    private string mivstrLabel;
    private bool mivblnActivo = true;
    private bool mivblnSeleccionado = false;
    private int mivnumIdxEspeEnDSDim;
    
    /// <summary>
    /// Obtiene una estructura ComparSGDim que manteine toda la data del DSDim.
    /// Si esta estructura no existe aún para el DSDim indicado, la misma es creada en este mismo
    /// </summary>
    /// <param name="vioDSDim">DSDim a Calcular</param>
    /// <returns>Información a Calcular</returns>
    public ComparSGDim GetComparSGDim(IDSDim vioDSDim)
    {
      ComparSGDim ioComparSGDim;
      // Lazy creation: asking for an unknown dimension adds it, so reading through this method
      // grows the collection.
      if (!mcoComparSGDims.TryGetValue(vioDSDim, out ioComparSGDim))
      {
        ioComparSGDim = new ComparSGDim(this, vioDSDim);
        mcoComparSGDims.Add(vioDSDim, ioComparSGDim);
      }

      return ioComparSGDim;
    }

    /// <summary>
    /// Indica si hay o no, datos para un DSDim en particular
    /// </summary>
    /// <param name="vioDSDim">DSDim a Chequear</param>
    /// <returns>Cuando es verdadero, hay datos para el DSDim indicado</returns>
    public bool ivblnHayDatosParaSGDim(IDSDim vioDSDim)
    {
      ComparSGDim ioComparSGDim;
      // Uses TryGetValue rather than GetComparSGDim so checking never creates an entry.
      if (!mcoComparSGDims.TryGetValue(vioDSDim, out ioComparSGDim))
      {
        return false;
      }

      // An entry that exists but has zero observations still counts as no data.
      return ioComparSGDim.ivnumObs > 0;
    }

    /// <summary>
    /// Obtiene todas las estructuras que mantienen información de los DSDims
    /// </summary>
    public ComparSGDim[] aoComparSGDims
    {
      // Returns a snapshot; changes to the array do not affect the point.
      get { return mcoComparSGDims.Values.ToArray(); }
    }

    /// <summary>
    /// Valores Por Línea
    /// </summary>
    public Dictionary<string, double> cvval
    {
      get
      {
        // Created on first read so callers never see null, even after null is assigned.
        if (mcvval == null)
        {
          mcvval = new Dictionary<string, double>();
        }
        return mcvval;
      }
      set
      {
        mcvval = value;
      }
    }
    /// <summary>
    /// Objetos Por Línea
    /// </summary>
    public Dictionary<string, Object> co
    {
      get
      {
        if (mco == null)
        {
          mco = new Dictionary<string, Object>();
        }
        return mco;
      }
      set
      {
        mco = value;
      }
    }

    #region Propiedades de Posición
    /// <summary>
    /// Label a Mostrar en el Gráfico
    /// </summary>
    public string ivstrLabel
    {
      get
      {
        return mivstrLabel;
      }
      private set
      {
        mivstrLabel = value;
      }
    }


    /// <summary>
    /// Valor Delta Temporal
    /// </summary>
    public double ivvalDt
    {
      get
      {
        return mivvalDt;
      }
      private set
      {
        mivvalDt = value;
      }
    }

    /// <summary>
    /// Posición en Pixeles Calculada
    /// </summary>
    public double ivvalPx
    {
      get
      {
        return mivvalPx;
      }
      set
      {
        mivvalPx = value;
      }
    }
    #endregion

    #region Propiedades de Estado
    /// <summary>
    /// Indica si el punto está o no activo
    /// </summary>
    public bool ivblnActivo
    {
      get
      {
        return mivblnActivo;
      }
      set
      {
        mivblnActivo = value;
      }
    }
    /// <summary>
    /// Indica si el punto está o no seleccionado
    /// </summary>
    public bool ivblnSeleccionado
    {
      get
      {
        return mivblnSeleccionado;
      }
      set
      {
        mivblnSeleccionado = value;
      }
    }

    /// <summary>
    /// Índice de la especificación en el DSDim.
    /// </summary>
    public int ivnumIdxEspeEnDSDim
    {
      get
      {
        return mivnumIdxEspeEnDSDim;
      }
      set
      {
        mivnumIdxEspeEnDSDim = value;
      }
    }

    #endregion

    #endregion
  }
}
