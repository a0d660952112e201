/*
 * Draws a WPF chart that stacks one or more comparison panels (Compar) above a single shared
 * discrete X axis, with a row of group titles across the top when more than one data group is
 * loaded. Data comes from an IComparGrupDataMgr, either prepared interactively or rebuilt from a
 * saved CyladorChartConfig. Preparar fetches the data groups and DSDims and numbers them, and
 * ConcatenarYReconstruirDataGrups then merges active groups that share an id and builds one panel
 * per DSDim id into mcoCompars. The layout overrides, the mouse handlers and the property setters
 * all read that shared dictionary and the axis. Layout always runs Measure, then Arrange, then
 * render, and the three export methods call ArrangeOverride themselves before drawing to a
 * metafile, a report canvas or XML.
 */
using TextAlignment = System.Windows.TextAlignment;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.MileVex.UiBr;
using Siberix.Report;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Selriro.ZalsaVik.Wpf;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.Xml;
using System.Collections.Specialized;

namespace Selriro.ZalsaVik.Graphics.Charting {
    public sealed class ComparGrup : FrameworkElement, IComparGrupStyle, IComparGrupPref, IComparPref, IComparStyle, INotifyPropertyChanged, ICyladorChart {
        /// <summary>
        /// Signature of ComparGrupSel, which receives the ticks the user picked by clicking or
        /// dragging over the plot.
        /// </summary>
        public delegate void ComparGrupSelEventHandler(ComparGrup vioComparGrupSource, List<IEjeDiscretoTick> vcoSGSel);
        public event ComparGrupSelEventHandler ComparGrupSel;

        #region Miembros privados
        /// <summary>
        /// Filters are not stored here; both properties read straight through to the data manager.
        /// </summary>
        public Flts coFlts { get { return mioMgr.coFlts; } }
        public FltFecha ioFltFecha { get { return mioMgr.ioFltFecha; } }
        /// <summary>
        /// Data groups after merging: one entry per distinct active group id, in ascending id
        /// order. ConcatenarYReconstruirDataGrups rebuilds it and the X axis ticks come from it.
        /// </summary>
        List<ComparDataGrup> mcoComparDataGrups = null;
        /// <summary>
        /// Data groups exactly as the manager returned them. Their ids and activation flags decide
        /// how they are merged, and their count decides whether the title row is drawn.
        /// </summary>
        private List<ComparDataGrup> mcoComparDataGrupOriginales = null;
        /// <summary>
        /// Title row shapes (rounded backgrounds and centred names), rebuilt by CrearShape on every
        /// arrange and drawn before the axis and the panels.
        /// </summary>
        private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
        private IComparGrupDataMgr mioMgr = null;
        /// <summary>
        /// One panel per distinct active DSDim group id, keyed by that id. ComparLines are attached
        /// to the panel whose key equals their ivnumIdDataGrup. The dictionary is replaced with a
        /// new one before each rebuild, because Add throws if a key repeats.
        /// </summary>
        Dictionary<int, Compar> mcoCompars = new Dictionary<int, Compar>();
        /// <summary>
        /// Series/dimension entries filled by the manager, or by the config setter on restore.
        /// Their ivnumIdDataGrup decides which panel each belongs to.
        /// </summary>
        private ObservableCollection<ComparDataDSDimN> mcoDSDims = null;
        /// <summary>
        /// Reference lines the user can add or remove. Each one is drawn only in the panel whose
        /// key matches its ivnumIdDataGrup; lines with no matching panel stay in this list but are
        /// not shown.
        /// </summary>
        private ObservableCollection<ComparLine> mcoComparLines = new ObservableCollection<ComparLine>();
        ComparGrupStyle mioComparGrupStyle;
        ComparGrupPref mioComparGrupPref;
        /// <summary>
        /// Set while Preparar renumbers groups and DSDims, so the id-change handler does not
        /// rebuild the panels once for every assignment.
        /// </summary>
        private bool mivblnLevantando = false;
        //Ejes
        private EjeDiscreto mioEjeX = null; //Todos los comparativos poseen un eje X estático y unico.
        #endregion
        #region Miembros de deserialización
        Dictionary<string, CyladorChartConfig> mcoCyladorChartConfigDeComparsSerializados = null; //Se prepara durante la deserialización para encontrar más tarde las configuraciones de los compars al preparar esta instancia.
        #endregion


        /// <summary>
        /// Runs one of two setups. A new chart gets default style and preferences and asks the
        /// manager to prepare interactively. A saved chart is restored through DeSerializar.
        /// </summary>
        public ComparGrup(IComparGrupDataMgr vioMgr) {
            mioMgr = vioMgr;

            //**************************************************************
            //Caso de rehidratación
            //**************************************************************
            if (!mioMgr.ivblnGrafDataGuardado) {
                // The true argument is passed to the style and preference constructors; the
                // restore path gets both objects from the saved config instead.
                mioComparGrupStyle = new ComparGrupStyle(true);
                mioComparGrupPref = new ComparGrupPref(true);
                if (!Preparar(eTipoPreparacion.Interactiva)) return;
            } else {
                DeSerializar();
            }

            // When preparation produced no groups or no DSDims, the constructor returns here, so
            // the mouse handlers and the ComparLines subscription are never attached and the
            // control only paints its background.
            if (mcoComparDataGrups == null) return;
            if (mcoComparDataGrups.Count == 0) return;
            if (mcoDSDims.Count == 0) return;

            //**********************************************************
            //Eventos
            //**********************************************************
            MouseDown += EjeDVContainer_MouseDown;
            // Mouse down, move and up together implement click selection of axes and drag
            // selection of X ticks (see the Comportamiento Interactivo region).
            MouseMove += EjeDVContainer_MouseMove;
            MouseUp += EjeDVContainer_MouseUp;
            // Lines added after this point are wired and attached to panels by
            // McoComparLines_CollectionChanged. Lines restored earlier were wired in Preparar.
            mcoComparLines.CollectionChanged += new NotifyCollectionChangedEventHandler(McoComparLines_CollectionChanged);
        }



        /// <summary>
        /// Asks the manager for fresh data under the current grouping criterion and rebuilds
        /// everything that depends on it. It returns false, and leaves the existing panels
        /// untouched, if the manager fails or returns no groups or no DSDims. On success it
        /// renumbers, re-subscribes, rebuilds the panels, reattaches lines and recomputes limits.
        /// </summary>
        private bool Preparar(eTipoPreparacion vieTipoPreparacion) {
            //ioCriterioDataGrup+InfoAdicional+DimAdicional = datagrupCodigo
            //SerieDatoCod+dimensionAdicionalCod = DSDimCodigo

            string strInfoAdicionalDataGrup = mioComparGrupPref.ivstrInfoAdicionalDataGrup;
            string strLngInfoAdicionalDataGrup = mioComparGrupPref.ivstrLngInfoAdicionalDataGrup;

            // On first use the collection is created here and passed by ref, so the manager can
            // fill it or replace it. On restore it already holds the DSDims rebuilt from the saved
            // config.
            if (mcoDSDims == null) mcoDSDims = new ObservableCollection<ComparDataDSDimN>();

            List<ComparDataGrup> lcoComparDataGrups;
            // The two info strings go in by ref: the manager can fill in values the preferences
            // lack, and the results are copied back into the preferences below.
            if (!mioMgr.Preparar(mioComparGrupPref.ivcodCriterioDataGrup, ref strInfoAdicionalDataGrup, ref strLngInfoAdicionalDataGrup, out lcoComparDataGrups, ref mcoDSDims, vieTipoPreparacion)) {
                return false;
            } else if (lcoComparDataGrups == null) return false;
            else if (lcoComparDataGrups.Count == 0) return false;
            else if (mcoDSDims.Count == 0) return false;
            else {
                //La información de preparación no tiene prioridad sobre la existente; si no tiene infoAddGrup o lngInfoAddGrup se establece con la de Info (siempre que la hubiera)
                bool blnLevOld = mivblnLevantando;
                // The old flag is saved and restored rather than cleared, so a call that happens
                // while another preparation is running stays suppressed.
                mivblnLevantando = true;

                mcoComparDataGrupOriginales = lcoComparDataGrups;
                
                // Only the long-info change raises PropertyChanged here; the short info string is
                // assigned without notification.
                mioComparGrupPref.ivstrInfoAdicionalDataGrup = strInfoAdicionalDataGrup;
                if (mioComparGrupPref.ivstrLngInfoAdicionalDataGrup != strLngInfoAdicionalDataGrup) {
                    mioComparGrupPref.ivstrLngInfoAdicionalDataGrup = strLngInfoAdicionalDataGrup;
                    OnPropertyChanged("ivstrLngInfoAdicionalDataGrup");
                }

                // Cleared before the rebuild so panels from the previous preparation cannot
                // collide with the new keys.
                mcoCompars = new Dictionary<int, Compar>();

                // Title, subtitle and abscissa name always come from the manager, replacing any
                // edited values in the preferences.
                mioComparGrupPref.ivstrTitulo = mioMgr.ivstrTitulo;
                mioComparGrupPref.ivstrSubTitulo = mioMgr.ivstrSubTitulo;
                mioComparGrupPref.ivnomAbsisas = mioMgr.ivnomAbsisas;

                // Finds the next free DSDim id, one above the highest id already used. For ids -1,
                // 2 and 5: -1 is skipped, 2 raises the counter to 3, 5 raises it to 6, so an
                // unassigned DSDim gets 6.
                int numIdentificador = 1;
                foreach (ComparDataDSDimN lioCompDataD in mcoDSDims) {
                    if (lioCompDataD.ivnumIdDataGrup < numIdentificador) continue;
                    numIdentificador = lioCompDataD.ivnumIdDataGrup + 1;
                }


                //DSDims
                foreach (var lioDSDim in mcoDSDims) {
                    // A DSDim with id -1 has no panel yet and receives the next free id, so each
                    // new DSDim starts in its own panel.
                    if (lioDSDim.ivnumIdDataGrup == -1) {
                        lioDSDim.ivnumIdDataGrup = numIdentificador++;
                    }
                    // Later id or activation changes on a DSDim trigger a full panel rebuild
                    // through this handler.
                    lioDSDim.ivnumIdDataGrupOActivacionChanged += new ivnumIdDataGrupOActivacionChangedHandler(lioDG_ivnumDataGrupOActivacionChanged);
                }

                //SGs
                numIdentificador = 1;
                // Raw groups are always renumbered 1, 2, 3 in list order, so after preparation no
                // two share an id and none are merged until the user gives two of them the same
                // id.
                foreach (ComparDataGrup lioDataGrup in mcoComparDataGrupOriginales) {
                    lioDataGrup.ivnumIdDataGrup = numIdentificador;
                    numIdentificador += 1;
                    lioDataGrup.ivnumIdDataGrupOActivacionChanged += new ivnumIdDataGrupOActivacionChangedHandler(lioDG_ivnumDataGrupOActivacionChanged);
                }

                // Suppression ends before the notifications below, so bound UI sees the final ids.
                mivblnLevantando = blnLevOld;
                OnPropertyChanged("aoComparDataGrupOriginales");
                OnPropertyChanged("coDSDims");

                // Must run after the ids are settled, because merging and panel creation both
                // group by ivnumIdDataGrup.
                ConcatenarYReconstruirDataGrups();

                // This is only set during restore. It must run after the panels exist, because
                // configs are matched to panels by their ivcod. Lines restored by the config
                // setter were added before the constructor subscribed to CollectionChanged, so
                // their handlers are subscribed here instead, once; panel links are made below.
                if (mcoCyladorChartConfigDeComparsSerializados != null) {
                    // Saved panel configs are keyed by the panel's ivcod with the Compar. prefix
                    // already removed by the config setter. Panels with no match keep their
                    // defaults.
                    CyladorChartConfig lioDrChartConfig = null;
                    foreach (var lioDrBase in mcoCompars.Values) {
                        if (mcoCyladorChartConfigDeComparsSerializados.TryGetValue(lioDrBase.ivcod, out lioDrChartConfig)) {
                            lioDrBase.ioCyladorChartConfig = lioDrChartConfig;
                        }
                    }
                    //Colecciones gestionables
                    foreach (var lioComparLine in mcoComparLines) {
                        lioComparLine.ivnumIdDataGrupOActivacionChanged += new ivnumIdDataGrupOActivacionChangedHandler(LioComparLine_ivnumIdDataGrupOActivacionChanged);
                        lioComparLine.PropertyChanged += new PropertyChangedEventHandler(LioComparLine_PropertyChanged);
                    }
                    mcoCyladorChartConfigDeComparsSerializados = null;
                }
                // Runs on both paths, so lines from before the rebuild are attached to the new
                // panels. A line whose id no longer names a panel is left unattached.
                AgregarComparLinesAPaneles();
                // Specification values are requested only when the manager supports them and the
                // preference asks for them. Each panel then recomputes its extremes so the Y range
                // can include those values; the redraw flag is not used.
                if (mioMgr.ivblnPuedeMostrarEspes && mioComparGrupPref.ioComparPref.ivblnMostrarEspe) {
                    bool blnARedibujar;
                    mioMgr.RequiereEspes(mcoComparDataGrupOriginales, out blnARedibujar);
                    foreach (Compar lioCompr in mcoCompars.Values) {
                        lioCompr.RecalcularExtremos();
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// Runs for every id or activation change on a DSDim or data group outside of Preparar. It
        /// rebuilds the merged groups and panels from scratch and reattaches lines, so moving a
        /// DSDim to id 3 creates a panel 3 if none exists.
        /// </summary>
        private void lioDG_ivnumDataGrupOActivacionChanged(IDataGrup vioComparDataDSDim, int vivnumIdDataGrupOld, int vivnumIdDataGrupNew, bool vivblnActivo) {
            //Si estamos en modo levantando no verificamos la extensión de la Serie
            if (mivblnLevantando) return;

            // A new dictionary is required; reusing the old one would make Add throw on keys that
            // repeat.
            mcoCompars = new Dictionary<int, Compar>();

            ConcatenarYReconstruirDataGrups();
            AgregarComparLinesAPaneles();

            InvalidateMeasure();
            InvalidateVisual();
        }
        /// <summary>
        /// Appends each line to the matching panel and recomputes that panel's Y extremes. It does
        /// not remove lines first, so it expects the panels to be newly built.
        /// </summary>
        private void AgregarComparLinesAPaneles() {
            foreach (var lioComparLine in mcoComparLines) {
                Compar lioCompr;
                if (mcoCompars.TryGetValue(lioComparLine.ivnumIdDataGrup, out lioCompr)) {
                    lioCompr.coComparLines.Add(lioComparLine);
                    lioCompr.RecalcularExtremos();
                }
            }
        }
        /// <summary>
        /// Rebuilds the merged data groups, the shared X axis and the panels. Inactive groups and
        /// DSDims are left out entirely.
        /// </summary>
        private void ConcatenarYReconstruirDataGrups() {
            //Separar los DataGrups según su idDataGrup y verificar que estén activos.
            SortedDictionary<int, List<ComparDataGrup>> lcoGruposDeDataGrups = new SortedDictionary<int, List<ComparDataGrup>>();
            // A SortedDictionary keeps the merged groups in ascending id order, and that order
            // becomes the left-to-right order of the X axis.
            foreach (ComparDataGrup lioDataGrup in mcoComparDataGrupOriginales) {
                if (lioDataGrup.ivblnActivo) {
                    List<ComparDataGrup> lcoListaDeDataGrups = null;
                    if (lcoGruposDeDataGrups.TryGetValue(lioDataGrup.ivnumIdDataGrup, out lcoListaDeDataGrups)) {
                        lcoListaDeDataGrups.Add(lioDataGrup);
                    } else {
                        lcoListaDeDataGrups = new List<ComparDataGrup>();
                        lcoListaDeDataGrups.Add(lioDataGrup);
                        lcoGruposDeDataGrups.Add(lioDataGrup.ivnumIdDataGrup, lcoListaDeDataGrups);
                    }
                }
            }

            //concatenar datagrups que posean el mismo grupo, y agruparlos en una nueva estructura final.
            mcoComparDataGrups = new List<ComparDataGrup>();
            // A lone group is used as is. Several groups with the same id become one new group
            // that starts from the first group's SGs, name and preferences and then absorbs the
            // others in list order. For ids 1, 2, 2 that gives two entries, the second combining
            // both id-2 groups.
            foreach (var lioDataGrups in lcoGruposDeDataGrups) {
                List<ComparDataGrup> lcoDataGrups = lioDataGrups.Value;
                if (lcoDataGrups.Count == 1) mcoComparDataGrups.Add(lcoDataGrups[0]); //no hay datagrups para concatenar; lo agrego directamente
                else {
                    ComparDataGrup lioComparDataGrupCombinado = new ComparDataGrup(lcoDataGrups[0].aoSGs, lcoDataGrups[0].ivnomDataGrup, lcoDataGrups[0].ioComparDataGrupPref);
                    for (int i = 1; i < lcoDataGrups.Count; i++) {
                        lioComparDataGrupCombinado.AddInfoDeDataGrup(lcoDataGrups[i]);
                    }
                    // The combined group is new, so it needs its own handler for changes made to
                    // it through the UI.
                    lioComparDataGrupCombinado.ivnumIdDataGrupOActivacionChanged += new ivnumIdDataGrupOActivacionChangedHandler(lioDG_ivnumDataGrupOActivacionChanged);
                    mcoComparDataGrups.Add(lioComparDataGrupCombinado);
                }
            }
            //_________________________________________________________________________

            SortedDictionary<int, List<ComparDataDSDimN>> lccoGruposDeDSDims = new SortedDictionary<int, List<ComparDataDSDimN>>();
            // DSDims are grouped by id the same way. Each resulting group becomes one panel,
            // stacked top to bottom in ascending id order.
            foreach (var lioCompDataD in mcoDSDims) {
                if (lioCompDataD.ivblnActivo) {
                    List<ComparDataDSDimN> lcoListaDeCompDatas = null;
                    if (lccoGruposDeDSDims.TryGetValue(lioCompDataD.ivnumIdDataGrup, out lcoListaDeCompDatas)) {
                        lcoListaDeCompDatas.Add(lioCompDataD);
                    } else {
                        lcoListaDeCompDatas = new List<ComparDataDSDimN>();
                        lcoListaDeCompDatas.Add(lioCompDataD);
                        lccoGruposDeDSDims.Add(lioCompDataD.ivnumIdDataGrup, lcoListaDeCompDatas);
                    }
                }
            }

            // With no active data groups the method stops before the axis and the panels.
            // mcoCompars then stays empty, and layout and render draw only the background.
            if (mcoComparDataGrups.Count == 0) return;

            // Caps how many ticks are shown when the axis is first created.
            var lnumTicksMax = 25;

            //EjeX
            if (mioEjeX == null) {
                mioEjeX = new EjeDiscreto(mcoComparDataGrups.ToArray());
                ((IEjePref)mioEjeX).ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
                ((IEjePref)mioEjeX).ivvalAnguloFontRespectoAHorizontal = 60;
                mioEjeX.ivvalFontSizeLabel = 10;
                // With more ticks than the cap, the axis starts out showing the last ones: 40
                // ticks give 25 visible ticks starting at index 15, so ticks 15 to 39 are shown.
                if (mioEjeX.aoTicks.Length > lnumTicksMax) {
                    mioEjeX.ivnumTicksVisibles = lnumTicksMax;
                    mioEjeX.ivnumTickDesde = mioEjeX.aoTicks.Length - lnumTicksMax;
                }
                ((IEjePref)mioEjeX).ivblnGridLineas = true;

                AddVisualChild(mioEjeX);
                AddLogicalChild(mioEjeX);
            } else {
                // Later rebuilds keep the existing axis object, so its style and visual-child
                // registration stay, and only its ticks are replaced.
                mioEjeX.ResetTicks(mcoComparDataGrups.ToArray());
            }

            Compar lioDG = null;
            int numIndex = 0;
            // Every panel receives all merged groups and the shared axis, and only its own DSDim
            // group.
            foreach (var kvp in lccoGruposDeDSDims) {
                lioDG = new Compar(kvp.Value.ToArray(), mcoComparDataGrups.ToArray(), mioEjeX);
                // When there are several panels, all but the bottom one draw their own X axis line
                // as a separator. With three panels, the first two get it and the last relies on
                // the shared axis below it.
                if (lccoGruposDeDSDims.Count > 1 && numIndex < lccoGruposDeDSDims.Count - 1) {
                    lioDG.ivblnDibujarLineaEjeX = true;
                }
                mcoCompars.Add(kvp.Key, lioDG);
                numIndex += 1;
            }

            OnPropertyChanged("aoComparDataGrups");
        }

        #region IComparGrupGui
        public List<TernaInfo> coCriterioDataGrups { get { return mioMgr.coCriterioDataGrups; } }
        /// <summary>
        /// Tick count of the shared axis, or 0 before the axis exists or has ticks.
        /// </summary>
        public int ivnumSubgrupos {
            get {
                if (mioEjeX == null) return 0;
                if (mioEjeX.aoTicks == null) return 0;

                return mioEjeX.aoTicks.Length;
            }
        }
        public EjeDiscreto ioEjeX { get { return mioEjeX; } }
        #endregion
        public ObservableCollection<ComparDataDSDimN> coDSDims {  get { return mcoDSDims; }  }
        /// <summary>
        /// Both array properties return a copy, so callers cannot change the internal lists.
        /// </summary>
        public ComparDataGrup[] aoComparDataGrups {
            get {
                var larrDataGrups = new ComparDataGrup[mcoComparDataGrups.Count];
                if (mcoComparDataGrups.Count > 0) mcoComparDataGrups.CopyTo(larrDataGrups, 0);
                return larrDataGrups;
            }
        }
        public ComparDataGrup[] aoComparDataGrupOriginales {
            get {
                var larrDataGrups = new ComparDataGrup[mcoComparDataGrupOriginales.Count];
                if (mcoComparDataGrupOriginales.Count > 0) mcoComparDataGrupOriginales.CopyTo(larrDataGrups, 0);
                return larrDataGrups;
            }
        }

        /// <summary>
        /// Prepares again interactively, e.g. after the user edits groups, and requests a new
        /// layout only on success.
        /// </summary>
        internal bool EditarGraficos() {
            if (Preparar(eTipoPreparacion.Interactiva)) {
                InvalidateMeasure();
                InvalidateVisual();
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Same as EditarGraficos, but with the data-refresh preparation mode.
        /// </summary>
        public bool RefrescarInformacion() {
            if (Preparar(eTipoPreparacion.RefrescarDatos)) {
                InvalidateMeasure();
                InvalidateVisual();
                return true;
            } else {
                return false;
            }
        }
        public bool ivblnPuedeGuardar { get { return mioMgr.ivblnPuedeGuardarGrafData; } }
        public bool ivblnPuedeMostrarEspes { get { return mioMgr.ivblnPuedeMostrarEspes; } }
        public ObservableCollection<ComparLine> coComparLines { get { return mcoComparLines; } }
        /// <summary>
        /// Keeps panels in sync with the public line collection. A new line is wired for id and
        /// property changes and attached to its panel. A removed line is detached from its panel,
        /// but its event handlers stay attached. Actions other than Add and Remove only trigger a
        /// redraw.
        /// </summary>
        private void McoComparLines_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action == NotifyCollectionChangedAction.Add) {
                foreach (ComparLine lioCompLine in e.NewItems) {
                    lioCompLine.ivnumIdDataGrupOActivacionChanged += new ivnumIdDataGrupOActivacionChangedHandler(LioComparLine_ivnumIdDataGrupOActivacionChanged);
                    lioCompLine.PropertyChanged += new PropertyChangedEventHandler(LioComparLine_PropertyChanged);

                    Compar lioCompr;
                    if (mcoCompars.TryGetValue(lioCompLine.ivnumIdDataGrup, out lioCompr)) {
                        lioCompr.coComparLines.Add(lioCompLine);
                        lioCompr.RecalcularExtremos();
                    }
                }
            } else if (e.Action == NotifyCollectionChangedAction.Remove) {
                foreach (ComparLine lioCompLine in e.OldItems) {
                    Compar lioCompr;
                    if (mcoCompars.TryGetValue(lioCompLine.ivnumIdDataGrup, out lioCompr)) {
                        lioCompr.coComparLines.Remove(lioCompLine);
                        lioCompr.RecalcularExtremos();
                    }
                }
            }

            InvalidateMeasure();
            InvalidateArrange();
            InvalidateVisual();
        }
        /// <summary>
        /// Any line property change other than its id recomputes the owning panel's extremes and
        /// redraws.
        /// </summary>
        private void LioComparLine_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            switch (e.PropertyName) {
                // Id changes are ignored here because
                // LioComparLine_ivnumIdDataGrupOActivacionChanged moves the line between panels.
                case "ivnumIdDataGrup":
                    return;
                default:
                    Compar lioCompr;
                    if (mcoCompars.TryGetValue((sender as ComparLine).ivnumIdDataGrup, out lioCompr)) {
                        lioCompr.RecalcularExtremos();
                    }
                    InvalidateMeasure();
                    InvalidateArrange();
                    InvalidateVisual();
                    return;
            }
        }
        /// <summary>
        /// Moves a line from the panel keyed by its old id to the panel keyed by its new id. Either
        /// side may be missing; the line is then only removed or only added.
        /// </summary>
        private void LioComparLine_ivnumIdDataGrupOActivacionChanged(IDataGrup vioDataGrup, int vivnumIdDataGrupOld, int vivnumIdDataGrupNew, bool vivblnActivo) {
            Compar lioCompr;
            if (mcoCompars.TryGetValue(vivnumIdDataGrupOld, out lioCompr)) {
                lioCompr.coComparLines.Remove((ComparLine)vioDataGrup);
                lioCompr.RecalcularExtremos();
            }
            if (mcoCompars.TryGetValue(vivnumIdDataGrupNew, out lioCompr)) {
                lioCompr.coComparLines.Add((ComparLine)vioDataGrup);
                lioCompr.RecalcularExtremos();
            }
            InvalidateMeasure();
            InvalidateArrange();
            InvalidateVisual();
        }
        /// <summary>
        /// Space taken by the X axis at the bottom and by the Y axes on the left and right. It is
        /// computed in MeasureOverride and used by ArrangeOverride and the mouse hit tests.
        /// </summary>
        double mivvalPxAltoEje = 0;
        double mivvalPxDerechaEje = 0;
        double mivvalPxIzquierdaEje = 0;

        /// <summary>
        /// Measuring lets the shared X axis report its height and side margins, then widens each
        /// side margin to the widest Y axis on that side, so all stacked panels share the same plot
        /// edges.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize) {
            if (mcoCompars.Count == 0) return base.MeasureOverride(availableSize);

            mivvalPxAltoEje = 0;
            mivvalPxDerechaEje = 0;
            mivvalPxIzquierdaEje = 0;

            // The margins are passed by ref, so the axis can set its own minimums before the panel
            // Y axes are compared against them.
            mioEjeX.Medir(true, ref mivvalPxAltoEje, ref mivvalPxDerechaEje, ref mivvalPxIzquierdaEje);

            foreach (var lioCompr in mcoCompars.Values) {
                if (((IEjePref)lioCompr.ioEjeY).ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) {
                    if (lioCompr.ivvalPxEspacioEjeYTransversal > mivvalPxIzquierdaEje) mivvalPxIzquierdaEje = lioCompr.ivvalPxEspacioEjeYTransversal;
                } else {
                    if (lioCompr.ivvalPxEspacioEjeYTransversal > mivvalPxDerechaEje) mivvalPxDerechaEje = lioCompr.ivvalPxEspacioEjeYTransversal;
                }
            }

            return base.MeasureOverride(availableSize);
        }
        DrRectangle mioDrFondo = null;
        /// <summary>
        /// Lays out, top to bottom: the title row (only with more than one raw group), the panels
        /// sharing the remaining height equally, and the X axis along the bottom.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize) {
            // The background is built before the empty check, because OnRender always draws it.
            mioDrFondo = new DrRectangle(new Rect(0, 0, finalSize.Width, finalSize.Height), null, mioComparGrupStyle.ioBrushFondo);
            if (mcoCompars.Count == 0) return finalSize;

            double lvalPxAltoTitulo = 0;

            // An axis taller than the control is clamped so the axis rectangle never gets a
            // negative top.
            if (finalSize.Height - mivvalPxAltoEje < 0) {
                mivvalPxAltoEje = finalSize.Height;
            }

            Rect lioRectEje = new Rect(0, finalSize.Height - mivvalPxAltoEje, finalSize.Width, mivvalPxAltoEje);

            mioEjeX.Arrange(true, lioRectEje, mivvalPxIzquierdaEje, mivvalPxDerechaEje);

            // With a single raw group, the title row is dropped and its height stays 0, so the
            // panels start at the top.
            if (mcoComparDataGrupOriginales.Count > 1) CrearShape(mivvalPxIzquierdaEje, mivvalPxDerechaEje, finalSize.Width, out lvalPxAltoTitulo);
            else mcoDrShapes.Clear();

            double lvalAnchoPorCompar;
            short lnumCantCompares = 0;
            foreach (IComparPref loiDSD in mcoCompars.Values) {
                lnumCantCompares += 1;
            }
            // Each panel gets an equal share of the height. Height 600, axis 80, title 26 and two
            // panels give 247 each, with the panels starting at y 26 and 273. A negative share is
            // clamped to 0.
            if (lnumCantCompares > 0) lvalAnchoPorCompar = (finalSize.Height - mivvalPxAltoEje - lvalPxAltoTitulo) / lnumCantCompares;
            else lvalAnchoPorCompar = 0;
            if (lvalAnchoPorCompar < 0) lvalAnchoPorCompar = 0;
            double lvalPxInicio = lvalPxAltoTitulo;
            foreach (var lioCompr in mcoCompars.Values) {
                lioRectEje = new Rect(0, lvalPxInicio, finalSize.Width, lvalAnchoPorCompar);
                ((ICyladorChartData)lioCompr).Arrange(lioRectEje, mivvalPxIzquierdaEje, mivvalPxDerechaEje, 0, 0);
                lvalPxInicio += lvalAnchoPorCompar;
            }

            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Builds one rounded title box per visible data group, spanning from the first to the last
        /// of its visible tick positions, and reports the row height. The height stays 0 if the
        /// control is narrower than 7 px or the axis shows nothing.
        /// </summary>
        private void CrearShape(double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalWidth, out double rivvalPxAltoTitulo) {
            mcoDrShapes.Clear();
            rivvalPxAltoTitulo = 0;
            if (vivvalWidth < 7) return;

            EjeDiscretoDataGrupVisible[] larrDGVisibles = mioEjeX.aoDataGrupVisibles;
            double lvalLeftDataGrup = 0;
            double lvalRightDataGrup = 0;

            bool lbliTieneTicksAnteriores = false;
            bool lbliTieneTicksSiguientes = false;
            if (larrDGVisibles == null) return;
			if (mioEjeX.ivnumTicksVisibles == 0) return;

            for (int i = 0; i < larrDGVisibles.Length; i++) {
                EjeDiscretoDataGrupVisible lioDGVisible = larrDGVisibles[i];
                lbliTieneTicksAnteriores = false;
                lbliTieneTicksSiguientes = false;

                // The first box starts at the left Y axis margin instead of its first tick, so it
                // covers the plot from its left edge.
                if (i == 0) lvalLeftDataGrup = vivvalEspacioEjeYIzquierda;
                else lvalLeftDataGrup = lioDGVisible.ioDataGrup.aoTicks[lioDGVisible.ivnumTickDesde].ivvalPx;
                // The right edge is the last visible tick of that group, clamped to the control
                // width.
                lvalRightDataGrup = lioDGVisible.ioDataGrup.aoTicks[lioDGVisible.ivnumTickDesde + lioDGVisible.ivnumTicksVisibles - 1].ivvalPx;
                if (lvalRightDataGrup > vivvalWidth) lvalRightDataGrup = vivvalWidth;
                // Groups cut off by scrolling get a fading background on the hidden side. Both
                // sides fade when ticks are hidden before and after.
                if (lioDGVisible.ivnumTickDesde > 0) lbliTieneTicksAnteriores = true;
                if (lioDGVisible.ivnumTickDesde + lioDGVisible.ivnumTicksVisibles < lioDGVisible.ioDataGrup.aoTicks.Length) lbliTieneTicksSiguientes = true;

                FormattedText lioTextoTitutlo = new FormattedText(lioDGVisible.ioDataGrup.ivnomDataGrup, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, mioComparGrupStyle.ioTypeFace, mioComparGrupStyle.ivvalFontSize, mioComparGrupStyle.ioBrush);
                lioTextoTitutlo.TextAlignment = TextAlignment.Center;

                if (lvalRightDataGrup - lvalLeftDataGrup < 0) {
                    lvalRightDataGrup = lvalLeftDataGrup;
                }
                // Box 3 px from the top and text height plus 8 tall. A negative width was already
                // set to zero above.
                Rect lioRectTextoDG = new Rect(lvalLeftDataGrup, 3, lvalRightDataGrup - lvalLeftDataGrup, lioTextoTitutlo.Height + 8);
                DrRectangle lioDrTextoDGFondo;
                if (lbliTieneTicksAnteriores && lbliTieneTicksSiguientes) lioDrTextoDGFondo = new DrRectangle(lioRectTextoDG, null, mioComparGrupStyle.ioBrushFondoDataGrupFadeDerIzq);
                else if (lbliTieneTicksAnteriores) lioDrTextoDGFondo = new DrRectangle(lioRectTextoDG, null, mioComparGrupStyle.ioBrushFondoDataGrupFadeIzq);
                else if (lbliTieneTicksSiguientes) lioDrTextoDGFondo = new DrRectangle(lioRectTextoDG, null, mioComparGrupStyle.ioBrushFondoDataGrupFadeDer);
                else lioDrTextoDGFondo = new DrRectangle(lioRectTextoDG, null, mioComparGrupStyle.ioBrushFondoDataGrup);
                lioDrTextoDGFondo.ivvalRadious = 5;
                // The text is centre-aligned and anchored at the box's horizontal midpoint, 4 px
                // below its top.
                DrText lioDrTextoDG = new DrText(lioTextoTitutlo, new Point(lioRectTextoDG.Left + lioRectTextoDG.Width / 2, lioRectTextoDG.Top + 4), mioComparGrupStyle.ioTypeFace, mioComparGrupStyle.ivvalFontSize, mioComparGrupStyle.ioBrush);
                mcoDrShapes.Add(lioDrTextoDGFondo);
                mcoDrShapes.Add(lioDrTextoDG);
            }
            // The row height depends only on the font size, e.g. 26 for size 12, not on the
            // measured text height.
            rivvalPxAltoTitulo = mioComparGrupStyle.ivvalFontSize + 14;
        }
        
        /// <summary>
        /// Drawing order sets the layers: background, title row, X axis, panels, then the dashed
        /// selection rectangle on top while a drag is in progress.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext) {
            mioDrFondo.Render(drawingContext);
            if (mcoCompars.Count == 0) return;

            //Shapes
            foreach (CyladorShape lioCyladorShape in mcoDrShapes) lioCyladorShape.Render(drawingContext);
			((ICyladorDV)mioEjeX).Render(drawingContext);

			//DataRender
			foreach (ICyladorDV lioDV in mcoCompars.Values) lioDV.Render(drawingContext);

            // The selection rectangle is shown only while the mouse is captured, i.e. between
            // mouse down and mouse up.
            if (this.IsMouseCaptured) {
                if (mioDrRectSel != null) {
                    mioDrRectSel.Render(drawingContext);
                }
            }

			base.OnRender(drawingContext);
        }

        #region Comportamiento Interactivo

        public event Eje.EjeContinuoSelEventHandler EjeContinuoSel;
        public event Eje.EjeDiscretoSelEventHandler EjeDiscretoSel;
        Point mioPointDragStart;
        DrRectangle mioDrRectSel = null;
        /// <summary>
        /// Captures the mouse so moves and the release are still received outside the control, and
        /// remembers where the drag started.
        /// </summary>
        private void EjeDVContainer_MouseDown(object sender, MouseButtonEventArgs e) {
            mioPointDragStart = e.GetPosition(this);
            if (this.IsMouseCaptured == false) this.CaptureMouse();

            this.Cursor = Cursors.Cross;
        }
        /// <summary>
        /// Rebuilds the selection rectangle from the start point and the current point. It takes
        /// the smaller coordinates as the corner and the absolute differences as the size, so
        /// dragging in any direction works.
        /// </summary>
        private void EjeDVContainer_MouseMove(object sender, MouseEventArgs e) {
            if (this.IsMouseCaptured) {
                Point lioPointDrag = e.GetPosition(this);

                double lvalLeftRect = mioPointDragStart.X < lioPointDrag.X ? mioPointDragStart.X : lioPointDrag.X;
                double lvalTopRect = mioPointDragStart.Y < lioPointDrag.Y ? mioPointDragStart.Y : lioPointDrag.Y;
                Rect lioRectSel = new Rect();
                lioRectSel.X = lvalLeftRect;
                lioRectSel.Y = lvalTopRect;
                lioRectSel.Height = Math.Abs(e.GetPosition(this).Y - mioPointDragStart.Y);
                lioRectSel.Width = Math.Abs(e.GetPosition(this).X - mioPointDragStart.X);

                // The dashed pen's offset is animated from 0 to 10 over 2 seconds and repeats
                // forever, which makes the dashes appear to move.
                Pen lioPenColumna = new Pen(ColorSchema.Instancia.ioBrush04FgPpalYTextBox, 1);
                DashStyle lioDashStyle = new DashStyle(new double[] { 5 }, 0); //10 y 3 = punto y raya
                DoubleAnimation lioDoubleAnimation = new DoubleAnimation(0, 10, TimeSpan.FromSeconds(2));
                lioDoubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
                lioDashStyle.BeginAnimation(DashStyle.OffsetProperty, lioDoubleAnimation);
                lioPenColumna.DashStyle = lioDashStyle;

                mioDrRectSel = new DrRectangle(lioRectSel, lioPenColumna, null);
                //*****************************************************************************

                InvalidateVisual();
            }
        }
        /// <summary>
        /// A release at the exact start point is treated as a click. A click below the top of the X
        /// axis selects that axis, and a click in the left margin selects the Y axis of the panel
        /// under the point. Any other release selects X ticks and raises ComparGrupSel.
        /// </summary>
        private void EjeDVContainer_MouseUp(object sender, MouseButtonEventArgs e) {
            if (this.IsMouseCaptured) {
                this.ReleaseMouseCapture();
				bool Selecciono = false;

				if (mioPointDragStart == e.GetPosition(this)) {
					// The axis band starts at the background's bottom minus the measured axis
					// height.
					if (mioPointDragStart.Y > mioDrFondo.ioRect.Bottom - mivvalPxAltoEje) {
						if (EjeDiscretoSel != null) {
							EjeDiscretoSel(this, mioEjeX);
                            InvalidateMeasure();
						}
						Selecciono = true;
					} else {
						// Only the left Y axis margin is hit-tested. A click elsewhere above the
						// axis falls through to tick selection with a 2 px window.
						if (mioPointDragStart.X < mivvalPxIzquierdaEje) {
							foreach (var loiCompr in mcoCompars.Values) {
								if (loiCompr.PointPerteneciente(mioPointDragStart)) {
									if (EjeContinuoSel != null) {
										EjeContinuoSel(this, loiCompr.ioEjeY);
                                        InvalidateMeasure();
                                    }
                                    Selecciono = true;
								}
							}
						}
					}
				}

				// Every tick is cleared before the new selection is marked, so each selection
				// replaces the previous one. The loop casts each tick to ComparSG.
				if (!Selecciono) {
					foreach (ComparSG lioSG in mioEjeX.aoTicks) {
						lioSG.ivblnSeleccionado = false;
					}

					List<IEjeDiscretoTick> lcoSelecciones = null;

					// A click selects ticks within 1 px of the pointer. A drag selects ticks
					// inside the rectangle's horizontal span; its vertical extent is ignored.
					if (mioPointDragStart == e.GetPosition(this)) {
						lcoSelecciones = mioEjeX.coTicksEnSegmentoVisual(mioPointDragStart.X - 1, mioPointDragStart.X + 1);
					} else {
						lcoSelecciones = mioEjeX.coTicksEnSegmentoVisual(mioDrRectSel.ioRect.Left, mioDrRectSel.ioRect.Right);
					}
					foreach (ComparSG lioSG in lcoSelecciones) {
						lioSG.ivblnSeleccionado = true;
					}

					// The event is raised even when nothing was hit, with the list the axis
					// returned.
					if (ComparGrupSel != null) ComparGrupSel(this, lcoSelecciones);
				}

				InvalidateVisual();
			}
            this.Cursor = Cursors.Arrow;
        }
        #endregion Comportamiento Interactivo

        /// <summary>
        /// Lets the manager open and possibly edit a data point. If it reports changes, the chart
        /// prepares again with refreshed data. Exceptions are shown in a message box; the result is
        /// false if the manager call threw, and still true if only the refresh threw.
        /// </summary>
        internal bool AccederAInfoDeDato(ComparSG vioSG, ComparSGDim vioSGDim) {
            bool lblnModificados = false;
            try {
                lblnModificados = mioMgr.AccederAInfoDeDato(vioSG, vioSGDim);
                if (lblnModificados) {
                    Preparar(eTipoPreparacion.RefrescarDatos);
                    InvalidateMeasure();
                    InvalidateVisual();
                }
            } catch (Exception e) {
                MessageBox.Show(e.ToString());
            }
            return lblnModificados;
        }


        #region IComparGrupStyle
        public string ivcodSchema { get { return mioComparGrupStyle.ivcodSchema; } }
        /// <summary>
        /// Applies the schema to the group style, every panel and the shared axis.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema) {
            mioComparGrupStyle.AsignarSchema(vioColorSchema);

            foreach (var lioCompr in mcoCompars.Values)
                lioCompr.AsignarSchema(vioColorSchema);
            mioEjeX.AsignarSchema(vioColorSchema);
            OnPropertyChanged("ivcodSchema");
            InvalidateArrange();
            InvalidateMeasure();
            InvalidateVisual();
        }
        public Color ioClrFondo {
            get { return mioComparGrupStyle.ioClrFondo; }
            set {
                mioComparGrupStyle.ioClrFondo = value;
                OnPropertyChanged("ioClrFondo");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public Color ioClrFondoDataGrup {
            get { return mioComparGrupStyle.ioClrFondoDataGrup; }
            set {
                mioComparGrupStyle.ioClrFondoDataGrup = value;
                OnPropertyChanged("ioClrFondoDataGrup");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public Color ioClrFont {
            get { return mioComparGrupStyle.ioClrFont; }
            set {
                mioComparGrupStyle.ioClrFont = value;
                OnPropertyChanged("ioClrFont");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        /// <summary>
        /// Sizes below 1 and unchanged values are ignored. Otherwise the title row height changes
        /// on the next arrange.
        /// </summary>
        public double ivvalFontSize {
            get { return mioComparGrupStyle.ivvalFontSize; }
            set {
                if (value < 1) return;
                if (mioComparGrupStyle.ivvalFontSize == value) return;
                mioComparGrupStyle.ivvalFontSize = value;
                OnPropertyChanged("ivvalFontSize");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public string ivstrFontFamily {
            get { return mioComparGrupStyle.ivstrFontFamily; }
            set {
                mioComparGrupStyle.ivstrFontFamily = value;
                OnPropertyChanged("ivstrFontFamily");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public FontWeight ieFontWeight {
            get { return mioComparGrupStyle.ieFontWeight; }
            set {
                mioComparGrupStyle.ieFontWeight = value;
                OnPropertyChanged("ieFontWeight");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public FontStyle ieFontStyle {
            get { return mioComparGrupStyle.ieFontStyle; }
            set {
                mioComparGrupStyle.ieFontStyle = value;
                OnPropertyChanged("ieFontStyle");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        #endregion

        #region IComparGrupPref
        public string ivstrTitulo {
            get { return mioComparGrupPref.ivstrTitulo; }
            set {
                mioComparGrupPref.ivstrTitulo = value;
                OnPropertyChanged("ivstrTitulo");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public string ivstrSubTitulo {
            get { return mioComparGrupPref.ivstrSubTitulo; }
            set {
                mioComparGrupPref.ivstrSubTitulo = value;
                OnPropertyChanged("ivstrSubTitulo");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public string ivnomAbsisas {
            get { return mioComparGrupPref.ivnomAbsisas; }
            set {
                mioComparGrupPref.ivnomAbsisas = value;
                OnPropertyChanged("ivnomAbsisas");
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        /// <summary>
        /// Changing the grouping criterion clears both info strings so the manager can supply new
        /// ones, then prepares again. If preparation fails, all three old values are put back.
        /// </summary>
        public string ivcodCriterioDataGrup {
            get { return mioComparGrupPref.ivcodCriterioDataGrup; }
            set {
                string lcodOldCriterioDatagrup = mioComparGrupPref.ivcodCriterioDataGrup;
                string lcodOldInfoAdicionalDataGrup = mioComparGrupPref.ivstrInfoAdicionalDataGrup;
                string lcodOldLngInfoAdicionalDataGrup = mioComparGrupPref.ivstrLngInfoAdicionalDataGrup;
                mioComparGrupPref.ivcodCriterioDataGrup = value;
                mioComparGrupPref.ivstrInfoAdicionalDataGrup = null;
                mioComparGrupPref.ivstrLngInfoAdicionalDataGrup = null;

                if (Preparar(eTipoPreparacion.RefrescarDatos)) {
                    InvalidateMeasure();
                    InvalidateArrange();
                    InvalidateVisual();
                } else {
                    // After the rollback, PropertyChanged tells bound editors to show the old
                    // criterion again. The success path does not raise it for the criterion.
                    mioComparGrupPref.ivcodCriterioDataGrup = lcodOldCriterioDatagrup;
                    mioComparGrupPref.ivstrInfoAdicionalDataGrup = lcodOldInfoAdicionalDataGrup;
                    mioComparGrupPref.ivstrLngInfoAdicionalDataGrup = lcodOldLngInfoAdicionalDataGrup;
                    OnPropertyChanged("ivcodCriterioDataGrup");
                }
                return;
            }
        }
        /// <summary>
        /// Setting either info string only redraws; it does not prepare the data again.
        /// </summary>
        public string ivstrInfoAdicionalDataGrup {
            get { return mioComparGrupPref.ivstrInfoAdicionalDataGrup; }
            set {
                if (mioComparGrupPref.ivstrInfoAdicionalDataGrup == value) return;
                mioComparGrupPref.ivstrInfoAdicionalDataGrup = value;
                OnPropertyChanged("ivstrInfoAdicionalDataGrup");

                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public string ivstrLngInfoAdicionalDataGrup {
            get { return mioComparGrupPref.ivstrLngInfoAdicionalDataGrup; }
            set {
                if (mioComparGrupPref.ivstrLngInfoAdicionalDataGrup == value) return;
                mioComparGrupPref.ivstrLngInfoAdicionalDataGrup = value;
                OnPropertyChanged("ivstrLngInfoAdicionalDataGrup");

                InvalidateArrange();
                InvalidateVisual();
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raised by the setters and by Preparar so that bound property editors refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


        /// <summary>
        /// The panel-level settings below are kept in the nested panel style or preferences and
        /// also pushed to each current panel. Unchanged values and font sizes below 1 are ignored.
        /// </summary>
        public Color ioClrPuntoSeleccionado {
            get { return mioComparGrupStyle.ioComparStyle.ioClrPuntoSeleccionado; }
            set {
                if (mioComparGrupStyle.ioComparStyle.ioClrPuntoSeleccionado == value) return;
                mioComparGrupStyle.ioComparStyle.ioClrPuntoSeleccionado = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ioClrPuntoSeleccionado = value;
                OnPropertyChanged("ioClrPuntoSeleccionado");
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public double ivvalFontSizeLim {
            get { return mioComparGrupStyle.ioComparStyle.ivvalFontSizeLim; }
            set {
                if (value < 1) return;
                if (mioComparGrupStyle.ioComparStyle.ivvalFontSizeLim == value) return;
                mioComparGrupStyle.ioComparStyle.ivvalFontSizeLim = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ivvalFontSizeLim = value;
                OnPropertyChanged("ivvalFontSizeLim");
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public double ivvalFontSizeLabel {
            get { return mioComparGrupStyle.ioComparStyle.ivvalFontSizeLabel; }
            set {
                if (value < 1) return;
                if (mioComparGrupStyle.ioComparStyle.ivvalFontSizeLabel == value) return;
                mioComparGrupStyle.ioComparStyle.ivvalFontSizeLabel = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ivvalFontSizeLabel = value;
                OnPropertyChanged("ivvalFontSizeLabel");
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
        }

        public bool ivblnMostrarEspe {
            get { return mioComparGrupPref.ioComparPref.ivblnMostrarEspe; }
            set {
                if (mioComparGrupPref.ioComparPref.ivblnMostrarEspe == value) return;

                // Turning specifications on first asks the manager to load them for the raw
                // groups, before the flag reaches the panels; the redraw flag is not used.
                if (value) {
                    bool lblnDibujar;
                    mioMgr.RequiereEspes(mcoComparDataGrupOriginales, out lblnDibujar);
                }
                mioComparGrupPref.ioComparPref.ivblnMostrarEspe = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ivblnMostrarEspe = value;
                OnPropertyChanged("ivblnMostrarEspe");
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
        }

        public eComparInfoRender ieComparInfoRender {
            get { return mioComparGrupPref.ioComparPref.ieComparInfoRender; }
            set {
                if (mioComparGrupPref.ioComparPref.ieComparInfoRender == value) return;
                mioComparGrupPref.ioComparPref.ieComparInfoRender = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ieComparInfoRender = value;
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
                OnPropertyChanged("ieComparInfoRender");
            }
        }
        public bool ivblnMostrarLabelsEspe {
            get { return mioComparGrupPref.ioComparPref.ivblnMostrarLabelsEspe; }
            set {
                if (mioComparGrupPref.ioComparPref.ivblnMostrarLabelsEspe == value) return;
                mioComparGrupPref.ioComparPref.ivblnMostrarLabelsEspe = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ivblnMostrarLabelsEspe = value;
          
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
                OnPropertyChanged("ivblnMostrarLabelsEspe");
            }
        }

        public bool ivblnMostrarTituloDSDim {
            get { return mioComparGrupPref.ioComparPref.ivblnMostrarTituloDSDim; }
            set {
                if (mioComparGrupPref.ioComparPref.ivblnMostrarTituloDSDim == value) return;
                mioComparGrupPref.ioComparPref.ivblnMostrarTituloDSDim = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ivblnMostrarTituloDSDim = value;
               
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
                OnPropertyChanged("ivblnMostrarTituloDSDim");
            }
        }
        public bool ivblnMostrarEjeX {
            get { return mioComparGrupPref.ioComparPref.ivblnMostrarEjeX; }
            set {
                if (mioComparGrupPref.ioComparPref.ivblnMostrarEjeX == value) return;
                mioComparGrupPref.ioComparPref.ivblnMostrarEjeX = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ivblnMostrarEjeX = value;
                OnPropertyChanged("ivblnMostrarEjeX");
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public bool ivblnMostrarEjeY {
            get { return mioComparGrupPref.ioComparPref.ivblnMostrarEjeY; }
            set {
                if (mioComparGrupPref.ioComparPref.ivblnMostrarEjeY == value) return;
                mioComparGrupPref.ioComparPref.ivblnMostrarEjeY = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ivblnMostrarEjeY = value;
                OnPropertyChanged("ivblnMostrarEjeY");
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        public bool ivblnMostrarLabelsDatos {
            get { return mioComparGrupPref.ioComparPref.ivblnMostrarLabelsDatos; }
            set {
                if (mioComparGrupPref.ioComparPref.ivblnMostrarLabelsDatos == value) return;
                mioComparGrupPref.ioComparPref.ivblnMostrarLabelsDatos = value;
                foreach (Compar lioComparGrup in mcoCompars.Values) lioComparGrup.ivblnMostrarLabelsDatos = value;
                OnPropertyChanged("ivblnMostrarLabelsDatos");
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
        }
        #region ICyladorChart
        /// <summary>
        /// The getter builds a fresh config with the preferences, the style and one entry per
        /// component, keyed "EjeX", "DSDim.", "Compar." and "Line." followed by a code or an index.
        /// The setter reads those prefixes back.
        /// </summary>
        public CyladorChartConfig ioCyladorChartConfig {
            get {
                CyladorChartConfig lioDrCS = new CyladorChartConfig();
                lioDrCS.ioPref = mioComparGrupPref;
                lioDrCS.ioStyle = mioComparGrupStyle;

                lioDrCS.coCyladorChartConfigs.Add("EjeX", mioEjeX.ioCyladorChartConfig);

                // Entries are keyed by each DSDim's and each panel's ivcod, so those codes have to
                // be distinct to produce distinct keys.
                foreach (ComparDataDSDimN loiDS in mcoDSDims) {
                    lioDrCS.coCyladorChartConfigs.Add("DSDim." + loiDS.ivcod, loiDS.ioCyladorChartConfig);
                }
                foreach (Compar loiCompr in mcoCompars.Values) {
                    lioDrCS.coCyladorChartConfigs.Add("Compar." + loiCompr.ivcod, loiCompr.ioCyladorChartConfig);
                }
                // Lines have no code, so their list position is the key. On restore they are added
                // back in dictionary enumeration order.
                for (int i = 0; i < mcoComparLines.Count; i++) {
                    ComparLine lioComparLine = mcoComparLines[i];
                    lioDrCS.coCyladorChartConfigs.Add("Line." + i.ToString(), lioComparLine.ioCyladorChartConfig);
                }
                return lioDrCS;
            }
            // Restores the state saved by the getter, but does not build panels. DSDims and lines
            // are recreated directly, panel configs are stashed until Preparar creates matching
            // panels, and a missing panel preference gets a default.
            set {
                mioComparGrupPref = value.ioPref as ComparGrupPref;
                if (mioComparGrupPref.ioComparPref == null) mioComparGrupPref.ioComparPref = new ComparPref(true);
                mioComparGrupStyle = value.ioStyle as ComparGrupStyle;

                mcoComparDataGrupOriginales = new List<ComparDataGrup>();
                mcoDSDims = new ObservableCollection<ComparDataDSDimN>();
                mcoCyladorChartConfigDeComparsSerializados = new Dictionary<string, CyladorChartConfig>();

                foreach (var lioDrCS in value.coCyladorChartConfigs) {
                    // The axis is created without ticks here; ConcatenarYReconstruirDataGrups
                    // later gives it ticks through ResetTicks.
                    if (lioDrCS.Key == "EjeX") {
                        //EjeX
                        if (mioEjeX == null) { //siempre estará null en caso de rehidratación
                            mioEjeX = new EjeDiscreto();
                            AddVisualChild(mioEjeX);
                            AddLogicalChild(mioEjeX);
                        }
                        mioEjeX.ioCyladorChartConfig = lioDrCS.Value;
                    } else if (lioDrCS.Key.Substring(0, 5) == "DSDim") {
                        //DSDims
                        ComparDataDSDimN lioDS = new ComparDataDSDimN(lioDrCS.Key.Substring(6), lioDrCS.Key, eFormatoDatoDSDimN.Default);
                        lioDS.ioCyladorChartConfig = lioDrCS.Value;

                        mcoDSDims.Add(lioDS);
                    } else if (lioDrCS.Key.Substring(0, 6) == "Compar") {
                        //Los Compars se crean en el método Preparar
                        mcoCyladorChartConfigDeComparsSerializados.Add(lioDrCS.Key.Substring(7), lioDrCS.Value);
                    } else if (lioDrCS.Key.StartsWith("Line")) {
                        // Each saved line becomes a new line that takes its settings from the
                        // config.
                        ComparLine lioComparLine = new ComparLine();
                        lioComparLine.ioCyladorChartConfig = lioDrCS.Value;
                        mcoComparLines.Add(lioComparLine);
                    }
                }
            }
        }
        #endregion ICyladorChart

        /// <summary>
        /// Saves the current config through the manager together with the types it contains.
        /// DeSerializar passes the same sixteen types, so a new serialized preference or style type
        /// has to be added to both lists.
        /// </summary>
        internal void Guardar() {
            List<Type> lcoLstTypeCarga = new List<Type>();
            lcoLstTypeCarga.AddRange(new Type[] {
                typeof(ComparGrupPref),
                typeof(ComparGrupStyle),
                typeof(ComparPref),
                typeof(ComparStyle),
                typeof(ComparDataDSDimPref), 
                typeof(ComparDataDSDimStyle),
                typeof(ComparLinePref),
                typeof(ComparLineStyle),
                typeof(EjeContinuoPref),
                typeof(EjeContinuoStyle),
                typeof(EjeDiscretoPref),
                typeof(EjeDiscretoStyle),
                typeof(EjePref),
                typeof(EjeStyle),
                typeof(Dictionary<string, string>),
                typeof(Dictionary<string, object>)});
            mioMgr.Guardar(ioCyladorChartConfig, lcoLstTypeCarga);
        }
        /// <summary>
        /// Restores the chart from the manager. The preparation uses the deserialized-object mode;
        /// on failure the chart is left without panels.
        /// </summary>
        private void DeSerializar() {
            List<Type> lcoLstTypeCarga = new List<Type>();
            lcoLstTypeCarga.AddRange(new Type[] {
                typeof(ComparGrupPref),
                typeof(ComparGrupStyle),
                typeof(ComparPref),
                typeof(ComparStyle),
                typeof(ComparDataDSDimPref), 
                typeof(ComparDataDSDimStyle),
                typeof(ComparLinePref),
                typeof(ComparLineStyle),
                typeof(EjeContinuoPref),
                typeof(EjeContinuoStyle),
                typeof(EjeDiscretoPref),
                typeof(EjeDiscretoStyle),
                typeof(EjePref),
                typeof(EjeStyle),
                typeof(Dictionary<string, string>),
                typeof(Dictionary<string, object>)});
            // This goes through the ioCyladorChartConfig setter, which must run before Preparar
            // so that the restored DSDims and the stashed Compar configs are used.
            ioCyladorChartConfig = mioMgr.Recuperar(lcoLstTypeCarga);

            if (!Preparar(eTipoPreparacion.ObjetoDeserializado)) {
            } else {
                // A missing schema code applies the null schema; otherwise the named schema is
                // rebuilt and applied to every component.
                if (string.IsNullOrEmpty(ivcodSchema)) AsignarSchema(null);
                else AsignarSchema(new ColorSchema(ivcodSchema));

                // Older configs may lack the panel style, so one is created to keep the
                // panel-level style properties usable.
                if (mioComparGrupStyle.ioComparStyle == null) mioComparGrupStyle.ioComparStyle = new ComparStyle();
            }
        }

        /// <summary>
        /// Renders the chart at the requested size into an EMF file in the temp folder and returns
        /// its path.
        /// </summary>
        public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight) {
            string lstrNombrePNG = TmpFileMgr.GetTmpFile() + ".emf";

            // The form's Graphics is used only to obtain a device context that the Metafile needs
            // as its reference device.
            var lioForm = new System.Windows.Forms.Form();
            System.Drawing.Graphics lioGraphicsGui = lioForm.CreateGraphics();
            Metafile lWfMeta = new Metafile(lstrNombrePNG, lioGraphicsGui.GetHdc());
            System.Drawing.Graphics lioGraphics = System.Drawing.Graphics.FromImage(lWfMeta);
            lioGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            lioGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            lioGraphics.TextContrast = 1;

            // Lays out shapes, axis and panels at the export size before drawing. The background
            // and selection rectangle are not drawn, and the layout stays at this size until WPF
            // arranges the control again.
            ArrangeOverride(new Size(vivvalWidth, vivvalHeight));

            //Shapes
            foreach (CyladorShape lioCyladorShape in mcoDrShapes) lioCyladorShape.Render(lioGraphics);
            ((ICyladorDV)mioEjeX).Render(lioGraphics);

            //DataRender
            foreach (ICyladorDV lioDV in mcoCompars.Values) lioDV.Render(lioGraphics);

            // The drawing Graphics and the metafile are disposed before the device context is
            // released, which completes the file before its path is returned.
            lioGraphics.Dispose();
            lWfMeta.Dispose();
            lioGraphicsGui.ReleaseHdc();
            lioGraphicsGui.Dispose();
            return lstrNombrePNG;
        }
        /// <summary>
        /// Draws into a report canvas. The background is set as a solid canvas brush converted from
        /// the WPF colour, then the chart is arranged at the target size and drawn in the same
        /// order as on screen.
        /// </summary>
        public void Render(ICanvas vioCanvas, Rect vioRect) { //Esto genera el IR de este control
            //Fondo
            vioCanvas.Background.Brush = new Siberix.Graphics.SolidColorBrush(CyladorShape.GetSiberixColorDeWpfColor(mioComparGrupStyle.ioClrFondo));

            ArrangeOverride(new Size(vioRect.Width, vioRect.Height));
            //Shapes
            foreach (CyladorShape lioCyladorShape in mcoDrShapes) lioCyladorShape.Render(vioCanvas);
			((ICyladorDV)mioEjeX).Render(vioCanvas);

			//DataRender
			foreach (ICyladorDV lioDV in mcoCompars.Values) lioDV.Render(vioCanvas);
        }
        /// <summary>
        /// Writes the chart to XML after arranging it at the target size, using the same shape,
        /// axis and panel order as the other export methods and no background entry.
        /// </summary>
        public void Render(XmlWriter vioXml, Rect vioRect) { //Esto genera el IR de este control
            //Fondo
            ArrangeOverride(new Size(vioRect.Width, vioRect.Height));
            //Shapes
            foreach (CyladorShape lioCyladorShape in mcoDrShapes) lioCyladorShape.Render(vioXml);
            ((ICyladorDV)mioEjeX).Render(vioXml);

            //DataRender
            foreach (ICyladorDV lioDV in mcoCompars.Values) lioDV.Render(vioXml);
        }
    }
}
