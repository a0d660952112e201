using System;
using System.Windows.Forms;
using Selriro.MileVex.UiBr;
using System.Threading;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik
{
	// ---------------------------------------------------------
	// Gif:			gifGVersionableSelRevisor
	// @+ Modo:		IDENTIFICADOR
	//				[
	//				  C- Lectura, modificación y borrado
	//				  V- Lectura, no modificación y no borrado
	//				  L- Lectura en MDI y modal para seleccionar registro
	//				]
	// ---------------------------------------------------------
	public partial class gifGVersionableSelRevisor:Form, IColorable
	{
		// ------------------------------
		// CONSTRUCTOR
		// ------------------------------
		public gifGVersionableSelRevisor()
		{
			InitializeComponent();
			Text = Properties.Resources.gifGVersionableSelAprobador_Revisores;
			miclbl1.Text = Properties.Resources.gifGVersionableSelRevisor_Grup;
			micchkUsuaApro.Text = Properties.Resources.gifGVersionableSelRevisor_Usua;
			Colorear(ColorPattern.GetColorPattern());
		}

		// ------------------------------
		// MIEMBROS DE CLASE
		// ------------------------------
		private miccbo miccboUsua;
		private miclbl miclbl1;
		private miccbo miccboGrup;
		private micchk micchkUsuaApro;
		private miccmd3D miccmdCancelar;
		private miccmd3D miccmdOk;
		private string mivcodUsuaAut = null;  // usuario del aut (para que no se pueda seleccionar el mismo aut como usuario del aprobador)
		private string[] mavcodGCnnCompatibles = null;
		private IVSelCollection mcoVUsuas = null;
		// ------------------------------
		// METODOS PUBLICOS DE CLASE
		// ------------------------------
		public void IniciarInfo(IVSelCollection vcoGrupRevs, string vivcodUsuaAut, string[] vavcodGCnnCompatibles, IVSelCollection vcoVUsuas)
		{
			mcoVUsuas = vcoVUsuas;
			mavcodGCnnCompatibles = vavcodGCnnCompatibles;
			this.DialogResult = DialogResult.OK;
			miccboGrup.ValueMember = "ivcodGrup"; // value y display del grupo seleccionado del combo
			miccboGrup.DisplayMember = "ivnomGrup";
			// Binding the list can raise SelectedIndexChanged at once, and that handler reads
			// mcoVUsuas and mavcodGCnnCompatibles, so both must be assigned before this line.
			miccboGrup.DataSource = vcoGrupRevs; // sólo tiene los grupos que tienen revis
			mivcodUsuaAut = vivcodUsuaAut;
		}
		public IVSelItem ioVGrup
		{
			get
			{
				// This getter shows a message when no group is selected, not just returns null.
				if (miccboGrup.SelectedItem == null)
				{
					CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_miccmdOk_GrupNoSel);
					return null;
				}
				return miccboGrup.SelectedItem as IVSelItem;
			}
		}
		public IVSelItem ioVUsua
		{
			get
			{
				// This returns null whenever the box is unchecked, even if a user is still
				// selected.
				if (micchkUsuaApro.Checked == false)
					return null;
				if (miccboUsua.SelectedItem == null)
					return null;
				return miccboUsua.SelectedItem as IVSelItem;
			}
		}
		
		// ------------------------------
		// HANDLERS
		// ------------------------------
		private void micchkUsuaApro_CheckedChanged(object sender, EventArgs e)
		{
			miccboUsua.Visible = micchkUsuaApro.Checked;
		}
		public void Colorear(ColorPattern vioColorPattern)
		{
			ColorPattern.GetColorPattern().actualizarClrControles(this as Form);
		}

		private void miccmdOk_Click(object sender, EventArgs e)
		{
			// que haya seleccionado un grupo
			if (miccboGrup.SelectedItem == null)
			{
				CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelRevisor_GrupNoSeleccionado);
				miccboGrup.Focus();
			}
			else
			{
				// que si ha seleccionado que el mismo aprobador va a ser el revisor lo seleccione
				if (micchkUsuaApro.Checked == true)
				{
					if (miccboUsua.SelectedItem == null)
					// no ha seleccionado un usua
					{
						CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelRevisor_UsuaNoSeleccionado);
						miccboUsua.Focus();
						return;
					}
					// The first key of the user item is taken as its user code. It must not match
					// the author's code, so the author can never be chosen as reviewer.
					if (((miccboUsua.SelectedItem as IVSelItem).aoKeys)[0] as string == mivcodUsuaAut)
					{
						CyladorMessageBox.Show(Resources.GlosarioToolsUi.gifGVersionableSelRevisor_UsuaSelIgualAAut);
						miccboUsua.Focus();
						return;
					}
				}
				// Each early return leaves DialogResult unset, so the dialog stays open for
				// correction.
				this.DialogResult = DialogResult.OK;
			}
		}
		private void miccmdCancelar_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
		private void miccboGrup_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (miccboGrup.SelectedItem == null)
				return;
			// The filters are cleared first so the previous group's filter does not remain when a
			// new group is picked.
			mcoVUsuas.coFlts.ReSet();
			IVSelItem zioVGrup = miccboGrup.SelectedItem as IVSelItem;

			// posición de la llave "ivcodGrup" en el array de llaves
			Int32 zinU = 0; // posición del aokeys donde está el ivcodGrup
			// With a single key its index 0 is used as it is. If no key is named "ivcodGrup",
			// index 0 is also used.
			if (zioVGrup.aoKeys.Length > 1)
			{
				for (int i = 0; i < zioVGrup.aoKeys.Length; i++)
				{
					if (zioVGrup.avstrKeyNames[i] == "ivcodGrup")
					{
						zinU = i;
						break;
					}
				}
			}
			// las llaves del filtro son las del grupo seleccionados por el usuario en el combo
			mcoVUsuas.coFlts.AsignarFltDirecto("UsuaGrup.ivcodGrup", zioVGrup.aoKeys[zinU]);
			// si el tipo de cnn CYLADOR hay que añadir el flt IN de las ivcodGCnn compatibles
			if ((System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ieTipoCnn == eTipoCnn.TIPO_CNN_CYLADOR)
			{
				// The compatible-connection filter is added only for that connection type and only
				// when an array was supplied. Otherwise users are filtered by group alone.
				if (mavcodGCnnCompatibles != null)
				{
					// añadimos el flt
					mcoVUsuas.coFlts.AsignarFltDirecto("UsuaGrup.ivcodGCnn", mavcodGCnnCompatibles);
				}
			}
			// completamos el filtro y hacemos el select (aquí no tenemos presets)
			mcoVUsuas.DbLeer();
			mcoVUsuas.Ordenar("ivnomUsua", System.ComponentModel.ListSortDirection.Ascending);
			if (mcoVUsuas.Count == 0)
			{
				// aviso de que en el grupo seleccionado no hay usuarios
				CyladorMessageBox.Show(string.Format(Resources.GlosarioToolsUi.gifGVersionableSelAprobador_SinUsuasDeGrupo, zioVGrup.aoKeys[zinU]));
				miccboUsua.DataSource = null;
				// Unchecking hides the user combo through micchkUsuaApro_CheckedChanged.
				micchkUsuaApro.Checked = false;
			}
			else
			{
				// The old binding is cleared first so the member names are set before the new list
				// is bound.
				miccboUsua.DataSource = null;
				miccboUsua.ValueMember = "ivcodUsua";
				miccboUsua.DisplayMember = "ivnomUsua";
				miccboUsua.DataSource = mcoVUsuas;
				// A single user is preselected. Otherwise nothing is selected, so OK with the box
				// checked needs an explicit choice.
				if (mcoVUsuas.Count == 1)
					// si sólo hay uno lo seleccionamos
					miccboUsua.SelectedIndex = 0;
				else
					miccboUsua.SelectedIndex = -1;
			}
		}
	}
}
