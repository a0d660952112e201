/*
 * Lets the user choose who approves a versioned object and who reviews it, then hands the choices
 * back to the caller. The caller builds the form, calls IniciarInfo and then shows it. IniciarInfo
 * stores the context, copies the existing reviewers, calls ActualizarInfo to fill the approver
 * group combo and load the reviewer groups, and preselects any existing approver. Picking a group
 * reloads the shared user collection behind the user combo. Adding a reviewer, or pressing Ok,
 * goes through VerificarEnRevisores, which rejects duplicates and group/member overlaps.
 * Afterwards the caller reads coRevisorVersions, ioVGrup, ioVUsua and ivnroNuevaVersion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using Selriro.ZalsaVik.Properties;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik
{
    public partial class gifGVersionableSelAprobador : Form, IColorable
    {
        /// <summary>
        /// Runtime type of the user collection. Activator.CreateInstance needs a public
        /// parameterless constructor, and the result must implement IVSelCollection or the cast
        /// throws. Only IniciarInfo sets it, so IniciarInfo must run before any group selection or
        /// verification.
        /// </summary>
        private Type mitVUsuas = null;
        /// <summary>
        /// Runtime type of the group collection, instantiated the same way. It is used for the
        /// approver groups, the reviewer groups and the lookup of an existing user approver's
        /// groups.
        /// </summary>
        private Type mitVGrups = null;
        /// <summary>
        /// Groups whose ivblnRev plus object code flag is set, loaded in ActualizarInfo. The
        /// reviewer picker gets them as its candidate groups. The field stays null when
        /// ActualizarInfo returns early because no approver groups were found.
        /// </summary>
        private IVSelCollection mcoVGrupsRev = null;
        /// <summary>
        /// One user collection reused for every group selection. miccboGrup_SelectedIndexChanged
        /// resets its filters and reloads it, and miccboUsua is bound straight to it, so the
        /// combo's items follow each reload. It is also passed to the reviewer picker.
        /// </summary>
        private IVSelCollection mcoVUsuas = null;
        /// <summary>
        /// Created on the first add and then reused, so each later add calls IniciarInfo again on
        /// the same picker instance.
        /// </summary>
        private gifGVersionableSelRevisor mifSelRevisor = null;

        /// <summary>
        /// Extra filter name/value pairs applied to every group query in this form. Null means no
        /// extra filters.
        /// </summary>
        private Dictionary<string, object> mcvcodFltAdicionalesEnGrups = null;

        /// <summary>
        /// Object code appended to filter names. With a code X, the queries use ivblnAproX,
        /// ivblnAbmAproX and ivblnRevX.
        /// </summary>
        private string mivcodObj = null;
        /// <summary>
        /// Code of the user making the request. Ok refuses this user as approver, and the code is
        /// passed on to the reviewer picker.
        /// </summary>
        private string mivcodUsuaAut = null;
        /// <summary>
        /// Compatible connection group codes, which always include "-" when set. When the caller
        /// passes null it stays null and no UsuaGrup.ivcodGCnn filter is applied.
        /// </summary>
        private string[] mavcodGCnnCompatibles = null;

        /// <summary>
        /// Working reviewer list: seeded from the controller, changed by add and remove, and
        /// returned by coRevisorVersions. micgrd1_RowPostPaint indexes it by grid row.
        /// </summary>
        private List<IRevisorVersion> mcoVRevisorVersions = null;
       
        /// <summary>
        /// Result of VerificarEnRevisores. Only OK lets the caller go on to add or accept.
        /// </summary>
        private enum eTipoConflictoVerificacion
        {
            OK = 0,
            /// <summary>
            /// Same type and code is already in the list and not marked ivblnBorrado.
            /// </summary>
            RevisorIgualYaIngresado,
            /// <summary>
            /// A group and one of its members would both be reviewers; only one of them may be.
            /// </summary>
            ConflictoDeRedundancia,
        }

        /// <summary>
        /// Replaces the designer texts with localized resources. Tab indices 0 and 1 are Revisores
        /// and Aprobador at this point, because the only removal of a tab happens later in
        /// ActualizarInfo.
        /// </summary>
        public gifGVersionableSelAprobador()
        {
            InitializeComponent();
            Text = Properties.Resources.gifGVersionableSelAprobador_Title;
            mictab1.TabPages[0].Text = Properties.Resources.gifGVersionableSelAprobador_Revisores;
            mictab1.TabPages[1].Text = Properties.Resources.gifGVersionableSelAprobador_Aprobadores;
            miclbl1.Text = Properties.Resources.gifGVersionableSelAprobador_Grup;
            micchkUsuaApro.Text = Properties.Resources.gifGVersionableSelAprobador_Usua;
            micchkEstablecerNroVersion.Text = Properties.Resources.gifGVersionableSelAprobador_RevInicial;
            Colorear(ColorPattern.GetColorPattern());
        }

        /// <summary>
        /// Must be called before showing the form. The order matters: types and the user collection
        /// must exist before ActualizarInfo binds the group combo. After ActualizarInfo, the
        /// existing approver is matched against the combo items.
        /// </summary>
        public void IniciarInfo(
            IControladorVersion vioControladorVersion,
            bool vivblnVigenteNuevo,
            string vivcodUsuaAut,
            string vivcodObj,
            List<string> vcvcodGCnnCompatibles,
            Type vitVUsuas,
            Type vitVGrups,
            Dictionary<string, object> vcvcodFltAdicionalesEnGrups,
            string vivstrTitulo,
            string vivstrSubTitulo1,
            string vivstrSubTitulo2)
        {
            if (vcvcodGCnnCompatibles != null)
            {
                if (!vcvcodGCnnCompatibles.Contains("-"))//se agrega el tipo de conexion "-", que representa la conexión Oracle Directo.
                {
                    // This adds "-" to the caller's own list, not to a copy; the array is taken
                    // afterwards.
                    vcvcodGCnnCompatibles.Add("-");
                }
                mavcodGCnnCompatibles = vcvcodGCnnCompatibles.ToArray();
            }
            mivcodUsuaAut = vivcodUsuaAut;

            // A new list is filled item by item, so adding or removing here leaves the
            // controller's array unchanged, although the reviewer objects themselves are shared.
            mcoVRevisorVersions = new List<IRevisorVersion>();
            if (vioControladorVersion != null && vioControladorVersion.aoRevisorVersions.Length > 0)
            {
                foreach (IRevisorVersion i in vioControladorVersion.aoRevisorVersions)
                {
                    mcoVRevisorVersions.Add(i);
                }
            }

            mitVGrups = vitVGrups;
            mitVUsuas = vitVUsuas;
            mcvcodFltAdicionalesEnGrups = vcvcodFltAdicionalesEnGrups;
            mivcodObj = vivcodObj;
            miclblTitulo.Text = vivstrTitulo;
            miclblSubTitulo1.Text = vivstrSubTitulo1;
            miclblSubTitulo2.Text = vivstrSubTitulo2;
            // Created before ActualizarInfo. Selecting a group there raises
            // miccboGrup_SelectedIndexChanged, which resets and reloads this collection.
            mcoVUsuas = (IVSelCollection)Activator.CreateInstance(mitVUsuas);

            // The version checkbox is shown only when both vivblnVigenteNuevo and
            // ivblnRequiereNuevaVersion are true. A proposed number above 1 checks it and fills
            // the box: ivnroNuevaVersion 3 gives a checked box with text "3", and the
            // CheckedChanged handler then shows mictxtNroVersion.
            mictxtNroVersion.Visible = false;
            if (vioControladorVersion != null)
            {
                if (vivblnVigenteNuevo && vioControladorVersion.ivblnRequiereNuevaVersion)
                {
                    micchkEstablecerNroVersion.Visible = true;
                    if (vioControladorVersion.ivnroNuevaVersion > 1)
                    {
                        micchkEstablecerNroVersion.Checked = true;
                        mictxtNroVersion.Text = vioControladorVersion.ivnroNuevaVersion.ToString();
                    }
                }
            }
            else
            {
                micchkEstablecerNroVersion.Visible = false;
            }

            // ActualizarInfo may set DialogResult to Cancel and leave the group combo unbound. The
            // preselection below then finds no list and does nothing.
            ActualizarInfo();

            if (vioControladorVersion != null)
            {
                if (!string.IsNullOrEmpty(vioControladorVersion.ivcodAprobador))
                {
                    // A group approver is matched by its group code key. A user approver is
                    // matched by finding the user's groups first and then the user.
                    if (vioControladorVersion.ieTipoAprobadorVersion == eTipoRevisorVersion.Grup)
                    {
                        List<IVSelItem> laGrupos = miccboGrup.DataSource as List<IVSelItem>;
                        if (laGrupos != null && laGrupos.Count > 0)
                        {
                            // The key index defaults to 0. Only items with several keys are
                            // searched for the key named ivcodGrup, and the first item's key names
                            // are used for all items. For key names {ivcodGCnn, ivcodGrup}, the
                            // index is 1.
                            int liciGrup = 0;
                            if (laGrupos[0].aoKeys.Length > 1)
                            {
                                for (int i = 0; i < laGrupos[0].aoKeys.Length; i++)
                                {
                                    if (laGrupos[0].avstrKeyNames[i] == "ivcodGrup")
                                    {
                                        liciGrup = i;
                                        break;
                                    }
                                }
                            }
                            for (int i = 0; i < miccboGrup.Items.Count; i++)
                            {
                                if ((string)((IVSelItem)miccboGrup.Items[i]).aoKeys[liciGrup] == vioControladorVersion.ivcodAprobador)
                                {
                                    // Setting SelectedIndex raises SelectedIndexChanged, which
                                    // reloads the users for that group.
                                    miccboGrup.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Finds the groups that contain the approver user, using the extra filters
                        // plus ivcodUsua, so that a group holding that user can be selected in the
                        // combo.
                        IVSelCollection coVGrupsAux = (IVSelCollection)Activator.CreateInstance(mitVGrups);

                        // Filters are reset before assigning, so only the values set below apply
                        // to this query.
                        coVGrupsAux.coFlts.ReSet();

                        if (mcvcodFltAdicionalesEnGrups != null)
                        {
                            foreach (KeyValuePair<string, object> i in mcvcodFltAdicionalesEnGrups)
                            {
                                coVGrupsAux.coFlts.AsignarFltDirecto(i.Key, i.Value);
                            }
                        }
                        coVGrupsAux.coFlts.AsignarFltDirecto("ivblnDistinct", true);

                        coVGrupsAux.coFlts.AsignarFltDirecto("ivcodUsua", vioControladorVersion.ivcodAprobador);
                        coVGrupsAux.DbLeer();

                        if (coVGrupsAux.Count > 0)
                        {
                            //seleccionado el grupo
                            for (int i = 0; i < miccboGrup.Items.Count; i++)
                            {
                                // This loop compares key 0, not the ivcodGrup index used for group
                                // approvers. The inner break leaves only the inner loop, so when
                                // several combo groups contain the user, the last one matched
                                // stays selected and its users are the ones loaded.
                                string lstrcodGrup = (string)((IVSelItem)miccboGrup.Items[i]).aoKeys[0];
                                for (int j = 0; j < coVGrupsAux.Count; j++)
                                {
                                    IVSelItem loVSelItem = (IVSelItem)coVGrupsAux[j];
                                    if (lstrcodGrup == loVSelItem.aoKeys[0].ToString())
                                    {
                                        miccboGrup.SelectedIndex = i;
                                        break;
                                    }
                                }
                            }
                            //seleccionado usuario
                            if (miccboUsua.Items.Count > 0)
                            {
                                // Checking the box shows miccboUsua. Its items are the users of
                                // the group selected last, and the approver is matched against key
                                // 0.
                                micchkUsuaApro.Checked = true;
                                for (int j = 0; j < miccboUsua.Items.Count; j++)
                                {
                                    if (((IVSelItem)miccboUsua.Items[j]).aoKeys[0] as string == vioControladorVersion.ivcodAprobador)
                                    {
                                        miccboUsua.SelectedIndex = j;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the approver group combo from two queries: groups with the ivblnApro flag, then
        /// distinct groups with the ivblnAbmApro flag, each with the extra filters applied. It then
        /// loads the reviewer groups and binds the reviewer grid. Grid binding happens only if both
        /// queries find something.
        /// </summary>
        private void ActualizarInfo()
        {
            IVSelCollection coVGrupsAux = (IVSelCollection)Activator.CreateInstance(mitVGrups);
            List<IVSelItem> coVGrupsInfo = new List<IVSelItem>();
            if (mcvcodFltAdicionalesEnGrups != null)
            {
                foreach (KeyValuePair<string, object> i in mcvcodFltAdicionalesEnGrups)
                {
                    coVGrupsAux.coFlts.AsignarFltDirecto(i.Key, i.Value);
                }
            }

            coVGrupsAux.coFlts.AsignarFltDirecto("ivblnApro" + mivcodObj, true);
            coVGrupsAux.DbLeer();
            foreach (IVSelItem i in coVGrupsAux)
            {
                coVGrupsInfo.Add(i);
            }

            // The first flag is cleared so the second query is not also restricted by it. The
            // extra filters stay in place.
            coVGrupsAux.coFlts["ivblnApro" + mivcodObj].Reset();

            coVGrupsAux.coFlts.AsignarFltDirecto("ivblnAbmApro" + mivcodObj, true);
            coVGrupsAux.coFlts.AsignarFltDirecto("ivblnDistinct", true);
            coVGrupsAux.DbLeer();
            foreach (IVSelItem i in coVGrupsAux)
            {
                bool lblnEncontrado = false;
                foreach (IVSelItem j in coVGrupsInfo)
                {
                    // Entries are merged by description, not by code. If both queries return a
                    // group described "Ventas", only the first one is kept.
                    if (i.ivstrDescripcion == j.ivstrDescripcion)
                    {//ya se cargo el grupo por atributo.
                        lblnEncontrado = true;
                        break;
                    }
                }
                if (!lblnEncontrado)
                {
                    coVGrupsInfo.Add(i);
                }
            }

            // With no approver groups, nothing is bound and mcoVGrupsRev stays null. DialogResult
            // is set to Cancel through the cancel handler.
            if (coVGrupsInfo.Count == 0)//error
            {
                CyladorMessageBox.Show(string.Format(Selriro.ZalsaVik.Resources.GlosarioToolsUi.gifGVersionableSelAprobador_SinGrupos, mivcodObj));
                miccmdCancelar_Click(null, null);
                return;
            }

            // The data source is cleared before changing ValueMember and DisplayMember, then set
            // again. A single group is preselected, which loads its users. Otherwise the index is
            // -1 so the user has to choose.
            miccboGrup.DataSource = null;
            miccboGrup.ValueMember = "ivcodGrup";
            miccboGrup.DisplayMember = "ivstrDescripcion";
            miccboGrup.DataSource = coVGrupsInfo;

            if (coVGrupsInfo.Count == 1)
                miccboGrup.SelectedIndex = 0;
            else
                miccboGrup.SelectedIndex = -1;

            //---------------------------------
            //capturando los grupos de revisores
            //---------------------------------
            mcoVGrupsRev = (IVSelCollection)Activator.CreateInstance(mitVGrups);

            // Reviewer groups use the ivblnRev flag plus the same extra filters.
            mcoVGrupsRev.coFlts.AsignarFltDirecto("ivblnRev" + mivcodObj, true);

            if (mcvcodFltAdicionalesEnGrups != null)
            {
                foreach (KeyValuePair<string, object> i in mcvcodFltAdicionalesEnGrups)
                {
                    mcoVGrupsRev.coFlts.AsignarFltDirecto(i.Key, i.Value);
                }
            }

            mcoVGrupsRev.coFlts.AsignarFltDirecto("ivblnDistinct", true);

            mcoVGrupsRev.DbLeer();

            // With no reviewer groups the Revisores tab is removed and the grid is not bound. The
            // copied reviewers are still returned through coRevisorVersions.
            if (mcoVGrupsRev.Count == 0)
            {
                mictab1.TabPages.RemoveAt(0);
                return;
            }
            //---------------------------------
            miobndRevisorVersion.DataSource = mcoVRevisorVersions;
            // ResetBindings(false) refreshes the items without signalling a schema change.
            miobndRevisorVersion.ResetBindings(false);
        }
      
        /// <summary>
        /// Returns the working list itself, so the caller sees every add and remove made in the
        /// dialog.
        /// </summary>
        public List<IRevisorVersion> coRevisorVersions
        {
            get
            {
                return mcoVRevisorVersions;
            }
        }

        /// <summary>
        /// Reading this property with no group selected shows a message box and returns null.
        /// </summary>
        public IVSelItem ioVGrup
        {
            get
            {
                if (miccboGrup.SelectedItem == null)
                {
                    CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_miccmdOk_GrupNoSel);
                    return null;
                }
                return (IVSelItem)miccboGrup.SelectedItem;
            }
        }

        /// <summary>
        /// Returns null when the checkbox is unchecked or no user is selected. A null here means
        /// the approval goes to the group alone.
        /// </summary>
        public IVSelItem ioVUsua
        {
            get
            {
                if (!micchkUsuaApro.Checked)
                    return null;
                if (miccboUsua.SelectedItem == null)
                    return null;
                return (IVSelItem)miccboUsua.SelectedItem;
            }
        }

        /// <summary>
        /// Returns null unless the checkbox is checked. Otherwise Valor is cast to short, and the
        /// text box is set to the Int16 number type.
        /// </summary>
        public short? ivnroNuevaVersion
        {
            get
            {
                if (!micchkEstablecerNroVersion.Checked)
                    return null;
                return (short)mictxtNroVersion.Valor;
            }
        }

        /// <summary>
        /// The argument is not read; the pattern from GetColorPattern is applied to this form's
        /// controls.
        /// </summary>
        public void Colorear(ColorPattern vioColorPattern)
        {
            ColorPattern.GetColorPattern().actualizarClrControles(this);
        }

        /// <summary>
        /// Returns the first conflict found and the conflicting reviewer's name, or OK with an
        /// empty name. Entries marked ivblnBorrado are skipped. For example, with reviewers [group
        /// G1], a user candidate who belongs to G1 gives ConflictoDeRedundancia and G1's name.
        /// </summary>
        private eTipoConflictoVerificacion VerificarEnRevisores(eTipoRevisorVersion vieTipo, string vivcod, out string rivnomRevisorConflictual)
        {
            IVSelCollection coVUsuasAux;
            //Recorro la coleccion de revisores actual
            foreach (IRevisorVersion i in mcoVRevisorVersions)
            {
                if (i.ieTipoRevisorVersion == vieTipo && i.ivcodRevisor == vivcod && !i.ivblnBorrado)
                {//No puedo agregar dos veces el mismo usuario.
                    rivnomRevisorConflictual = i.ivnomRevisor;
                    return eTipoConflictoVerificacion.RevisorIgualYaIngresado;
                }
            }
            //Si es la conexión está separada por grupos, tengo que verificar que los usuarios no tengan mas de un grupo compatible.
            coVUsuasAux = (IVSelCollection)Activator.CreateInstance(mitVUsuas);
            // CurrentPrincipal must be an ICyladorPrincipal, or the cast throws. In
            // group-separated connections, membership counts only through compatible connection
            // groups.
            if (((ICyladorPrincipal)System.Threading.Thread.CurrentPrincipal).ieTipoCnn == eTipoCnn.Grupo && mavcodGCnnCompatibles != null)
            {//Grupo == eTipoCadenaDeConexion.SeparadaPorGrupos, se verifican los grupos de usuario que tengan compatibilidad con este grupo.
                // The whole array is assigned as one filter value, so membership only counts
                // through the compatible connection groups.
                coVUsuasAux.coFlts.AsignarFltDirecto("UsuaGrup.ivcodGCnn", mavcodGCnnCompatibles);
            }
            //Si soy un grupo, verifico que ningún miembro de este grupo pertenezca a un subgrupo que ya es revisor en la colección.
            if (vieTipo == eTipoRevisorVersion.Grup)
            {
                foreach (IRevisorVersion i in mcoVRevisorVersions)
                {
                    if (i.ieTipoRevisorVersion == eTipoRevisorVersion.Usua && !i.ivblnBorrado)
                    {
                        // The same collection is reused for each reviewer, and each pass
                        // overwrites the previous filter values before reading again.
                        coVUsuasAux.coFlts.AsignarFltDirecto("UsuaGrup.ivcodGrup", vivcod);
                        coVUsuasAux.coFlts.AsignarFltDirecto("ivcodUsua", i.ivcodRevisor);
                        coVUsuasAux.coFlts.AsignarFltDirecto("ivblnDistinct", true);
                        coVUsuasAux.DbLeer();
                        if (coVUsuasAux.Count > 0)
                        {//error: solo uno puede ser revisor, el grupo o el correspondiente usuario.
                            rivnomRevisorConflictual = i.ivnomRevisor;
                            return eTipoConflictoVerificacion.ConflictoDeRedundancia;
                        }
                    }
                }
            }
            //Si soy un miembro del grupo, verifico que mi grupo no pertenezca a un subgrupo que ya es revisor en la colección.
            else
            {
                foreach (IRevisorVersion i in mcoVRevisorVersions)
                {
                    if (i.ieTipoRevisorVersion == eTipoRevisorVersion.Grup && !i.ivblnBorrado)
                    {
                        // This branch does not set ivblnDistinct; only whether Count is above zero
                        // matters.
                        coVUsuasAux.coFlts.AsignarFltDirecto("UsuaGrup.ivcodGrup", i.ivcodRevisor);
                        coVUsuasAux.coFlts.AsignarFltDirecto("ivcodUsua", vivcod);
                        coVUsuasAux.DbLeer();
                        if (coVUsuasAux.Count > 0)
                        {//error: solo uno puede ser revisor, el grupo o el correspondiente usuario.
                            rivnomRevisorConflictual = i.ivnomRevisor;
                            return eTipoConflictoVerificacion.ConflictoDeRedundancia;
                        }
                    }
                }
            }
            rivnomRevisorConflictual = "";
            return eTipoConflictoVerificacion.OK;
        }
        
        /// <summary>
        /// DialogResult is set to OK only after every check passes. Any return before that leaves
        /// the dialog open with the selection kept.
        /// </summary>
        private void miccmdOk_Click(object sender, EventArgs e)
        {
            if (miccboGrup.SelectedItem == null)
            {
                CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_GrupNoSeleccionado);
                miccboGrup.Focus();
                return;
            }


            string lstrnomRevisorConflictual;
            eTipoConflictoVerificacion lieRetVerif;
            if (micchkUsuaApro.Checked)
            {
                if (miccboUsua.SelectedItem == null)
                {
                    CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_UsuaNoSeleccionado);
                    miccboUsua.Focus();
                    return;
                }

                // The key is compared with "as string", so a key that is not a string becomes null
                // and never equals the requesting user's code.
                if (((IVSelItem)miccboUsua.SelectedItem).aoKeys[0] as string == mivcodUsuaAut)
                {
                    CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_UsuaSelIgualAAut);
                    miccboUsua.Focus();
                    return;
                }

                // ioVUsua cannot be null here, because the checkbox is checked and SelectedItem
                // was checked above.
                lieRetVerif = VerificarEnRevisores( eTipoRevisorVersion.Usua , ioVUsua.aoKeys[0] as string, out lstrnomRevisorConflictual);
                switch (lieRetVerif)
                {
                    case eTipoConflictoVerificacion.ConflictoDeRedundancia:
                        CyladorMessageBox.Show(string.Format(Properties.Resources.gifGVersionableSelAprobador_ErrorAproUsuaYaTieneGrupoCompatible, ioVUsua.ivstrDescripcion, lstrnomRevisorConflictual));
                        return;
                    case eTipoConflictoVerificacion.RevisorIgualYaIngresado:
                        CyladorMessageBox.Show(string.Format(Properties.Resources.gifGVersionableSelAprobador_ErrorAproUsuaYaEstaComoRevisor, ioVUsua.ivstrDescripcion));
                        return;
                }
            }
            else
            {
                // ioVGrup has no message path here, because the empty selection was already
                // rejected above.
                IVSelItem loVSelItem = ioVGrup;
                int liciGrup = 0;
                if (loVSelItem.aoKeys.Length > 1)
                {
                    for (int i = 0; i < loVSelItem.aoKeys.Length; i++)
                    {
                        if (loVSelItem.avstrKeyNames[i] == "ivcodGrup")
                        {
                            liciGrup = i;
                            break;
                        }
                    }
                }
                lieRetVerif = VerificarEnRevisores( eTipoRevisorVersion.Grup , loVSelItem.aoKeys[liciGrup] as string, out lstrnomRevisorConflictual);
                switch (lieRetVerif)
                {
                    case eTipoConflictoVerificacion.ConflictoDeRedundancia:
                        CyladorMessageBox.Show(string.Format(Properties.Resources.gifGVersionableSelAprobador_ErrorAproGrupYaTieneUsuaCompatible, lstrnomRevisorConflictual, ioVGrup.ivstrDescripcion));
                        return;
                    case eTipoConflictoVerificacion.RevisorIgualYaIngresado:
                        CyladorMessageBox.Show(string.Format(Properties.Resources.gifGVersionableSelAprobador_ErrorAproGrupoYaEstaComoRevisor1, ioVGrup.ivstrDescripcion));
                        return;
                }
            }
            DialogResult = DialogResult.OK;
        }
        
        /// <summary>
        /// Also called from ActualizarInfo with null arguments.
        /// </summary>
        private void miccmdCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        
        /// <summary>
        /// Reloads the shared user collection for the selected group. It filters by the ivcodGrup
        /// key, by ivblnDistinct and, for group-separated connections, by the compatible connection
        /// groups, then sorts by ivnomUsua.
        /// </summary>
        private void miccboGrup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (miccboGrup.SelectedItem == null)
                return;
            // Filters are reset first so that no earlier group's values carry over.
            mcoVUsuas.coFlts.ReSet();

            IVSelItem loVSelItem = miccboGrup.SelectedItem as IVSelItem;
            int liciGrup = 0;
            if (loVSelItem.aoKeys.Length > 1)
            {
                for (int i = 0; i < loVSelItem.aoKeys.Length; i++)
                {
                    if (loVSelItem.avstrKeyNames[i] == "ivcodGrup")
                    {
                        liciGrup = i;
                        break;
                    }
                }
            }

            // The key object is passed as it is, without a string cast.
            mcoVUsuas.coFlts.AsignarFltDirecto("UsuaGrup.ivcodGrup", loVSelItem.aoKeys[liciGrup]);


            mcoVUsuas.coFlts.AsignarFltDirecto("ivblnDistinct", true);
            if (((ICyladorPrincipal)System.Threading.Thread.CurrentPrincipal).ieTipoCnn == eTipoCnn.Grupo && mavcodGCnnCompatibles != null)
            {//Grupo == eTipoCadenaDeConexion.SeparadaPorGrupos
                mcoVUsuas.coFlts.AsignarFltDirecto("UsuaGrup.ivcodGCnn", mavcodGCnnCompatibles);
            }

            mcoVUsuas.DbLeer();
            mcoVUsuas.Ordenar("ivnomUsua", ListSortDirection.Ascending);
            if (mcoVUsuas.Count == 0)
            {//error: el grupo no tiene usuarios.
                CyladorMessageBox.Show(string.Format(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_SinUsuasDeGrupo, loVSelItem.aoKeys[liciGrup]));
                // When the group has no users, the combo is unbound and unchecking the box hides
                // it through micchkUsuaApro_CheckedChanged.
                miccboUsua.DataSource = null;
                micchkUsuaApro.Checked = false;
                return;
            }
            //mcoVUsua cargada
            miccboUsua.DataSource = null;
            miccboUsua.ValueMember = "ivcodUsua";
            miccboUsua.DisplayMember = "ivnomUsua";
            // Bound directly to mcoVUsuas. A single user is auto-selected; otherwise the user has
            // to choose.
            miccboUsua.DataSource = mcoVUsuas;

            if (mcoVUsuas.Count == 1)
                miccboUsua.SelectedIndex = 0;
            else
                miccboUsua.SelectedIndex = -1;
        }

        private void micchkUsuaApro_CheckedChanged(object sender, EventArgs e)
        {
            // Only visibility changes. The selected user stays in place, but ioVUsua ignores it
            // while the box is unchecked.
            miccboUsua.Visible = micchkUsuaApro.Checked;
        }

        private void micchkEstablecerNroVersion_CheckedChanged(object sender, EventArgs e)
        {
            // Only visibility changes. ivnroNuevaVersion reads the value only while the box is
            // checked.
            mictxtNroVersion.Visible = micchkEstablecerNroVersion.Checked;
        }

        /// <summary>
        /// The picker's IniciarInfo may already set Cancel when there is nothing to offer, so the
        /// picker is not shown in that case. After the picker closes, the choice is checked with
        /// VerificarEnRevisores and added with revision number 0.
        /// </summary>
        private void miccmdRevisorAdd_Click(object sender, EventArgs e)
        {
            if (mifSelRevisor == null)
            {
                mifSelRevisor = new gifGVersionableSelRevisor();
            }

            mifSelRevisor.IniciarInfo(mcoVGrupsRev, mivcodUsuaAut, mavcodGCnnCompatibles, mcoVUsuas);
            //Si no hay ningún revisor para cargar.
            if (mifSelRevisor.DialogResult == DialogResult.Cancel)
                return;
            mifSelRevisor.ShowDialog();
            if (mifSelRevisor.DialogResult == DialogResult.Cancel)
                return;

            BindingList<IRevisorVersion> loRetList;

            try
            {
                string lstrRetRevisorConflictual;
                eTipoConflictoVerificacion lieRetVerif;
                if (mifSelRevisor.ioVUsua != null)
                {
                    // A conflict shows a message and returns inside the try, which also skips the
                    // grid refresh at the end.
                    lieRetVerif = VerificarEnRevisores( eTipoRevisorVersion.Usua , (string)mifSelRevisor.ioVUsua.aoKeys[0], out lstrRetRevisorConflictual);
                    switch (lieRetVerif)
                    {
                        case eTipoConflictoVerificacion.ConflictoDeRedundancia:
                            CyladorMessageBox.Show(string.Format(Properties.Resources.gifGVersionableSelAprobador_ErrorUsuaYaTieneGrupoCompatible, mifSelRevisor.ioVUsua.ivstrDescripcion, lstrRetRevisorConflictual));
                            return;
                        case eTipoConflictoVerificacion.RevisorIgualYaIngresado:
                            CyladorMessageBox.Show(Properties.Resources.gifGVersionableSelAprobador_RevisorExistente);
                            return;
                    }
                    /*no hay revisor conflictivo...*/
                    mcoVRevisorVersions.Add(
                        new RevisorVersion(
                            0,//ivnroRevision
                            eTipoRevisorVersion.Usua,
                            (string)mifSelRevisor.ioVUsua.GetType().GetProperty("ivcodUsua").GetValue(mifSelRevisor.ioVUsua, null),
                            (string)mifSelRevisor.ioVUsua.GetType().GetProperty("ivnomUsua").GetValue(mifSelRevisor.ioVUsua, null)));
                }
                else
                {
                    // The ivcodGrup key position is searched the same way as in the approver
                    // combo; the default is key 0.
                    int liciGrup = 0;
                    if (mifSelRevisor.ioVGrup.aoKeys.Length > 1)
                    {
                        for (int i = 0; i < mifSelRevisor.ioVGrup.aoKeys.Length; i++)
                        {
                            if (mifSelRevisor.ioVGrup.avstrKeyNames[i] == "ivcodGrup")
                            {
                                liciGrup = i;
                                break;
                            }
                        }
                    }
                    
                    lieRetVerif = VerificarEnRevisores(eTipoRevisorVersion.Grup, (string)mifSelRevisor.ioVGrup.aoKeys[liciGrup], out lstrRetRevisorConflictual);
                    switch (lieRetVerif)
                    {
                        case eTipoConflictoVerificacion.ConflictoDeRedundancia:
                            CyladorMessageBox.Show(string.Format(Properties.Resources.gifGVersionableSelAprobador_ErrorGrupYaTieneUsuaCompatible, lstrRetRevisorConflictual, mifSelRevisor.ioVGrup.ivstrDescripcion));
                            return;
                        case eTipoConflictoVerificacion.RevisorIgualYaIngresado:
                            CyladorMessageBox.Show(Properties.Resources.gifGVersionableSelAprobador_RevisorExistente);
                            return;
                    }
                    //no hay revisor conflictivo...
                    mcoVRevisorVersions.Add(
                        new RevisorVersion(
                            0,//ivnroRevision
                            eTipoRevisorVersion.Grup,
                            (string)mifSelRevisor.ioVGrup.GetType().GetProperty("ivcodGrup").GetValue(mifSelRevisor.ioVGrup, null),
                            (string)mifSelRevisor.ioVGrup.GetType().GetProperty("ivnomGrup").GetValue(mifSelRevisor.ioVGrup, null)));
                }
            }
            catch (SecurityException)
            {
                CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_AddRevisorSecurityExeption);
            }
            catch (BrObjetoHijoExistenteException)
            {
                CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_AddRevisorExistente);
            }
            catch (BrVersionRevUsuaDeGrupExistenteException ex)
            {
                CyladorMessageBox.Show(string.Format(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_AddRevisorGrupDeUsuaCargado, ex.Data["ivnomGrup"]));
            }
            catch (BrVersionRevGrupExisteUsuaDelMismoGrupException ex)
            {
                CyladorMessageBox.Show(string.Format(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_AddRevisorUsuaDeGrupCargado, ex.Data["ivnomUsua"], ex.Data["ivnomGrup"]));
            }

            // BindingList wraps the list without copying it, so the grid and coRevisorVersions
            // share the same items.
            loRetList = new BindingList<IRevisorVersion>(mcoVRevisorVersions);
            miobndRevisorVersion.DataSource = loRetList;
            miobndRevisorVersion.ResetBindings(false);
        }

        /// <summary>
        /// Removes the current entry from the list by reference. The entry is taken out completely
        /// rather than marked ivblnBorrado. The grid is then bound again, and any exception is
        /// shown as a message.
        /// </summary>
        private void miccmdRevisorRemove_Click(object sender, EventArgs e)
        {
            BindingList<IRevisorVersion> loRetList;
            try
            {
                if (miobndRevisorVersion.Current == null)
                    return;
                mcoVRevisorVersions.Remove(miobndRevisorVersion.Current as IRevisorVersion);
                loRetList = new BindingList<IRevisorVersion>(mcoVRevisorVersions);
                miobndRevisorVersion.DataSource = loRetList;
                miobndRevisorVersion.ResetBindings(false);
            }
            catch (Exception ex)
            {
                CyladorMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Draws a red horizontal line through the middle of each row whose reviewer has
        /// ivblnBorrado set. The row index is used directly on mcoVRevisorVersions, so the grid
        /// rows must stay in list order.
        /// </summary>
        private void micgrd1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            IRevisorVersion loRevisorVersion = mcoVRevisorVersions[e.RowIndex];
            if (loRevisorVersion.ivblnBorrado)
            {
                using (Pen linePen = new Pen(Color.Red, 1))
                {
                    // For row bounds at Y=50 with Height=22, the line runs at y=61 from X to
                    // X+Width.
                    e.Graphics.DrawLine(linePen,
                        e.RowBounds.Location.X,
                        e.RowBounds.Location.Y + (e.RowBounds.Height / 2),
                        e.RowBounds.Location.X +
                        e.RowBounds.Width,
                        e.RowBounds.Location.Y + (e.RowBounds.Height / 2));
                }
            }
        }
    }
}
