/*
 * Windows Forms dialog that lets the user pick an item, or several when multi-selection is on,
 * from an IVSelCollection, using three tabs: a search tab with a growing stack of filter rows, a
 * recent-selections tab backed by a stored ring buffer, and an optional tree whose nodes load as
 * they are expanded. Each filter row is a set of controls whose names share a numeric suffix such
 * as miccbo0 or mictxtFlt0, and every handler finds a row's controls again by that name. Choosing
 * a filter in a row shows the matching value editor, and UbicarFlts then restacks all rows. Buscar
 * resets the collection's filters, applies the predetermined ones, writes each row's value and any
 * provider-supplied dependent sub-filters into IFlt objects, reads the collection and binds it to
 * the grid. OK stores the choice in mioVSeleccionado, records it in the history and closes with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Selriro.ZalsaVik.Resources;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Selector. (Clase genérica de selección). 
    /// (Este primer selector se llamó gifGsel. Como en el selector original era posible seleccionar más de un registro,
    /// en la versión nueva, por ej: SPAC, se los llama ginGsell2, ya que permiten seleccionar uno solo registro.
    /// Por fuera de que puede seleccionar más de 1. La idea es dejar de sentir en el futuro estár viendo sólo los nombres de windows, y ver la función.
    /// </summary>
    public class gifGSel2 : Form, IColorable
    {
        /// <summary>
        /// Capacity of the recent-selections history. Once the stored list holds this many entries,
        /// AlmacenarReciente overwrites slots around mivnumVSelRecientesPointer instead of growing
        /// the list, and RecuperarRecientes switches to its wrap-around display order.
        /// </summary>
        private const int HST_NUM_ELEMENTS = 30;

        private miccmd miccmdCancelar;
        private miccmd miccmdOK;
        private mictab mictab1;
        private mictabPage tabPage1;
        private miccmd miccmdAgregarFiltro;
        private miccmd miccmdBuscar;
        private miccbo miccbo0;
        private micdtp micdtpFlt0;
        private miccbo miccboFlt0;
        private mictxt mictxtFlt0;
        private micupd micupdFlt0;
        private micchk micchkFlt0;
        private micgrd micgrdData;
        private miccbo miccboTipoVersion;
        private miclbl miclblTipoVersion;
        private miccmd miccmdOut;
        private miccmdSel miccmdFltSel0;
        private miccbo miccboFltNumTipo0;
        private miclbl miclblSepararConComa;
        private mictabPage tabPage2;
        private miclst miclstRecientes;
        private miccmd miccmdBuscarIncluyendoIdiomaBase;
        private mictabPage mictbpTree;
        private mictvw mictvwSel;
        private miccmd miccmdHlp;

        /// <summary>
        /// Collection being searched. Its coFlts holds the filter definitions offered in the row
        /// combos, and its rows are what the grid shows after a successful Buscar.
        /// </summary>
        private IVSelCollection mcoV = null;
        /// <summary>
        /// Item chosen by the last successful OK, read through ioVSelItem; it stays null until
        /// then, and ResetInfo sets it back to null.
        /// </summary>
        private IVSelItem mioVSeleccionado = null;
        /// <summary>
        /// Filters applied by Buscar on every search before the user's rows. The constructor
        /// replaces entries that are the very objects held in mcoV.coFlts with clones.
        /// </summary>
        private List<IFlt> mcoFltsPredeterminados = null;
        /// <summary>
        /// Set only by RegistrarIVSelTreeMgr. Expandir and the tree branch of miccmdOK_Click read
        /// its ivnumUltimoNivel and call coVdeAncestors, so both rely on it being registered first.
        /// </summary>
        private IVSelTreeMgr mioVSelTreeMgr = null;
        /// <summary>
        /// Kept in step with micgrdData.MultiSelect by the constructor and the
        /// ivblnPermitirMultipleSeleccion setter. coVSelItems reads it to decide whether to return
        /// every selected row.
        /// </summary>
        private bool mivblnPermitirMultipleSeleccion = false;
        /// <summary>
        /// Filter-choice combos in the order their rows were created, starting with miccbo0 for row
        /// 0.
        /// </summary>
        private List<miccbo> mcccboFiltros = new List<miccbo>();
        /// <summary>
        /// Highest filter row index. Row 0 comes from the designer, and each click on "+" adds one,
        /// so rows run from 0 through this value inclusive in UbicarFlts and Buscar.
        /// </summary>
        private int mivnroFltActual = 0;
        /// <summary>
        /// Filter-choice combo of the newest row. New rows copy its Left and Width, and the
        /// versionable layout uses its position to place the buttons.
        /// </summary>
        private miccbo miccboUltimoFlt = null;
        /// <summary>
        /// Top in pixels of the first filter row, where UbicarFlts starts stacking. It is 15
        /// normally, or the space below the version label for versionable collections.
        /// </summary>
        private int mivnumPxInicioFlts = 0;
        /// <summary>
        /// Height in pixels of each dependent-filter control. UbicarFlts advances by this plus 2
        /// for each dependent line.
        /// </summary>
        private int mivnumPxHeightFltDependientes = 18;
        /// <summary>
        /// While true, miccbo_SelectedIndexChanged returns at once. Assigning DataSource or
        /// SelectedItem in code therefore does not hide and rebuild the row's editors.
        /// </summary>
        private bool mivblnLevantando = false;
        /// <summary>
        /// Nested selectors cached by the fully qualified collection type name a text filter names,
        /// so each type's selector is built once and reused by every row that chooses such a
        /// filter.
        /// </summary>
        private Dictionary<string, gifGSel2> mcfcodTipoAGSel2s = new Dictionary<string, gifGSel2>();
        /// <summary>
        /// Set by RegistrarProveedorFltDependientes. liccmdFltSel_Click asks it for dependent
        /// filters, and Buscar lets it adjust the filters before reading.
        /// </summary>
        private IgifGSel2ProveedorFltDependientes mioGSel2ProveedorFltDependientes = null;
        /// <summary>
        /// Dependent-filter controls keyed by the parent row index. UbicarFlts inserts lines under
        /// a row only when its key is present, and both picking a new value and choosing another
        /// filter remove the row's entry.
        /// </summary>
        private Dictionary<int, List<FltDepYControles>> mccFltDependientes = new Dictionary<int, List<FltDepYControles>>();
        /// <summary>
        /// Recent-selection history, treated as a ring buffer and stored per mcoV.ivcodObj by
        /// RecuperarRecientes and AlmacenarReciente.
        /// </summary>
        private List<IVSelReciente> mcoVSelRecientes = new List<IVSelReciente>();
        /// <summary>
        /// Slot of the newest history entry, with -1 meaning none. After three selections into an
        /// empty history it is 2.
        /// </summary>
        private int mivnumVSelRecientesPointer = -1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Crea una nueva instancia del selector.
        /// </summary>
        /// <param name="lcoV"></param>
        public gifGSel2(IVSelCollection lcoV)
            : this(lcoV, null, null, false, false)
        {
        }
        /// <summary>
        /// Crea una nueva instancia del selector.
        /// </summary>
        /// <param name="lcoV"></param>
        /// <param name="vcoFltsPredeterminados"></param>
        public gifGSel2(IVSelCollection lcoV, List<IFlt> vcoFltsPredeterminados)
            : this(lcoV, vcoFltsPredeterminados, null, false, false)
        {
        }

        /// <summary>
        /// Crea una nueva instancia del selector.
        /// </summary>
        /// <param name="lcoV">Colección</param>
        /// <param name="vcoFltsPredeterminados"></param>
        /// <param name="vivblnOcultarFiltrosYBusqueda">Si el valor es True oculta los filtros y el botón buscar</param>
        public gifGSel2(IVSelCollection lcoV, List<IFlt> vcoFltsPredeterminados, bool vivblnOcultarFiltrosYBusqueda)
            : this(lcoV, vcoFltsPredeterminados, null, vivblnOcultarFiltrosYBusqueda, false)
        {
        }

        /// <summary>
        /// Crea una nueva instancia del selector.
        /// </summary>
        /// <param name="vcoFltsHabilitados">En null muestra todos los filtros</param>
        public gifGSel2(IVSelCollection lcoV, List<IFlt> vcoFltsPredeterminados, List<IFlt> vcoFltsHabilitados)
            : this(lcoV, vcoFltsPredeterminados, vcoFltsHabilitados, false, false)
        {
        }

        /// <summary>
        /// Crea una nueva instancia del selector.
        /// </summary>
        /// <param name="vcoFltsHabilitados">En null muestra todos los filtros</param>
        /// <param name="vivblnOcultarFiltrosYBusqueda">Si el valor es True oculta los filtros y el botón buscar</param>
        public gifGSel2(IVSelCollection lcoV, List<IFlt> vcoFltsPredeterminados, List<IFlt> vcoFltsHabilitados, bool vivblnOcultarFiltrosYBusqueda)
            : this(lcoV, vcoFltsPredeterminados, vcoFltsHabilitados, vivblnOcultarFiltrosYBusqueda, false)
        {
        }
        /// <summary>
        /// Crea una nueva instancia del selector.
        /// </summary>
        /// <param name="lcoV">Colección</param>
        /// <param name="vcoFltsHabilitados">En null muestra todos los filtros</param>
        /// <param name="vivblnOcultarFiltrosYBusqueda">Si el valor es True oculta los filtros y el botón buscar</param>
        public gifGSel2(IVSelCollection lcoV, List<IFlt> vcoFltsPredeterminados, List<IFlt> vcoFltsHabilitados, bool vivblnOcultarFiltrosYBusqueda, bool vivblnPermitirMultipleSeleccion)
        {
            mcoV = lcoV;
            // The designer controls must exist before any of the lines below set captions,
            // visibility or data sources on them.
            InitializeComponent();
            mivblnPermitirMultipleSeleccion=vivblnPermitirMultipleSeleccion;
            // The grid's MultiSelect mirrors the flag, and coVSelItems returns every selected row
            // only when both are on.
            micgrdData.MultiSelect = mivblnPermitirMultipleSeleccion;

            //Es la única forma que encontré de comunicar un dato del IPrincipal con las tools, ya que las tools no 
            //debieran invocar al IPrincipal,pero este form es para uso exclusivo de la aplicación SPAC, por lo tanto, eatoy reconientdo

            if((System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal)==null)
            {
                // The rest of the form casts CurrentPrincipal to ICyladorPrincipal without
                // checking again, so any other principal is rejected before the captions are
                // filled.
                throw new Exception("CurrentPrincipal is not ICyladorPrincipal ");
            }

            miccmdBuscar.Text = GlosarioToolsUi.UiBr_Buscar;
            // The caption is formatted with the base database language code of the current
            // principal, the language used by Buscar(true) for its second read.
            miccmdBuscarIncluyendoIdiomaBase.Text = String.Format(GlosarioToolsUi.gifGSel2_BuscarConLenguajeBase, (System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ivcodLngDb);

            // Tab pages are addressed by index: 0 is the search page and 1 the recent page. The
            // tree page is found by reference because it is removed and added back later.
            mictab1.TabPages[0].Text = GlosarioToolsUi.UiBr_Buscar;
            miclblSepararConComa.Text = GlosarioToolsUi.gifGSel2_FltTxtSepararConComaTT;
            mictab1.TabPages[1].Text = GlosarioToolsUi.UiBr_Reciente;
            mictbpTree.Text = GlosarioToolsUi.gifGSel2_Arbol;

            // Colours apply to the designer controls only; rows added later are coloured one by
            // one in miccmdAgregarFiltro_Click.
            Colorear(ColorPattern.GetColorPattern());

            // Assigning DataSource and SelectedItem below would fire miccbo_SelectedIndexChanged,
            // so the handler is muted until the combo is filled.
            mivblnLevantando = true;

            // A null vcoFltsHabilitados offers every filter of the collection; otherwise only the
            // given list appears in row 0 and, by copying, in every added row.
            if (vcoFltsHabilitados == null)
            {
                miccbo0.DataSource = lcoV.coFlts;
            }
            else
            {
                miccbo0.DataSource = vcoFltsHabilitados;
            }

            // DisplayMember ivnom shows each filter's name. Tag 0 is the row number that
            // miccbo_SelectedIndexChanged parses to find the row's other controls.
            miccbo0.DisplayMember = "ivnom";
            miccbo0.Tag = 0;
            mcccboFiltros.Add(miccbo0);

            // Every value editor of row 0 starts hidden, and the handler shows only the one
            // matching the chosen filter's type.
            micchkFlt0.Visible = false;
            miccboFlt0.Visible = false;
            micupdFlt0.Visible = false;
            // The limits are widened so the numeric editor accepts any decimal, and Buscar
            // converts that value to double.
            micupdFlt0.Maximum = decimal.MaxValue;
            micupdFlt0.Minimum = decimal.MinValue;
            miccboFltNumTipo0.Visible = false;
            mictxtFlt0.Visible = false;
            micdtpFlt0.Visible = false;


            // Places the tree selection button 10 pixels to the right of the text box.
            miccmdFltSel0.Left = mictxtFlt0.Left + mictxtFlt0.Width + 10;

            // Preselects the first filter whose popularity is Default. When none is, the combo
            // keeps whatever selection the data binding gave it.
            foreach (IFlt loFlt in (IEnumerable<IFlt>)miccbo0.DataSource)
            {
              
                if (loFlt.iePopularidadFlt == ePopularidadFlt.Default)
                {
                    miccbo0.SelectedItem = loFlt;
                    break;
                }
            }
            // The flag is cleared here so that the explicit call to miccbo_SelectedIndexChanged
            // further down does run.
            mivblnLevantando = false;


            mcoFltsPredeterminados = vcoFltsPredeterminados;
            // Only filters that are the same object as the collection's filter with that code are
            // cloned. Buscar resets mcoV.coFlts and writes values into those shared filters, which
            // would otherwise change the predetermined values too.
            if (mcoFltsPredeterminados != null)
            {
                // Clono la colección de filtros predeterminados para que no acumule las condiciones
                for (Int32 i = 0; i < mcoFltsPredeterminados.Count; i++)
                {
                    IFlt loFltPred = mcoFltsPredeterminados[i] as IFlt;
                    // Comparing interface references with == tests object identity, so an equal
                    // but separate filter object is kept as given.
                    if (mcoV.coFlts[loFltPred.ivcod] == loFltPred)
                    {
                        // Usuario seleccionó el mismo objeto de filtro que los predeterminados
                        IFlt loFltClon = loFltPred.NuevaInstancia();
                        loFltClon.Clonar(loFltPred);
                        // The clone is written into the caller's own list, because the field holds
                        // the same list reference that was passed in.
                        mcoFltsPredeterminados[i] = loFltClon;
                    }
                }
            }

            miccboUltimoFlt = miccbo0;

            // With filters and search hidden, the dialog shows only what mcoV already holds. The
            // same flag later prevents the row-0 handler from showing an editor again.
            if (vivblnOcultarFiltrosYBusqueda)
            {
                miccbo0.Visible = false;
                miccmdBuscar.Visible = false;
                miccmdBuscarIncluyendoIdiomaBase.Visible = false;
                miccmdAgregarFiltro.Visible = false;
                mictxtFlt0.Visible = false;
                miccboFltNumTipo0.Visible = false;
                micupdFlt0.Visible = false;
            }

            // Grid columns are the fields at detail level 0, except ivnumCnn, which is dropped in
            // every case, and ivcodGCnn, which is dropped unless the principal's connection type
            // is CuentasPros.
            var llstFldGrdLosVisibles = new List<FldGrd>();
            foreach (FldGrd loFldGrd in lcoV.coFldGrds)
            {
                if (loFldGrd.ivnumNivelDeDetalle == 0)
                {
                    if (loFldGrd.ivcodFldEnDV == "ivcodGCnn")
                    {
                        ICyladorPrincipal loCyladorPrincipal = System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal;
                        if (loCyladorPrincipal.ieTipoCnn!= eTipoCnn.CuentasPros)
                        {
                            continue;
                        }
                    }


                    if (loFldGrd.ivcodFldEnDV == "ivnumCnn")
                    {
                        continue;
                    }

                    llstFldGrdLosVisibles.Add(loFldGrd);

                }

            }

            // The grid builds its columns from this list before any data is bound.
            micgrdData.PrepararGrilla(llstFldGrdLosVisibles);



            // Supplier collections get a formatter that takes each cell from the item by column
            // index, while other collections get the formatter that renders dates and enums.
            if (mcoV is UiBr.IFace.VCyladorSupplierItemCollection)
                micgrdData.CellFormatting += micgrdData_CellFormatting_CyladorSupplier;
            else
                micgrdData.CellFormatting += micgrdData_CellFormatting;

            // Header clicks sort through the collection instead of the grid, and tab changes
            // toggle the export button.
            micgrdData.ColumnHeaderMouseClick += micgrdData_ColumnHeaderMouseClick;
            mictab1.SelectedIndexChanged += mictab1_SelectedIndexChanged;

            //Manejo las condiciones de tipo de revisión cuando así corresponda
            if (mcoV is IVSelCollectionVersionable)
            {
                // Computed before row 0 moves, so it uses miccbo0's designer position. For
                // example, a top of 9 and a height of 23 give 9 + 23 + 10 = 42.
                mivnumPxInicioFlts = miccboUltimoFlt.Top + miccboUltimoFlt.Height + 10;
                miclblTipoVersion.Visible = true;
                miccboTipoVersion.Visible = true;
                miclblTipoVersion.Text = GlosarioToolsUi.BrV_eTiempoDeVersion;
                miccboTipoVersion.DataSource = VeTiempoDeVersions.coVeTiempoDeVersions;
                miccboTipoVersion.DisplayMember = "ivnom";
                // The version combo starts on Vigente, and Buscar passes the selected entry's ie
                // to DbLeerVersion.
                miccboTipoVersion.SelectedItem = (miccboTipoVersion.DataSource as VeTiempoDeVersions)[eTiempoDeVersion.Vigente];

                // Row 0 moves to 10 pixels below the version label. Its selection button goes 15
                // below, matching the 5 pixel offset UbicarFlts also uses.
                miccbo0.Top = miclblTipoVersion.Top + miclblTipoVersion.Height + 10;
                micchkFlt0.Top = miclblTipoVersion.Top + miclblTipoVersion.Height + 10;
                miccboFlt0.Top = miclblTipoVersion.Top + miclblTipoVersion.Height + 10;
                micupdFlt0.Top = miclblTipoVersion.Top + miclblTipoVersion.Height + 10;
                mictxtFlt0.Top = miclblTipoVersion.Top + miclblTipoVersion.Height + 10;
                micdtpFlt0.Top = miclblTipoVersion.Top + miclblTipoVersion.Height + 10;
                miccboFltNumTipo0.Top = miclblTipoVersion.Top + miclblTipoVersion.Height + 10;
                miccmdFltSel0.Top = miclblTipoVersion.Top + miclblTipoVersion.Height + 15;
                // miccboUltimoFlt is still miccbo0 here and has just moved, so the buttons and the
                // grid follow it.
                Int32 lnumTop = miccboUltimoFlt.Top + miccboUltimoFlt.Height + 10;
                miccmdBuscar.Top = lnumTop;
                miccmdBuscarIncluyendoIdiomaBase.Top = lnumTop;
                miccmdAgregarFiltro.Top = lnumTop;
                lnumTop += miccmdBuscar.Height + 5;
                micgrdData.Top = lnumTop;
                // The grid takes the rest of the search page, leaving a 20 pixel margin at the
                // bottom.
                micgrdData.Height = mictab1.TabPages[0].Height - lnumTop - 20;
            }
            else
                mivnumPxInicioFlts = 15;

            // Runs the selection handler once for row 0 so that the preselected filter's editor
            // appears. It is skipped when filters are hidden so the editor stays hidden.
            if (miccbo0.SelectedItem != null && !vivblnOcultarFiltrosYBusqueda)
                miccbo_SelectedIndexChanged(miccbo0, null);
            // The grid is bound only when the collection already holds rows, for example rows read
            // by the caller before opening the dialog.
            if (mcoV.Count > 0)
            {
                //Es posible que los filtros predeterminados traigan consigo valores que ya se hayan cargado
                //con anterioridad.
                micgrdData.DataSource = mcoV;
                micgrdData.Refresh();
            }
            // Supplier collections lose the recent tab, while other collections fill it from
            // storage. The tree tab is then removed in both cases, and RegistrarIVSelTreeMgr adds
            // it back.
            if (mcoV is UiBr.IFace.VCyladorSupplierItemCollection)
            {
                mictab1.TabPages.RemoveAt(1);
            }
            else
            {
                RecuperarRecientes();
            }
            //El nodo de árbol lo deshabilito en la apariencia inicial, siempre se podrá habilitar programáticamente
            //desde afuera, mediante RegistrarIVSelTreeMgr
            mictab1.TabPages.Remove(mictbpTree);
        }

        public Boolean ivblnPermitirMultipleSeleccion
        {
            get { return mivblnPermitirMultipleSeleccion; }
            set
            {
                // Setting the property updates the grid immediately, so it can be changed after
                // construction and before the dialog is shown.
                mivblnPermitirMultipleSeleccion = value;
                micgrdData.MultiSelect = mivblnPermitirMultipleSeleccion;
            }
        }


        private void mictab1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The export button applies only to the grid, so it is visible only while the search
            // tab is selected.
            miccmdOut.Visible = (mictab1.SelectedIndex == 0);
        }

        /// <summary>
        /// Registra un proveedor para obtener filtros dependientes (nietos) de cada filtro (hijo) que tenga un valor válido.
        /// </summary>
        /// <param name="vio"></param>
        public void RegistrarProveedorFltDependientes(IgifGSel2ProveedorFltDependientes vio)
        {
            // Registering after rows already have picked values does not rebuild their dependents.
            // The provider is consulted the next time a value is picked through a selection
            // button.
            mioGSel2ProveedorFltDependientes = vio;
        }

        /// <summary>
        /// Permite que los controles en el selector puedan recibir colores personalziados
        /// </summary>
        /// <param name="vioColorPattern"></param>
        public void Colorear(ColorPattern vioColorPattern)
        {
            // The pattern walks the controls currently on the form. Controls created later by
            // miccmdAgregarFiltro_Click and liccmdFltSel_Click are coloured individually.
            vioColorPattern.actualizarClrControles(this);
        }

        private void MiccmdHlp_Click(object sender, EventArgs e)
        {
            // Opens the options manual through AuxHlp, passing its location and the pdf document
            // type.
            AuxHlp.DispararHlp(@"https://docs.example/ayuda/ManualSPACAnexoOpcionesdeBusqueda", "pdf");
        }

        private void miccboFltNumTipo_llenar(miccbo viccboFltNumTipo, eTipoFltNumTipo vieTipo)
        {
            // The items are cleared first because the same operator combo is refilled each time
            // its row's filter changes.
            viccboFltNumTipo.Items.Clear();
            switch (vieTipo)
            {
                case eTipoFltNumTipo.Numerico:
                    viccboFltNumTipo.Items.Add("=");
                    viccboFltNumTipo.Items.Add("<");
                    viccboFltNumTipo.Items.Add(">");
                    viccboFltNumTipo.Items.Add("<=");
                    viccboFltNumTipo.Items.Add(">=");
                    viccboFltNumTipo.Items.Add("<>");
                    // Numeric rows start on "=", which AsignarTipoFltNumero maps to ValorFijo.
                    viccboFltNumTipo.Text = "=";
                    break;
                case eTipoFltNumTipo.TextoCod:
                case eTipoFltNumTipo.TextoNom:
                    viccboFltNumTipo.Items.Add("=");
                    viccboFltNumTipo.Items.Add("<>");
                    viccboFltNumTipo.Items.Add(GlosarioToolsUi.UiBr_con);
                    viccboFltNumTipo.Items.Add(GlosarioToolsUi.gifGSel2_FltNumTipoInicio);
                    // Text rows start on the partial-match entry. AsignarTipoFltTexto compares
                    // against these same glossary strings, so the two lists must change together.
                    viccboFltNumTipo.Text = GlosarioToolsUi.UiBr_con;
                    break;
                case eTipoFltNumTipo.Fecha:
                    viccboFltNumTipo.Items.Add("=");
                    viccboFltNumTipo.Items.Add("<=");
                    viccboFltNumTipo.Items.Add(">=");
                    viccboFltNumTipo.Text = "=";
                    break;
            }
            // The kind is kept in Tag so that UbicarFlts can tell whether any row is a name-text
            // row.
            viccboFltNumTipo.Tag = vieTipo;
        }

        private enum eTipoFltNumTipo
        {
            /// <summary>
            /// TextoCod and TextoNom offer the same operators. Only TextoNom rows make the
            /// base-language search button visible in UbicarFlts.
            /// </summary>
            Numerico,
            TextoCod,
            TextoNom,
            Fecha
        }

        private void miccmdAgregarFiltro_Click(object sender, EventArgs e)
        {
            // The counter advances first so the new controls' names and Tag carry the new row
            // index that all lookups by name use.
            mivnroFltActual++;
            var lmicbo = new miccbo();
            tabPage1.Controls.Add(lmicbo);
            lmicbo.Visible = true;
            // The name suffix and Tag must match: the handler reads Tag to build names such as
            // "mictxtFlt3" and find the rest of the row.
            lmicbo.Name = "miccbo" + mivnroFltActual;
            lmicbo.Left = miccboUltimoFlt.Left;
            lmicbo.Width = miccboUltimoFlt.Width;
            lmicbo.Tag = mivnroFltActual;
            // SelectedIndexChanged shows the editor for the chosen filter.
            lmicbo.SelectedIndexChanged += miccbo_SelectedIndexChanged;
            // TextChanged reaches the same handler, so blanking the combo's text hides the row's
            // editors, because the handler returns after hiding when the text is empty.
            lmicbo.TextChanged += miccbo_SelectedIndexChanged;
            lmicbo.Colorear(ColorPattern.GetColorPattern());

            var lmicdtp = new micdtp();
            tabPage1.Controls.Add(lmicdtp);
            lmicdtp.Visible = false;
            lmicdtp.Name = "micdtpFlt" + mivnroFltActual;
            lmicdtp.Left = micdtpFlt0.Left;
            lmicdtp.Width = micdtpFlt0.Width;
            lmicdtp.KeyUp += licflt_KeyUp;
            lmicdtp.Colorear(ColorPattern.GetColorPattern());

            var lmiccboFlt = new miccbo();
            tabPage1.Controls.Add(lmiccboFlt);
            lmiccboFlt.Visible = false;
            lmiccboFlt.Name = "miccboFlt" + mivnroFltActual;
            lmiccboFlt.DropDownStyle = ComboBoxStyle.DropDown;
            lmiccboFlt.Left = miccboFlt0.Left;
            lmiccboFlt.Width = miccboFlt0.Width;
            lmiccboFlt.KeyUp += licflt_KeyUp;
            lmiccboFlt.Colorear(ColorPattern.GetColorPattern());

            var lmiccboFltNumTipo = new miccbo();
            tabPage1.Controls.Add(lmiccboFltNumTipo);
            lmiccboFltNumTipo.Visible = false;
            lmiccboFltNumTipo.Name = "miccboFltNumTipo" + mivnroFltActual;
            lmiccboFltNumTipo.DropDownStyle = ComboBoxStyle.DropDown;
            lmiccboFltNumTipo.Left = miccboFltNumTipo0.Left;
            lmiccboFltNumTipo.Width = miccboFltNumTipo0.Width;
            lmiccboFltNumTipo.KeyUp += licflt_KeyUp;
            lmiccboFltNumTipo.Colorear(ColorPattern.GetColorPattern());

            var lmicchkFlt = new micchk();
            tabPage1.Controls.Add(lmicchkFlt);
            lmicchkFlt.Visible = false;
            lmicchkFlt.Name = "micchkFlt" + mivnroFltActual;
            lmicchkFlt.Left = micchkFlt0.Left;
            lmicchkFlt.KeyUp += licflt_KeyUp;
            lmicchkFlt.Colorear(ColorPattern.GetColorPattern());

            var lmicupdFlt = new micupd();
            tabPage1.Controls.Add(lmicupdFlt);
            lmicupdFlt.Visible = false;
            lmicupdFlt.Name = "micupdFlt" + mivnroFltActual;
            lmicupdFlt.Left = micupdFlt0.Left;
            lmicupdFlt.Width = micupdFlt0.Width;
            lmicupdFlt.Maximum = decimal.MaxValue;
            lmicupdFlt.Minimum = decimal.MinValue;
            lmicupdFlt.KeyUp += licflt_KeyUp;
            lmicupdFlt.Colorear(ColorPattern.GetColorPattern());

            var lmictxtFlt = new mictxt();
            tabPage1.Controls.Add(lmictxtFlt);
            lmictxtFlt.Visible = false;
            lmictxtFlt.Name = "mictxtFlt" + mivnroFltActual;
            lmictxtFlt.Left = mictxtFlt0.Left;
            lmictxtFlt.Width = mictxtFlt0.Width;
            lmictxtFlt.KeyUp += licflt_KeyUp;
            lmictxtFlt.Colorear(ColorPattern.GetColorPattern());

            // Selección de arbol
            var becmdFlt = new miccmdSel();
            tabPage1.Controls.Add(becmdFlt);
            becmdFlt.Text = "    ";
            becmdFlt.Width = 25;
            becmdFlt.Visible = false;
            becmdFlt.Name = "miccmdFltSel" + mivnroFltActual;
            becmdFlt.Left = miccmdFltSel0.Left;
            becmdFlt.Click += liccmdFltSel_Click;
            becmdFlt.Colorear(ColorPattern.GetColorPattern());
            becmdFlt.Height = 13;

            // The new combo gets its own copy of row 0's list. Combos bound to the same list
            // object share one position in WinForms and would change their selection together.
            var lstFlt = new List<IFlt>();
            foreach (IFlt bFlt in (IEnumerable<IFlt>)miccbo0.DataSource)
            {
                lstFlt.Add(bFlt);
            }

            // With the handler muted, binding and then clearing the text and selection leaves the
            // new row empty instead of preselecting the first filter.
            mivblnLevantando = true;
            lmicbo.DataSource = lstFlt;
            lmicbo.DisplayMember = "ivnom";
            lmicbo.Text = "";
            lmicbo.SelectedItem = null;
            mivblnLevantando = false;


            // The row is complete now, and every control with the new suffix exists for UbicarFlts
            // and Buscar.
            mcccboFiltros.Add(lmicbo);

            miccboUltimoFlt = lmicbo;

            // Restacks all rows so the new one appears below the last, and the buttons and grid
            // move down.
            UbicarFlts();
        }


        /// <summary>
        /// Stacks the rows from mivnumPxInicioFlts downward and places the buttons and grid after
        /// them. A row without dependents takes one control height plus 5. A row with dependents
        /// takes one height plus 2, then mivnumPxHeightFltDependientes plus 2 for each dependent
        /// line, then 3 more. Starting at 15 with a height of 23, a plain row sends the next to 43,
        /// while a row with two dependents puts them at 40 and 60 and the next row at 83.
        /// </summary>
        private void UbicarFlts()
        {
            // Becomes true when any row's operator combo was last filled as TextoNom, which is
            // what shows the base-language search button.
            bool lblnCon = false;

            int lnumLeft = mivnumPxInicioFlts;

            for (int i = 0; i <= mivnroFltActual; i++)
            {
                // Controls[name] finds the control by its Name. Rows 0 through mivnroFltActual
                // each have a full set, from the designer or from miccmdAgregarFiltro_Click.
                tabPage1.Controls["miccbo" + i].Top = lnumLeft;
                tabPage1.Controls["micdtpFlt" + i].Top = lnumLeft;
                tabPage1.Controls["miccboFlt" + i].Top = lnumLeft;
                tabPage1.Controls["miccboFltNumTipo" + i].Top = lnumLeft;
                tabPage1.Controls["micchkFlt" + i].Top = lnumLeft;
                tabPage1.Controls["micupdFlt" + i].Top = lnumLeft;
                tabPage1.Controls["mictxtFlt" + i].Top = lnumLeft;
                // The selection button sits 5 pixels lower than the other controls of its row.
                tabPage1.Controls["miccmdFltSel" + i].Top = lnumLeft + 5;

                System.Windows.Forms.Control lmicboFltNumTipo = tabPage1.Controls["miccboFltNumTipo" + i];
                if (lmicboFltNumTipo != null)
                {
                    // Tag is null until the operator combo has been filled once.
                    if (lmicboFltNumTipo.Tag != null)
                        if ((eTipoFltNumTipo)lmicboFltNumTipo.Tag == eTipoFltNumTipo.TextoNom)
                            lblnCon = true;
                }

                List<FltDepYControles> lccFltDepYControles = null;
                if (mccFltDependientes.TryGetValue(i, out lccFltDepYControles))
                {
                    // Moves below the row itself before placing its dependent lines.
                    lnumLeft = lnumLeft + miccboFlt0.Height + 2;
                    //Cada filtro dependiente agregará filtros inferiores
                    foreach (FltDepYControles aFltDepYControles in lccFltDepYControles)
                    {
                        aFltDepYControles.iccboFltNumTipo.Top = lnumLeft;
                        aFltDepYControles.iclblNom.Top = lnumLeft;
                        aFltDepYControles.icValue.Top = lnumLeft;

                        lnumLeft = lnumLeft + mivnumPxHeightFltDependientes + 2;
                    }
                    // Adds extra space after the last dependent line before the next row.
                    lnumLeft = lnumLeft + 3;
                }
                else
                {
                    lnumLeft = lnumLeft + miccboFlt0.Height + 5;
                }
            }

            // The search buttons go directly under the last row, and the grid goes below them with
            // a 10 pixel gap.
            miccmdBuscar.Top = lnumLeft;
            miccmdBuscarIncluyendoIdiomaBase.Top = lnumLeft;
            miccmdAgregarFiltro.Top = lnumLeft;
            lnumLeft = lnumLeft + miccmdBuscar.Height + 10;
            micgrdData.Top = lnumLeft;
            // Same 20 pixel bottom margin as the constructor's versionable layout.
            micgrdData.Height = mictab1.TabPages[0].Height - lnumLeft - 20;

            // The base-language button is only changed when the principal's language differs from
            // its base database language. Otherwise it keeps the visibility set earlier.
            if ((System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ivcodLng !=
                (System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ivcodLngDb)
                miccmdBuscarIncluyendoIdiomaBase.Visible = lblnCon;

        }

        /// <summary>
        /// Handles a row's selection button. The row's nested selector opens modally, and on OK the
        /// picked item's value goes into the row's text box with "=". The row's old dependent
        /// controls are then removed, and if a provider is registered, it is asked for new
        /// dependents, for which a label, an operator combo and a value editor are built. The
        /// dependents are stored under the row index before the rows are restacked.
        /// </summary>
        private void liccmdFltSel_Click(object sender, EventArgs e)
        {
            // Tag holds the nested selector that miccbo_SelectedIndexChanged took from
            // mcfcodTipoAGSel2s or created there.
            gifGSel2 lSelector = (gifGSel2)((sender as miccmdSel).Tag);
            lSelector.ShowDialog();
            // A modal ShowDialog returns after the nested dialog closes, so its result and
            // ioVSelItem can be read right away.
            if (lSelector.DialogResult == DialogResult.OK)
            {
                string lstrName = (sender as System.Windows.Forms.Control).Name;
                // The row index comes from the button name: "miccmdFltSel3" gives 3.
                Int16 lnumNroFlt = Convert.ToInt16(
                    lstrName.Substring("miccmdFltSel".Length)
                    );
                // The combo has no ValueMember, so SelectedValue is the chosen filter object
                // itself.
                IFlt loFlt = ((miccbo)tabPage1.Controls["miccbo" + lnumNroFlt.ToString()]).SelectedValue as IFlt;
                mictxt lmictxtFlt = (mictxt)tabPage1.Controls["mictxtFlt" + lnumNroFlt.ToString()];

                // Looks for a property of the picked item whose name equals the filter code, so
                // the text box gets that field's value.
                System.Reflection.PropertyInfo lproVCod = lSelector.ioVSelItem.GetType().GetProperty(loFlt.ivcod);

                if (null != lproVCod)
                {
                    lmictxtFlt.Text = lproVCod.GetValue(lSelector.ioVSelItem, null).ToString();
                }
                else
                {
                    // Without such a property, the item's first key is used and must be a string.
                    lmictxtFlt.Text = (string)lSelector.ioVSelItem.aoKeys[0];
                }


                //Tipo del filtro
                miccbo lmiccboFltNumTipo = ((miccbo)tabPage1.Controls["miccboFltNumTipo" + lnumNroFlt.ToString()]);
                // A value taken from a pick is an exact code, so the operator is set to exact
                // match.
                lmiccboFltNumTipo.Text = "=";

                //Si el usuario cambia el valor del filtro, los filtros dependientes son eliminados.
                if (mccFltDependientes.ContainsKey(lnumNroFlt))
                {
                    // Removing the controls from the page takes them off screen, and deleting the
                    // entry keeps UbicarFlts and Buscar from seeing them.
                    List<FltDepYControles> lccFltDepYControles = null;
                    if (mccFltDependientes.TryGetValue(lnumNroFlt, out lccFltDepYControles))
                    {
                        foreach (FltDepYControles aFltDepYControles in lccFltDepYControles)
                        {
                            tabPage1.Controls.Remove(aFltDepYControles.iccboFltNumTipo);
                            tabPage1.Controls.Remove(aFltDepYControles.iclblNom);
                            tabPage1.Controls.Remove(aFltDepYControles.icValue);
                        }
                        mccFltDependientes.Remove(lnumNroFlt);
                    }
                }

                // Si hay un proveedor de filtros dependientes, cargo los filtros si los hay.
                if (mioGSel2ProveedorFltDependientes != null)
                {
                    // The provider gets the filter code and the picked item. A null result leaves
                    // the row without dependents, and nothing is stored for it.
                    List<gifGSel2FltDependiente> loFltDependientes
                        = mioGSel2ProveedorFltDependientes.coGSel2FltDependientes(loFlt.ivcod, lSelector.ioVSelItem);

                    if (loFltDependientes != null)
                    {
                        // One entry per dependent, holding its definition and the three controls
                        // that Buscar reads back.
                        var lccFltDepYControles = new List<FltDepYControles>();

                        //Agrego los controles
                        foreach (gifGSel2FltDependiente aFltDependiente in loFltDependientes)
                        {
                            var lFltDepYControles = new FltDepYControles();
                            lccFltDepYControles.Add(lFltDepYControles);
                            lFltDepYControles.ioSel2FltDependiente = aFltDependiente;
                            //Label
                            var lmiclblFltDependiente = new miclbl();
                            tabPage1.Controls.Add(lmiclblFltDependiente);
                            // GUID names keep these controls apart from the index-suffixed row
                            // controls that the lookups by name rely on.
                            lmiclblFltDependiente.Name = Guid.NewGuid().ToString();
                            lmiclblFltDependiente.ieTextAlign = HorizontalAlignment.Right;
                            lmiclblFltDependiente.Visible = true;
                            // The label sits in the filter-choice column, right-aligned toward the
                            // operator combo.
                            lmiclblFltDependiente.Left = miccbo0.Left;
                            lmiclblFltDependiente.Width = miccbo0.Width;
                            lmiclblFltDependiente.Colorear(ColorPattern.GetColorPattern());
                            lmiclblFltDependiente.Font = new System.Drawing.Font("Verdana", 7.0F);
                            lmiclblFltDependiente.Height = mivnumPxHeightFltDependientes;

                            // The label shows the dependent's own name, or, when that is empty,
                            // the name of the collection's filter with the same code.
                            if (!string.IsNullOrEmpty(aFltDependiente.ivnomFlt))
                                lmiclblFltDependiente.Text = aFltDependiente.ivnomFlt;
                            else
                                lmiclblFltDependiente.Text = mcoV.coFlts[aFltDependiente.ivcodFlt].ivnom;

                            // Stored for UbicarFlts to move it and for removal when the row
                            // changes.
                            lFltDepYControles.iclblNom = lmiclblFltDependiente;

                            //CboTipoNumero
                            var lmiccboFltNumTipoDependiente = new miccbo();
                            tabPage1.Controls.Add(lmiccboFltNumTipoDependiente);
                            lmiccboFltNumTipoDependiente.Visible = true;
                            lmiccboFltNumTipoDependiente.Name = Guid.NewGuid().ToString();
                            lmiccboFltNumTipoDependiente.DropDownStyle = ComboBoxStyle.DropDown;
                            lmiccboFltNumTipoDependiente.Left = miccboFltNumTipo0.Left;
                            lmiccboFltNumTipoDependiente.Height = mivnumPxHeightFltDependientes;
                            lmiccboFltNumTipoDependiente.Font = new System.Drawing.Font("Verdana", 7.0F);
                            lmiccboFltNumTipoDependiente.Width = miccboFltNumTipo0.Width;
                            lmiccboFltNumTipoDependiente.Colorear(ColorPattern.GetColorPattern());

                            lFltDepYControles.iccboFltNumTipo = lmiccboFltNumTipoDependiente;

                            //La cagué, no puedo identificar el tipo de dependiente con el tipo de filtro normal, voy a usar TipoEmbebido para ello.
                            switch (aFltDependiente.ieTipoDatoEmbebidoCorto)
                            {
                                // Dependents carry no filter type, so the operator list is chosen
                                // from their embedded data type. SiNo hides the operator combo.
                                case eTipoDatoEmbebidoCorto.NumeroPuntoFlotante:
                                case eTipoDatoEmbebidoCorto.NumeroEntero:
                                    miccboFltNumTipo_llenar(lmiccboFltNumTipoDependiente, eTipoFltNumTipo.Numerico);
                                    break;
                                case eTipoDatoEmbebidoCorto.Texto:
                                    miccboFltNumTipo_llenar(lmiccboFltNumTipoDependiente, eTipoFltNumTipo.TextoNom);
                                    break;
                                case eTipoDatoEmbebidoCorto.FechaHora:
                                case eTipoDatoEmbebidoCorto.Fecha:
                                    miccboFltNumTipo_llenar(lmiccboFltNumTipoDependiente, eTipoFltNumTipo.Fecha);
                                    break;
                                case eTipoDatoEmbebidoCorto.SiNo:
                                    lmiccboFltNumTipoDependiente.Visible = false;
                                    break;
                            }

                            //Valor del flt, es un caso particular, varia dependiendo del tipo.
                            if (aFltDependiente.avstrOpcionesFlt != null || aFltDependiente.ieTipoDatoEmbebidoCorto == eTipoDatoEmbebidoCorto.SiNo)
                            {
                                //Opciones
                                var lmiccboFltDependiente = new miccbo();
                                // A combo is used when the dependent lists fixed options or is
                                // yes/no. All other dependents get a free-text box.
                                tabPage1.Controls.Add(lmiccboFltDependiente);
                                lmiccboFltDependiente.Visible = true;
                                lmiccboFltDependiente.Name = Guid.NewGuid().ToString();
                                lmiccboFltDependiente.DropDownStyle = ComboBoxStyle.DropDown;
                                lmiccboFltDependiente.Height = mivnumPxHeightFltDependientes;
                                lmiccboFltDependiente.Font = new System.Drawing.Font("Verdana", 7.0F);
                                lmiccboFltDependiente.Left = mictxtFlt0.Left;
                                lmiccboFltDependiente.Width = mictxtFlt0.Width;
                                lmiccboFltDependiente.KeyUp += licflt_KeyUp;
                                lmiccboFltDependiente.Colorear(ColorPattern.GetColorPattern());
                                //Items
                                if (aFltDependiente.avstrOpcionesFlt != null)
                                {
                                    for (Int32 lnumIni = 0; lnumIni < aFltDependiente.avstrOpcionesFlt.Length; lnumIni++)
                                    {
                                        string lstrValorFlt = aFltDependiente.avstrOpcionesFlt[lnumIni];
                                        // Each option is quoted and inner quotes are doubled, as
                                        // are apostrophes. For example, O'Neil becomes "O''Neil"
                                        // and a"b becomes "a""b".
                                        if (lstrValorFlt.Contains("\""))
                                            lstrValorFlt = lstrValorFlt.Replace("\"", "\"\"");
                                        if (lstrValorFlt.Contains("'"))
                                            lstrValorFlt = lstrValorFlt.Replace("'", "''");
                                        lstrValorFlt = "\"" + lstrValorFlt + "\"";
                                        lmiccboFltDependiente.Items.Add(lstrValorFlt);
                                    }
                                }
                                else
                                {
                                    // Yes/no dependents offer the glossary yes and no words, and
                                    // Buscar compares the chosen text against the yes word.
                                    switch (aFltDependiente.ieTipoDatoEmbebidoCorto)
                                    {
                                        case eTipoDatoEmbebidoCorto.SiNo:
                                            lmiccboFltDependiente.Items.Add(GlosarioToolsUi.UiBr_si);
                                            lmiccboFltDependiente.Items.Add(GlosarioToolsUi.UiBr_no);
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                // icValue holds whichever editor was built, and Buscar casts it by
                                // dependent type.
                                lFltDepYControles.icValue = lmiccboFltDependiente;
                                // Option and yes/no dependents default to exact match.
                                lmiccboFltNumTipoDependiente.Text = "=";
                            }
                            else
                            {
                                //Ingreso manual (texto)
                                var lmictxtFltDependiente = new mictxt();
                                // Free-text dependents cover numbers, text and dates, and Buscar
                                // parses the text according to the dependent's type.
                                tabPage1.Controls.Add(lmictxtFltDependiente);
                                lmictxtFltDependiente.Visible = true;
                                lmictxtFltDependiente.Name = Guid.NewGuid().ToString();
                                lmictxtFltDependiente.Left = mictxtFlt0.Left;
                                lmictxtFltDependiente.Height = mivnumPxHeightFltDependientes;
                                lmictxtFltDependiente.Font = new System.Drawing.Font("Verdana", 7.0F);
                                lmictxtFltDependiente.Width = mictxtFlt0.Width;
                                lmictxtFltDependiente.KeyUp += licflt_KeyUp;
                                lmictxtFltDependiente.Colorear(ColorPattern.GetColorPattern());
                                // Numbers and plain text start empty, and Buscar skips dependents
                                // whose text is empty.
                                lFltDepYControles.icValue = lmictxtFltDependiente;

                                switch (aFltDependiente.ieTipoDatoEmbebidoCorto)
                                {
                                    case eTipoDatoEmbebidoCorto.Fecha:
                                        // Date dependents start at the current date, written in
                                        // the current culture so that DateTime.TryParse in Buscar
                                        // reads it back. Fecha uses the short date pattern.
                                        lmictxtFltDependiente.Text = DateTime.Now.ToString("d");
                                        break;
                                    case eTipoDatoEmbebidoCorto.FechaHora:
                                        // Date-time dependents start at the current date and time
                                        // in the current culture's general format.
                                        lmictxtFltDependiente.Text = DateTime.Now.ToString();
                                        break;
                                }
                            }



                        }

                        // The row's earlier entry was removed above, so this key is free when
                        // added.
                        mccFltDependientes.Add(lnumNroFlt, lccFltDepYControles);
                    }
                }

                //Ubico los filtros
                UbicarFlts();
            }
        }




        /// <summary>
        /// Enter in any value editor runs a normal search, the same as the search button.
        /// </summary>
        private void licflt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // A null EventArgs is accepted because miccmdBuscar_Click only calls
                // Buscar(false).
                miccmdBuscar_Click(sender, null);
            }
        }
        /// <summary>
        /// Runs when a row's filter choice changes, from selection or from text. The row index is
        /// read from the combo's Tag and the row's controls are found by name. Dependents are
        /// removed, every editor is hidden and the text box emptied; then, if a filter is chosen,
        /// the editor for its type is shown: a check box for Bln, a date picker for Fecha, a number
        /// box with operators or a list for Numero, and a text box with operators and possibly a
        /// selection button for Texto.
        /// </summary>
        private void miccbo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Programmatic changes made while mivblnLevantando is set leave the row as it is.
            if (mivblnLevantando) return;
            // Tag holds the row index as set at creation; row 0 gets 0 in the constructor.
            int liNroFlt = Convert.ToInt32(((System.Windows.Forms.Control)sender).Tag.ToString());
            System.Windows.Forms.Control lmicchkFlt = tabPage1.Controls["micchkFlt" + liNroFlt];
            System.Windows.Forms.Control lmiccboFlt = tabPage1.Controls["miccboFlt" + liNroFlt];
            System.Windows.Forms.Control lmicupdFlt = tabPage1.Controls["micupdFlt" + liNroFlt];
            System.Windows.Forms.Control lmictxtFlt = tabPage1.Controls["mictxtFlt" + liNroFlt];
            System.Windows.Forms.Control lmicdtpFlt = tabPage1.Controls["micdtpFlt" + liNroFlt];
            System.Windows.Forms.Control lmiccmdFltSel = tabPage1.Controls["miccmdFltSel" + liNroFlt];
            System.Windows.Forms.Control lmicboFltNumTipo = tabPage1.Controls["miccboFltNumTipo" + liNroFlt];


            //Si ya existen filtros dependientes elimino los controles
            if (mccFltDependientes.ContainsKey(liNroFlt))
            {
                // Dependents belong to the previous filter choice, so their controls and entry are
                // dropped.
                List<FltDepYControles> lccFltDepYControles = null;
                if (mccFltDependientes.TryGetValue(liNroFlt, out lccFltDepYControles))
                {
                    foreach (FltDepYControles aFltDepYControles in lccFltDepYControles)
                    {
                        tabPage1.Controls.Remove(aFltDepYControles.iccboFltNumTipo);
                        tabPage1.Controls.Remove(aFltDepYControles.iclblNom);
                        tabPage1.Controls.Remove(aFltDepYControles.icValue);
                    }
                    mccFltDependientes.Remove(liNroFlt);
                }
            }


            lmicchkFlt.Visible = false;
            lmiccboFlt.Visible = false;
            lmicupdFlt.Visible = false;
            lmictxtFlt.Visible = false;
            // Clearing the text keeps a value typed for the previous filter from being applied to
            // the new one.
            lmictxtFlt.Text = "";
            lmicdtpFlt.Visible = false;
            lmiccmdFltSel.Visible = false;
            lmicboFltNumTipo.Visible = false;
            // A blank combo or no selected filter returns with all editors hidden and without
            // restacking.
            if (((miccbo)sender).Text.Trim() == "") return;
            if (((miccbo)sender).SelectedValue == null) return;

            IFlt loFlt = ((miccbo)sender).SelectedValue as IFlt;
            switch (loFlt.ieTipoFlt)
            {
                case eTipoFlt.Bln:
                    lmicchkFlt.Visible = true;
                    break;
                case eTipoFlt.Fecha:
                    lmicdtpFlt.Visible = true;
                    break;
                case eTipoFlt.Numero:
                    FltNumero loFltNumero = (FltNumero)loFlt;
                    // Without enum items the number is typed with an operator. With enum items,
                    // the names are listed in the dictionary's order, and Buscar maps the chosen
                    // index back to the key at the same position.
                    if (loFltNumero.coEnumItems == null)
                    {
                        lmicupdFlt.Visible = true;
                        lmicboFltNumTipo.Visible = true;
                        miccboFltNumTipo_llenar((miccbo)lmicboFltNumTipo, eTipoFltNumTipo.Numerico);
                    }
                    else
                    {
                        lmiccboFlt.Visible = true;
                        ((miccbo)lmiccboFlt).Items.Clear();
                        foreach (System.Collections.Generic.KeyValuePair<Int16, string> loKv in loFltNumero.coEnumItems)
                        {
                            ((miccbo)lmiccboFlt).Items.Add(loKv.Value);
                        }
                    }
                    break;
                case eTipoFlt.Texto:
                    // Text rows always show the operator combo and the text box, plus a selection
                    // button when the filter names a collection type.
                    FltTexto loFltTexto = (FltTexto)loFlt;
                    lmicboFltNumTipo.Visible = true;

                    // Filters that name a collection type take codes, so input is upper-cased and
                    // the operators are TextoCod.
                    if (!string.IsNullOrEmpty(loFltTexto.ivnomFullyQNameOfVSelCol))
                    {
                        ((System.Windows.Forms.TextBox)lmictxtFlt).CharacterCasing = CharacterCasing.Upper;
                        gifGSel2 gifGSel2 = null;
                        // A cached selector is reused, keeping its last search and selection
                        // between rows.
                        if (mcfcodTipoAGSel2s.TryGetValue(loFltTexto.ivnomFullyQNameOfVSelCol, out gifGSel2))
                        {
                            lmiccmdFltSel.Tag = gifGSel2;
                            lmiccmdFltSel.Visible = true;
                            miccboFltNumTipo_llenar((miccbo)lmicboFltNumTipo, eTipoFltNumTipo.TextoCod);
                        }
                        else
                        {
                            // Type.GetType returns null when the name cannot be resolved. The row
                            // then gets no selection button but keeps the TextoCod operators.
                            Type loType = Type.GetType(loFltTexto.ivnomFullyQNameOfVSelCol);
                            if (null != loType)
                            {
                                // Creates the collection through its parameterless constructor.
                                IVSelCollection loVSelCollectionPred = (IVSelCollection)loType.GetConstructor(Type.EmptyTypes).Invoke(null);
                                // The nested selector is a full gifGSel2, so it also requires the
                                // ICyladorPrincipal principal and loads its own history.
                                gifGSel2 = new gifGSel2(loVSelCollectionPred);
                                lmiccmdFltSel.Tag = gifGSel2;
                                lmiccmdFltSel.Visible = true;
                                mcfcodTipoAGSel2s.Add(loFltTexto.ivnomFullyQNameOfVSelCol, gifGSel2);
                            }
                            miccboFltNumTipo_llenar((miccbo)lmicboFltNumTipo, eTipoFltNumTipo.TextoCod);
                        }
                    }
                    else
                    {
                        // Fields whose code starts with "ivcod" are treated as codes, upper-cased
                        // with TextoCod operators. Others keep normal casing and TextoNom
                        // operators, which enables the base-language search button.
                        if (loFltTexto.ivcod.StartsWith("ivcod"))
                        {
                            miccboFltNumTipo_llenar((miccbo)lmicboFltNumTipo, eTipoFltNumTipo.TextoCod);
                            ((System.Windows.Forms.TextBox)lmictxtFlt).CharacterCasing = CharacterCasing.Upper;
                        }
                        else
                        {
                            miccboFltNumTipo_llenar((miccbo)lmicboFltNumTipo, eTipoFltNumTipo.TextoNom);
                            ((System.Windows.Forms.TextBox)lmictxtFlt).CharacterCasing = CharacterCasing.Normal;
                        }
                    }
                    lmictxtFlt.Visible = true;
                    break;
            }

            //Ubico los filtros
            UbicarFlts();
        }

        /// <summary>
        /// Supplier rows supply cell values through their indexer by column index, replacing
        /// whatever the binding produced.
        /// </summary>
        private void micgrdData_CellFormatting_CyladorSupplier(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The row index addresses the bound collection directly as an IList, so rows must stay
            // in collection order.
            UiBr.IFace.VCyladorSupplierItem lioVCyladorSupplierItem = (UiBr.IFace.VCyladorSupplierItem)(((System.Collections.IList)(this.micgrdData.DataSource as IVSelCollection))[e.RowIndex]);
            e.Value = lioVCyladorSupplierItem[e.ColumnIndex];
        }

        /// <summary>
        /// Formats bound values for display. DateTime.MinValue and MaxValue show as blank, and
        /// columns whose name contains "micgrcivdtu" are shown in local time. Three known enums are
        /// shown through their lookup collections, and any other enum through a language string of
        /// the collection. An exception during the enum lookup leaves the value as it was.
        /// </summary>
        private void micgrdData_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            IVSelItem lioV = (IVSelItem)(((System.Collections.IList)(this.micgrdData.DataSource as IVSelCollection))[e.RowIndex]);
            if (e.Value is DateTime)
            {
                // The two extreme dates show as blank cells.
                if ((DateTime)e.Value == DateTime.MinValue || (DateTime)e.Value == DateTime.MaxValue)
                {
                    e.Value = "";
                }
                else
                {
                    if (micgrdData.Columns[e.ColumnIndex].Name.Contains("micgrcivdtu"))
                    {
                        // Only columns whose names carry that marker are converted to local time;
                        // other dates are shown as stored.
                        e.Value = ((DateTime)e.Value).ToLocalTime();
                    }
                }
            }
            else if (e.Value is Enum)
            {
                //Tengo que ver el enumerador para ver como mostrarlo
                try
                {
                    if (e.Value is eEstadoVersion)
                    {
                        // Only positive state values are replaced with their names. Zero or below
                        // keeps the raw value, unlike the two enums below, which show blank.
                        if ((int)e.Value > 0) e.Value = VeEstadoVersions.coVeEstadoVersions[(eEstadoVersion)e.Value].ivnom;
                        return;
                    }

                    if (e.Value is eTipoDatoEmbebido)
                    {
                        if ((int)e.Value > 0)
                            e.Value = VeTipoDatoEmbebidos.coVeTipoDatoEmbebidos[(eTipoDatoEmbebido)e.Value].ivnom;
                        else
                            e.Value = "";
                        return;
                    }

                    if (e.Value is eTipoDatoEmbebidoCorto)
                    {
                        if ((int)e.Value > 0)
                        {
                            e.Value = VeTipoDatoEmbebidoCortos.coVeTipoDatoEmbebidoCortos[(eTipoDatoEmbebidoCorto)e.Value].ivnom;

                        }
                        else
                            e.Value = "";
                        return;
                    }


                    // The language key joins the collection code, the enum type name and the
                    // numeric value with underscores. For ivcodObj X, enum type eColor and value
                    // 3, the key is X_eColor_3.
                    string lstrPropiedad = mcoV.ivcodObj + "_" + e.Value.GetType().Name.ToString() + "_" + (short)e.Value;
                    e.Value = mcoV.ivstrLng(lstrPropiedad);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The designer also attaches the recent list's DoubleClick here, so a double-click
        /// confirms on either tab through the current tab's branch of miccmdOK_Click.
        /// </summary>
        private void micgrdData_DoubleClick(object sender, EventArgs e)
        {
            miccmdOK_Click(sender, e);
        }

        private void micgrdData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            IVSelCollection loCol = micgrdData.DataSource as IVSelCollection;
            // After a search with no rows the grid has no source, and the click does nothing.
            if (loCol == null) return;
            // Sorts by the column's bound property. When the current direction is Ascending the
            // new one is Descending, and in every other case it is Ascending.
            loCol.Ordenar(micgrdData.Columns[e.ColumnIndex].DataPropertyName, loCol.ieListSortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending);
            micgrdData.Refresh();
        }


        /// <summary>
        /// Exports the grid as a spreadsheet. A left click uses the colour pattern and any other
        /// button does not.
        /// </summary>
        private void miccmdOut_MouseUp(object sender, MouseEventArgs e)
        {
            var ldctData = new Dictionary<string, System.Tuple<RecordSet[], XlsUtilOpciones>>();

            // The title is the collection's language string for its own code, and the notes list
            // the current filters one per line.
            var lEnvio = new XlsUtilOpciones
            {
                ivblnUsarColorPattern = e.Button == MouseButtons.Left,
                ivstrTitulo = mcoV.ivstrLng(mcoV.ivcodObj),
                ivobsAdicional = mcoV.coFlts.ToString(System.Environment.NewLine)
            };


            // The recordset is built from the grid as displayed, so only its columns and rows are
            // exported.
            var lrstData = XlsUtil.ConstruirRst(micgrdData, null);

            // Single sheet under a fixed key, holding one recordset and its options.
            ldctData.Add("SPAC", new System.Tuple<RecordSet[], XlsUtilOpciones>(new RecordSet[] { lrstData }, lEnvio));

            XlsUtil.GenerarXLS(ldctData, null, false);
        }

        /// <summary>
        /// Handling DataError replaces the grid's default error dialog with a message naming the
        /// row's item and the exception.
        /// </summary>
        private void micgrdData_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            CyladorMessageBox.Show(String.Format(GlosarioToolsUi.BrSeProdujoErrorConObj, ((System.Collections.IList)micgrdData.DataSource)[e.RowIndex].ToString(), System.Environment.NewLine, e.Exception.ToString()));

            //Evitar que aparezca el mensaje de error se saltar otro mensaje (desactivar el evento que rompe)
            e.Cancel = false;
        }


        // Este método se debe utilzar para resetear la información seleccionada por el usuario en grillas consecutivas
        public void ResetInfo()
        {
            // Busco valores de la base para resetear la información seleccionada
            miccmdBuscar_Click(null, null);
            // The search refreshes the grid first. The selection is then cleared, so ioVSelItem
            // returns null until the next OK.
            mioVSeleccionado = null;
        }

        /// <summary>
        /// Valor seleccionado por el usuario en el botón OK de este frmulario.
        /// </summary>
        /// Este método lo utilizamos para poder levantar el filtro en config impresión sin necesidad de hacer doble click. 
        public IVSelItem ioVSelItem
        {
            // Null until OK succeeds on any tab.
            get { return mioVSeleccionado; }
        }


        /// <summary>
        /// Returns a new list on each call. On the search tab with multi-select on it holds every
        /// selected grid row's bound item in SelectedRows order; otherwise it holds
        /// mioVSeleccionado alone, which may be null.
        /// </summary>
        public List<IVSelItem> coVSelItems
        {
            get
            {
                List<IVSelItem> lsaoVs = new List<IVSelItem>();
                if (mictab1.SelectedIndex == 0)
                {
                    if (mivblnPermitirMultipleSeleccion)
                    {
                        foreach (DataGridViewRow loRow in micgrdData.SelectedRows)
                        {
                            lsaoVs.Add((IVSelItem)loRow.DataBoundItem);
                        }
                    }
                    else
                        lsaoVs.Add(mioVSeleccionado);

                }
                else
                {
                    lsaoVs.Add(mioVSeleccionado);
                }
                return lsaoVs;
            }
        }

        public bool PopularGrilla()
        {
            // Runs a normal search, which shows the no-data message when nothing comes back.
            miccmdBuscar_Click(null, null);
            // Reports whether the read returned any rows.
            return mcoV.Count > 0;
        }

        /// <summary>
        /// Almacena los filtros de tipo predeterminados.
        /// </summary>
        public List<IFlt> coFltsPredeterminados
        {
            // Holds the list passed to the constructor, possibly with clones in place of filters
            // shared with the collection.
            get { return mcoFltsPredeterminados; }
        }

        private void miccmdBuscarIncluyendoIdiomaBase_Click(object sender, EventArgs e)
        {
            // Searches as usual, then adds a second read in the base database language.
            Buscar(true);
        }

        private void miccmdBuscar_Click(object sender, EventArgs e)
        {
            // Plain search in the current language.
            Buscar(false);
        }

        /// <summary>
        /// Fills the filters and reads. The collection's filters are reset and the predetermined
        /// ones applied, then every row with a chosen filter writes its editor's value into that
        /// filter, with text rows also attaching their dependents. The provider may adjust the
        /// filters, the distinct flag is set, and the collection is read with the chosen version
        /// for versionable collections. A second read in the base language follows when requested.
        /// The grid is bound on rows, or left empty with a message.
        /// </summary>
        private void Buscar(bool vivblnIncluirIdiomaBase)
        {
            // Clears the values from the previous search so they do not carry over into this one.
            mcoV.coFlts.ReSet();



            if (mcoFltsPredeterminados != null)
            {
                // Predetermined filters go first, and the row values are added on top of them.
                mcoV.coFlts.SetFlts(mcoFltsPredeterminados);
            }


            for (Int32 i = 0; i <= mivnroFltActual; i++)
            {
                // Row controls are found by name, as everywhere else, for rows 0 through
                // mivnroFltActual.
                miccbo lmiccboFlt = (miccbo)tabPage1.Controls["miccbo" + i.ToString()];
                // The grid is unbound while filters are written. An early return further down
                // leaves it empty.
                micgrdData.DataSource = null;
                // Rows with no chosen filter add nothing.
                if (lmiccboFlt.SelectedValue != null)
                {

                    IFlt loFlt = (lmiccboFlt.SelectedValue as IFlt);
                    //Para que no acumule, descarto los filtros que ya han sido cargados (los de ivblnCargado==true, están guardados en el meta de la colección.
                    if (loFlt.ivblnCargado)
                    {
                        // A filter already marked loaded is not refilled. A fresh instance is
                        // registered as an additional filter and receives this row's value
                        // instead.
                        loFlt = (loFlt as IFlt).NuevaInstancia();
                        mcoV.coFlts.AddFltAdicional(loFlt);
                    }

                    switch (loFlt.ieTipoFlt)
                    {
                        case eTipoFlt.Bln:
                            var lflt = (FltBln)loFlt;
                            var lmicchkFlt = (micchk)tabPage1.Controls["micchkFlt" + i.ToString()];
                            // The box's checked state becomes the filter value, so an unchecked
                            // box filters on false.
                            lflt.ivbln = lmicchkFlt.Checked;

                            break;
                        case eTipoFlt.Fecha:
                            var lflt2 = (FltFecha)loFlt;
                            var lmicdtpFlt2 = (micdtp)tabPage1.Controls["micdtpFlt" + i.ToString()];
                            //La primera vez que carga el DTP está el 15/3/2011 (Hoy) 1hora 23m 2S 417ms y algo.   Ojo que no respeta locale settings.
                            lflt2.ivdtmDesde = new DateTime(
                                                lmicdtpFlt2.Value.Year,
                                                lmicdtpFlt2.Value.Month,
                                                lmicdtpFlt2.Value.Day,
                                                0,
                                                0,
                                                0);
                            // Both bounds come from the picker's date, ignoring its time, so
                            // picking 5 March covers 5 March 00:00:00 to 23:59:59.
                            lflt2.ivdtmHasta = new DateTime(
                                                lmicdtpFlt2.Value.Year,
                                                lmicdtpFlt2.Value.Month,
                                                lmicdtpFlt2.Value.Day,
                                                23,
                                                59,
                                                59);


                            break;
                        case eTipoFlt.Numero:
                            var lFltNumero = (FltNumero)loFlt;

                            if (lFltNumero.coEnumItems == null)
                            {
                                var lmicupdFlt = (micupd)tabPage1.Controls["micupdFlt" + i.ToString()];
                                // Converts the decimal from the number box to double.
                                lFltNumero.ivval = Convert.ToDouble(lmicupdFlt.Value);
                                string lstrNumTipo = ((miccbo)tabPage1.Controls["miccboFltNumTipo" + i.ToString()]).Text;
                                // The operator text is mapped by AsignarTipoFltNumero, and unknown
                                // text means exact value.
                                lFltNumero.ieTipoFltNumero = AsignarTipoFltNumero(lstrNumTipo.Trim());


                            }
                            else
                            {
                                miccbo lmiccboFlt2 = ((miccbo)tabPage1.Controls["miccboFlt" + i.ToString()]);
                                // With no list choice the filter gets no value.
                                if (lmiccboFlt2.SelectedIndex > -1)   //Puede vener vacío
                                {
                                    Int16[] lsnumVal = new Int16[lFltNumero.coEnumItems.Count];
                                    lFltNumero.coEnumItems.Keys.CopyTo(lsnumVal, 0);
                                    // The list was filled from coEnumItems in the same order, so
                                    // index i maps to the i-th key. With items {3:"A", 7:"B"},
                                    // choosing "B" at index 1 sets 7.
                                    lFltNumero.ivval = Convert.ToDouble(lsnumVal[lmiccboFlt2.SelectedIndex]);
                                }
                            }
                            break;
                        case eTipoFlt.Texto:
                            var lFltTexto = (FltTexto)loFlt;
                            string lstrFltNumTipoT = ((miccbo)tabPage1.Controls["miccboFltNumTipo" + i.ToString()]).Text;
                            // Trimmed, so a value made only of spaces counts as empty.
                            string lstrFltValT = ((mictxt)tabPage1.Controls["mictxtFlt" + i.ToString()]).Text.Trim();

                            double ldblValor;
                            // An empty text leaves the filter without a value, and its dependents
                            // are skipped as well.
                            if (!string.IsNullOrEmpty(lstrFltValT))
                            {
                                lFltTexto.ivstr = lstrFltValT;
                                lFltTexto.ieTipoFltTexto = AsignarTipoFltTexto(lstrFltNumTipoT.Trim());

                                //Agrego los filtros dependientes
                                if (mccFltDependientes.ContainsKey(i))
                                {
                                    List<FltDepYControles> lccFltDepYControles = null;
                                    if (mccFltDependientes.TryGetValue(i, out lccFltDepYControles))
                                    {
                                        // Dependents with empty or unparseable values are left
                                        // out, and the rest are attached to the row's filter
                                        // through AddDependientes, even when none remain.
                                        var llstFltsDependientes = new List<IFlt>();

                                        foreach (FltDepYControles aFltDepYControles in lccFltDepYControles)
                                        {
                                            gifGSel2FltDependiente loSel2FltDependiente = aFltDepYControles.ioSel2FltDependiente;
                                            // The base filter comes from the collection by the
                                            // dependent's code. Its display name is overwritten
                                            // with the dependent's name before it is copied.
                                            IFlt loFltDep = mcoV.coFlts[loSel2FltDependiente.ivcodFlt];
                                            loFltDep.ivnom = loSel2FltDependiente.ivnomFlt;

                                            switch (loSel2FltDependiente.ieTipoDatoEmbebidoCorto)
                                            {
                                                case eTipoDatoEmbebidoCorto.SiNo:
                                                    // Yes/no dependents become a text filter holding the
                                                    // encoded boolean. Any text other than the yes word
                                                    // counts as false, and the operator comes from the
                                                    // parent row's text.
                                                    lFltTexto = (FltTexto)loFltDep.NuevaInstancia();    //Si es de tipo bool llego de alguna forma con un FltTexto
                                                    lstrFltValT = ((miccbo)aFltDepYControles.icValue).Text.Trim();

                                                    if (!string.IsNullOrEmpty(lstrFltValT))
                                                    {
                                                        if (lstrFltValT == GlosarioToolsUi.UiBr_si)
                                                        {
                                                            lFltTexto.ivstr = AuxTipoDatoEmbebidoCorto.GetDatoEmbebidoDeObjeto(true, eTipoDatoEmbebidoCorto.SiNo);
                                                        }
                                                        else
                                                        {
                                                            lFltTexto.ivstr = AuxTipoDatoEmbebidoCorto.GetDatoEmbebidoDeObjeto(false, eTipoDatoEmbebidoCorto.SiNo);
                                                        }
                                                        lFltTexto.ieTipoFltTexto = AsignarTipoFltTexto(lstrFltNumTipoT.Trim());

                                                        llstFltsDependientes.Add(lFltTexto);
                                                    }
                                                    break;
                                                case eTipoDatoEmbebidoCorto.NumeroPuntoFlotante:
                                                case eTipoDatoEmbebidoCorto.NumeroEntero:
                                                    FltNumero lFltNumeroDep;
                                                    // Numeric dependents start from a text filter
                                                    // converted to a number filter, or from a fresh
                                                    // number filter, depending on the base filter's
                                                    // type.
                                                    if (loFltDep is FltTexto)
                                                    {
                                                        lFltNumeroDep = (loFltDep as FltTexto).NuevaInstanciaComoFltNumero();     //Este se usa para mucho criterio (texto / numero)
                                                    }
                                                    else
                                                    {
                                                        lFltNumeroDep = (FltNumero)loFltDep.NuevaInstancia();                   //Este es el habitual
                                                    }
                                                    string lstrFltValorNumero = ((mictxt)aFltDepYControles.icValue).Text.Trim();
                                                    if (!string.IsNullOrEmpty(lstrFltValorNumero))
                                                    {
                                                        // Text that does not parse as a double in the
                                                        // current culture drops the dependent without a
                                                        // message.
                                                        if (double.TryParse(lstrFltValorNumero, out ldblValor))
                                                        {
                                                            lFltNumeroDep.ivval = ldblValor;
                                                            lFltNumeroDep.ieTipoFltNumero = AsignarTipoFltNumero(aFltDepYControles.iccboFltNumTipo.Text.Trim());
                                                            llstFltsDependientes.Add(lFltNumeroDep);
                                                        }
                                                    }
                                                    break;
                                                case eTipoDatoEmbebidoCorto.Fecha:
                                                case eTipoDatoEmbebidoCorto.FechaHora:
                                                    FltFecha loFltFechaDep;
                                                    if (loFltDep is FltTexto)
                                                    {
                                                        loFltFechaDep = (loFltDep as FltTexto).NuevaInstanciaComoFltFecha();     //Este se usa para mucho criterio (texto / numero)
                                                    }
                                                    else
                                                    {
                                                        loFltFechaDep = (FltFecha)loFltDep.NuevaInstancia();                   //Este es el habitual
                                                    }
                                                    string lstrFltValorFecha = ((mictxt)aFltDepYControles.icValue).Text.Trim();
                                                    if (!string.IsNullOrEmpty(lstrFltValorFecha))
                                                    {
                                                        DateTime ldtmFltValorFecha;
                                                        // An unparseable date stops the whole search with a
                                                        // message, before any read and with the grid
                                                        // unbound.
                                                        if (!DateTime.TryParse(lstrFltValorFecha, out ldtmFltValorFecha))
                                                        {
                                                            CyladorMessageBox.Show(GlosarioToolsUi.UiBr_DatoNoPuedeConvertirseAFecha);
                                                            return;
                                                        }
                                                        // Date-only dependents mark the filter so the time
                                                        // part is ignored.
                                                        if (loSel2FltDependiente.ieTipoDatoEmbebidoCorto == eTipoDatoEmbebidoCorto.Fecha)
                                                            loFltFechaDep.ivblnFechaSinHora = true;

                                                        // "=" sets both bounds to the same instant, "<="
                                                        // only the upper bound and ">=" only the lower. Any
                                                        // other text adds the filter with no bounds set.
                                                        switch (aFltDepYControles.iccboFltNumTipo.Text.Trim())
                                                        {
                                                            case "=":
                                                                loFltFechaDep.ivdtmDesde = ldtmFltValorFecha;
                                                                loFltFechaDep.ivdtmHasta = ldtmFltValorFecha;
                                                                break;
                                                            case "<=":
                                                                loFltFechaDep.ivdtmHasta = ldtmFltValorFecha;
                                                                break;
                                                            case ">=":
                                                                loFltFechaDep.ivdtmDesde = ldtmFltValorFecha;
                                                                break;
                                                            default:
                                                                break;
                                                        }
                                                        llstFltsDependientes.Add(loFltFechaDep);
                                                    }
                                                    break;
                                                default:
                                                    // Text dependents read their value from the combo or
                                                    // the text box, whichever was built, and their
                                                    // operator from their own operator combo.
                                                    lFltTexto = (FltTexto)loFltDep.NuevaInstancia();
                                                    lstrFltNumTipoT = aFltDepYControles.iccboFltNumTipo.Text.Trim();


                                                    string lstrFldValT;
                                                    if (aFltDepYControles.icValue is miccbo)
                                                        lstrFldValT = ((miccbo)aFltDepYControles.icValue).Text.Trim();
                                                    else
                                                        lstrFldValT = ((mictxt)aFltDepYControles.icValue).Text.Trim();

                                                    if (!string.IsNullOrEmpty(lstrFldValT))
                                                    {
                                                        lFltTexto.ivstr = lstrFldValT;
                                                        lFltTexto.ieTipoFltTexto = AsignarTipoFltTexto(lstrFltNumTipoT.Trim());

                                                        llstFltsDependientes.Add(lFltTexto);
                                                    }

                                                    break;

                                            }



                                        }

                                        // Agrego los filtros dependientes
                                        (loFlt).AddDependientes(llstFltsDependientes.ToArray());


                                    }
                                }


                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // The provider may change the filters after all rows are applied and before the read.
            if (mioGSel2ProveedorFltDependientes != null)
                mioGSel2ProveedorFltDependientes.PreProcesarFltsAntesDeConsultar(mcoV);

            // Set directly on every search, after the reset at the start.
            mcoV.coFlts.AsignarFltDirecto("ivblnDistinct", true);


            Cursor.Current = Cursors.WaitCursor;

            // Versionable collections read the version chosen in the combo; the others read
            // plainly.
            if (mcoV is IVSelCollectionVersionable)
                (mcoV as IVSelCollectionVersionable).DbLeerVersion((miccboTipoVersion.SelectedItem as VeTiempoDeVersion).ie);
            else
                mcoV.DbLeer();


            //primero cargo todos los del idoma x defecto, y lueg loss que están en el idioma actual, asi reemplaza los del idioma por defecto por los del idioma actual en caso de aplicar.
            if (vivblnIncluirIdiomaBase)
            {
                // The second read passes 0, the principal's base database language code and true,
                // after the normal read above.
                if (mcoV is IVSelCollectionVersionable)
                    (mcoV as IVSelCollectionVersionable).DbLeerVersion(0, (miccboTipoVersion.SelectedItem as VeTiempoDeVersion).ie, (System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ivcodLngDb, true);
                else
                    mcoV.DbLeer(0, (System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ivcodLngDb, true);
            }

            // Restores the cursor after both reads.
            Cursor.Current = Cursors.Default;

            // No rows: focus returns to the search button, the no-data message is shown and the
            // grid stays unbound.
            if (mcoV.Count == 0)
            {
                miccmdBuscar.Focus();
                CyladorMessageBox.Show(GlosarioToolsUi.gifGSel_SinDatos, "", MessageBoxButtons.OK);
                micgrdData.DataSource = null;
            }
            else
            {
                // The collection itself becomes the grid's source, and the formatters and header
                // sorting rely on that.
                micgrdData.DataSource = mcoV;
                micgrdData.Refresh();
            }
        }

        /// <summary>
        /// Maps operator text to a number filter type: "&gt;" open lower bound, "&gt;=" closed
        /// lower, "&lt;" open upper, "&lt;=" closed upper, "&lt;&gt;" excluded value. Anything
        /// else, "=" and empty text included, is an exact value.
        /// </summary>
        private eTipoFltNumero AsignarTipoFltNumero(string vivcod)
        {
            switch (vivcod.Trim())
            {
                case ">":
                    return eTipoFltNumero.LimiteInferiorAbierto;
                case ">=":
                    return eTipoFltNumero.LimiteInferiorCerrado;
                case "<":
                    return eTipoFltNumero.LimiteSuperiorAbierto;
                case "<=":
                    return eTipoFltNumero.LimiteSuperiorCerrado;
                case "<>":
                    return eTipoFltNumero.ValorFijoExcluido;
                default:
                    return eTipoFltNumero.ValorFijo;
            }
        }

        /// <summary>
        /// Maps operator text to a text filter type by comparing with the same glossary strings
        /// used to fill the combos. Text not recognised falls back to partial match.
        /// </summary>
        private eTipoFltTexto AsignarTipoFltTexto(string vivcod)
        {
            if (vivcod == GlosarioToolsUi.UiBr_con)
            {
                return eTipoFltTexto.ConcordanciaParcial;
            }
            else if (vivcod == "=")
            {
                return eTipoFltTexto.ConcordanciaTotal;
            }
            else if (vivcod == "<>")
            {
                return eTipoFltTexto.ConcordanciaNula;
            }
            else if (vivcod == GlosarioToolsUi.gifGSel2_FltNumTipoInicio)
            {
                return eTipoFltTexto.ConcordanciaInicio;
            }
            else
                return eTipoFltTexto.ConcordanciaParcial;
        }

        /// <summary>
        /// Confirms according to the selected tab index: 0 takes the first selected grid row and
        /// records it in the history; 1 re-reads the chosen recent entry by its stored keys; 2
        /// accepts only a last-level tree node. Setting DialogResult on a modal form closes it once
        /// the handler returns.
        /// </summary>
        private void miccmdOK_Click(object sender, EventArgs e)
        {
            if (mictab1.SelectedIndex == 0)
            {
                // Clearing the tree selection makes coVSelTree return null for a choice made on
                // this tab.
                mictvwSel.SelectedNode = null;
                // Without a selected row a message is shown and the dialog stays open.
                if (micgrdData.SelectedRows.Count == 0)
                {
                    CyladorMessageBox.Show(GlosarioToolsUi.gifGSel_SeleccioneElemento);
                }
                else
                {
                    // Only the first selected row is stored here; coVSelItems returns the full set
                    // when multi-select is on.
                    mioVSeleccionado = (IVSelItem)micgrdData.SelectedRows[0].DataBoundItem;

                    DialogResult = DialogResult.OK;

                    // The history is updated after DialogResult is set and before the handler
                    // returns, so the entry is saved while the dialog closes.
                    AlmacenarReciente(mioVSeleccionado);
                }
            }
            else if (mictab1.SelectedIndex == 1)
            {
                mictvwSel.SelectedNode = null;
                if (miclstRecientes.SelectedItem == null)
                {
                    CyladorMessageBox.Show(GlosarioToolsUi.gifGSel_SeleccioneElemento);
                }
                else
                {
                    IVSelReciente lRec = miclstRecientes.SelectedItem as IVSelReciente;
                    // A new instance of the same collection type, created through its
                    // parameterless constructor, is used, so the search tab's collection and grid
                    // are left as they are.
                    IVSelCollection loV = (IVSelCollection)Activator.CreateInstance(mcoV.GetType());
                    foreach (System.Collections.Generic.KeyValuePair<string, string> loKV in lRec.coKeys)
                    {
                        // Keys whose names start with "ivnum" are applied as integers, and all
                        // others as strings, as they were stored.
                        if (loKV.Key.StartsWith("ivnum"))
                        {
                            loV.coFlts.AsignarFltDirecto(loKV.Key, Convert.ToInt32(loKV.Value));
                        }
                        else
                        {
                            loV.coFlts.AsignarFltDirecto(loKV.Key, loKV.Value);
                        }
                    }
                    loV.DbLeer();
                    // A stored entry whose row no longer exists shows a message and keeps the
                    // dialog open.
                    if (loV.Count == 0)
                    {
                        CyladorMessageBox.Show(GlosarioToolsUi.gifGSel2_elementoNoHallado);
                    }
                    else
                    {
                        // The first matching row becomes the selection. This branch does not
                        // change the history.
                        mioVSeleccionado = (IVSelItem)((System.Collections.IList)loV)[0];
                        DialogResult = DialogResult.OK;
                    }
                }
            }
            else if (mictab1.SelectedIndex == 2)
            {
                if (mictvwSel.SelectedNode == null) return;
                // Path from the root to the selected node, whose length is the node's level.
                List<IVSelItem> lcoArbol = coVSelTree;
                Int32 lnumNivel = lcoArbol.Count;
                // Only nodes at the manager's last level confirm. Other levels do nothing here.
                if (lnumNivel == mioVSelTreeMgr.ivnumUltimoNivel)
                {
                    mioVSeleccionado = (IVSelItem)mictvwSel.SelectedNode.Tag;
                    string lstrTipo = mcoV.GetType().Name;
                    IVSelItem lioAlmacenar = null;
                    for (Int32 i = lcoArbol.Count - 1; i >= 0; i--)
                    {
                        // Walks from the leaf toward the root for the first item whose type name
                        // plus "s" equals the collection's type name: a collection type Docs
                        // matches an item type Doc. That item is recorded in the history.
                        if (lcoArbol[i].GetType().Name + "s" == lstrTipo)
                        {
                            lioAlmacenar = lcoArbol[i];
                            break;
                        }
                    }
                    if (lioAlmacenar != null)
                    {
                        AlmacenarReciente(lioAlmacenar);
                    }
                    // The selection is the leaf's item even when the history records an ancestor.
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void miccmdCancelar_Click_1(object sender, EventArgs e)
        {
            // Closes without changing mioVSeleccionado, so a previous selection stays readable.
            DialogResult = DialogResult.Cancel;
        }



        /// <summary>
        /// Loads the history for this collection code. The pointer text and the serialized list are
        /// read from storage, and the list box is filled newest first. A full buffer is listed from
        /// the pointer down to 0 and then from 29 down to pointer + 1, so pointer 4 gives 4, 3, 2,
        /// 1, 0, 29, ..., 5. A partial one is listed from the pointer down to 0. Any exception is
        /// shown as a message.
        /// </summary>
        private void RecuperarRecientes()
        {
            try
            {
                string lstrNameHstPt = mcoV.ivcodObj + ".Hst.Pt.txt";
                // "-" is the default returned when no pointer is stored, and then nothing is
                // loaded.
                string lstrPt = StorageHelper.Load(lstrNameHstPt, "-");
                if (lstrPt != "-")
                {
                    // An unreadable pointer resets it to -1 and loads nothing.
                    if (!int.TryParse(lstrPt, out mivnumVSelRecientesPointer))
                    {
                        mivnumVSelRecientesPointer = -1;
                        return;
                    }

                    // Load
                    byte[] bHst = StorageHelper.LoadBinary(mcoV.ivcodObj + ".Hst.xml");
                    // A pointer without a stored list resets the pointer and leaves the history
                    // empty.
                    if (bHst == null)
                    {
                        mivnumVSelRecientesPointer = -1;
                        return;
                    }
                    // The list is read with DataContractSerializer, the same serializer
                    // AlmacenarReciente writes with.
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bHst))
                    {
                        var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(List<IVSelReciente>));
                        mcoVSelRecientes = (List<IVSelReciente>)serializer.ReadObject(ms);
                    }

                    if (mcoVSelRecientes.Count == HST_NUM_ELEMENTS)
                    {
                        for (int i = mivnumVSelRecientesPointer; i >= 0; i--)
                        {
                            miclstRecientes.Items.Add(mcoVSelRecientes[i]);
                        }
                        for (int i = HST_NUM_ELEMENTS - 1; i > mivnumVSelRecientesPointer; i--)
                        {
                            miclstRecientes.Items.Add(mcoVSelRecientes[i]);
                        }
                    }
                    else
                    {
                        for (int i = mivnumVSelRecientesPointer; i >= 0; i--)
                        {
                            // Indexes beyond the stored count are skipped, in case the pointer and
                            // the list disagree.
                            if (mcoVSelRecientes.Count > i)
                            {
                                miclstRecientes.Items.Add(mcoVSelRecientes[i]);
                            }
                        }
                    }
                }

            }
            catch (Exception lex)
            {
                CyladorMessageBox.Show("History: " + lex.ToString());
            }
        }

        /// <summary>
        /// Records a selection in the history and saves it. An entry whose stored keys all match
        /// the item's key names and values is moved to the pointer slot, and the list box item at
        /// that index, if any, is removed. Otherwise a new entry is added at the pointer, replacing
        /// the oldest once the buffer is full, and shown first in the list box. The pointer and the
        /// serialized list are then written to storage, and any exception is shown as a message.
        /// </summary>
        private void AlmacenarReciente(IVSelItem vioV)
        {
            try
            {
                // Stays false when the history is empty, so the item is added as new.
                bool lbln = false;
                int lnum = -1;
                // lnum counts the entries examined, so on a match it holds the matching entry's
                // index.
                foreach (IVSelReciente loRec in mcoVSelRecientes)
                {
                    lnum++;
                    lbln = true;
                    for (int i = 0; i < vioV.aoKeys.Length; i++)
                    {
                        string lstr;
                        // A missing key name or a different value, compared as strings, rules the
                        // entry out.
                        if (loRec.coKeys.TryGetValue(vioV.avstrKeyNames[i], out lstr))
                        {
                            if (lstr != Convert.ToString(vioV.aoKeys[i]))
                            {
                                lbln = false;
                                break;
                            }
                        }
                        else
                        {
                            lbln = false;
                            break;
                        }
                    }
                    if (lbln)
                    {
                        break;
                    }
                }
                if (lbln)
                {
                    //Lo acomodo en la misma posición y lo quito de la lista visual
                    IVSelReciente loRecDesplazar = mcoVSelRecientes[lnum];
                    mcoVSelRecientes.RemoveAt(lnum);
                    // Inserting at the pointer makes the entry the newest without moving the
                    // pointer.
                    mcoVSelRecientes.Insert(mivnumVSelRecientesPointer, loRecDesplazar);
                    if (lnum < miclstRecientes.Items.Count)
                        miclstRecientes.Items.RemoveAt(lnum);
                }
                else
                {
                    // Key values are stored as text, and miccmdOK_Click converts "ivnum" keys back
                    // to integers.
                    IVSelReciente loRecNuevo = new IVSelReciente { ivstrDescripcion = vioV.ivstrDescripcion };
                    loRecNuevo.coKeys = new System.Collections.Generic.Dictionary<string, string>();
                    for (int i = 0; i < vioV.aoKeys.Length; i++)
                    {
                        loRecNuevo.coKeys.Add(vioV.avstrKeyNames[i], vioV.aoKeys[i].ToString());
                    }
                    // At capacity the pointer advances and wraps from 29 back to 0. The new entry
                    // is inserted at the pointer, and the oldest entry, now just after it, is
                    // dropped, so the count stays at exactly HST_NUM_ELEMENTS.
                    if (mcoVSelRecientes.Count >= HST_NUM_ELEMENTS)
                    {
                        mivnumVSelRecientesPointer++;
                        if (mivnumVSelRecientesPointer >= HST_NUM_ELEMENTS) mivnumVSelRecientesPointer = 0;
                        mcoVSelRecientes.Insert(mivnumVSelRecientesPointer, loRecNuevo);
                        mcoVSelRecientes.RemoveAt(mivnumVSelRecientesPointer + 1);
                    }
                    else
                    {
                        // Below capacity the entry is appended and the pointer follows it: the
                        // first entry gives pointer 0.
                        mcoVSelRecientes.Add(loRecNuevo);
                        mivnumVSelRecientesPointer++;
                    }
                    // The newest entry appears at the top, matching the newest-first order of
                    // RecuperarRecientes.
                    miclstRecientes.Items.Insert(0, loRecNuevo);
                }
                string lstrNameHstPt = mcoV.ivcodObj + ".Hst.Pt.txt";
                // The pointer is stored as text beside the list, keyed by the collection code.
                StorageHelper.Save(lstrNameHstPt, mivnumVSelRecientesPointer.ToString());
                // Save
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(List<IVSelReciente>));
                    serializer.WriteObject(ms, mcoVSelRecientes);
                    // Copies the serialized bytes out of the stream for SaveBinary.
                    byte[] lbHst = new byte[ms.Length];
                    ms.Position = 0;
                    ms.Read(lbHst, 0, (int)ms.Length);
                    StorageHelper.SaveBinary(mcoV.ivcodObj + ".Hst.xml", lbHst);
                }
            }
            catch (Exception lex)
            {
                CyladorMessageBox.Show("History: " + lex.ToString());
            }
        }

        /// <summary>
        /// Expanding a node loads its children on first expansion, without confirming a selection.
        /// </summary>
        private void mictvwSel_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            Expandir(false, e.Node);
        }

        /// <summary>
        /// Builds the path of items from the root to the node; its length is the node's level. At
        /// the last level it confirms through OK only when asked to. At other levels it loads
        /// children once: a node whose only child has a null Tag holds a placeholder, which is
        /// replaced by nodes for the items the manager returns for the path. With ivnumUltimoNivel
        /// 3, level-1 nodes give level-2 children with placeholders, and level-2 nodes give level-3
        /// leaves without them.
        /// </summary>
        private void Expandir(bool vivblnSeleccionarSiUltNivel, TreeNode vioNode)
        {
            // Llenar de nuevo el mictvwSel.Nodes()
            TreeNode loNode = vioNode;

            // The node's own item goes first, and each parent is inserted in front, so the list
            // ends up root first.
            List<IVSelItem> loLstIVSel = new List<IVSelItem>();
            do
            {
                loLstIVSel.Insert(0, loNode.Tag as IVSelItem);
                loNode = loNode.Parent;
            } while (loNode != null);
            Int32 lnumNivel = loLstIVSel.Count;

            if (lnumNivel == mioVSelTreeMgr.ivnumUltimoNivel)
            {
                // Double-click passes true, so a leaf confirms at once, while selecting or
                // expanding passes false.
                if (vivblnSeleccionarSiUltNivel) miccmdOK_Click(null, null);
            }
            else
            {
                // No children, or more than one, means the node is a leaf or already loaded.
                if (vioNode.Nodes.Count == 0) return;
                if (vioNode.Nodes.Count > 1) return;
                // A single child with an item in its Tag is real, so nothing is loaded.
                if (vioNode.Nodes[0].Tag == null)
                {
                    //Está como expandido pero solo tiene el caballo de Troya para poder expandir en el método (miccbo_BeforeExpand) en forma programada la 1ra vez que expande
                    //si ya expandido es true.
                    vioNode.Nodes.RemoveAt(0);
                    Cursor.Current = Cursors.WaitCursor;
                    // The manager receives the whole path, root first, and returns that node's
                    // children.
                    IVSelCollection loVSels = mioVSelTreeMgr.coVdeAncestors(loLstIVSel);
                    Cursor.Current = Cursors.Default;
                    // A null answer leaves the node without children once the placeholder is
                    // removed.
                    if (loVSels == null) return;
                    foreach (IVSelItem loV in loVSels)
                    {
                        loNode = vioNode.Nodes.Add(loV.ivstrDescripcion);
                        loNode.Tag = loV;
                        // Children get a placeholder only when they are above the last level, so
                        // leaves show no expander.
                        if (lnumNivel < mioVSelTreeMgr.ivnumUltimoNivel - 1)
                            loNode.Nodes.Add("");
                    }
                    // Expand raises BeforeExpand again, but the node now holds real children, so
                    // the second call returns without loading.
                    vioNode.Expand();
                }
            }
        }

        /// <summary>
        /// Selecting a node also loads its children, so they appear without clicking the expander.
        /// </summary>
        private void mictvwSel_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Expandir(false, e.Node);
        }

        private void mictvwSel_DoubleClick(object sender, EventArgs e)
        {
            if (mictvwSel.SelectedNode == null) return;
            // Double-clicking a leaf confirms it through the tree branch of miccmdOK_Click.
            Expandir(true, mictvwSel.SelectedNode);
        }
        /// <summary>
        /// Fills the tree's roots from the manager and shows the tree tab. With a null answer the
        /// manager is not stored and the tab stays hidden.
        /// </summary>
        public void RegistrarIVSelTreeMgr(IVSelTreeMgr vioIVSelTreeMgr)
        {
            mictvwSel.Nodes.Clear();
            Cursor.Current = Cursors.WaitCursor;
            // Null ancestors asks the manager for the root level.
            IVSelCollection loVSels = vioIVSelTreeMgr.coVdeAncestors(null);
            Cursor.Current = Cursors.Default;
            if (loVSels == null) return;
            // Stored only after roots were returned, so the tree handlers have a manager whenever
            // the tab is shown.
            mioVSelTreeMgr = vioIVSelTreeMgr;
            foreach (IVSelItem loV in loVSels)
            {
                TreeNode loNode = mictvwSel.Nodes.Add(loV.ivstrDescripcion);
                loNode.Tag = loV;
                // The empty child gives each root an expander, and Expandir replaces it on first
                // expansion.
                loNode.Nodes.Add("");      //Caballo de troya para que muestre el plus
            }
            // The tree tab is added last and selected, so it opens in front of the search tab.
            mictab1.TabPages.Add(mictbpTree);
            mictab1.SelectedTab = mictbpTree;
        }

        /// <summary>
        /// Retorna la lista de objetos IVSelItem seleccionado
        /// </summary>
        public List<IVSelItem> coVSelTree
        {
            // Returns the items from the root to the selected node, root first, or null when no
            // node is selected.
            get
            {
                TreeNode loNode = mictvwSel.SelectedNode;
                if (loNode == null) return null;
                List<IVSelItem> loLstIVSel = new List<IVSelItem>();
                do
                {
                    loLstIVSel.Insert(0, loNode.Tag as IVSelItem);
                    loNode = loNode.Parent;
                } while (loNode != null);

                return loLstIVSel;
            }
        }

        /// <summary>
        /// Releases the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Creates the fixed controls with their positions, including the row-0
        /// filter controls named miccbo0, mictxtFlt0 and so on that the lookups by name expect, and
        /// wires most event handlers. Tabs are added in the order search, recent, tree, which is
        /// what the index checks rely on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(gifGSel2));
            this.miccmdHlp = new miccmd();
            this.miclblSepararConComa = new miclbl();
            this.miccmdOut = new miccmd();
            this.mictab1 = new mictab();
            this.tabPage1 = new mictabPage();
            this.miccmdBuscarIncluyendoIdiomaBase = new miccmd();
            this.miccboFltNumTipo0 = new miccbo();
            this.miccmdFltSel0 = new miccmdSel();
            this.miclblTipoVersion = new miclbl();
            this.miccmdAgregarFiltro = new miccmd();
            this.miccmdBuscar = new miccmd();
            this.miccbo0 = new miccbo();
            this.micchkFlt0 = new micchk();
            this.micgrdData = new micgrd();
            this.mictxtFlt0 = new mictxt();
            this.micupdFlt0 = new micupd();
            this.miccboTipoVersion = new miccbo();
            this.micdtpFlt0 = new micdtp();
            this.miccboFlt0 = new miccbo();
            this.tabPage2 = new mictabPage();
            this.miclstRecientes = new miclst();
            this.mictbpTree = new mictabPage();
            this.mictvwSel = new mictvw();
            this.miccmdCancelar = new miccmd();
            this.miccmdOK = new miccmd();
            this.mictab1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.micgrdData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.micupdFlt0)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.mictbpTree.SuspendLayout();
            this.SuspendLayout();

            this.miccmdHlp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdHlp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.miccmdHlp.Image = ((System.Drawing.Image)(resources.GetObject("miccmdHlp.Image")));
            this.miccmdHlp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdHlp.IsFlat = true;
            this.miccmdHlp.IsPressed = false;
            this.miccmdHlp.Location = new System.Drawing.Point(609, 10);
            this.miccmdHlp.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdHlp.Name = "miccmdHlp";
            this.miccmdHlp.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdHlp.Size = new System.Drawing.Size(29, 30);
            this.miccmdHlp.TabIndex = 40;
            this.miccmdHlp.UseVisualStyleBackColor = true;
            this.miccmdHlp.Click += new System.EventHandler(this.MiccmdHlp_Click);

            this.miclblSepararConComa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.miclblSepararConComa.BackColor = System.Drawing.Color.Transparent;
            this.miclblSepararConComa.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.miclblSepararConComa.ieTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.miclblSepararConComa.Location = new System.Drawing.Point(292, 314);
            this.miclblSepararConComa.Name = "miclblSepararConComa";
            this.miclblSepararConComa.Size = new System.Drawing.Size(278, 23);
            this.miclblSepararConComa.TabIndex = 39;
            this.miclblSepararConComa.Text = "miclbl1";

            this.miccmdOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.miccmdOut.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOut.Image")));
            this.miccmdOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdOut.IsFlat = true;
            this.miccmdOut.IsPressed = false;
            this.miccmdOut.Location = new System.Drawing.Point(580, 183);
            this.miccmdOut.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdOut.Name = "miccmdOut";
            this.miccmdOut.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdOut.Size = new System.Drawing.Size(59, 44);
            this.miccmdOut.TabIndex = 16;
            this.miccmdOut.UseVisualStyleBackColor = true;
            this.miccmdOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.miccmdOut_MouseUp);

            this.mictab1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.mictab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.mictab1.Controls.Add(this.tabPage1);
            this.mictab1.Controls.Add(this.tabPage2);
            this.mictab1.Controls.Add(this.mictbpTree);
            this.mictab1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.mictab1.Location = new System.Drawing.Point(-1, 1);
            this.mictab1.Name = "mictab1";
            this.mictab1.SelectedIndex = 0;
            this.mictab1.Size = new System.Drawing.Size(577, 337);
            this.mictab1.TabIndex = 15;

            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
            this.tabPage1.Controls.Add(this.miccmdBuscarIncluyendoIdiomaBase);
            this.tabPage1.Controls.Add(this.miccboFltNumTipo0);
            this.tabPage1.Controls.Add(this.miccmdFltSel0);
            this.tabPage1.Controls.Add(this.miclblTipoVersion);
            this.tabPage1.Controls.Add(this.miccmdAgregarFiltro);
            this.tabPage1.Controls.Add(this.miccmdBuscar);
            this.tabPage1.Controls.Add(this.miccbo0);
            this.tabPage1.Controls.Add(this.micchkFlt0);
            this.tabPage1.Controls.Add(this.micgrdData);
            this.tabPage1.Controls.Add(this.mictxtFlt0);
            this.tabPage1.Controls.Add(this.micupdFlt0);
            this.tabPage1.Controls.Add(this.miccboTipoVersion);
            this.tabPage1.Controls.Add(this.micdtpFlt0);
            this.tabPage1.Controls.Add(this.miccboFlt0);
            this.tabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(569, 308);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Buscar";
            this.tabPage1.UseVisualStyleBackColor = true;

            this.miccmdBuscarIncluyendoIdiomaBase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdBuscarIncluyendoIdiomaBase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.miccmdBuscarIncluyendoIdiomaBase.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdBuscarIncluyendoIdiomaBase.IsFlat = true;
            this.miccmdBuscarIncluyendoIdiomaBase.IsPressed = false;
            this.miccmdBuscarIncluyendoIdiomaBase.Location = new System.Drawing.Point(7, 38);
            this.miccmdBuscarIncluyendoIdiomaBase.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdBuscarIncluyendoIdiomaBase.Name = "miccmdBuscarIncluyendoIdiomaBase";
            this.miccmdBuscarIncluyendoIdiomaBase.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdBuscarIncluyendoIdiomaBase.Size = new System.Drawing.Size(271, 23);
            this.miccmdBuscarIncluyendoIdiomaBase.TabIndex = 38;
            this.miccmdBuscarIncluyendoIdiomaBase.Text = "Buscar";
            this.miccmdBuscarIncluyendoIdiomaBase.UseVisualStyleBackColor = true;
            this.miccmdBuscarIncluyendoIdiomaBase.Visible = false;
            this.miccmdBuscarIncluyendoIdiomaBase.Click += new System.EventHandler(this.miccmdBuscarIncluyendoIdiomaBase_Click);

            this.miccboFltNumTipo0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
            this.miccboFltNumTipo0.ForeColor = System.Drawing.Color.Black;
            this.miccboFltNumTipo0.FormattingEnabled = true;
            this.miccboFltNumTipo0.Location = new System.Drawing.Point(272, 9);
            this.miccboFltNumTipo0.Name = "miccboFltNumTipo0";
            this.miccboFltNumTipo0.Size = new System.Drawing.Size(47, 23);
            this.miccboFltNumTipo0.TabIndex = 37;
            this.miccboFltNumTipo0.Visible = false;

            this.miccmdFltSel0.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdFltSel0.AutoSize = true;
            this.miccmdFltSel0.BackColor = System.Drawing.Color.Transparent;
            this.miccmdFltSel0.Image = ((System.Drawing.Image)(resources.GetObject("miccmdFltSel0.Image")));
            this.miccmdFltSel0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdFltSel0.Location = new System.Drawing.Point(543, 13);
            this.miccmdFltSel0.Name = "miccmdFltSel0";
            this.miccmdFltSel0.Size = new System.Drawing.Size(25, 15);
            this.miccmdFltSel0.TabIndex = 36;
            this.miccmdFltSel0.Text = "      ";
            this.miccmdFltSel0.Visible = false;
            this.miccmdFltSel0.Click += new System.EventHandler(this.liccmdFltSel_Click);

            this.miclblTipoVersion.BackColor = System.Drawing.Color.Transparent;
            this.miclblTipoVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.miclblTipoVersion.ieTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.miclblTipoVersion.Location = new System.Drawing.Point(9, 9);
            this.miclblTipoVersion.Name = "miclblTipoVersion";
            this.miclblTipoVersion.Size = new System.Drawing.Size(260, 19);
            this.miclblTipoVersion.TabIndex = 34;
            this.miclblTipoVersion.Text = "Tipo de Revisión:";
            this.miclblTipoVersion.Visible = false;

            this.miccmdAgregarFiltro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdAgregarFiltro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.miccmdAgregarFiltro.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdAgregarFiltro.IsFlat = true;
            this.miccmdAgregarFiltro.IsPressed = false;
            this.miccmdAgregarFiltro.Location = new System.Drawing.Point(536, 38);
            this.miccmdAgregarFiltro.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdAgregarFiltro.Name = "miccmdAgregarFiltro";
            this.miccmdAgregarFiltro.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdAgregarFiltro.Size = new System.Drawing.Size(26, 23);
            this.miccmdAgregarFiltro.TabIndex = 33;
            this.miccmdAgregarFiltro.Text = "+";
            this.miccmdAgregarFiltro.UseVisualStyleBackColor = true;
            this.miccmdAgregarFiltro.Click += new System.EventHandler(this.miccmdAgregarFiltro_Click);

            this.miccmdBuscar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdBuscar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.miccmdBuscar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdBuscar.IsFlat = true;
            this.miccmdBuscar.IsPressed = false;
            this.miccmdBuscar.Location = new System.Drawing.Point(466, 38);
            this.miccmdBuscar.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdBuscar.Name = "miccmdBuscar";
            this.miccmdBuscar.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdBuscar.Size = new System.Drawing.Size(63, 23);
            this.miccmdBuscar.TabIndex = 32;
            this.miccmdBuscar.Text = "Buscar";
            this.miccmdBuscar.UseVisualStyleBackColor = true;
            this.miccmdBuscar.Click += new System.EventHandler(this.miccmdBuscar_Click);

            this.miccbo0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
            this.miccbo0.ForeColor = System.Drawing.Color.Black;
            this.miccbo0.FormattingEnabled = true;
            this.miccbo0.Location = new System.Drawing.Point(6, 9);
            this.miccbo0.Name = "miccbo0";
            this.miccbo0.Size = new System.Drawing.Size(265, 23);
            this.miccbo0.TabIndex = 27;
            this.miccbo0.SelectedIndexChanged += new System.EventHandler(this.miccbo_SelectedIndexChanged);

            this.micchkFlt0.AutoSize = true;
            this.micchkFlt0.BackColor = System.Drawing.Color.Transparent;
            this.micchkFlt0.ForeColor = System.Drawing.Color.Black;
            this.micchkFlt0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.micchkFlt0.Location = new System.Drawing.Point(321, 12);
            this.micchkFlt0.Name = "micchkFlt0";
            this.micchkFlt0.Size = new System.Drawing.Size(30, 18);
            this.micchkFlt0.TabIndex = 28;
            this.micchkFlt0.Text = " ";
            this.micchkFlt0.UseVisualStyleBackColor = true;
            this.micchkFlt0.Visible = false;

            this.micgrdData.AllowUserToAddRows = false;
            this.micgrdData.AllowUserToDeleteRows = false;
            this.micgrdData.AllowUserToOrderColumns = true;
            this.micgrdData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.micgrdData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.micgrdData.EnableHeadersVisualStyles = false;
            this.micgrdData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.micgrdData.Location = new System.Drawing.Point(6, 65);
            this.micgrdData.Name = "micgrdData";
            this.micgrdData.ReadOnly = true;
            this.micgrdData.RowHeadersWidth = 25;
            this.micgrdData.Size = new System.Drawing.Size(556, 237);
            this.micgrdData.TabIndex = 25;
            this.micgrdData.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.micgrdData_DataError);
            this.micgrdData.DoubleClick += new System.EventHandler(this.micgrdData_DoubleClick);

            this.mictxtFlt0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.mictxtFlt0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
            this.mictxtFlt0.ForeColor = System.Drawing.Color.Black;
            this.mictxtFlt0.Location = new System.Drawing.Point(321, 9);
            this.mictxtFlt0.Name = "mictxtFlt0";
            this.mictxtFlt0.Size = new System.Drawing.Size(208, 22);
            this.mictxtFlt0.TabIndex = 26;
            this.mictxtFlt0.Visible = false;
            this.mictxtFlt0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.licflt_KeyUp);

            this.micupdFlt0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
            this.micupdFlt0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.micupdFlt0.ForeColor = System.Drawing.Color.Black;
            this.micupdFlt0.Location = new System.Drawing.Point(321, 9);
            this.micupdFlt0.Name = "micupdFlt0";
            this.micupdFlt0.Size = new System.Drawing.Size(100, 21);
            this.micupdFlt0.TabIndex = 30;
            this.micupdFlt0.Visible = false;
            this.micupdFlt0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.licflt_KeyUp);

            this.miccboTipoVersion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
            this.miccboTipoVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.miccboTipoVersion.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.miccboTipoVersion.ForeColor = System.Drawing.Color.Black;
            this.miccboTipoVersion.FormattingEnabled = true;
            this.miccboTipoVersion.Location = new System.Drawing.Point(321, 8);
            this.miccboTipoVersion.Name = "miccboTipoVersion";
            this.miccboTipoVersion.Size = new System.Drawing.Size(208, 21);
            this.miccboTipoVersion.TabIndex = 35;
            this.miccboTipoVersion.Visible = false;
            this.miccboTipoVersion.KeyUp += new System.Windows.Forms.KeyEventHandler(this.licflt_KeyUp);

            this.micdtpFlt0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.micdtpFlt0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
            this.micdtpFlt0.CalendarFont = new System.Drawing.Font("Verdana", 8.25F);
            this.micdtpFlt0.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.micdtpFlt0.ForeColor = System.Drawing.Color.Black;
            this.micdtpFlt0.Location = new System.Drawing.Point(321, 9);
            this.micdtpFlt0.Name = "micdtpFlt0";
            this.micdtpFlt0.Size = new System.Drawing.Size(241, 21);
            this.micdtpFlt0.TabIndex = 29;
            this.micdtpFlt0.Visible = false;
            this.micdtpFlt0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.licflt_KeyUp);

            this.miccboFlt0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.miccboFlt0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
            this.miccboFlt0.ForeColor = System.Drawing.Color.Black;
            this.miccboFlt0.FormattingEnabled = true;
            this.miccboFlt0.Location = new System.Drawing.Point(272, 9);
            this.miccboFlt0.Name = "miccboFlt0";
            this.miccboFlt0.Size = new System.Drawing.Size(257, 23);
            this.miccboFlt0.TabIndex = 31;
            this.miccboFlt0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.licflt_KeyUp);

            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
            this.tabPage2.Controls.Add(this.miclstRecientes);
            this.tabPage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(569, 308);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;

            this.miclstRecientes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.miclstRecientes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
            this.miclstRecientes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.miclstRecientes.DisplayMember = "ivstrDescripcion";
            this.miclstRecientes.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.miclstRecientes.ForeColor = System.Drawing.Color.Black;
            this.miclstRecientes.FormattingEnabled = true;
            this.miclstRecientes.ItemHeight = 16;
            this.miclstRecientes.Location = new System.Drawing.Point(10, 19);
            this.miclstRecientes.Name = "miclstRecientes";
            this.miclstRecientes.Size = new System.Drawing.Size(545, 256);
            this.miclstRecientes.TabIndex = 0;
            this.miclstRecientes.DoubleClick += new System.EventHandler(this.micgrdData_DoubleClick);

            this.mictbpTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
            this.mictbpTree.Controls.Add(this.mictvwSel);
            this.mictbpTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.mictbpTree.Location = new System.Drawing.Point(4, 4);
            this.mictbpTree.Name = "mictbpTree";
            this.mictbpTree.Padding = new System.Windows.Forms.Padding(3);
            this.mictbpTree.Size = new System.Drawing.Size(569, 308);
            this.mictbpTree.TabIndex = 2;
            this.mictbpTree.Text = "tabPage3";
            this.mictbpTree.UseVisualStyleBackColor = true;

            this.mictvwSel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.mictvwSel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
            this.mictvwSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.mictvwSel.ForeColor = System.Drawing.Color.Black;
            this.mictvwSel.Location = new System.Drawing.Point(9, 6);
            this.mictvwSel.Name = "mictvwSel";
            this.mictvwSel.Size = new System.Drawing.Size(552, 296);
            this.mictvwSel.TabIndex = 0;
            this.mictvwSel.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.mictvwSel_BeforeExpand);
            this.mictvwSel.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mictvwSel_AfterSelect);
            this.mictvwSel.DoubleClick += new System.EventHandler(this.mictvwSel_DoubleClick);

            this.miccmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdCancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.miccmdCancelar.Image = ((System.Drawing.Image)(resources.GetObject("miccmdCancelar.Image")));
            this.miccmdCancelar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdCancelar.IsFlat = true;
            this.miccmdCancelar.IsPressed = false;
            this.miccmdCancelar.Location = new System.Drawing.Point(580, 238);
            this.miccmdCancelar.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdCancelar.Name = "miccmdCancelar";
            this.miccmdCancelar.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdCancelar.Size = new System.Drawing.Size(59, 44);
            this.miccmdCancelar.TabIndex = 14;
            this.miccmdCancelar.UseVisualStyleBackColor = true;
            this.miccmdCancelar.Click += new System.EventHandler(this.miccmdCancelar_Click_1);

            this.miccmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.miccmdOK.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOK.Image")));
            this.miccmdOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdOK.IsFlat = true;
            this.miccmdOK.IsPressed = false;
            this.miccmdOK.Location = new System.Drawing.Point(580, 300);
            this.miccmdOK.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdOK.Name = "miccmdOK";
            this.miccmdOK.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdOK.Size = new System.Drawing.Size(59, 39);
            this.miccmdOK.TabIndex = 13;
            this.miccmdOK.UseVisualStyleBackColor = true;
            this.miccmdOK.Click += new System.EventHandler(this.miccmdOK_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 344);
            this.Controls.Add(this.miccmdHlp);
            this.Controls.Add(this.miclblSepararConComa);
            this.Controls.Add(this.miccmdOut);
            this.Controls.Add(this.mictab1);
            this.Controls.Add(this.miccmdCancelar);
            this.Controls.Add(this.miccmdOK);
            this.Name = "gifGSel2";
            this.Text = "Selección";
            this.mictab1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.micgrdData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.micupdFlt0)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.mictbpTree.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Utilizado solo para los metadatos de filtros dependientes.
        /// </summary>
        private class FltDepYControles
        {
            /// <summary>
            /// Dependent definition that Buscar reads for its code, display name and embedded data
            /// type.
            /// </summary>
            public gifGSel2FltDependiente ioSel2FltDependiente { get; set; }
            /// <summary>
            /// Label showing the dependent's name, moved by UbicarFlts and removed with the row's
            /// dependents.
            /// </summary>
            public miclbl iclblNom { get; set; }
            /// <summary>
            /// Operator combo, hidden for yes/no dependents, whose text Buscar maps to number, date
            /// or text conditions.
            /// </summary>
            public miccbo iccboFltNumTipo { get; set; }
            /// <summary> Puede ser texto libre (mictxt) o lista de elementos seleccionables (miccbo) </summary>
            public System.Windows.Forms.Control icValue { get; set; }
        }
    }
}
