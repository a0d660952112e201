/*
 * Builds and draws a comparison chart that plots several data dimensions over a discrete X axis of
 * ticks, with a continuous Y axis. The Y range comes from the plotted statistics, the optional
 * specification limits and any extra horizontal reference lines. Construction wraps the input
 * groups, picks or creates the X axis, and derives the Y unit and number type from the dimensions.
 * It then calls RecalcularExtremos to fix the data range and measure both axes. Arrange calls
 * CrearShape, which lays out both axes in the given rectangle and rebuilds the shared mcoDrShapes
 * list of lines, points and text boxes. The Render overloads that take no rectangle only replay
 * the axes and that list, so Arrange must run after any change and before drawing.
 */
using TextAlignment = System.Windows.TextAlignment;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;

using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.Spc;

using Siberix.Report;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Esta clase se encarga de graficar gráficos de comparación.
    /// El eje X es discreto (un tick por subgrupo) y compara múltiples variables a lo largo del mismo
    /// respetando los límites de especificación si los hubiere.
    /// Esta clase es de dibujo, no realiza ningún cálculo estadistico.
    /// </summary>
    public class Compar : IComparStyle, IComparPref, ICyladorDV, ICyladorChartData, INotifyPropertyChanged, ICyladorChart, IEjeContinuoPref, IEjeContinuoStyle, IEjePref, IEjeStyle
    {
        #region Datos

        //Atributos que no buscas en la interface
        double mivvalPxEspacioEjeYIzquierda = 0.0;
        /// <summary>
        /// Pixel spaces that each axis reports from its Medir call. The Izquierda and Derecha
        /// values are the margins along the axis, and Transversal is the axis band's thickness.
        /// RecalcularExtremos and MedirOLD fill them, and CrearShape reads them to size the axis
        /// rectangles and grid lines.
        /// </summary>
        double mivvalPxEspacioEjeYDerecha = 0.0;
        double mivvalPxEspacioEjeYTransversal = 0.0;
        double mivvalPxEspacioEjeXIzquierda = 0.0;
        double mivvalPxEspacioEjeXDerecha = 0.0;
        double mivvalPxEspacioEjeXTransversal = 0.0;
        /// <summary>
        /// The data range of the Y axis, from lowest to highest value. The fields start as
        /// infinities, which MedirOLD treats as "not initialized". RecalcularExtremos resets them
        /// to double.MaxValue and double.MinValue before scanning, so that the first value it
        /// compares replaces both.
        /// </summary>
        double mivvalDtYIni = double.PositiveInfinity;
        double mivvalDtYFin = double.NegativeInfinity;
        /// <summary>
        /// Every shape produced by the last CrearShape, in drawing order. It holds grid lines,
        /// specification and series lines, then the X axis line, points, reference lines and texts.
        /// Each Render overload walks this list in order, so items added later are painted on top.
        /// </summary>
        List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
        /// <summary>
        /// Preferences and styles in use. Iniciar puts in fresh defaults when none are given. The
        /// ioCyladorChartConfig setter can replace both later.
        /// </summary>
        ComparPref mioComparPref = null;
        ComparStyle mioComparStyle = null;
        /// <summary>
        /// The dimensions to plot, one series each. Their order sets the order of the title rows
        /// and the order in which the series are drawn.
        /// </summary>
        ComparDataDSDimN[] maoDSDims = null;

        /// <summary>
        /// When true, CrearShape adds a thick line along the bottom of the render rectangle, drawn
        /// from the Y axis start to the right edge.
        /// </summary>
        bool mivblnDibujarLineaEjeX = false;
        /// <summary>
        /// The Y axis is always created here and always scales the data. The X axis is either
        /// passed in from outside or built from the groups in Iniciar.
        /// </summary>
        EjeContinuo mioEjeY;
        EjeDiscreto mioEjeX;

        
        protected ComparDataGrup[] maoComparDataGrups;

        /// <summary>
        /// Atributos que No buscas en la interface
        /// </summary>
        bool mivblnPrimeraPasada = true;
        

        /// <summary>
        /// The rectangle last given to Arrange. RectPerteneciente and PointPerteneciente hit-test
        /// against it, so they depend on Arrange having run.
        /// </summary>
        Rect mioRectRender;

        /// <summary>
        /// Líneas que aconpañan al Compar (no están contenidos en la info del SG)
        /// </summary>
        internal List<ComparLine> coComparLines = new List<ComparLine>();

        object mioTag = null;

        #endregion

        #region Ctor

        /// <summary>
        /// Crea el Control personalizando los aspectos propios de este gráfico y los genéricos de los ejes.
        /// </summary>
        /// <param name="vaoDSDims">
        /// La lista de valores a graficar
        /// </param>
        /// <param name="vaoSGs">
        /// La lista de grupos de datos. Contiene los Puntos del gráfico de comparación.
        /// NOTA: En los grupos se encastra CADA punto. Con minucioza atención
        /// encastre cada grupo para que CADA DSDimN en el registro señalado
        /// por el número de DataGrup tengan en este grupo el dato correcto.
        /// Ese dato lo han asignado en otro proceso anterior, luego de recibir el grupo de datos vacío(sin datos).
        /// </param>
        /// <param name="vioEjeX">
        /// Se puede crear un eje desde afuera del objeto. Por ej: si es común a los gráficos de abajo y encima de este gráfico.
        /// El eje debe ser para escala discreta
        /// </param>
        public Compar(ComparDataDSDimN[] vaoDSDims, Selriro.MileVex.UiBrDc.Stat.UniV.SG[] vaoSGs, EjeDiscreto vioEjeX) : this(vaoDSDims, vaoSGs, vioEjeX, null, null) { }

        /// <summary>
        /// Crea el Control personalizando los aspectos propios de este gráfico y los genéricos de los ejes.
        /// </summary>
        /// <param name="vaoDSDims">
        /// La lista de valores a graficar
        /// </param>
        /// <param name="vaoComparDataGrups">
        /// La lista de grupos de datos. Contiene los Puntos del gráfico de comparación.
        /// NOTA: En los grupos se encastra CADA punto. Con minucioza atención
        /// encastre cada grupo para que CADA DSDimN en el registro señalado
        /// por el número de DataGrup tengan en este grupo el dato correcto.
        /// Ese dato lo han asignado en otro proceso anterior, luego de recibir el grupo de datos vacío(sin datos).
        /// </param>
        public Compar(ComparDataDSDimN[] vaoDSDims, ComparDataGrup[] vaoComparDataGrups)  : this(vaoDSDims, vaoComparDataGrups, null, null, null) { }


        /// <summary>
        /// Crea el Control personalizando los aspectos propios de este gráfico y los genéricos de los ejes.
        /// </summary>
        /// <param name="vaoDSDims">
        /// La lista de valores a graficar
        /// </param>
        /// <param name="vaoSGs">
        /// La lista de grupos de datos. Contiene los Puntos del gráfico de comparación.
        /// NOTA: En los grupos se encastra CADA punto. Con minucioza atención
        /// encastre cada grupo para que CADA DSDimN en el registro señalado
        /// por el número de DataGrup tengan en este grupo el dato correcto.
        /// Ese dato lo han asignado en otro proceso anterior, luego de recibir el grupo de datos vacío(sin datos).
        /// </param>
        public Compar(ComparDataDSDimN[] vaoDSDims, Selriro.MileVex.UiBrDc.Stat.UniV.SG[] vaoSGs) : this(vaoDSDims, vaoSGs, null, null, null) { }

        /// <summary>
        /// Crea el Control personalizando los aspectos propios de este gráfico y los genéricos de los ejes.
        /// </summary>
        /// <param name="vaoDSDims">
        /// La lista de valores a graficar
        /// </param>
        /// <param name="vcoComparSGs">
        /// La lista de grupos de datos. Contiene los Puntos del gráfico de comparación.
        /// NOTA: En los grupos se encastra CADA punto. Con minucioza atención
        /// encastre cada grupo para que CADA DSDimN en el registro señalado
        /// por el número de DataGrup tengan en este grupo el dato correcto.
        /// Ese dato lo han asignado en otro proceso anterior, luego de recibir el grupo de datos vacío(sin datos).
        /// </param>
        public Compar(ComparDataDSDimN[] vaoDSDims, List<ComparSG> vcoComparSGs)
        {
            // This overload receives ComparSG objects that are already built, so it goes straight
            // to Iniciar with no data groups, no external X axis and default preferences and
            // styles.
            Iniciar(vaoDSDims, null, vcoComparSGs, null, null, null);
        }

        /// <summary>
        /// Crea el Control personalizando los aspectos propios de este gráfico y los genéricos de los ejes.
        /// </summary>
        /// <param name="vaoDSDims">
        /// La lista de valores a graficar
        /// </param>
        /// <param name="vaoComparDataGrups">
        /// La lista de grupos de datos. Contiene los Puntos del gráfico de comparación.
        /// NOTA: En los grupos se encastra CADA punto. Con minucioza atención
        /// encastre cada grupo para que CADA DSDimN en el registro señalado
        /// por el número de DataGrup tengan en este grupo el dato correcto.
        /// Ese dato lo han asignado en otro proceso anterior, luego de recibir el grupo de datos vacío(sin datos).
        /// </param>
        public Compar(ComparDataDSDimN[] vaoDSDims, ComparDataGrup[] vaoComparDataGrups, EjeDiscreto vioEjeX) : this(vaoDSDims, vaoComparDataGrups, vioEjeX, null, null) { }


        /// <summary>
        /// Crea el Control personalizando los aspectos propios de este gráfico y los genéricos de los ejes.
        /// </summary>
        /// <param name="vaoDSDims">
        /// La lista de valores a graficar
        /// </param>
        /// <param name="vaoComparDataGrups">
        /// La lista de grupos de datos. Contiene los Puntos del gráfico de comparación.
        /// NOTA: En los grupos se encastra CADA punto. Con minucioza atención
        /// encastre cada grupo para que CADA DSDimN en el registro señalado
        /// por el número de DataGrup tengan en este grupo el dato correcto.
        /// Ese dato lo han asignado en otro proceso anterior, luego de recibir el grupo de datos vacío(sin datos).
        /// </param>
        /// <param name="vioEjeX">
        /// Se puede crear un eje desde afuera del objeto. Por ej: si es común a los gráficos de abajo y encima de este gráfico.
        /// El eje debe ser para escala discreta
        /// </param>
        /// <param name="vioComparPref">Preferencias</param>
        /// <param name="vioComparStyle">Stilos, paletas y colores usados</param>
        public Compar(ComparDataDSDimN[] vaoDSDims, ComparDataGrup[] vaoComparDataGrups, EjeDiscreto vioEjeX, ComparPref vioComparPref, ComparStyle vioComparStyle) : this(vaoDSDims, vaoComparDataGrups, null, vioEjeX, vioComparPref, vioComparStyle) { }

        /// <summary>
        /// Crea el Control personalizando los aspectos propios de este gráfico y los genéricos de los ejes.
        /// </summary>
        /// <param name="vaoDSDims">
        /// La lista de valores a graficar
        /// </param>
        /// <param name="vaoSGs">
        /// La lista de grupos de datos. Contiene los Puntos del gráfico de comparación.
        /// NOTA: En los grupos se encastra CADA punto. Con minucioza atención
        /// encastre cada grupo para que CADA DSDimN en el registro señalado
        /// por el número de DataGrup tengan en este grupo el dato correcto.
        /// Ese dato lo han asignado en otro proceso anterior, luego de recibir el grupo de datos vacío(sin datos).
        /// </param>
        /// <param name="vioEjeX">
        /// Se puede crear un eje desde afuera del objeto. Por ej: si es común a los gráficos de abajo y encima de este gráfico.
        /// El eje debe ser para escala discreta
        /// </param>
        /// <param name="vioComparPref">Preferencias</param>
        /// <param name="vioComparStyle">Stilos, paletas y colores usados</param>
        public Compar(ComparDataDSDimN[] vaoDSDims, Selriro.MileVex.UiBrDc.Stat.UniV.SG[] vaoSGs, EjeDiscreto vioEjeX, ComparPref vioComparPref, ComparStyle vioComparStyle) : this(vaoDSDims, null, vaoSGs, vioEjeX, vioComparPref, vioComparStyle) { }

        /// <summary>
        /// Every overload that takes SG arrays or ComparDataGrup arrays ends here. The SG arrays
        /// are converted to ComparSG objects first, because the X axis is built from ComparSG ticks
        /// when any are given.
        /// </summary>
        Compar(ComparDataDSDimN[] vaoDSDims, ComparDataGrup[] vaoComparDataGrups, Selriro.MileVex.UiBrDc.Stat.UniV.SG[] vaoSGs, EjeDiscreto vioEjeX, ComparPref vioComparPref, ComparStyle vioComparStyle)
        {
            // The list stays null when no SG array was passed. That null later makes Iniciar build
            // the X axis from the data groups instead.
            List<ComparSG> coComparSGs = null;
            if (vaoSGs != null)
            {
                // The list is sized to the array and keeps the same order, so tick positions on
                // the X axis follow the order of the SG array.
                coComparSGs = new List<ComparSG>(vaoSGs.Length);
                foreach (SG p in vaoSGs) coComparSGs.Add(new ComparSG(p));//crea un ComparSG en base al SG y le asocia un ComparDSDim
            }
            // Iniciar receives either the ComparSG list or the data groups. Which one is non-null
            // decides how the X axis is built when no external axis is given.
            Iniciar(vaoDSDims, vaoComparDataGrups, coComparSGs, vioEjeX, vioComparPref, vioComparStyle);
        }

        /// <summary>
        /// Sets up preferences, styles, the X axis and the unit and number type of the Y axis, then
        /// computes the data range. It must run before any Arrange, because CrearShape relies on
        /// both axes existing and having been measured.
        /// </summary>
        void Iniciar(ComparDataDSDimN[] vaoDSDims, ComparDataGrup[] vaoComparDataGrups, List<ComparSG> vcoComparSGs, EjeDiscreto vioEjeX, ComparPref vioComparPref, ComparStyle vioComparStyle)
        {
            //Asignar las preferencias y los estilos
            //---------------------------------------
            this.mioComparPref = vioComparPref ?? new ComparPref(true);
            // A null preference or style argument gets a new default object. A non-null one is
            // kept as the same instance, so the changes made below to its axis-visibility flags
            // are visible to whoever passed it in.
            this.mioComparStyle = vioComparStyle ?? new ComparStyle(true);

            // The dimension array is stored as given, not copied. The loops below and all later
            // drawing iterate it, so it must not be null.
            this.maoDSDims = vaoDSDims;

            // With no external axis, this chart owns its X axis and draws it. With an external
            // axis, the axis is shared and drawn by someone else, so ivblnMostrarEjeX is switched
            // off.
            if (vioEjeX == null) //creo el eje discreto con los tiles
            {
                if (vcoComparSGs != null)
                {
                    // A ComparSG serves directly as a discrete tick. The whole list becomes the
                    // tick array of a new discrete axis.
                    IEjeDiscretoTick[] aoTicks = vcoComparSGs.ToArray();
                    this.mioEjeX = new EjeDiscreto(aoTicks);
                }
                else
                {
                    // Without ComparSG objects the axis is built from the ComparDataGrup array. If
                    // that is also null, no data source for the axis remains.
                    IDataGrupDiscreto[] aoDataGrups = vaoComparDataGrups;
                    this.mioEjeX = new EjeDiscreto(aoDataGrups);
                }
                // Grid lines of an X axis owned by this chart start switched off. CrearShape draws
                // vertical grid lines only when the axis flag is on.
                mioEjeX.ivblnGridLineas = false;
                mioComparPref.ivblnMostrarEjeX = true;
            }
            else //use el eje disceto que le paso
            {
                // The shared axis is used as it is; its grid-line setting is not changed here.
                this.mioEjeX = vioEjeX;
                mioComparPref.ivblnMostrarEjeX = false; //el eje lo provee un fuera del gráfico dado su importancia por si mismo
            }

            //crear eje temporal para escala
            mioEjeY = new EjeContinuo(null, null);

            // The Y axis unit is derived from the dimensions. One distinct non-empty unit is used
            // as it is. Several are joined with semicolons, so "mm" and "kg" give "mm;kg". No
            // units at all leaves the unit null.
            string vincodUnid = null;
            bool vlblnTodosPorciento = true;
            List<string> locdUnidades = new List<string>();
            // A single pass collects the distinct units in first-seen order and checks whether
            // every dimension is in percent format.
            foreach (IDSDimN dsDim in this.maoDSDims)
            {
                if (!string.IsNullOrEmpty(dsDim.ivcodUnid))
                {
                    if (!locdUnidades.Contains(dsDim.ivcodUnid))
                    {
                        locdUnidades.Add(dsDim.ivcodUnid);
                    }
                }
                // One non-percent dimension is enough to clear the flag. With an empty dimension
                // array the flag stays true and the axis ends up in percent format.
                if (dsDim.ieFormatoDatoDSDimN != eFormatoDatoDSDimN.Porciento) vlblnTodosPorciento = false;
            }

            // Contains keeps the list free of duplicates, so a count of one means every dimension
            // with a unit shares that unit.
            if (locdUnidades.Count == 1) vincodUnid = locdUnidades[0];
            else if (locdUnidades.Count > 1)
            {
                vincodUnid = string.Join(";", locdUnidades.ToArray());
            }

            this.mioEjeY.ivcodUnid = vincodUnid;
            // Percent ticks are used only when every dimension is a percentage. Otherwise the
            // ticks are floating-point numbers. The second branch sets the same property through
            // the preference interface.
            if (vlblnTodosPorciento) mioEjeY.ieTipoDatoTick = eTipoDatoTick.Porciento;
            else ((IEjeContinuoPref)mioEjeY).ieTipoDatoTick = eTipoDatoTick.PuntoFlotante;
            // The Y axis is always switched on and placed on the left, with its grid lines off.
            // CrearShape later honours a right-hand placement if a caller changes
            // ieEjeOrientacion.
            mioComparPref.ivblnMostrarEjeY = true;
            ((IEjePref)mioEjeY).ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
            mioEjeY.ivblnGridLineas = false;

            // The range is computed only after the unit and tick type are set, because
            // RecalcularExtremos passes the range straight to the Y axis Medir.
            RecalcularExtremos();
        }
        /// <summary>
        /// Gives callers the Y axis itself. Changing it directly bypasses PropertyChanged and does
        /// not recompute the range.
        /// </summary>
        public EjeContinuo ioEjeY
        {
            get
            {
                return mioEjeY;
            }
        }
        public EjeDiscreto ioEjeX
        {
            get
            {
                return mioEjeX;
            }
        }

        /// <summary>
        /// Recalcula los extremos reales de los datos en el gráfico. Llamar antes de Medir(...)
        /// Si no se pone, no se toma en cuenta la cantidad de decimales necesarios al eje
        /// </summary>
        internal void RecalcularExtremos()
        {
            // The extremes start inverted, so that any value compared first replaces both. With no
            // specification, no data and no reference lines, the range reaches Medir still
            // inverted, from double.MaxValue down to double.MinValue.
            mivvalDtYFin = double.MinValue;
            mivvalDtYIni = double.MaxValue;

            // Specification limits widen the range only when they are being shown. Every min and
            // max of every EspeCV of every dimension counts, even for ticks that are never drawn.
            if (mioComparPref.ivblnMostrarEspe)
            {
                foreach (IDSDimN dsDim in maoDSDims)
                {
                    if (dsDim.coEspeCVs != null)
                    {
                        foreach (EspeCV espe in dsDim.coEspeCVs)
                        {
                            if (espe.ivvalMax > mivvalDtYFin) mivvalDtYFin = espe.ivvalMax;
                            if (espe.ivvalMin < mivvalDtYIni) mivvalDtYIni = espe.ivvalMin;
                        }
                    }
                }
            }

            // The range covers all data groups on the X axis, not only the visible ticks, so
            // scrolling the visible window does not change the Y scale.
            IDataGrupDiscreto[] dataGrups = mioEjeX.aoDataGrupDiscretos;
            foreach (IDataGrupDiscreto dataGrup in dataGrups)
            {
                // The foreach casts each tick to ComparSG, so every tick of every group must be a
                // ComparSG for this scan to work.
                foreach (ComparSG cSG in dataGrup.aoTicks)
                {
                    foreach (IDSDim dsDim in maoDSDims)
                    {
                        // A tick with no data for a dimension adds nothing to the range.
                        // CrearShape skips the same cases in the same way.
                        if (!cSG.ivblnHayDatosParaSGDim(dsDim)) continue;

                        ComparSGDim cSGDim = cSG.GetComparSGDim(dsDim);

                        // The statistic that widens the range depends on the render mode. Promedio
                        // uses only the mean. The MaxMin modes use the extremes, and the
                        // MasMenos3s modes use the mean plus or minus three S. Each combined mode
                        // uses the same bounds as its plain counterpart, because its band already
                        // contains the mean in the usual case.
                        switch (mioComparPref.ieComparInfoRender)
                        {
                            case eComparInfoRender.Promedio:
                                double valXm = cSGDim.ivvalXm;
                                if (valXm > mivvalDtYFin) mivvalDtYFin = valXm;
                                if (valXm < mivvalDtYIni) mivvalDtYIni = valXm;
                                break;
                            case eComparInfoRender.MaxMin:
                            case eComparInfoRender.PromedioMaxMin:
                                double valMin;
                                double valMax;
                                valMin = cSGDim.ivvalMin;
                                valMax = cSGDim.ivvalMax;
                                if (valMax > mivvalDtYFin) mivvalDtYFin = valMax;
                                if (valMin < mivvalDtYIni) mivvalDtYIni = valMin;
                                break;
                            case eComparInfoRender.MasMenos3s:
                            case eComparInfoRender.PromedioMasMenos3s:
                                double val;
                                // Worked case: with a mean of 10 and S of 0.5 the range is pushed
                                // to at least 11.5 above and 8.5 below. These are the same values
                                // CrearShape later plots as the upper and lower lines.
                                val = cSGDim.ivvalXm + 3 * cSGDim.ivvalS;
                                if (val > mivvalDtYFin) mivvalDtYFin = val;
                                val = cSGDim.ivvalXm - 3 * cSGDim.ivvalS;
                                if (val < mivvalDtYIni) mivvalDtYIni = val;
                                break;
                        }
                    }
                }
            }

            // Horizontal reference lines are always inside the range, so they can never fall off
            // the plot. Adding a line to coComparLines therefore needs another call to this method
            // to take effect on the scale.
            foreach (ComparLine cLine in coComparLines)
            {
                if (cLine.ivval > mivvalDtYFin) mivvalDtYFin = cLine.ivval;
                if (cLine.ivval < mivvalDtYIni) mivvalDtYIni = cLine.ivval;
            }

            if (mioComparPref.ivblnMostrarEjeY)
            {
                // The Y axis measures itself from the final range and writes back its transverse
                // thickness and the space it needs at each end. The true flag is passed as it is
                // to the axis.
                mioEjeY.Medir(true, mivvalDtYIni, mivvalDtYFin, null, ref mivvalPxEspacioEjeYTransversal, ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
            }

            // The X axis is measured after the Y axis, because its inputs are seeded from the Y
            // measurements. The space the Y axis needs at its lower end becomes the starting band
            // thickness. The Y axis thickness becomes the X axis margin on the side where the Y
            // axis sits.
            if (mioComparPref.ivblnMostrarEjeX)
            {
                //EN EL EJE X MIDO EL ESPACIO Y TODO LO QUE QUIERO, NO AHORA, AHORA SÓLO MIDO EL EJE
                mivvalPxEspacioEjeXTransversal = mivvalPxEspacioEjeYIzquierda;
                if (((IEjePref)mioEjeY).ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                {
                    mivvalPxEspacioEjeXIzquierda = mivvalPxEspacioEjeYTransversal;
                }
                else
                {
                    mivvalPxEspacioEjeXDerecha = mivvalPxEspacioEjeYTransversal;
                }

                // The X axis may enlarge these three values. CrearShape later takes the larger of
                // them and the space the caller offers.
                mioEjeX.Medir(true, ref mivvalPxEspacioEjeXTransversal, ref mivvalPxEspacioEjeXDerecha, ref mivvalPxEspacioEjeXIzquierda);
            }
        }

        /// <summary>
        /// The six getters below expose the measured pixel spaces, so that a container can line up
        /// several charts. They hold the values from the last RecalcularExtremos or MedirOLD.
        /// </summary>
        internal double ivvalPxEspacioEjeYTransversal
        {
            get
            {
                return mivvalPxEspacioEjeYTransversal;
            }
        }

        internal double ivvalPxEspacioEjeYDerecha
        {
            get
            {
                return mivvalPxEspacioEjeYDerecha;
            }
        }

        internal double ivvalPxEspacioEjeYIzquierda
        {
            get
            {
                return mivvalPxEspacioEjeYIzquierda;
            }
        }

        internal double ivvalPxEspacioEjeXTransversal
        {
            get
            {
                return mivvalPxEspacioEjeXTransversal;
            }
        }

        internal double ivvalPxEspacioEjeXDerecha
        {
            get
            {
                return mivvalPxEspacioEjeXDerecha;
            }
        }

        internal double ivvalPxEspacioEjeXIzquierda
        {
            get
            {
                return mivvalPxEspacioEjeXIzquierda;
            }
        }

        public object ioTag
        {
            get
            {
                return mioTag;
            }
            set
            {
                mioTag = value;
            }
        }

        /// <summary>
        /// Toggles the thick baseline that CrearShape adds at the bottom of the render rectangle.
        /// It takes effect only on the next Arrange.
        /// </summary>
        internal bool ivblnDibujarLineaEjeX
        {
            get
            {
                return mivblnDibujarLineaEjeX;
            }
            set
            {
                mivblnDibujarLineaEjeX = value;
            }
        }
        #endregion

        #region ICyladorDV Members

        /// <summary>
        /// Measures both axes from the current range as RecalcularExtremos does. It also raises the
        /// caller's left or right reservation to the Y axis thickness, on whichever side the axis
        /// sits. For example, a caller holding 30 on the left with an axis needing 45 comes out
        /// with 45; with an axis needing 20 it stays at 30.
        /// </summary>
        public virtual void MedirOLD(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            if (mioComparPref.ivblnMostrarEjeY)
            {
                // These guards stop measurement while the range still holds its infinite starting
                // values.
                if (mivvalDtYIni == double.PositiveInfinity) throw new InvalidOperationException("[mivvalDtYIni] no fue INICIALIZADO");
                if (mivvalDtYFin == double.NegativeInfinity) throw new InvalidOperationException("[mivvalDtYFin] no fue INICIALIZADO");

                mioEjeY.Medir(true, mivvalDtYIni, mivvalDtYFin, null, ref mivvalPxEspacioEjeYTransversal, ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
                if (((IEjePref)mioEjeY).ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                {
                    if (mivvalPxEspacioEjeYTransversal > rivvalPxALaIzquierda) rivvalPxALaIzquierda = mivvalPxEspacioEjeYTransversal;
                }
                else
                {
                    if (mivvalPxEspacioEjeYTransversal > rivvalPxALaDerecha) rivvalPxALaDerecha = mivvalPxEspacioEjeYTransversal;
                }
            }
            // Uses the same X axis seeding as RecalcularExtremos, so both paths leave the same X
            // measurements for the same Y result.
            if (mioComparPref.ivblnMostrarEjeX)
            {
                //EN EL EJE X MIDO EL ESPACIO Y TODO LO QUE QUIERO, NO AHORA, AHORA SÓLO MIDO EL EJE
                mivvalPxEspacioEjeXTransversal = mivvalPxEspacioEjeYIzquierda;
                if (((IEjePref)mioEjeY).ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                {
                    mivvalPxEspacioEjeXIzquierda = mivvalPxEspacioEjeYTransversal;
                }
                else
                {
                    mivvalPxEspacioEjeXDerecha = mivvalPxEspacioEjeYTransversal;
                }

                mioEjeX.Medir(true, ref mivvalPxEspacioEjeXTransversal, ref mivvalPxEspacioEjeXDerecha, ref mivvalPxEspacioEjeXIzquierda);
            }
        }

        /// <summary>
        /// Draws into a GDI+ Graphics in a fixed order: X axis, Y axis, then the shapes list. It
        /// does not arrange, so it shows whatever the last Arrange built.
        /// </summary>
        public void Render(System.Drawing.Graphics vioG)
        {
            if (mioComparPref.ivblnMostrarEjeX) mioEjeX.Render(vioG);
            if (mioComparPref.ivblnMostrarEjeY) mioEjeY.Render(vioG);

            
            foreach (CyladorShape shape in mcoDrShapes) shape.Render(vioG);  
        }

        /// <summary>
        /// Draws the same content as the other Render overloads, onto a report canvas. The same
        /// rule applies: Arrange must have run first.
        /// </summary>
        public void Render(Siberix.Report.ICanvas vioCanvas)
        {
            if (mioComparPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
            if (mioComparPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);

            foreach (CyladorShape shape in mcoDrShapes) shape.Render(vioCanvas);  
        }

        /// <summary>
        /// Draws the same content, in the same order, into a WPF DrawingContext.
        /// </summary>
        public void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            if (mioComparPref.ivblnMostrarEjeX) mioEjeX.Render(drawingContext);
            if (mioComparPref.ivblnMostrarEjeY) mioEjeY.Render(drawingContext);

            foreach (CyladorShape shape in mcoDrShapes)
            {
                shape.Render(drawingContext);
            }
        }

        /// <summary>
        /// Lets a container merge ranges across charts. Only the Y range is widened to include this
        /// chart's extremes. For example, a caller range of 0 to 100 with a chart range of 5 to 120
        /// becomes 0 to 120. The X coordinate is left alone because the X scale is discrete.
        /// </summary>
        public void CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {

            switch (vieCoordenada)
            {
                // Discrete ticks have no numeric range to merge.
                case eCoordenadaCartesiana.X: //nada
                    break;
                case eCoordenadaCartesiana.Y:
                    if (mivvalDtYIni < rivvalDtIni) rivvalDtIni = mivvalDtYIni;
                    if (mivvalDtYFin > rivvalDtFin) rivvalDtFin = mivvalDtYFin;
                    break;
            }
        }

        /// <summary>
        /// Este método prepara las formas para ser grficadas y guarda las preferencias para dejar el control listo para graficar
        /// </summary>
        /// <param name="vioRect">El rectángulo donde se debe graficar</param>
        /// <param name="vivvalEspacioEjeYIzquierda">Este control ofrece el espacio que necesita de reservar en el plano en píxels a la izquierda del eje</param>
        /// <param name="vivvalEspacioEjeYDerecha">Este control ofrece el espacio que necesita de reservar en el plano en píxels a la derecha del eje</param>
        /// <param name="vivvalEspacioEjeXInferior">Este control ofrece el espacio que necesita de reservar en el plano en píxels por debajo del eje</param>
        /// <param name="vivvalEspacioEjeXSuperior">Este control ofrece el espacio que necesita de reservar en el plano en píxels encima del eje</param>
        public virtual void Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            // The rectangle is stored before the shapes are built, so hit-testing follows the
            // latest layout even if CrearShape returns early.
            this.mioRectRender = vioRect;
            CrearShape(vioRect, vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha, vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);
        }

        /// <summary>
        /// Rebuilds every shape for the given rectangle. It first arranges the X axis, then the Y
        /// axis, which produces the scale factors valEscA and valEscB. It then adds grid lines, and
        /// per dimension the specification lines and the series for the current render mode.
        /// Points, reference lines and text boxes are appended last, so they sit above the lines.
        /// </summary>
        void CrearShape(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            DrLine drLine;
            DrText drText;
            FormattedText formattedText;
            double valY = 0;
            string limLabel = null;

            // Texts are collected in their own list and added to mcoDrShapes at the end, so labels
            // are drawn above every line and point. The rects list records the label boxes placed
            // so far and is shared by all the text-placing helpers below.
            List<Rect> rects = null;
            List<CyladorShape> shapes = null;
            rects = new List<Rect>();
            shapes = new List<CyladorShape>();

            // The list is cleared before the early return below, so a chart with no visible groups
            // draws only its axes and no stale shapes.
            mcoDrShapes.Clear();

            #region Arrange de Eje X
            //---------------------------
            double valEspacioMargenIzquierda = 0.0;
            double valEspacioMargenDerecha = 0.0;
            double valEspacioMargenTransversal = 0.0;
            Rect rect;
            // Only the visible window of each group is plotted. A null array means there is
            // nothing to lay out, and the method stops before the Y axis is arranged.
            EjeDiscretoDataGrupVisible[] EGVs = mioEjeX.aoDataGrupVisibles;
            if (EGVs == null) return;

            // Each margin along the X axis is the larger of the space the caller offers and what
            // the X axis measured. This lets the X axis line up with neighbouring charts.
            if (mioComparPref.ivblnMostrarEjeX)
            {
                valEspacioMargenIzquierda = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeXIzquierda);
                valEspacioMargenDerecha = Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeXDerecha);
                // A bottom axis gets a band of the larger of the offered and measured thickness
                // along the rectangle's bottom edge. A top axis gets the same kind of band along
                // the top edge.
                if (((IEjePref)mioEjeX).ieEjeOrientacion == eEjeOrientacion.HorizontalInferior)
                {
                    valEspacioMargenTransversal = Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal);
                    // When the band is thicker than the rectangle's Bottom coordinate, it is cut
                    // to Bottom. The band then starts at y = 0 instead of a negative position.
                    if (vioRect.Bottom - valEspacioMargenTransversal < 0)
                    {
                        valEspacioMargenTransversal = vioRect.Bottom;
                    }
                    rect = new Rect(
                        vioRect.Left,
                        vioRect.Bottom - valEspacioMargenTransversal,
                        vioRect.Width,
                        valEspacioMargenTransversal);
                    mioEjeX.Arrange(true, rect, valEspacioMargenIzquierda, valEspacioMargenDerecha);
                }
                else // HorizontalSuperior
                {
                    // The top placement has no clamp, so the band may be taller than the
                    // rectangle.
                    valEspacioMargenTransversal = Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal);
                    rect = new Rect(
                        vioRect.Left,
                        vioRect.Top,
                        vioRect.Width,
                        valEspacioMargenTransversal);
                    mioEjeX.Arrange(true, rect, valEspacioMargenIzquierda, valEspacioMargenDerecha);
                }
            }
            #endregion Eje X

            #region Arrange Eje Y
            //--------------------------

            double valEscA, valEscB;
            Pen objPen;
            List<DrPoint> colDrPointsDSDim;

            //Puntos de las líneas de especificación (actual y anterior)
            Point ptPCPInf = new Point();
            // These hold the previous tick's point on the upper, nominal and lower specification
            // lines, so that each new tick can draw a segment from the last one.
            Point ptPCPInfViejo = new Point();
            Point ptPCPSupLim = new Point();
            Point ptPCPSupViejoLim = new Point();
            Point ptPCPSup = new Point();
            Point ptPCPSupViejo = new Point();

            // These say whether a specification line has already had its first point for the
            // current dimension. The first point only places the label; each later point draws a
            // segment.
            bool blnDibLinIniInf = false;
            bool blnDibLinIniLim = false;
            bool blnDibLinIniSup = false;
            // Specification lines are drawn only when shown and when at least one dimension has a
            // specification list. This avoids the per-tick work when none exists.
            bool blnDibEspe = mioComparPref.ivblnMostrarEspe;
            if (blnDibEspe)
            {
                //me fijo que exita una espe para al menos un DSDimN
                bool vlblnExisteUnaEspePorLoMenos = false;
                foreach (IDSDimN dsDim in maoDSDims)
                {
                    if (dsDim.coEspeCVs != null)
                    {
                        vlblnExisteUnaEspePorLoMenos = true;
                        break;
                    }
                }
                if (!vlblnExisteUnaEspePorLoMenos) blnDibEspe = false;
            }

            //Punto anterior de las lineas entre subgrupos
            Point ptPCP = new Point();
            // The previous tick's upper point (max or mean plus 3S) and lower point (min or mean
            // minus 3S). The MaxMin and 3S modes share them because a render mode uses only one of
            // the two pairs.
            Point ptPCSup3s = new Point();
            Point ptPCPInf3s = new Point();
            // This is false until a tick with data has been drawn for the current dimension.
            // Series lines are drawn only once it is true, so the first tick gets a point and no
            // segment.
            bool blnPCPViejo = false;
            // The previous tick's mean. It is used as the starting height of the animated max, min
            // and 3S lines.
            double valPCPViejo = 0.0;
            // Counts the dimensions so that each title row gets its own vertical slot.
            short nroDSDim = 0;
            

            // When the Y axis is shown, its margins along the axis come from the caller's X-axis
            // spaces. When this chart owns the X axis, the measured X band thickness also counts
            // on whichever end the X axis sits.
            if (mioComparPref.ivblnMostrarEjeY)
            {
                if (mioComparPref.ivblnMostrarEjeX == false)
                {
                    // Without its own X axis, the chart takes the caller's X-axis spaces unchanged
                    // as the Y axis margins.
                    valEspacioMargenIzquierda = vivvalEspacioEjeXInferior;
                    valEspacioMargenDerecha = vivvalEspacioEjeXSuperior;
                }
                else
                {
                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior)
                    {
                        valEspacioMargenIzquierda = Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal);
                        valEspacioMargenDerecha = vivvalEspacioEjeXSuperior;
                    }
                    else
                    {
                        valEspacioMargenIzquierda = vivvalEspacioEjeXInferior;
                        valEspacioMargenDerecha = Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal);
                    }
                }

                // The Y axis's own measured end spaces win when they are larger than what the X
                // layout offers.
                if (mivvalPxEspacioEjeYDerecha > valEspacioMargenDerecha) valEspacioMargenDerecha = mivvalPxEspacioEjeYDerecha;
                if (mivvalPxEspacioEjeYIzquierda > valEspacioMargenIzquierda) valEspacioMargenIzquierda = mivvalPxEspacioEjeYIzquierda;

                // The title rows take one font height per dimension at the top of the plot. For
                // example, three dimensions with a font size of 10 push the Y axis down by 30
                // pixels. This space is never larger than the rectangle's height.
                double valEspacioTxtAg = 0;
                if (mioComparPref.ivblnMostrarTituloDSDim)
                {
                    valEspacioTxtAg = maoDSDims.Length * mioComparStyle.ivvalFontSizeLim;
                }
                if (vioRect.Height < valEspacioTxtAg) valEspacioTxtAg = vioRect.Height; //No se admite menos tamaño

                //Fuerzo la posición del eje Y en posición vertical derecha o izquierda
                if (((IEjePref)mioEjeY).ieEjeOrientacion == eEjeOrientacion.VerticalDerecho)
                {
                    // A right-hand Y axis gets a band on the right edge. Its width is the larger
                    // of the offered right space and the measured thickness, and its height
                    // excludes the title rows.
                    valEspacioMargenTransversal = Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeYTransversal);
                    rect = new Rect(
                        vioRect.Right - valEspacioMargenTransversal,
                        vioRect.Top + valEspacioTxtAg,
                        valEspacioMargenTransversal,
                        vioRect.Height - valEspacioTxtAg);
                    mioEjeY.Arrange(true, rect, valEspacioMargenIzquierda, valEspacioMargenDerecha);
                }
                else //VerticalIzquierdo (por defecto)
                {
                    // The left-hand placement is the default. Its band sits on the left edge under
                    // the title rows, with the height kept non-negative.
                    valEspacioMargenTransversal = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);
                    if (vioRect.Height - valEspacioTxtAg < 0)
                    {
                        valEspacioTxtAg = vioRect.Height;
                    }
                    rect = new Rect(
                        vioRect.Left,
                        vioRect.Top + valEspacioTxtAg,
                        valEspacioMargenTransversal,
                        vioRect.Height - valEspacioTxtAg);
                    mioEjeY.Arrange(true, rect, valEspacioMargenIzquierda, valEspacioMargenDerecha);
                }

            }
            // The Y axis scale factors map a data value to a pixel row as valEscB * value +
            // valEscA. For example, with valEscB = -2 and valEscA = 400, the value 50 lands at y =
            // 300. Every point and line below uses this mapping. If the Y axis was not shown and
            // so not arranged, the factors come from its earlier state.
            valEscA = mioEjeY.ivvalEscA;
            valEscB = mioEjeY.ivvalEscB;

            #endregion Eje Y

            #region Linear división de cada tile (tick) del gráfico X
            objPen = null;
            // The X grid lines are drawn by hand at each visible tick's pixel position. Their
            // vertical extent depends on whether and where this chart draws the X axis.
            if (((IEjePref)mioEjeX).ivblnGridLineas)// hacer la translación manual ticksXvaloresPx
            {
                objPen = mioEjeX.ioPenGridLines;
                foreach (IEjeDiscretoTick vioEjeDiscretoTick in mioEjeX.aoTickVisibles)
                {
                    if (mioComparPref.ivblnMostrarEjeX)
                    {
                        // With a bottom X axis, the line runs from the offered top space down to
                        // the top of the X axis band. With a top axis, it runs from below the band
                        // to the rectangle's bottom minus the offered bottom space.
                        if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior)
                        {
                            drLine = new DrLine(
                                new Point(
                                    vioEjeDiscretoTick.ivvalPx, 
                                    vivvalEspacioEjeXSuperior),
                                new Point(
                                    vioEjeDiscretoTick.ivvalPx, 
                                    vioRect.Bottom - Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal)), 
                                objPen);
                        }
                        else //eEjeOrientacion.HorizontalSuperior
                        {
                            drLine = new DrLine(
                                new Point(
                                    vioEjeDiscretoTick.ivvalPx, 
                                    Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal)),
                                new Point(
                                    vioEjeDiscretoTick.ivvalPx, 
                                    vioRect.Bottom - vivvalEspacioEjeXInferior), 
                                objPen);
                        }
                    }
                    else drLine = new DrLine(
                        new Point(
                            vioEjeDiscretoTick.ivvalPx, 
                            vioRect.Top), new Point(
                                vioEjeDiscretoTick.ivvalPx, 
                                vioRect.Bottom), objPen);

                    // Grid lines go into mcoDrShapes first, so everything added later is drawn
                    // over them.
                    mcoDrShapes.Add(drLine);
                }
            }
            #endregion Eje X

            #region Líneas divisorias del eje de reultados (Y)

            //Linear división de cada tile (tick) del gráfico Y
            //-------------------------------------------------
            if (((IEjePref)mioEjeY).ivblnGridLineas)
            {
                objPen = mioEjeY.ioPenGridLines;
                // Each Y grid value is already a pixel row given by the arranged axis. The
                // horizontal line starts past the Y axis band and stops at the opposite margin.
                foreach (double tickPx in mioEjeY.avvalPxGridLines)
                {
                    if (mioComparPref.ivblnMostrarEjeY)
                    {
                        // For a left axis, the line starts at the larger of the offered left space
                        // and the axis thickness. For a right axis, it ends that far from the
                        // right edge.
                        if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                        {
                            drLine = new DrLine(
                                new Point(
                                    (vioRect.Left + Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal)), 
                                    tickPx), 
                                new Point(
                                    vioRect.Right - valEspacioMargenDerecha, 
                                    tickPx), 
                                objPen);
                        }
                        else //eEjeOrientacion.VerticalDerecha
                        {
                            drLine = new DrLine(
                                new Point(
                                    vioRect.Left + valEspacioMargenIzquierda, 
                                    tickPx), 
                                new Point(
                                    vioRect.Right - Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeYTransversal),
                                    tickPx), 
                                objPen);
                        }
                    }
                    else drLine = new DrLine(new Point(vioRect.Left, tickPx), new Point(vioRect.Right, tickPx), objPen);

                    // When the Y axis is hidden, the branch above it spans the full rectangle
                    // width. Either way the line is added before any data.
                    mcoDrShapes.Add(drLine);
                }
            }
            #endregion
				
            #region Imprimir Datos de diferentes dimensiones
            double valYLabel = 0;

            // Read once per layout. Tick labels appear when this flag is on, and always for
            // selected ticks.
            bool vlblnMostrarLabelsDatos = mioComparPref.ivblnMostrarLabelsDatos;

            // The points of every dimension, including the title markers, are gathered here and
            // added only after all lines, so no line crosses over a point.
            colDrPointsDSDim = new List<DrPoint>();
            foreach (IDSDimN curDSDim in maoDSDims)
            {
                // The per-series state is reset for each dimension, so no segment ever joins the
                // last tick of one dimension to the first tick of the next.
                blnDibLinIniSup = false;
                blnDibLinIniInf = false;
                blnPCPViejo = false;
                blnDibLinIniLim = false;

                // The cast to ComparDataDSDimN is needed to reach the per-dimension style. Every
                // entry of the dimension array is a ComparDataDSDimN by its declared type.
                ComparDataDSDimStyle vioComparDataDSDimStyle = (curDSDim as ComparDataDSDimN).ioComparDataDSDimStyle;

                if (mioComparPref.ivblnMostrarTituloDSDim)
                {
                    // Each title row is one font size plus 2 pixels below the previous one. For
                    // example, with Top = 0 and a font size of 10, the third dimension sits at y =
                    // 24.
                    valY = vioRect.Top + (nroDSDim * (mioComparStyle.ivvalFontSizeLim + 2));
                    // The title marker uses the same point type, pen and fill as the dimension's
                    // data points. It is placed one point width after the start of the X axis line
                    // and centred on the text row.
                    colDrPointsDSDim.Add(
                    new DrPoint(
                        new Point(mioEjeX.ivvalPxInicioLineaEje + vioComparDataDSDimStyle.ivvalAnchoTotalPunto, valY + (mioComparStyle.ivvalFontSizeLim / 2)),
                        vioComparDataDSDimStyle.ieTipoDrPoint,
                        vioComparDataDSDimStyle.ioPenBordePunto,
                        vioComparDataDSDimStyle.ioBrushInteriorPunto,
                        vioComparDataDSDimStyle.ivvalAnchoTotalPunto));
                    
                    formattedText = new FormattedText(
                        curDSDim.ivnomDSDim,
                        System.Globalization.CultureInfo.InvariantCulture,
                        FlowDirection.LeftToRight,
                        mioComparStyle.ioTypeFaceLim,
                        mioComparStyle.ivvalFontSizeLim,
                        vioComparDataDSDimStyle.ioBrushTxt);
                    // The title text starts two point widths after the axis start, so it sits just
                    // right of its marker.
                    drText = new DrText(
                        formattedText,
                        new Point(
                            mioEjeX.ivvalPxInicioLineaEje + (2 * vioComparDataDSDimStyle.ivvalAnchoTotalPunto),
                            valY),  
                        mioComparStyle.ioTypeFaceLim,
                        mioComparStyle.ivvalFontSizeLim,
                        vioComparDataDSDimStyle.ioPenBordePunto.Brush,
                        0d);

                    shapes.Add(drText);
                }
                nroDSDim++;
                // Ticks are walked group by group and only inside each group's visible window. The
                // series state is not reset between groups, so a line runs on from the last
                // visible tick of one group to the first of the next.
                foreach (EjeDiscretoDataGrupVisible vioDataGrup in EGVs)
                {
                    // The ticks must be a ComparSG array; with any other array type the as cast
                    // gives null.
                    ComparSG[] aoComparSGs = vioDataGrup.ioDataGrup.aoTicks as ComparSG[];

                    for (int vliDataTick = 0; vliDataTick < vioDataGrup.ivnumTicksVisibles; vliDataTick++)
                    {
                        // The visible window is offset into the group's full tick array by
                        // ivnumTickDesde. For example, a window starting at 5 with 3 visible ticks
                        // reads the entries at 5, 6 and 7.
                        ComparSG cSG = aoComparSGs[vioDataGrup.ivnumTickDesde + vliDataTick];
                        // A tick with no data for this dimension is skipped before blnPCPViejo is
                        // set. The next tick with data then connects straight to the last one that
                        // had data.
                        if (!cSG.ivblnHayDatosParaSGDim(curDSDim)) continue;

                        // A negative index means this tick has no specification for the dimension.
                        // The index otherwise selects the EspeCV of this tick from the dimension's
                        // list.
                        if (blnDibEspe && cSG.ivnumIdxEspeEnDSDim >= 0) //salteo si no hay espe para este dsdim
                        {
                            EspeCV espe = curDSDim.coEspeCVs[cSG.ivnumIdxEspeEnDSDim];
                            // For percent dimensions only the upper limit is drawn. Its value is
                            // divided by 100 before scaling, matching the fractional scale of the
                            // data.
                            if (curDSDim.ieFormatoDatoDSDimN == eFormatoDatoDSDimN.Porciento)
                            {
                                if (espe.ivvalLSE != null)
                                {
                                    //cálculo de límite superior de especificación (lse)
                                    ptPCPSup = new Point(
                                        cSG.ivvalPx,
                                        valEscB * (double)(espe.ivvalLSE / 100) + valEscA);
                                    // After the first point of the line, each tick draws a segment
                                    // from the previous upper-limit point, so a limit that changes
                                    // between ticks shows as a sloped or stepped line.
                                    if (blnDibLinIniSup)
                                    {
                                        drLine = new DrLine(ptPCPSupViejo, ptPCPSup, vioComparDataDSDimStyle.ioPenLineasEspe);
                                        mcoDrShapes.Add(drLine);
                                    }
                                    else
                                    {
                                        //primera marca, coloco el texto
                                        blnDibLinIniSup = true;
                                        // The first point only places the label box, one font
                                        // height plus 5 pixels above the limit's pixel row. For
                                        // example, a limit at y = 120 with a font size of 12 gives
                                        // a label at y = 103. GraficarCuadroTexto can move it
                                        // through the ref argument to avoid the boxes already in
                                        // rects.
                                        valYLabel = valEscB * (double)(espe.ivvalLSE / 100) + valEscA - mioComparStyle.ivvalFontSizeLim - 5;
                                        limLabel = string.Format("{0}={1} {2}",
                                                StatResources.LSE,
                                                MathAux.ivstrFormatDeciAbs(100 * (double)espe.ivvalLSE / 100, 2),
                                                "%");
                                        CyladorChartUtils.GraficarCuadroTexto(
                                            limLabel,
                                            cSG.ivvalPx,
                                            TextAlignment.Left,
                                            mioComparStyle.ioTypeFaceLim,
                                            mioComparStyle.ivvalFontSizeLim,
                                            vioComparDataDSDimStyle.ioBrushTxt, null,
                                            vioComparDataDSDimStyle.ioBrushBgTxt,
                                            ref valYLabel,
                                            ref rects,
                                            shapes);
                                    }
                                    // The point is stored whether or not a segment was drawn, so
                                    // the next tick always has a start point.
                                    ptPCPSupViejo = ptPCPSup;
                                }
                            }
                            else
                            {
                                //LSE
                                if (espe.ivvalLSE != null)
                                {
                                    //cálculo de límite superior de especificación (lse)
                                    ptPCPSup = new Point(
                                        cSG.ivvalPx,
                                        valEscB * (double)(espe.ivvalLSE) + valEscA);
                                    if (blnDibLinIniSup)
                                    {
                                        drLine = new DrLine(ptPCPSupViejo, ptPCPSup, vioComparDataDSDimStyle.ioPenLineasEspe);
                                        mcoDrShapes.Add(drLine);
                                    }
                                    else
                                    {
                                        //primera marca, coloco el texto
                                        blnDibLinIniSup = true;
                                        // Non-percent limits are scaled without division. The
                                        // label shows the value with the specification's own
                                        // number of decimals and the Y axis unit.
                                        valYLabel = valEscB * (double)(espe.ivvalLSE) + valEscA - mioComparStyle.ivvalFontSizeLim - 5;
                                        limLabel = string.Format("{0}={1} {2}",
                                                StatResources.LSE,
                                                MathAux.ivstrFormatDeciAbs(espe.ivvalLSE.Value, espe.ivnroDecimales),
                                                ivcodUnid);
                                        CyladorChartUtils.GraficarCuadroTexto(
                                            limLabel,
                                            cSG.ivvalPx,
                                            TextAlignment.Left,
                                            mioComparStyle.ioTypeFaceLim,
                                            mioComparStyle.ivvalFontSizeLim, vioComparDataDSDimStyle.ioBrushTxt, null,
                                            vioComparDataDSDimStyle.ioBrushBgTxt,
                                            ref valYLabel,
                                            ref rects,
                                            shapes);
                                    }
                                    ptPCPSupViejo = ptPCPSup;
                                }

                                //VN
                                if (espe.ivvalVN != null)
                                {

                                    //cálculo de valor nominal (VN)
                                    ptPCPSupLim = new Point(
                                        cSG.ivvalPx,
                                        valEscB * (double)(espe.ivvalVN) + valEscA);
                                    // The nominal value has its own first-point flag and a
                                    // separate pen, so its line starts and is labelled
                                    // independently of the limits.
                                    if (blnDibLinIniLim)
                                    {
                                        drLine = new DrLine(ptPCPSupViejoLim, ptPCPSupLim, vioComparDataDSDimStyle.ioPenLineasEspeVN);
                                        mcoDrShapes.Add(drLine);
                                    }
                                    else
                                    {
                                        //primera marca, coloco el texto
                                        blnDibLinIniLim = true;
                                        valYLabel = valEscB * (double)(espe.ivvalVN) + valEscA - mioComparStyle.ivvalFontSizeLim - 5;
                                        limLabel = string.Format("{0}={1} {2}",
                                                StatResources.VN,
                                                MathAux.ivstrFormatDeciAbs(espe.ivvalVN.Value, espe.ivnroDecimales),
                                                ivcodUnid);
                                        CyladorChartUtils.GraficarCuadroTexto(
                                            limLabel,
                                            cSG.ivvalPx,
                                            TextAlignment.Left,
                                            mioComparStyle.ioTypeFaceLim,
                                            mioComparStyle.ivvalFontSizeLim,
                                            vioComparDataDSDimStyle.ioBrushTxt, 
                                            null,
                                                vioComparDataDSDimStyle.ioBrushBgTxt,
                                            ref valYLabel,
                                            ref rects,
                                            shapes);
                                    }
                                    // Each of the three specification lines keeps its own previous
                                    // point. A tick missing one limit leaves that line's last
                                    // point in place, and the next tick that has the limit joins
                                    // back to it.
                                    ptPCPSupViejoLim = ptPCPSupLim;
                                }

                                //LIE
                                if (espe.ivvalLIE != null)
                                {
                                    //cálculo de límite inferior de especificación (lie)
                                    ptPCPInf = new Point(
                                         cSG.ivvalPx,
                                         valEscB * (double)(espe.ivvalLIE) + valEscA);
                                    // The lower limit follows the same first-label-then-segment
                                    // pattern with its own flag and point.
                                    if (blnDibLinIniInf)
                                    {
                                        drLine = new DrLine(ptPCPInfViejo, ptPCPInf, vioComparDataDSDimStyle.ioPenLineasEspe);
                                        mcoDrShapes.Add(drLine);
                                    }
                                    else
                                    {
                                        //primera marca, coloco el texto
                                        blnDibLinIniInf = true;
                                        valYLabel = valEscB * (double)(espe.ivvalLIE) + valEscA - mioComparStyle.ivvalFontSizeLim - 5;
                                        limLabel = string.Format("{0}={1} {2}",
                                                StatResources.LIE,
                                                MathAux.ivstrFormatDeciAbs(espe.ivvalLIE.Value, espe.ivnroDecimales),
                                                ivcodUnid);
                                        CyladorChartUtils.GraficarCuadroTexto(
                                            limLabel, 
                                            cSG.ivvalPx, 
                                            TextAlignment.Left, 
                                            mioComparStyle.ioTypeFaceLim, 
                                            mioComparStyle.ivvalFontSizeLim, vioComparDataDSDimStyle.ioBrushTxt, null,
                                            vioComparDataDSDimStyle.ioBrushBgTxt,
                                            ref valYLabel, 
                                            ref rects,
                                            shapes);
                                    }
                                    ptPCPInfViejo = ptPCPInf;
                                }
                            }
                        }

                        // The mean series is drawn in Promedio and in the two combined modes. The
                        // MaxMin and 3S blocks below handle their own bands, so a combined mode
                        // draws both blocks for the same tick.
                        if ((mioComparPref.ieComparInfoRender == eComparInfoRender.Promedio ||
                            mioComparPref.ieComparInfoRender == eComparInfoRender.PromedioMasMenos3s || 
                            mioComparPref.ieComparInfoRender == eComparInfoRender.PromedioMaxMin))
                        {
                            double vlvalYmactual;

                            ComparSGDim              cSGDim = cSG.GetComparSGDim(curDSDim);
                            vlvalYmactual = cSGDim.ivvalXm;
                            // The mean becomes a point at the tick's pixel column and the scaled
                            // row. For example, a tick at x = 80 with mean 50, valEscB = -2 and
                            // valEscA = 400 gives the point (80, 300).
                            Point                    vlInterseccion = new Point(cSG.ivvalPx, valEscB * vlvalYmactual + valEscA);
                            if (blnPCPViejo)
                            {
                                // On the first layout the segment gets one-second PointAnimations
                                // toward both endpoints, each paired with a point at the X axis
                                // line's start at the same height. Later layouts build plain
                                // segments.
                                if (mivblnPrimeraPasada)
                                {
                                    PointAnimation daAnimationI = new PointAnimation(ptPCP, new Duration(TimeSpan.FromSeconds(1.0)));
                                    PointAnimation daAnimationS = new PointAnimation(vlInterseccion, new Duration(TimeSpan.FromSeconds(1.0)));
                                    drLine = new DrLine(ptPCP, vlInterseccion, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos,
                                        daAnimationI, new Point(mioEjeX.ivvalPxInicioLineaEje, ptPCP.Y), daAnimationS, new Point(mioEjeX.ivvalPxInicioLineaEje, vlInterseccion.Y));
                                }
                                else
                                {
                                    drLine = new DrLine(ptPCP, vlInterseccion, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos);
                                }
                                mcoDrShapes.Add(drLine);
                            }

                            // A selected tick uses the shared selected-point pen and fill and
                            // never animates. Each point carries its ComparSGDim in ioTag, so the
                            // statistics can be looked up from the point.
                            if (cSG.ivblnSeleccionado)
                            {
                                colDrPointsDSDim.Add(new DrPoint(vlInterseccion,
                                                            vioComparDataDSDimStyle.ieTipoDrPoint,
                                                            mioComparStyle.ioPenBordePuntoSeleccionado,
                                                            mioComparStyle.ioBrushInteriorPuntoSeleccionado,
                                                            vioComparDataDSDimStyle.ivvalAnchoTotalPunto) { ioTag = cSGDim });
                            }
                            else
                            {
                                if (mivblnPrimeraPasada)
                                {
                                    PointAnimation daAnimation = new PointAnimation(vlInterseccion, new Duration(TimeSpan.FromSeconds(1.0)));
                                    colDrPointsDSDim.Add(new DrPoint(vlInterseccion,
                                                vioComparDataDSDimStyle.ieTipoDrPoint,
                                                vioComparDataDSDimStyle.ioPenBordePunto,
                                                vioComparDataDSDimStyle.ioBrushInteriorPunto,
                                                vioComparDataDSDimStyle.ivvalAnchoTotalPunto, daAnimation, new Point(mioEjeX.ivvalPxInicioLineaEje, vlInterseccion.Y)) { ioTag = cSGDim });
                                }
                                else
                                {
                                    colDrPointsDSDim.Add(new DrPoint(vlInterseccion,
                                                vioComparDataDSDimStyle.ieTipoDrPoint,
                                                vioComparDataDSDimStyle.ioPenBordePunto,
                                                vioComparDataDSDimStyle.ioBrushInteriorPunto,
                                                vioComparDataDSDimStyle.ivvalAnchoTotalPunto) { ioTag = cSGDim });
                                }
                            }

                            // The label row is one label font size plus 10 pixels above the point.
                            // GraficarCuadroTextoEnPuntosConsecutivos receives the point's own row
                            // and half the point width, and places the box centred on the column.
                            if (vlblnMostrarLabelsDatos || cSG.ivblnSeleccionado)
                            {
                                valYLabel = valEscB * vlvalYmactual + valEscA - mioComparStyle.ivvalFontSizeLabel - 10;
                                string valTxt;
                                // A non-negative decimal count shows one more decimal than the
                                // dimension's own, so 2 decimals give labels with 3. A negative
                                // count switches to a relative format with 5 digits.
                                if (curDSDim.ivnroDecimales >= 0) valTxt = string.Format("{0}", MathAux.ivstrFormatDeciAbs(vlvalYmactual, curDSDim.ivnroDecimales + 1));
                                else valTxt = string.Format("{0}", MathAux.ivstrFormatDeciRel(vlvalYmactual, 5));
                                CyladorChartUtils.GraficarCuadroTextoEnPuntosConsecutivos(
                                    valTxt, 
                                    cSG.ivvalPx, 
                                    valEscB * vlvalYmactual + valEscA,
                                    vioComparDataDSDimStyle.ivvalAnchoTotalPunto / 2, 
                                    TextAlignment.Center,
                                    mioComparStyle.ioTypeFaceLabel, 
                                    mioComparStyle.ivvalFontSizeLim, 
                                    vioComparDataDSDimStyle.ioBrushTxt,
                                    null, vioComparDataDSDimStyle.ioBrushBgTxt,
                                    ref rects,
                                    shapes);
                            }
                            // The current mean becomes the start of the next segment, whether or
                            // not a label was drawn.
                            ptPCP = vlInterseccion;
                        }

                        // Max and min are drawn as two separate series from the same tick. Neither
                        // gets a DrPoint, so in plain MaxMin mode only lines and labels appear.
                        if (mioComparPref.ieComparInfoRender == eComparInfoRender.MaxMin || mioComparPref.ieComparInfoRender == eComparInfoRender.PromedioMaxMin)
                        {
                            #region Max
                            double vlvalYmactual;
                            ComparSGDim cSGDim = cSG.GetComparSGDim(curDSDim);
                            vlvalYmactual = cSGDim.ivvalMax;
                            // Scaled like the mean: with valEscB = -2 and valEscA = 400, a max of
                            // 60 lands at y = 280.
                            Point vlInterseccion = new Point(cSG.ivvalPx, valEscB * vlvalYmactual + valEscA);
                            if (blnPCPViejo)
                            {
                                if (mivblnPrimeraPasada)
                                {
                                    PointAnimation daAnimationI = new PointAnimation(ptPCSup3s, new Duration(TimeSpan.FromSeconds(1.0)));
                                    PointAnimation daAnimationS = new PointAnimation(vlInterseccion, new Duration(TimeSpan.FromSeconds(1.0)));
                                    // The animated variant pairs the segment's start with the
                                    // previous tick's mean row and its end with the current tick's
                                    // mean row.
                                    drLine = new DrLine(ptPCSup3s, vlInterseccion, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos,
                                        daAnimationI, new Point(ptPCPInf3s.X, valEscB * valPCPViejo + valEscA), daAnimationS, new Point(cSG.ivvalPx, valEscB * cSG.GetComparSGDim(curDSDim).ivvalXm + valEscA));
                                }
                                else
                                {
                                    drLine = new DrLine(ptPCSup3s, vlInterseccion, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos);
                                }
                                mcoDrShapes.Add(drLine);
                            }

                            if (vlblnMostrarLabelsDatos || cSG.ivblnSeleccionado)
                            {
                                valYLabel = valEscB * vlvalYmactual + valEscA - mioComparStyle.ivvalFontSizeLabel - 10;
                                string valTxt;
                                // Here only a strictly positive decimal count uses the absolute
                                // format. Zero decimals fall back to the relative 5-digit format.
                                if (curDSDim.ivnroDecimales > 0) valTxt = string.Format("{0}", MathAux.ivstrFormatDeciAbs(vlvalYmactual, curDSDim.ivnroDecimales + 1));
                                else valTxt = string.Format("{0}", MathAux.ivstrFormatDeciRel(vlvalYmactual, 5));
                                CyladorChartUtils.GraficarCuadroTextoEnPuntosConsecutivos(
                                        valTxt, 
                                        cSG.ivvalPx, 
                                        valEscB * vlvalYmactual + valEscA,
                                        vioComparDataDSDimStyle.ivvalAnchoTotalPunto / 2, TextAlignment.Center,
                                        mioComparStyle.ioTypeFaceLabel, 
                                        mioComparStyle.ivvalFontSizeLim, 
                                        vioComparDataDSDimStyle.ioBrushTxt, 
                                        null, 
                                        vioComparDataDSDimStyle.ioBrushBgTxt,
                                        ref rects,
                                        shapes);
                            }
                            // The upper point is stored for the next tick's max segment. The 3S
                            // mode uses the same field for its upper series.
                            ptPCSup3s = vlInterseccion;

                            #endregion Max

                            #region Min
                            vlvalYmactual = cSG.GetComparSGDim(curDSDim).ivvalMin;
                            Point vlInterseccion2 = new Point(cSG.ivvalPx, valEscB * vlvalYmactual + valEscA);
                            if (blnPCPViejo)
                            {
                                if (mivblnPrimeraPasada)
                                {
                                    PointAnimation daAnimationI = new PointAnimation(ptPCPInf3s, new Duration(TimeSpan.FromSeconds(1.0)));
                                    PointAnimation daAnimationS = new PointAnimation(vlInterseccion2, new Duration(TimeSpan.FromSeconds(1.0)));
                                    drLine = new DrLine(ptPCPInf3s, vlInterseccion2, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos,
                                        daAnimationI, new Point(ptPCPInf3s.X, valEscB * valPCPViejo + valEscA), daAnimationS, new Point(cSG.ivvalPx, valEscB * cSG.GetComparSGDim(curDSDim).ivvalXm + valEscA));
                                }
                                else
                                {
                                    drLine = new DrLine(ptPCPInf3s, vlInterseccion2, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos);
                                }
                                mcoDrShapes.Add(drLine);
                            }

                            // When max and min are equal, the min label is skipped so the same
                            // number is not printed twice at the same place.
                            if ((vlblnMostrarLabelsDatos || cSG.ivblnSeleccionado) && cSG.GetComparSGDim(curDSDim).ivvalMax != vlvalYmactual)
                            {
                                valYLabel = valEscB * vlvalYmactual + valEscA - mioComparStyle.ivvalFontSizeLabel - 10;
                                string valTxt;
                                if (curDSDim.ivnroDecimales > 0) valTxt = string.Format("{0}", MathAux.ivstrFormatDeciAbs(vlvalYmactual, curDSDim.ivnroDecimales + 1));
                                else valTxt = string.Format("{0}", MathAux.ivstrFormatDeciRel(vlvalYmactual, 5));
                                CyladorChartUtils.GraficarCuadroTextoEnPuntosConsecutivos(
                                        valTxt, 
                                        cSG.ivvalPx,
                                        valEscB * vlvalYmactual + valEscA,
                                        vioComparDataDSDimStyle.ivvalAnchoTotalPunto / 2, TextAlignment.Center,
                                        mioComparStyle.ioTypeFaceLabel,
                                        mioComparStyle.ivvalFontSizeLim, 
                                        vioComparDataDSDimStyle.ioBrushTxt, null,
                                        vioComparDataDSDimStyle.ioBrushBgTxt,
                                        ref rects,
                                        shapes);
                            }
                            // The lower point and this tick's mean are stored for the next tick's
                            // min segment and its animation start.
                            ptPCPInf3s = vlInterseccion2;
                            valPCPViejo = cSG.GetComparSGDim(curDSDim).ivvalXm;
                            #endregion Min

                        }

                        // The 3S band repeats the max and min pattern with mean plus and minus
                        // three S in place of the stored extremes.
                        if (mioComparPref.ieComparInfoRender == eComparInfoRender.MasMenos3s || mioComparPref.ieComparInfoRender == eComparInfoRender.PromedioMasMenos3s)
                        {
                            #region 3s

                            ComparSGDim cSGDim = cSG.GetComparSGDim(curDSDim);

                            
                            // Worked case: a mean of 10 with S of 0.5 puts the upper line at 11.5.
                            // These are the same values RecalcularExtremos used to size the scale.
                            double valYActualSup3S = cSGDim.ivvalXm + 3 * cSGDim.ivvalS;
                            Point vlInterseccion3Sup = new Point(cSG.ivvalPx, valEscB * valYActualSup3S + valEscA);
                            if (blnPCPViejo)
                            {
                                if (mivblnPrimeraPasada)
                                {
                                    PointAnimation daAnimationI = new PointAnimation(ptPCSup3s, new Duration(TimeSpan.FromSeconds(1.0)));
                                    PointAnimation daAnimationS = new PointAnimation(vlInterseccion3Sup, new Duration(TimeSpan.FromSeconds(1.0)));
                                    // The animation pairs the start and end with the previous and
                                    // current mean rows, as in the MaxMin block.
                                    drLine = new DrLine(ptPCSup3s, vlInterseccion3Sup, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos,
                                        daAnimationI, new Point(ptPCPInf3s.X, valEscB * valPCPViejo + valEscA), daAnimationS, new Point(cSG.ivvalPx, valEscB * cSG.GetComparSGDim(curDSDim).ivvalXm + valEscA));
                                }
                                else
                                {
                                    drLine = new DrLine(ptPCSup3s, vlInterseccion3Sup, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos);
                                }
                                mcoDrShapes.Add(drLine);
                            }

                            if (vlblnMostrarLabelsDatos || cSG.ivblnSeleccionado)
                            {
                                valYLabel = valEscB * valYActualSup3S + valEscA - mioComparStyle.ivvalFontSizeLabel - 10;
                                string valTxt;
                                if (curDSDim.ivnroDecimales > 0) valTxt = string.Format("{0}", MathAux.ivstrFormatDeciAbs(valYActualSup3S, curDSDim.ivnroDecimales + 1));
                                else valTxt = string.Format("{0}", MathAux.ivstrFormatDeciRel(valYActualSup3S, 5));
                                CyladorChartUtils.GraficarCuadroTextoEnPuntosConsecutivos(
                                        valTxt, 
                                        cSG.ivvalPx, 
                                        valEscB * valYActualSup3S + valEscA,
                                        vioComparDataDSDimStyle.ivvalAnchoTotalPunto / 2, TextAlignment.Center,
                                        mioComparStyle.ioTypeFaceLabel, 
                                        mioComparStyle.ivvalFontSizeLim, 
                                        vioComparDataDSDimStyle.ioBrushTxt, null,
                                        vioComparDataDSDimStyle.ioBrushBgTxt,
                                        ref rects,
                                        shapes);
                            }
                            // The upper point of this tick becomes the start of the next tick's
                            // upper segment.
                            ptPCSup3s = vlInterseccion3Sup;

                            //inf
                            double valYActualInf3S = cSGDim.ivvalXm - 3 * cSGDim.ivvalS;
                            // The lower line is mean minus three S; with a mean of 10 and S of 0.5
                            // that is 8.5.
                            Point vlInterseccion3Inf = new Point(cSG.ivvalPx, valEscB * valYActualInf3S + valEscA);
                            if (blnPCPViejo)
                            {
                                if (mivblnPrimeraPasada)
                                {
                                    PointAnimation daAnimationI = new PointAnimation(ptPCPInf3s, new Duration(TimeSpan.FromSeconds(1.0)));
                                    PointAnimation daAnimationS = new PointAnimation(vlInterseccion3Inf, new Duration(TimeSpan.FromSeconds(1.0)));
                                    drLine = new DrLine(ptPCPInf3s, vlInterseccion3Inf, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos,
                                        daAnimationI, new Point(ptPCPInf3s.X, valEscB * valPCPViejo + valEscA), daAnimationS, new Point(cSG.ivvalPx, valEscB * cSG.GetComparSGDim(curDSDim).ivvalXm + valEscA));
                                }
                                else
                                {
                                    drLine = new DrLine(ptPCPInf3s, vlInterseccion3Inf, vioComparDataDSDimStyle.ioPenLineaEntreSGActivos);
                                }
                                mcoDrShapes.Add(drLine);
                            }

                            // The lower label is suppressed when its value equals the tick's
                            // stored minimum.
                            if ((vlblnMostrarLabelsDatos || cSG.ivblnSeleccionado) && (cSG.GetComparSGDim(curDSDim).ivvalMin != valYActualInf3S))
                            {
                                valYLabel = valEscB * valYActualInf3S + valEscA - mioComparStyle.ivvalFontSizeLabel - 10;
                                string valTxt;
                                if (curDSDim.ivnroDecimales > 0) valTxt = string.Format("{0}", MathAux.ivstrFormatDeciAbs(valYActualInf3S, curDSDim.ivnroDecimales + 1));
                                else valTxt = string.Format("{0}", MathAux.ivstrFormatDeciRel(valYActualInf3S, 5));
                                CyladorChartUtils.GraficarCuadroTextoEnPuntosConsecutivos(
                                        valTxt,
                                        cSG.ivvalPx,
                                        valEscB * valYActualInf3S + valEscA,
                                        vioComparDataDSDimStyle.ivvalAnchoTotalPunto / 2, TextAlignment.Center,
                                        mioComparStyle.ioTypeFaceLabel,
                                        mioComparStyle.ivvalFontSizeLim,
                                        vioComparDataDSDimStyle.ioBrushTxt, null,
                                        vioComparDataDSDimStyle.ioBrushBgTxt,
                                        ref rects,
                                        shapes);
                            }
                            // The lower point and the mean are stored for the next tick's lower
                            // segment and animation.
                            ptPCPInf3s = vlInterseccion3Inf;

                            valPCPViejo = cSG.GetComparSGDim(curDSDim).ivvalXm;
                            #endregion Muestra prooneidad dentro de el umbral de +-3s
                        }

                        // Reached only for ticks with data. From here on, every later tick of this
                        // dimension draws segments from the stored previous points.
                        blnPCPViejo = true;
                    } //Fin del for que barre todos ticks profe
                } //Fin del for que barre cada grupo
            } //Fin del for cada compDataDSDims

            // Cleared after the first full build, so animations play only once. A layout that
            // returned early because no groups were visible leaves the flag set.
            mivblnPrimeraPasada = false;
            #endregion

            #region Pintar linea del eje X

            // Pintar linea del eje X
            if (mivblnDibujarLineaEjeX)
            {
                // The baseline runs from the Y axis start to the right edge at the rectangle's
                // bottom, with the X axis line pen.
                DrLine ejeXLineFinalGraph = new DrLine(new Point(mioEjeY.ioPtInicioEje.X, vioRect.Bottom), new Point(vioRect.Right, vioRect.Bottom), mioEjeX.ioPenLines, 4d);
                mcoDrShapes.Add(ejeXLineFinalGraph);
            }
            #endregion

            #region Pintar puntos seleccionados al final para que queden por arriba

            // Points are added after all lines, so every marker, and a selected one most visibly,
            // sits above the lines that meet it.
            foreach (DrPoint drPoint in colDrPointsDSDim) mcoDrShapes.Add(drPoint);

            #endregion

            #region Pinta lineas de líneas

            // Each reference line spans from the Y axis start to the right edge at its scaled
            // value. Its name is drawn above it, one font size plus 1 pixel plus the line
            // thickness higher. For example, a line at y = 200 with font size 12 and thickness 2
            // has its text at y = 185.
            foreach (ComparLine cLine in coComparLines)
            {
                valY = valEscB * cLine.ivval + valEscA;
                Point pt1 = new Point(mioEjeY.ioPtInicioEje.X, valY);
                Point pt2 = new Point(vioRect.Right, valEscB * cLine.ivval + valEscA);
                drLine = new DrLine(pt1, pt2, cLine.ioPen);
                mcoDrShapes.Add(drLine);

                // Lines with an empty or null name get no text.
                if (!string.IsNullOrEmpty(cLine.ivnomDataGrup))
                {
                    formattedText = new FormattedText(
                        cLine.ivnomDataGrup,
                        System.Globalization.CultureInfo.InvariantCulture,
                        FlowDirection.LeftToRight,
                        cLine.ioTypeFace,
                        cLine.ivvalFontSize,
                        cLine.ioBrush);
                    drText = new DrText(
                        formattedText,
                        new Point(mioEjeX.ivvalPxInicioLineaEje, valY - cLine.ivvalFontSize - 1 - cLine.ivvalGrosor),
                        cLine.ioTypeFace,
                        cLine.ivvalFontSize,
                        cLine.ioBrush,
                        0d);
                    shapes.Add(drText);
                }
            }
            #endregion
				
            #region Pintar los textos (labels) al final para que queden por arriba
            
            // All collected texts go in last, so they are painted above lines and points.
            if (shapes.Count > 0)
            {
                mcoDrShapes.AddRange(shapes); 
            }

            #endregion
        }

        /// <summary>
        /// True when the given rectangle overlaps the area of the last Arrange.
        /// </summary>
        public bool RectPerteneciente(Rect vioRect)
        {
            return mioRectRender.IntersectsWith(vioRect);
        }

        /// <summary>
        /// True when the point lies inside the area of the last Arrange.
        /// </summary>
        public bool PointPerteneciente(Point vioPoint)
        {
            return mioRectRender.Contains(vioPoint);
        }

        public void ResetSel()
        {
            
        } 

        public bool Seleccionar(Rect vioRect)
        {
            return false;
        }
        #endregion
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region ComparPref Members
        /// <summary>
        /// Changing the render mode changes which statistics bound the data, so the setter
        /// recomputes the range and measurements before notifying. The shapes are rebuilt only on
        /// the next Arrange. Setting the same value returns early with no notification.
        /// </summary>
        public eComparInfoRender ieComparInfoRender
        {
            get
            {
                return mioComparPref.ieComparInfoRender;
            }
            set
            {
                if (mioComparPref.ieComparInfoRender == value) return;
                mioComparPref.ieComparInfoRender = value;
                RecalcularExtremos();
                OnPropertyChanged("ieComparInfoRender");
            }
        }

        /// <summary>
        /// Turning the X axis on or off changes only the flag. Measurements and layout update on
        /// the next RecalcularExtremos and Arrange.
        /// </summary>
        public bool ivblnMostrarEjeX
        {
            get
            {
                return mioComparPref.ivblnMostrarEjeX;
            }
            set
            {
                mioComparPref.ivblnMostrarEjeX = value;
                OnPropertyChanged("ivblnMostrarEjeX");
            }
        }

        public bool ivblnMostrarEjeY
        {
            get
            {
                return mioComparPref.ivblnMostrarEjeY;
            }
            set
            {
                mioComparPref.ivblnMostrarEjeY = value;
                OnPropertyChanged("ivblnMostrarEjeY");
            }
        }


        public bool ivblnMostrarLabelsDatos
        {
            get
            {
                return mioComparPref.ivblnMostrarLabelsDatos;
            }
            set
            {
                mioComparPref.ivblnMostrarLabelsDatos = value;
                OnPropertyChanged("ivblnMostrarLabelsDatos");
            }
        }

        /// <summary>
        /// Showing or hiding the specification changes whether its limits count in the range, so
        /// the range is recomputed here. Setting the same value is ignored.
        /// </summary>
        public bool ivblnMostrarEspe
        {
            get
            {
                return mioComparPref.ivblnMostrarEspe;
            }
            set
            {
                if (mioComparPref.ivblnMostrarEspe == value) return;
                mioComparPref.ivblnMostrarEspe = value;
                RecalcularExtremos();
                OnPropertyChanged("ivblnMostrarEspe");
            }
        }

        public bool ivblnMostrarLabelsEspe
        {
            get
            {
                return mioComparPref.ivblnMostrarLabelsEspe;
            }
            set
            {
                mioComparPref.ivblnMostrarLabelsEspe = value;
                OnPropertyChanged("ivblnMostrarLabelsEspe");
            }
        }

        public bool ivblnMostrarTituloDSDim
        {
            get
            {
                return mioComparPref.ivblnMostrarTituloDSDim;
            }
            set
            {
                mioComparPref.ivblnMostrarTituloDSDim = value;
                OnPropertyChanged("ivblnMostrarTituloDSDim");
            }
        }
        #endregion

        #region ComparStyle Members
        public string ivcodSchema
        {
            get
            {
                return mioComparStyle.ivcodSchema;
            }
        }

        /// <summary>
        /// The schema goes to the chart style and to each axis this chart shows. A shared X axis
        /// that this chart does not draw keeps its own colours.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            mioComparStyle.AsignarSchema(vioColorSchema);
            if (mioComparPref.ivblnMostrarEjeY)
            {
                if (mioEjeY != null) mioEjeY.AsignarSchema(vioColorSchema);
            }
            if (mioComparPref.ivblnMostrarEjeX)
            {
                mioEjeX.AsignarSchema(vioColorSchema);
            }

            OnPropertyChanged("ivcodSchema");
        }

        public string ivstrFontFamily
        {
            get
            {
                return mioComparStyle.ivstrFontFamily;
            }
            set
            {
                mioComparStyle.ivstrFontFamily = value;
                OnPropertyChanged("ivstrFontFamily");
            }
        }

        /// <summary>
        /// Font sizes below 1 are silently ignored, so the stored size is always at least 1 once
        /// set through this property.
        /// </summary>
        public double ivvalFontSizeLim
        {
            get
            {
                return mioComparStyle.ivvalFontSizeLim;
            }
            set
            {
                if (value < 1) return;
                mioComparStyle.ivvalFontSizeLim = value;
                OnPropertyChanged("ivvalFontSizeLim");
            }
        }

        public double ivvalFontSizeLabel
        {
            get
            {
                return mioComparStyle.ivvalFontSizeLabel;
            }
            set
            {
                if (value < 1) return;
                mioComparStyle.ivvalFontSizeLabel = value;
                OnPropertyChanged("ivvalFontSizeLabel");
            }
        }

        public System.Windows.Media.Color ioClrPuntoSeleccionado
        {
            get
            {
                return mioComparStyle.ioClrPuntoSeleccionado;
            }
            set
            {
                mioComparStyle.ioClrPuntoSeleccionado = value;
                OnPropertyChanged("ioClrPuntoSeleccionado");
            }
        }
        #endregion
        
        #region Exportar DV
        /// <summary>
        /// Exporta el DV a emf y devuelve el path donde lo deja
        /// </summary>
        public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
        {
           

            // The export creates a temporary file path with an .emf ending. A GDI+ Graphics from a
            // new Form supplies the reference device context for the Metafile, and the chart is
            // then drawn into a Graphics opened on that metafile.
            string vlPathEmf = TmpFileMgr.GetTmpFile() + ".emf";
            System.Windows.Forms.Form vlForm = new System.Windows.Forms.Form();
            System.Drawing.Graphics vlG = vlForm.CreateGraphics(); ;
            System.Drawing.Imaging.Metafile vlMeta = new System.Drawing.Imaging.Metafile(vlPathEmf, vlG.GetHdc());
            System.Drawing.Graphics vlGFinal = System.Drawing.Graphics.FromImage(vlMeta);
            // High compositing quality and antialiased text are set before drawing, so every shape
            // rendered into the metafile uses them.
            vlGFinal.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            vlGFinal.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            vlGFinal.TextContrast = 1;
            ((ICyladorChartData)this).Arrange(new Rect(0, 0, vivvalWidth, vivvalHeight), 0, 0, 0, 0);
            if (mioComparPref.ivblnMostrarEjeX) mioEjeX.Render(vlGFinal);
            if (mioComparPref.ivblnMostrarEjeY) mioEjeY.Render(vlGFinal);


            foreach (CyladorShape shape in mcoDrShapes) shape.Render(vlGFinal);

            // The metafile Graphics and the Metafile are disposed before the reference device
            // context is released, so the file is complete when the path is returned.
            vlGFinal.Dispose();
            vlMeta.Dispose();
            vlG.ReleaseHdc();
            vlG.Dispose();
            return vlPathEmf;
        }
        #endregion

        /// <summary>
        /// Lays out the chart in the given rectangle with no offered margins, then draws axes and
        /// shapes onto the canvas.
        /// </summary>
        public void Render(ICanvas vioCanvas, System.Windows.Rect vioRect)
        {
            ((ICyladorChartData)this).Arrange(vioRect, 0, 0, 0, 0);

            if (mioComparPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
            if (mioComparPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);

            foreach (CyladorShape shape in mcoDrShapes) shape.Render(vioCanvas);
        }

        /// <summary>
        /// Lays out in the given rectangle with no offered margins, then writes the result through
        /// the overload without a rectangle.
        /// </summary>
        public void Render(XmlWriter vioXml, Rect vioRect)
        {
            ((ICyladorChartData)this).Arrange(vioRect, 0, 0, 0, 0);
            Render(vioXml);
        }

        /// <summary>
        /// Writes the axes and then each shape to the XML writer, using the last layout.
        /// </summary>
        public void Render(XmlWriter vioXml)
        {
            if (mioComparPref.ivblnMostrarEjeX) mioEjeX.Render(vioXml);
            if (mioComparPref.ivblnMostrarEjeY) mioEjeY.Render(vioXml);

            foreach (CyladorShape shape in mcoDrShapes) shape.Render(vioXml);
        }



        /// <summary>
        /// Joins the codes of all dimensions with no separator, in array order. For example, codes
        /// "A" and "B" give "AB", and an empty array gives an empty string.
        /// </summary>
        public string ivcod
        {
            get 
            {
                StringBuilder vlSB = new StringBuilder();
                foreach (ComparDataDSDimN DSDim in maoDSDims)
                {
                    vlSB.Append( DSDim.ivcod);
                }
                
                return vlSB.ToString();
            }
        }

        /// <summary>
        /// The getter bundles the current preference and style objects with the config of each axis
        /// that is shown, under the keys "EjeY" and "EjeX". A hidden axis leaves no entry.
        /// </summary>
        public CyladorChartConfig ioCyladorChartConfig
        {
            get
            {
                CyladorChartConfig config = new CyladorChartConfig();
                config.ioPref = mioComparPref;
                config.ioStyle = mioComparStyle;
                if (ivblnMostrarEjeY) config.coCyladorChartConfigs.Add("EjeY", mioEjeY.ioCyladorChartConfig);
                if (ivblnMostrarEjeX) config.coCyladorChartConfigs.Add("EjeX", mioEjeX.ioCyladorChartConfig);
                return config;
            }
            set
            {
                // The pref and style objects are replaced by reference. A value of another type
                // leaves null after the as cast.
                this.mioComparPref = value.ioPref as ComparPref;
                this.mioComparStyle = value.ioStyle as ComparStyle;

                //Adapto las versiones anteriores
                if (mioComparStyle.ivvalFontSizeLabel == 0) mioComparStyle.ivvalFontSizeLabel = 15;

                // An axis config is applied only when its key exists, so a config saved while an
                // axis was hidden leaves that axis as it is. The setter does not recompute the
                // range or the layout.
                if (value.coCyladorChartConfigs.ContainsKey("EjeY")) this.mioEjeY.ioCyladorChartConfig = value.coCyladorChartConfigs["EjeY"];
                if (value.coCyladorChartConfigs.ContainsKey("EjeX")) mioEjeX.ioCyladorChartConfig = value.coCyladorChartConfigs["EjeX"];
            }
        }

        #region EjeContinuoPref Members

        /// <summary>
        /// This and the following preference and style properties forward to the Y axis only. Each
        /// ignores a value equal to the current one and notifies under its own name. None of them
        /// recomputes the range, so scale changes show only after the next measurement and Arrange.
        /// </summary>
        public System.Windows.HorizontalAlignment ieAlignUnid
        {
            get
            {
                return mioEjeY.ieAlignUnid;
            }
            set
            {
                if (mioEjeY.ieAlignUnid == value) return;

                mioEjeY.ieAlignUnid = value;
                OnPropertyChanged("ieAlignUnid");
            }
        }

        public bool ivblnVerLineaTrf
        {
            get
            {
                return mioEjeY.ivblnVerLineaTrf;
            }
            set
            {
                if (mioEjeY.ivblnVerLineaTrf == value) return;

                mioEjeY.ivblnVerLineaTrf = value;
                OnPropertyChanged("ivblnVerLineaTrf");
            }
        }

        public string ivcodUnid
        {
            get
            {
                return mioEjeY.ivcodUnid;
            }
            set
            {
                if (mioEjeY.ivcodUnid == value) return;

                mioEjeY.ivcodUnid = value;
                OnPropertyChanged("ivcodUnid");
            }
        }

        public eTipoDatoTick ieTipoDatoTick
        {
            get
            {
                return mioEjeY.ieTipoDatoTick;
            }
            set
            {
                if (mioEjeY.ieTipoDatoTick == value) return;

                mioEjeY.ieTipoDatoTick = value;
                OnPropertyChanged("ieTipoDatoTick");
            }
        }

        public bool ivblnMostrarExtremoInferiorExacto
        {
            get
            {
                return mioEjeY.ivblnMostrarExtremoInferiorExacto;
            }
            set
            {
                if (mioEjeY.ivblnMostrarExtremoInferiorExacto == value) return;

                mioEjeY.ivblnMostrarExtremoInferiorExacto = value;
                OnPropertyChanged("ivblnMostrarExtremoInferiorExacto");
            }
        }

        public bool ivblnMostrarExtremoSuperiorExacto
        {
            get
            {
                return mioEjeY.ivblnMostrarExtremoSuperiorExacto;
            }
            set
            {
                if (mioEjeY.ivblnMostrarExtremoSuperiorExacto == value) return;

                mioEjeY.ivblnMostrarExtremoSuperiorExacto = value;
                OnPropertyChanged("ivblnMostrarExtremoSuperiorExacto");
            }
        }

        public bool ivblnMostrarUnidadAlLadoDelValor
        {
            get
            {
                return mioEjeY.ivblnMostrarUnidadAlLadoDelValor;
            }
            set
            {
                if (mioEjeY.ivblnMostrarUnidadAlLadoDelValor == value) return;

                mioEjeY.ivblnMostrarUnidadAlLadoDelValor = value;
                OnPropertyChanged("ivblnMostrarUnidadAlLadoDelValor");
            }
        }

        public bool ivblnEscalaManual
        {
            get
            {
                return mioEjeY.ivblnEscalaManual;
            }
            set
            {
                if (mioEjeY.ivblnEscalaManual == value) return;

                mioEjeY.ivblnEscalaManual = value;
                OnPropertyChanged("ivblnEscalaManual");
            }
        }

        public double ivvalEscalaManualIni
        {
            get
            {
                return mioEjeY.ivvalEscalaManualIni;
            }
            set
            {
                if (mioEjeY.ivvalEscalaManualIni == value) return;

                mioEjeY.ivvalEscalaManualIni = value;
                OnPropertyChanged("ivvalEscalaManualIni");
            }
        }

        public double ivvalEscalaManualFin
        {
            get
            {
                return mioEjeY.ivvalEscalaManualFin;
            }
            set
            {
                if (mioEjeY.ivvalEscalaManualFin == value) return;

                mioEjeY.ivvalEscalaManualFin = value;
                OnPropertyChanged("ivvalEscalaManualFin");
            }
        }

        public double ivvalEscalaManualPaso
        {
            get
            {
                return mioEjeY.ivvalEscalaManualPaso;
            }
            set
            {
                if (mioEjeY.ivvalEscalaManualPaso == value) return;

                mioEjeY.ivvalEscalaManualPaso = value;
                OnPropertyChanged("ivvalEscalaManualPaso");
            }
        }
        #endregion

        #region EjeContinuoStyle Members


        public double ivvalFontSizeTrf
        {
            get
            {
                return mioEjeY.ivvalFontSizeTrf;
            }
            set
            {
                if (mioEjeY.ivvalFontSizeTrf == value) return;

                mioEjeY.ivvalFontSizeTrf = value;
                OnPropertyChanged("ivvalFontSizeTrf");
            }
        }
        #endregion

        #region EjePref Members
        /// <summary>
        /// Changes the Y axis side. CrearShape reads it on the next Arrange to put the axis band on
        /// the left or the right.
        /// </summary>
        public eEjeOrientacion ieEjeOrientacion
        {
            get
            {
                return mioEjeY.ieEjeOrientacion;
            }
            set
            {
                if (mioEjeY.ieEjeOrientacion == value) return;

                mioEjeY.ieEjeOrientacion = value;
                OnPropertyChanged("ieEjeOrientacion");
            }
        }

        public bool ivblnVerLinea
        {
            get
            {
                return mioEjeY.ivblnVerLinea;
            }
            set
            {
                if (mioEjeY.ivblnVerLinea == value) return;

                mioEjeY.ivblnVerLinea = value;
                OnPropertyChanged("ivblnVerLinea");
            }
        }

        public bool ivblnVerFlechaFinDeLinea
        {
            get
            {
                return mioEjeY.ivblnVerFlechaFinDeLinea;
            }
            set
            {
                if (mioEjeY.ivblnVerFlechaFinDeLinea == value) return;

                mioEjeY.ivblnVerFlechaFinDeLinea = value;
                OnPropertyChanged("ivblnVerFlechaFinDeLinea");
            }
        }

        public bool ivblnVerTicks
        {
            get
            {
                return mioEjeY.ivblnVerTicks;
            }
            set
            {
                if (mioEjeY.ivblnVerTicks == value) return;

                mioEjeY.ivblnVerTicks = value;
                OnPropertyChanged("ivblnVerTicks");
            }
        }

        public bool ivblnGridLineas
        {
            get
            {
                return mioEjeY.ivblnGridLineas;
            }
            set
            {
                if (mioEjeY.ivblnGridLineas == value) return;

                mioEjeY.ivblnGridLineas = value;
                OnPropertyChanged("ivblnGridLineas");
            }
        }

        public double ivvalAnguloFontRespectoAHorizontal
        {
            get
            {
                return mioEjeY.ivvalAnguloFontRespectoAHorizontal;
            }
            set
            {
                if (mioEjeY.ivvalAnguloFontRespectoAHorizontal == value) return;

                mioEjeY.ivvalAnguloFontRespectoAHorizontal = value;
                OnPropertyChanged("ivvalAnguloFontRespectoAHorizontal");
            }
        }

        public System.Windows.HorizontalAlignment ieAlignTitulo
        {
            get
            {
                return mioEjeY.ieAlignTitulo;
            }
            set
            {
                if (mioEjeY.ieAlignTitulo == value) return;

                mioEjeY.ieAlignTitulo = value;
                OnPropertyChanged("ieAlignTitulo");
            }
        }

        public string ivstrTitulo
        {
            get
            {
                return mioEjeY.ivstrTitulo;
            }
            set
            {
                if (mioEjeY.ivstrTitulo == value) return;

                mioEjeY.ivstrTitulo = value;
                OnPropertyChanged("ivstrTitulo");
            }
        }
        #endregion
        #region EjeStyle Members

        /// <summary>
        /// Implemented only through IEjeStyle, so the Y axis colour is reachable only through that
        /// interface.
        /// </summary>
        System.Windows.Media.Color IEjeStyle.ioClr
        {
            get
            {
                return mioEjeY.ioClr;
            }
            set
            {
                if (mioEjeY.ioClr == value) return;

                mioEjeY.ioClr = value;
                OnPropertyChanged("ioClr");
            }
        }

        public double ivvalFontSizeTitulo
        {
            get
            {
                return mioEjeY.ivvalFontSizeTitulo;
            }
            set
            {
                if (mioEjeY.ivvalFontSizeTitulo == value) return;

                mioEjeY.ivvalFontSizeTitulo = value;
                OnPropertyChanged("ivvalFontSizeTitulo");
            }
        }
        #endregion

        
    }
}
