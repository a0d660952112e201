/*
 * Modal dialog that lets the user choose which revision of a versioned object to work on: a blank
 * new draft (optionally cloned from an existing object), a new revision of an existing object,
 * their own drafts, drafts waiting for approval or review, rejected drafts, or the current or a
 * historic revision. The constructor derives role names from the collection type and object code,
 * and fills the mode combo only with the modes those roles allow. Changing the combo brings one of
 * four overlapping panels to the front and reads data through the shared collection mcoVs,
 * re-filtering it each time. OK stores the choice in mieTipoDeVersionableSeleccionado and mioV,
 * which callers read through ieTipoDeVersionableSeleccionado and ioV once the dialog returns.
 */
using Selriro.ZalsaVik.Resources;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Selriro.ZalsaVik
{
  public partial class gifGVersionableSel : Form, IColorable
  {

    #region Privados ------------------------------------------------------------------------------
    /// <summary>
    /// Selector dialog created on first use and reused by the new-revision, clone and
    /// current/historic buttons; each opens it with ShowDialog and reads its ioVSelItem only after
    /// OK.
    /// </summary>
    private gifGSel2 mifSel = null;
    /// <summary>
    /// User collection passed in by the caller, filtered by ivcodUsua to turn an author code into a
    /// display description, with the raw code used when nothing is found.
    /// </summary>
    private IVSelCollection mcoVUsuas;
    /// <summary>
    /// Revision chosen on OK; ioV returns it, and ResetInfo reuses it to reload the
    /// current/historic view.
    /// </summary>
    private IVSelItemVersionable mioV = null;
    /// <summary>
    /// One collection instance reused for every versioned read; each use resets its filters first,
    /// so a list bound straight to it changes on the next read.
    /// </summary>
    private IVSelCollectionVersionable mcoVs = null;
    /// <summary>
    /// Collection type given to the constructor; fresh instances of it feed the selector dialog.
    /// </summary>
    private Type mitVs = null;
    /// <summary>
    /// Starts as SeleccionCancelada so closing the form without OK reports a cancelled choice.
    /// </summary>
    private eTipoDeVersionableSeleccionado mieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.SeleccionCancelada;

    private string mivstrLngNomObj = null;

    /// <summary>
    /// Kinds of combo entry; the order shown in the combo comes from the constructor's Add calls,
    /// not from this declaration.
    /// </summary>
    private enum meCboItemTipo
    {
      Nuevo,
      NuevoDeExistente,
      BorradorExistente,
      EsperandoApro,
      Rechazado,
      VigenteHistorico
    }
    /// <summary>
    /// Combo row pairing a kind with its caption; DisplayMember and ValueMember name the ivstr and
    /// ieCboItemTipo properties as strings, so renaming them breaks the binding.
    /// </summary>
    private class misCboItem
    {
      private string mivstr;
      private meCboItemTipo mieTipo;

      public misCboItem( meCboItemTipo vieTipo, string vivstr)
      {
        mieTipo = vieTipo;
        mivstr = vivstr;
      }
      public meCboItemTipo ieCboItemTipo
      {
        get { return mieTipo; }
      }
      public string ivstr
      {
        get { return mivstr; }
      }
    }
    /// <summary>
    /// Data source of miccbo1, built once in the constructor.
    /// </summary>
    List<misCboItem> mcqCboItems = null;
    #endregion



    /// <summary>
    /// Computes the user's roles before InitializeComponent, then builds the combo entries from
    /// them: authors get Nuevo, NuevoDeExistente, BorradorExistente and Rechazado; anyone with any
    /// role also gets EsperandoApro; everyone gets VigenteHistorico, so the list is never empty.
    /// The non-null check on vcoVUsuas runs only in debug builds.
    /// </summary>
    public gifGVersionableSel(string vivcodObj, string vivstrLngNomObj, string vivstrPrefijoPermiso, Type vitDeLaColeccionDeObjVs, IVSelCollection vcoVUsuas)
    {
      #region Auto namespace
      string sNamespace = "";

      // Keeps the namespace from its first "gin" up to and including the next dot, e.g.
      // "Abc.ginVentas.Sub" gives "ginVentas." and "Abc.ginVentas" also gives "ginVentas."; a
      // namespace without "gin" gives an empty prefix.
      if (vitDeLaColeccionDeObjVs.Namespace.Contains("gin"))
      {
        sNamespace = vitDeLaColeccionDeObjVs.Namespace;
        sNamespace = sNamespace.Substring(sNamespace.IndexOf("gin"));
        if (sNamespace.Contains("."))
        {
          sNamespace = sNamespace.Substring(0, sNamespace.IndexOf(".") + 1);
        }
        else { sNamespace = sNamespace + "."; }
      }
      #endregion


      // With prefix "ginVentas.", code "PRD" and a null permission prefix this is "ginVentas.PRD",
      // so the author role checked below is "U-ginVentas.PRD.Abm".
      string vstrTipo = String.Format("{0}{1}{2}", sNamespace, vivcodObj, vivstrPrefijoPermiso ?? "");

      bool blnEsAprobador = false;
      bool blnEsRevisor = false;
      bool blnEsAutor = false;

      // The current thread principal must implement ICyladorPrincipal. Role checks depend on the
      // connection type: RolesAUsuas counts connections granted the role, otherwise IsInRole is
      // used. AbmApro makes the user both author and approver.
      Selriro.MileVex.UiBrDc.ICyladorPrincipal dp = System.Threading.Thread.CurrentPrincipal as Selriro.MileVex.UiBrDc.ICyladorPrincipal;
      if (dp.ieTipoCnn == Selriro.MileVex.UiBrDc.eTipoCnn.RolesAUsuas)
      {
        blnEsAutor = (dp.cvcodGCnnsForRole(string.Format("U-{0}.Abm", vstrTipo)).Length > 0) ||
                     (dp.cvcodGCnnsForRole(string.Format("U-{0}.AbmApro", vstrTipo)).Length > 0);
        blnEsRevisor = (dp.cvcodGCnnsForRole(string.Format("U-{0}.Rev", vstrTipo)).Length > 0);
        blnEsAprobador = (dp.cvcodGCnnsForRole(string.Format("U-{0}.Apro", vstrTipo)).Length > 0) ||
                         (dp.cvcodGCnnsForRole(string.Format("U-{0}.AbmApro", vstrTipo)).Length > 0);
      }
      else
      {
        blnEsAutor = dp.IsInRole(string.Format("U-{0}.Abm", vstrTipo)) ||
                     dp.IsInRole(string.Format("U-{0}.AbmApro", vstrTipo));
        blnEsRevisor = dp.IsInRole(string.Format("U-{0}.Rev", vstrTipo));
        blnEsAprobador = dp.IsInRole(string.Format("U-{0}.Apro", vstrTipo)) ||
                         dp.IsInRole(string.Format("U-{0}.AbmApro", vstrTipo));
      }


      InitializeComponent();

      // Colours are applied as soon as the controls exist, before texts and data are set.
      this.Colorear(ColorPattern.GetColorPattern());


      this.micchkClon.Text = Properties.Resources.gifGVersionableSel_chkClon;
      this.miclbl3.Text = Properties.Resources.gifGVersionableSel_nuevoBorrador;

      mitVs = vitDeLaColeccionDeObjVs;
      // The created instance must implement both collection interfaces; otherwise the cast throws
      // InvalidCastException.
      mcoVs = (IVSelCollectionVersionable)(IVSelCollection)Activator.CreateInstance(mitVs);
      mivstrLngNomObj = vivstrLngNomObj;
      System.Diagnostics.Debug.Assert(vcoVUsuas != null);
      this.mcoVUsuas = vcoVUsuas;

      mcqCboItems = new List<misCboItem>();
      if (blnEsAutor)
      {
        mcqCboItems.Add(new misCboItem(meCboItemTipo.Nuevo, GlosarioToolsUi.ginGVersionableSel_miccbo1_new));
        mcqCboItems.Add(new misCboItem(meCboItemTipo.NuevoDeExistente, string.Format(GlosarioToolsUi.ginGVersionableSel_miccbo1_old, mivstrLngNomObj)));
        mcqCboItems.Add(new misCboItem(meCboItemTipo.BorradorExistente, GlosarioToolsUi.ginGVersionableSel_miccbo1_futold));
        mcqCboItems.Add(new misCboItem(meCboItemTipo.Rechazado, GlosarioToolsUi.ginGVersionableSel_miccbo1_Rechazado));
      }
      if(blnEsAprobador || blnEsAutor || blnEsRevisor)
      {
        mcqCboItems.Add(new misCboItem(meCboItemTipo.EsperandoApro, GlosarioToolsUi.ginGVersionableSel_miccbo1_EsperandoApro));
      }
      mcqCboItems.Add(new misCboItem(meCboItemTipo.VigenteHistorico, GlosarioToolsUi.ginGVersionableSel_miccbo1_VigenteOHistorico));

      // Member names are set before DataSource so the combo shows captions and returns the enum as
      // SelectedValue, which every handler casts to meCboItemTipo.
      miccbo1.DisplayMember = "ivstr";
      miccbo1.ValueMember = "ieCboItemTipo";
      miccbo1.DataSource = mcqCboItems;
      

      // Users with none of the three roles get no visible combo and stay on its only entry,
      // VigenteHistorico.
      miccbo1.Visible = (blnEsAprobador || blnEsAutor || blnEsRevisor );
      micchkVerBorradoresDeMiAutoria.Visible = blnEsAutor;
      // Only approvers and reviewers get an initial state, which the switch maps to EsperandoApro,
      // so a reviewer opens on the waiting list while an author without those roles stays on the
      // first entry, Nuevo.
      eEstadoVersion? ieEdo = null;
      if (blnEsAprobador || blnEsRevisor) ieEdo = eEstadoVersion.BorradorEsperandoAprobacion;
      if(ieEdo.HasValue)
      {
        switch (ieEdo)
        {
          case eEstadoVersion.Borrador:
            miccbo1.SelectedValue = meCboItemTipo.BorradorExistente;
            break;
          case eEstadoVersion.BorradorEsperandoAprobacion:
            miccbo1.SelectedValue = meCboItemTipo.EsperandoApro;
            break;
          case eEstadoVersion.BorradorRechazado:
            miccbo1.SelectedValue = meCboItemTipo.Rechazado;
            break;
          case eEstadoVersion.Vigente:
          case eEstadoVersion.Historica:
            miccbo1.SelectedValue = meCboItemTipo.VigenteHistorico;
            break;
        }
      }
    }

    /// <summary>
    /// Public refresh of the current mode: current/historic re-reads the last chosen revision's
    /// object, new-from-existing clears the pick and its labels, and the draft modes re-query the
    /// grid; Nuevo keeps its state.
    /// </summary>
    public void ResetInfo()
    {
      switch ((meCboItemTipo)miccbo1.SelectedValue)
      {
        case meCboItemTipo.Nuevo: return;
        case meCboItemTipo.VigenteHistorico:
          if (this.mioV != null) this.ActualizarHstVig(this.mioV);
          break;
        case meCboItemTipo.NuevoDeExistente:
          mioV = null;
          this.miclblNuevo.Tag = null;
          this.miclblNuevo.Text = "";
          this.miclblNomObj.Text = "";
          break;
        default:
          ActualizarFutExistente();
          break;
      }
    }

    /// <summary>
    /// Every mode hides the export button first and only the draft grid modes show it again. The
    /// four panels share one position and size, so BringToFront decides which one is visible. The
    /// two selection modes open the selector automatically while their label has no Tag.
    /// </summary>
    private void miccbo1_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.miccmdOut.Visible = false;
      switch ((meCboItemTipo)miccbo1.SelectedValue)
      {
        case meCboItemTipo.Nuevo:
          micpnlNuevo.BringToFront();
          micpnlNuevo.Refresh();
          break;
        case meCboItemTipo.NuevoDeExistente: //nuevo de existente
          micpnlSelNuevoDeExistente.BringToFront();
          // Passes the new-revision button as sender because miccmdSelProdNuevo_Click branches on
          // the sender's Name.
          if (miclblNuevo.Tag == null) miccmdSelProdNuevo_Click(this.miccmdSelParaNuevaRevision, null);
          break;
        case meCboItemTipo.VigenteHistorico: //vigente o hist
          micpnlVigenteOHistorico.BringToFront();
          if (miclblNomObj.Tag == null) miccmdSelProd_Click(null, null);
          break;
        default: //borrador existente
          micpnlFutExistente.BringToFront();
          this.ActualizarFutExistente();
          this.miccmdOut.Visible = true;
          break;
      }
    }


    public eTipoDeVersionableSeleccionado ieTipoDeVersionableSeleccionado
    {
      get { return mieTipoDeVersionableSeleccionado; }
    }

    /// <summary>
    /// In Nuevo mode returns the cloned source only for a clone choice and null for a blank draft;
    /// every other mode throws ApplicationException while no revision has been stored, so it is
    /// meant to be read after DialogResult.OK.
    /// </summary>
    public IVSelItemVersionable ioV
    {
      get
      {
        if ((meCboItemTipo)miccbo1.SelectedValue == meCboItemTipo.Nuevo)
        {
          if (mieTipoDeVersionableSeleccionado == eTipoDeVersionableSeleccionado.BorradorNuevoClonDeExistente)
            return this.mioV;
          else return null;
        }
        else
        {
          if (this.mioV == null) { throw new ApplicationException(String.Format(GlosarioToolsUi.ginGVersionableSel_miccmdOk_ObjNotSel, this.mivstrLngNomObj)); }
          return this.mioV;
        }
      }
    }

    #region botones y combos ----------------------------------------------------


    /// <summary>
    /// Shared by the new-revision button and the clone button, told apart by the sender's Name; any
    /// other sender takes the clone branch. Cancelling the selector changes nothing.
    /// </summary>
    private void miccmdSelProdNuevo_Click(object sender, EventArgs e)
    {
      if (mifSel == null)
      {
        mifSel = new gifGSel2((IVSelCollection)Activator.CreateInstance(this.mitVs));
      }

      mifSel.ShowDialog();
      if (mifSel.DialogResult == DialogResult.OK)
      {
        if ((sender as Control).Name == "miccmdSelParaNuevaRevision")
        {
          // Filters the versioned collection by each key of the picked object; keys are cast to
          // string, so a non-string key throws InvalidCastException.
          mcoVs.coFlts.ReSet();
          IVSelItemVersionable o = mifSel.ioVSelItem as IVSelItemVersionable;
          for (int ii = 0; ii < o.aoKeys.Length; ii++)
          {
            mcoVs.coFlts.AsignarFltDirecto(o.avstrKeyNames[ii], (string)o.aoKeys[ii]);
          }
          // Reads the object's current revision first to decide whether the user must confirm.
          mcoVs.DbLeerVersion(UiBrDc.eTiempoDeVersion.Vigente);

          // A current revision exists: its description, author, state name and local start time
          // are shown and the user is asked to continue; No returns with the label and Tag
          // untouched.
          if (mcoVs.Count > 0)
          {
            o = mcoVs[0] as IVSelItemVersionable;
            mcoVUsuas.coFlts.ReSet();
            mcoVUsuas.coFlts.AsignarFltDirecto("ivcodUsua", o.ivcodUsuaAut);
            mcoVUsuas.DbLeer();
            string vistrUsuario;
            // Uses the raw author code when the user lookup finds nothing.
            if (mcoVUsuas.Count > 0) vistrUsuario = (mcoVUsuas[0] as IVSelItem).ivstrDescripcion; else vistrUsuario = o.ivcodUsuaAut;

            if (CyladorMessageBox.Show(String.Format(GlosarioToolsUi.ginGVersionableSel_miccmdSelNuevo_ConBorrador,
              new object[] { o.ivstrDescripcion,
                vistrUsuario,
                VeEstadoVersions.coVeEstadoVersions[o.ieEstadoVersion].ivnom,
                o.ivdtuIni.ToLocalTime(),
                Environment.NewLine }),"", MessageBoxButtons.YesNo)==DialogResult.No)
            {
              return;
            }
          }
          else
          {
            // No current revision: tries current and past, and if that is empty too, past only,
            // sorted by ivnroVersion descending so index 0 is the latest, e.g. versions 1, 3, 2
            // become 3, 2, 1 and version 3 is offered.
            mcoVs.DbLeerVersion(UiBrDc.eTiempoDeVersion.VigenteYPasado);
            if (mcoVs.Count == 0)
            {
              mcoVs.DbLeerVersion(UiBrDc.eTiempoDeVersion.Pasado);
              mcoVs.Ordenar("ivnroVersion", ListSortDirection.Descending);
            }
          }
          // The Tag holds the base revision that OK copies into mioV for BorradorNuevoDeExistente.
          miclblNuevo.Text = (mcoVs[0] as IVSelItemVersionable).ivstrDescripcion;
          miclblNuevo.Tag = mcoVs[0];
        }
        else
        {
          // Clone branch: the item comes straight from the selector, and checking micchkClon shows
          // the clone button and label through its handler.
          miclblClon.Text = (mifSel.ioVSelItem as IVSelItemVersionable).ivstrDescripcion;
          miclblClon.Tag = mifSel.ioVSelItem;
          micchkClon.Checked = true;
        }
      }
    }

    //combo de 3 items, de lo q no es ni nuevo, ni nuevo existente, ni hist/vigente
    private void ActualizarFutExistente()
    {
      mcoVs.coFlts.ReSet();
      // Detaches the grid before the collection is re-read; modes without a case here leave the
      // grid empty.
      this.miobndVRtf.DataSource = null;
      switch ((meCboItemTipo)miccbo1.SelectedValue)
      {
        case meCboItemTipo.BorradorExistente:
          // Own drafts, filtered by the current principal's identity name as author.
          mcoVs.coFlts.AsignarFltDirecto("ivcodUsuaAut", System.Threading.Thread.CurrentPrincipal.Identity.Name);
          mcoVs.coFlts.AsignarFltDirecto("ieEstadoVersion", (short)eEstadoVersion.Borrador);
          mcoVs.DbLeerVersion(UiBrDc.eTiempoDeVersion.Vigente);
          this.miobndVRtf.DataSource = mcoVs;
          break;
        case meCboItemTipo.EsperandoApro:
          // Results go into a separate list because mcoVs is reset and re-read in between, which
          // would replace the first result set. The first read gets drafts waiting for approval
          // where the user is approver, or author when the checkbox is on.
          List<IVSelItemVersionable> lstVersionables = new List<IVSelItemVersionable>();
          if (micchkVerBorradoresDeMiAutoria.Checked) mcoVs.coFlts.AsignarFltDirecto("ivcodUsuaAut", System.Threading.Thread.CurrentPrincipal.Identity.Name); 
          else mcoVs.coFlts.AsignarFltDirecto("ivcodAprobador", System.Threading.Thread.CurrentPrincipal.Identity.Name);
          mcoVs.coFlts.AsignarFltDirecto("ieEstadoVersion", (short)eEstadoVersion.BorradorEsperandoAprobacion);
          mcoVs.DbLeerVersion(UiBrDc.eTiempoDeVersion.Vigente);
          foreach (IVSelItemVersionable v in mcoVs) lstVersionables.Add(v);
          mcoVs.coFlts.ReSet();
          //los que nunca revise
          if (micchkVerBorradoresDeMiAutoria.Checked) mcoVs.coFlts.AsignarFltDirecto("ivcodUsuaAut", System.Threading.Thread.CurrentPrincipal.Identity.Name);
          else
          {
            // Second read: drafts waiting for review assigned to this reviewer and not yet
            // reviewed, or again the user's own when the checkbox is on.
            mcoVs.coFlts.AsignarFltDirecto("ivcodRevisor", System.Threading.Thread.CurrentPrincipal.Identity.Name);
            mcoVs.coFlts.AsignarFltDirecto("ivblnRevisado", false);
          }
          mcoVs.coFlts.AsignarFltDirecto("ieEstadoVersion", (short)eEstadoVersion.BorradorEsperandoRevision);
          mcoVs.DbLeerVersion(UiBrDc.eTiempoDeVersion.Vigente);
          foreach (IVSelItemVersionable v in mcoVs) lstVersionables.Add(v);
          // The grid lists the approval rows first, then the review rows.
          this.miobndVRtf.DataSource = lstVersionables;
          break;
        case meCboItemTipo.Rechazado:
          // Own rejected drafts, filtered like BorradorExistente but by the rejected state.
          mcoVs.coFlts.AsignarFltDirecto("ivcodUsuaAut", System.Threading.Thread.CurrentPrincipal.Identity.Name);
          mcoVs.coFlts.AsignarFltDirecto("ieEstadoVersion", (short)eEstadoVersion.BorradorRechazado);
          mcoVs.DbLeerVersion(UiBrDc.eTiempoDeVersion.Vigente);
          this.miobndVRtf.DataSource = mcoVs;
          break;
      }

    }

    //de doble click en la grilla esta prueba
    private void micgrd1_DoubleClick(object sender, EventArgs e)
    {
      // A double-click behaves exactly like OK, including its validation messages.
      miccmdOk_Click(sender, e);
    }

    //la grilla no esta linkeada siempre a la misma bindingsrc asi q acomoda los campos para q se vean bien.
    private void micgrd1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // The state column is hidden in the designer but still formatted: the enum value is replaced
      // by its display name.
      if (micgrd1.Columns[e.ColumnIndex].Name.Equals("ivstrEstado"))
      {
        e.Value = VeEstadoVersions.coVeEstadoVersions[(eEstadoVersion)e.Value].ivnom;
      }
      // The description column has no DataPropertyName, so its text comes from the bound item at
      // the same row; the Count check skips rows beyond the source.
      if (micgrd1.Columns[e.ColumnIndex].Name.Equals("ivstrDescripcion"))
      {
        if (this.miobndVRtf.Count > e.RowIndex)
        {
          e.Value = (this.miobndVRtf[e.RowIndex] as Selriro.MileVex.UiBr.IVSelItem).ivstrDescripcion;
        }
      }

    }

    private void micchkVerBorradoresDeMiAutoria_CheckedChanged(object sender, EventArgs e)
    {
      // Switches the waiting list between approver/reviewer queues and the user's own drafts.
      this.ActualizarFutExistente();
    }

    //si hace OK en el form
    private void miccmdOk_Click(object sender, EventArgs e)
    {
      // Each mode checks its own selection, shows a message and returns without closing when
      // nothing is chosen; only a complete choice sets DialogResult OK, which closes the modal
      // form.
      switch ((meCboItemTipo)miccbo1.SelectedValue)
      {
        case meCboItemTipo.Nuevo:
          // A clone needs both the checkbox and a picked item; otherwise a blank draft is chosen.
          if (this.micchkClon.Checked && this.miclblClon.Tag != null)
          {
            mieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.BorradorNuevoClonDeExistente;
            mioV = (IVSelItemVersionable)this.miclblClon.Tag;
          }
          else
          {
            mieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.BorradorNuevoVacio;
          }
          break;
        case meCboItemTipo.NuevoDeExistente:
          if (miclblNuevo.Tag == null)
          {
            CyladorMessageBox.Show(String.Format(GlosarioToolsUi.ginGVersionableSel_miccmdOk_NotSel, this.mivstrLngNomObj));
            return;
          }
          mieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.BorradorNuevoDeExistente;
          mioV = (IVSelItemVersionable)miclblNuevo.Tag;
          break;
        case meCboItemTipo.VigenteHistorico:
          // Options are checked in turn: current, then pending, then historic. A historic pick
          // indexes the list in miccboHsts.Tag, whose order matches the combo captions.
          if (micoptVig.Checked) mioV = micoptVig.Tag as IVSelItemVersionable;
          else if (micoptFut.Checked) mioV = micoptFut.Tag as IVSelItemVersionable;
          else
          {
            if (miccboHsts.SelectedIndex == -1)
            {
              CyladorMessageBox.Show(String.Format(GlosarioToolsUi.ginGVersionableSel_miccmdOk_NotSel , this.mivstrLngNomObj));
              return;
            }
            mioV = (miccboHsts.Tag as IList<IVSelItemVersionable>)[miccboHsts.SelectedIndex];
          }
          mieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.VigenteOHistorico;
          break;
        default:
          if (micgrd1.CurrentRow == null)
          {
            CyladorMessageBox.Show(String.Format(GlosarioToolsUi.ginGVersionableSel_miccmdOk_NotSel, this.mivstrLngNomObj));
            return;
          }
          mieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.BorradorExistente;
          // The current grid row's index selects the item from the binding source.
          mioV = (IVSelItemVersionable)miobndVRtf[micgrd1.CurrentRow.Index];
          break;
      }
      this.DialogResult = DialogResult.OK;
    }

    //si hace cancelar
    private void miccmdCancelar_Click(object sender, EventArgs e)
    {
      // Records cancellation before closing, replacing any earlier choice.
      mieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.SeleccionCancelada;
      DialogResult = DialogResult.Cancel;
    }
    #endregion --------------------------------------------------------






    //IColorable
    #region IColorable ----------------------------------------------------
    public void Colorear(ColorPattern vioColorPattern)
    {
      // Applies the pattern returned by ColorPattern.GetColorPattern() to this form's controls.
      ColorPattern.GetColorPattern().actualizarClrControles(this);
    }
    #endregion --------------------------------------------------------







    #region Vigente/Historico ----------------------------------------------------

    /// <summary>
    /// Opens the shared selector and rebuilds the current/historic options for the picked object;
    /// cancelling leaves the panel as it was.
    /// </summary>
    private void miccmdSelProd_Click(object sender, EventArgs e)
    {
      if (mifSel == null)
      {
        mifSel = new gifGSel2((IVSelCollection)Activator.CreateInstance(this.mitVs));
      }

      mifSel.ShowDialog();
      if (mifSel.DialogResult == DialogResult.OK)
      {
        ActualizarHstVig(mifSel.ioVSelItem);
      }
    }

    //si selecciono la vigente o alguna de las historicas
    private void ActualizarHstVig(IVSelItem vioV)
    {
      // Reads current and past revisions of the object by its keys, newest version first; with no
      // rows it returns before touching the controls, so the previous options stay visible.
      mcoVs.coFlts.ReSet();
      for (int ii = 0; ii < vioV.aoKeys.Length; ii++)
      {
        mcoVs.coFlts.AsignarFltDirecto(vioV.avstrKeyNames[ii], (string)vioV.aoKeys[ii]);
      }
      mcoVs.DbLeerVersion(UiBrDc.eTiempoDeVersion.VigenteYPasado);
      mcoVs.Ordenar("ivnroVersion", ListSortDirection.Descending);
      if (mcoVs.Count == 0) return;
      bool vblnExisteHist = false, vblnExisteVig = false;
      micoptVig.Visible = false;
      micoptFut.Visible = false;
      // Hides both single options and empties the historic list before refilling them from the
      // rows.
      miccboHsts.Items.Clear();
      micoptVig.Visible = false;
      micoptVig.Checked = false;
      List<IVSelItemVersionable> vcqHsts = new List<IVSelItemVersionable>();
      foreach (IVSelItemVersionable vioV1 in mcoVs)
      {
        switch (vioV1.ieEstadoVersion)
        {
          // Each historic row adds a caption and the revision at the same position, keeping combo
          // index and list index aligned.
          case eEstadoVersion.Historica:
            this.miccboHsts.Items.Add(String.Format(GlosarioToolsUi.ginGVersionableSel_Historica,
                                      vioV1.ivnroVersion,
                                      vioV1.ivdtuIni.ToLocalTime().ToString(),
                                      vioV1.ivdtuFin.ToLocalTime().ToString()));

            vblnExisteHist = true;
            vcqHsts.Add(vioV1);
            break;
          case eEstadoVersion.Vigente:
            micoptVig.Visible = true;
            micoptVig.Tag = vioV1;
            miclblNomObj.Text = vioV1.ivstrDescripcion;
            micoptVig.Text = String.Format(GlosarioToolsUi.ginGVersionableSel_Vigente,
                                      vioV1.ivnroVersion,
                                      vioV1.ivdtuIni.ToLocalTime().ToString());
            vblnExisteVig = true;
            break;
          // Any other state fills the single pending option; when several rows have such states,
          // the last one iterated, the lowest version, ends up in its Tag and caption.
          default: //Borrador Rechazado CambioDeRolEnespera
            micoptFut.Visible = true;
            mcoVUsuas.coFlts.ReSet();
            mcoVUsuas.coFlts.AsignarFltDirecto("ivcodUsua", vioV1.ivcodUsuaAut);
            mcoVUsuas.DbLeer();
            if (mcoVUsuas.Count > 0)
              micoptFut.Text = String.Format(GlosarioToolsUi.ginGVersionableSel_Futura,
                                          VeEstadoVersions.coVeEstadoVersions[vioV1.ieEstadoVersion].ivnom,
                                          (mcoVUsuas[0] as IVSelItem).ivstrDescripcion,
                                          vioV1.ivdtuIni.ToLocalTime().ToShortDateString());
            else
              micoptFut.Text = String.Format(GlosarioToolsUi.ginGVersionableSel_Futura,
                                          VeEstadoVersions.coVeEstadoVersions[vioV1.ieEstadoVersion].ivnom,
                                          vioV1.ivcodUsuaAut,
                                          vioV1.ivdtuIni.ToLocalTime().ToShortDateString());
            micoptFut.Tag = vioV1;
            break;
        }
      }
      // Preselects the current revision, else the historic option; with neither, nothing is
      // checked and OK reports that nothing is selected unless the pending option is checked.
      this.micoptHst.Visible = vblnExisteHist;
      if (vblnExisteHist)
      {
        this.miccboHsts.Tag = vcqHsts;
      }
      if (vblnExisteVig)
        micoptVig.Checked = true;
      else if (vblnExisteHist)
        micoptHst.Checked = true;
    }

    /// <summary>
    /// Shows the historic combo only while its option is checked; the other two options' handlers
    /// run the same check, so choosing either hides the combo.
    /// </summary>
    private void micoptHst_CheckedChanged(object sender, EventArgs e)
    {
      this.miccboHsts.Visible = micoptHst.Checked;
    }

    private void micoptVig_CheckedChanged(object sender, EventArgs e)
    {
      this.miccboHsts.Visible = micoptHst.Checked;
    }

    private void miclstProd_DoubleClick(object sender, EventArgs e)
    {
      this.miccmdOk_Click(sender, e);
    }

    private void micoptFut_CheckedChanged(object sender, EventArgs e)
    {
      this.miccboHsts.Visible = micoptHst.Checked;

    }

    #endregion --------------------------------------------------------



    #region Nuevo de Existente --------------------------------------------------------
    /// <summary>
    /// The clone picker and its label are visible only while cloning is requested.
    /// </summary>
    private void micchkClon_CheckedChanged(object sender, EventArgs e)
    {
      miccmdSelClon.Visible = micchkClon.Checked;
      miclblClon.Visible = micchkClon.Checked;
    }

    #endregion --------------------------------------------------------

    /// <summary>
    /// Exports the grid as shown to a spreadsheet with one entry keyed "SPAC", titled with the form
    /// caption and noting the selected mode; the button is visible only in the draft grid modes.
    /// </summary>
    private void miccmdOut_Click(object sender, EventArgs e)
    {
      Dictionary<string, Tuple<RecordSet[], XlsUtilOpciones>> value = new Dictionary<string, Tuple<RecordSet[], XlsUtilOpciones>>();
      XlsUtilOpciones xlsUtilOpciones = new XlsUtilOpciones() { ivstrTitulo = this.Text, ivobsAdicional = this.miccbo1.Text };

      RecordSet rs = XlsUtil.ConstruirRst(this.micgrd1, null);
      value.Add("SPAC", new Tuple<RecordSet[], XlsUtilOpciones>(new RecordSet[] { rs }, xlsUtilOpciones));
      XlsUtil.GenerarXLS(value, null, false);
    }










  }
}
