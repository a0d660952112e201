/*
 * Keeps a named group of chart points and styles each point by its position, using the group's
 * current mode: point size, border width, colour or marker shape. AddValue creates each point,
 * styles it and subscribes to its changes. The change handler drops the matching cached array, and
 * four getters rebuild per-point arrays of active flags, colours, values and markers when next
 * read. A mode restyles the existing points only the first time it is set; later switches back to
 * it only raise notifications.
 */
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    public class XYDataGrup : INotifyPropertyChanged
    {
        /// <summary>
        /// Current styling mode, read by AsignarStyle; AddValue swaps it for a moment to replay
        /// earlier modes on a new point.
        /// </summary>
        private eTipoPuntoStyler mieTipoPuntoStyler;
        /// <summary>
        /// Modes already applied to every existing point, each listed at most once; the setter
        /// checks this list to skip restyling.
        /// </summary>
        List<eTipoPuntoStyler> mceTipoPuntoStylerAsignados = new List<eTipoPuntoStyler>();
        public string ivnom { get; set; }
        public string ivcod { get; set; }
        public int[] avnroIdxValueDeIdxEnUniSet { get; set; }
        ObservableCollection<XYDataGrupValue> mcoXYDataGrupValues = new ObservableCollection<XYDataGrupValue>();
        public ObservableCollection<XYDataGrupValue> coXYDataGrupValues
        {
            get { return mcoXYDataGrupValues; }
        }

        public eTipoPuntoStyler ieTipoPuntoStyler
        {
            get { return mieTipoPuntoStyler; }
            set
            {
                mieTipoPuntoStyler = value;
                // The three flags are derived from the mode, so their notifications go out with
                // it, before any restyling takes place.
                OnPropertyChanged("ieTipoPuntoStyler");
                OnPropertyChanged("ivblnClr");
                OnPropertyChanged("ivblnVal");
                OnPropertyChanged("ivblnTick");



                // A mode set before is not applied again, so any point values changed since then
                // stay as they are.
                if (mceTipoPuntoStylerAsignados.Contains(mieTipoPuntoStyler))
                {
                    return;
                }
                // Each point's setters call back into XYDataGrupValue_PropertyChanged, which
                // clears one cache and raises XYDataGrupValue, so listeners hear from this loop
                // once per point.
                for (var i = 0; i < coXYDataGrupValues.Count; i++)
                {
                    var vio = coXYDataGrupValues[i];
                    AsignarStyle(i, vio);
                }
                mceTipoPuntoStylerAsignados.Add(mieTipoPuntoStyler);
            }

        }

        /// <summary>
        /// Lazy snapshots of point properties in collection order; null marks a snapshot as stale,
        /// and the matching getter rebuilds it.
        /// </summary>
        Color[] maoClrs = null;
        double[] mavVals = null;
        eTipoDrPoint[] maeTipoDrPoints = null;
        bool[] mavblnActivos = null;

        public XYDataGrup(string vivcod, string vivnom)
        {
            ivcod = vivcod;
            ivnom = vivnom;
        }
        public void AddValue(string vivnom
            )
        {


            var loXYDataGrupValue = new XYDataGrupValue(vivnom);
            // The index is Count, the position the value is about to take. It is styled before it
            // is subscribed, so its setters reach no handler. That is why all caches are cleared
            // below. A mode switched back to does not restyle, so the value is styled for every
            // mode already applied, then for the current one.
            var leTipoActual = mieTipoPuntoStyler;
            foreach (var leTipoAsignado in mceTipoPuntoStylerAsignados)
            {
                mieTipoPuntoStyler = leTipoAsignado;
                AsignarStyle(coXYDataGrupValues.Count, loXYDataGrupValue);
            }
            mieTipoPuntoStyler = leTipoActual;
            AsignarStyle(coXYDataGrupValues.Count, loXYDataGrupValue);

            coXYDataGrupValues.Add(loXYDataGrupValue);
            mavblnActivos = null;
            maoClrs = null;
            mavVals = null;
            maeTipoDrPoints = null;
            loXYDataGrupValue.PropertyChanged += XYDataGrupValue_PropertyChanged;
        }

        /// <summary>
        /// Drops only the cache for the property that changed, and a change of ivnom clears none.
        /// XYDataGrupValue is raised for every point change, whatever its name.
        /// </summary>
        private void XYDataGrupValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ioClr":
                    maoClrs = null;
                    break;
                case "ivval":
                    mavVals = null;
                    break;
                case "ieTipoDrPoint":
                    maeTipoDrPoints = null;
                    break;
                case "ivblnActivo":
                    mavblnActivos = null;
                    break;

            }

            OnPropertyChanged("XYDataGrupValue");
        }





        /// <summary>
        /// Returns the same array instance until a point's ivblnActivo changes or a point is added;
        /// an empty group gives an empty array.
        /// </summary>
        public bool[] avblnActivos
        {
            get
            {
                if (mavblnActivos == null)
                {
                    var lcolColores = new List<bool>();

                    foreach (var item in coXYDataGrupValues)
                    {
                        lcolColores.Add(item.ivblnActivo);
                    }

                    mavblnActivos = lcolColores.ToArray();
                }

                return mavblnActivos;
            }
        }


        /// <summary>
        /// Rebuilt only after a point's ioClr changes or a point is added.
        /// </summary>
        public Color[] aoClrs
        {
            get
            {
                if (maoClrs == null)
                {
                    var lcolClrs = new List<Color>();

                    foreach (var item in coXYDataGrupValues)
                    {
                        lcolClrs.Add(item.ioClr);
                    }

                    maoClrs = lcolClrs.ToArray();
                }

                return maoClrs;
            }
        }


        /// <summary>
        /// Holds sizes or border widths, depending on which value mode styled the points last.
        /// </summary>
        public double[] avvals
        {
            get
            {
                if (mavVals == null)
                {
                    var liColecVals = new List<double>();

                    foreach (var item in coXYDataGrupValues)
                    {
                        liColecVals.Add(item.ivval);
                    }

                    mavVals = liColecVals.ToArray();
                }

                return mavVals;
            }
        }


        /// <summary>
        /// Rebuilt only after a point's ieTipoDrPoint changes or a point is added.
        /// </summary>
        public eTipoDrPoint[] aeTipoDrPoints
        {
            get
            {
                if (maeTipoDrPoints == null)
                {
                    var liColecVals = new List<eTipoDrPoint>();

                    foreach (var item in coXYDataGrupValues)
                    {
                        liColecVals.Add(item.ieTipoDrPoint);
                    }

                    maeTipoDrPoints = liColecVals.ToArray();
                }

                return maeTipoDrPoints;
            }
        }

        /// <summary>
        /// Derives one property from the index alone, so styles repeat in cycles. Both size modes
        /// write ivval and both colour modes write ioClr, so each mode overwrites its partner's
        /// result. A mode not listed leaves the point as it is.
        /// </summary>
        private void AsignarStyle(int vivnumIdx, XYDataGrupValue vio)
        {
            switch (ieTipoPuntoStyler)
            {
                case eTipoPuntoStyler.AnchoTotalPunto:
                    // Sizes run from 5 to 19; index 17 gives 5 + 17 % 15 = 7.
                    vio.ivval = 5 + vivnumIdx % 15;
                    break;
                case eTipoPuntoStyler.GrosorBordePunto:
                    // Border widths run from 1 to 5; index 7 gives 1 + 7 % 5 = 3.
                    vio.ivval = 1 + vivnumIdx % 5;
                    break;
                case eTipoPuntoStyler.ClrInteriorPunto:
                case eTipoPuntoStyler.ClrBordePunto:
                    var loColorSchema = ColorSchema.Instancia;

                    // Indexes past the end of the harmonic palette get a colour from ioClrRandom
                    // instead.
                    if (vivnumIdx < loColorSchema.coClrArmonicos.Count)
                    {
                        vio.ioClr = loColorSchema.coClrArmonicos[vivnumIdx];
                    }
                    else
                    {
                        vio.ioClr = ColorSchema.Instancia.ioClrRandom();
                    }

                    break;
                case eTipoPuntoStyler.TipoDrPoint:
                    // Nine markers in a fixed cycle; index 10 gives 10 % 9 = 1, which is Cruz.
                    switch (vivnumIdx % 9)
                    {
                        case 0:
                            vio.ieTipoDrPoint = eTipoDrPoint.Circulo;
                            break;
                        case 1:
                            vio.ieTipoDrPoint = eTipoDrPoint.Cruz;
                            break;
                        case 2:
                            vio.ieTipoDrPoint = eTipoDrPoint.Cuadrado;
                            break;
                        case 3:
                            vio.ieTipoDrPoint = eTipoDrPoint.Cruz45;
                            break;
                        case 4:
                            vio.ieTipoDrPoint = eTipoDrPoint.Rombo;
                            break;
                        case 5:
                            vio.ieTipoDrPoint = eTipoDrPoint.Tilde;
                            break;
                        case 6:
                            vio.ieTipoDrPoint = eTipoDrPoint.TrianguloHaciaAbajo;
                            break;
                        case 7:
                            vio.ieTipoDrPoint = eTipoDrPoint.TrianguloHaciaArriba;
                            break;
                        case 8:
                            vio.ieTipoDrPoint = eTipoDrPoint.TrianguloHaciaArribaYAbajo;
                            break;

                    }
                    break;
            }
        }

        /// <summary>
        /// True in either colour mode; the mode setter raises this change itself, because the
        /// getter reads only the mode.
        /// </summary>
        public bool ivblnClr
        {
            get
            {
                return mieTipoPuntoStyler == eTipoPuntoStyler.ClrBordePunto || mieTipoPuntoStyler == eTipoPuntoStyler.ClrInteriorPunto;
            }
        }

        public bool ivblnVal
        {
            get
            {
                return mieTipoPuntoStyler == eTipoPuntoStyler.AnchoTotalPunto || mieTipoPuntoStyler == eTipoPuntoStyler.GrosorBordePunto;

            }
        }

        public bool ivblnTick
        {
            get
            {
                return mieTipoPuntoStyler == eTipoPuntoStyler.TipoDrPoint;

            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no listener is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
