/*
 * A filter panel: the user picks a date range, a Prod, Fami or Tipo code, a stage, a Fuen code, a
 * Cara code and, for Padre connections, a GCnn code. Each code can come from a gifGSel2 picker
 * dialog or be typed and confirmed with Return, which looks it up in the matching cache and
 * rewrites the box with the cached code and name. Choosing a Prod, Fami or Tipo code reloads
 * mcoVEtaps, the list behind the stage combo. llenarFiltros writes the choices into a Flts
 * collection under keys that depend on eTipoObjetoR, and llenarUi reads loaded filters back using
 * the same key rules.
 */
namespace SpacV2interop
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Markup;
	using System.Windows.Controls; 

	using Selriro.MileVex;
	using Selriro.ZalsaVik;
	using Selriro.MileVex.UiBr;
	using Selriro.MileVex.UiBrDc;

	using Selriro.Cylador.Spac.Br.EV.ginCara;
	using Selriro.Cylador.Spac.Br.EV.ginFami;
	using Selriro.Cylador.Spac.Br.EV.ginFuen;
	using Selriro.Cylador.Spac.Br.EV.ginGlob;
	using Selriro.Cylador.Spac.Br.EV.ginProd;
	using Selriro.Cylador.Spac.Br.EV.ginTipo; 

	using Selriro.Cylador.Spac.Ui.G.ArbolesVSel;

	using Tools = Selriro.MileVex;
	using Spac = Selriro.Cylador.Spac;
	using ginSeg = Selriro.Cylador.Spac.Br.G.ginSeg;

	/// <summary>
	/// Interaction logic for gicFiltroDalvedor.xaml
	/// </summary>
	public partial class gicFiltroDalvedor : UserControl
	{
		#region Instancias
		#region GSel2s
		/// <summary>
		/// The pickers that the click handlers use are built on the first click and kept in these
		/// fields, so later clicks reopen the same dialog.
		/// </summary>
		gifGSel2 mifSelProd = null;
		gifGSel2 mifSelFuen = null;
		gifGSel2 mifSelCara = null;
		gifGSel2 mifSelTipo = null;
		gifGSel2 mifSelFami = null;
		gifGSel2 mifSelFProt = null;
		gifGSel2 mifSelId = null;
		gifGSel2 mifSelGFuen = null;
		gifGSel2 mifSelProt = null;
		gifGSel2 mifSelUsua = null;
		gifGSel2 mifSelClie = null;
		gifGSel2 mifSelGCnn = null;
		gifGSel2 mifSelArea = null;
		#endregion
		#region Vs
		/// <summary>
		/// Stages listed in miccboEtap after its leading "all" entry, so combo index i maps to
		/// mcoVEtaps[i - 1]; the Fuen and Cara pickers, llenarFiltros and llenarUi all rely on that
		/// offset.
		/// </summary>
		VEtaps mcoVEtaps = null;
		#endregion
		#endregion

		#region Constructores/Destructores
		public gicFiltroDalvedor()
		{
			// The WinForms pickers opened from here and from GetEnsas take their colours from
			// ColorPattern, which has none until the scheme in use is made.
			_ = Selriro.ZalsaVik.Wpf.ColorSchema.Instancia;
			this.InitializeComponent();

			// No code is chosen yet, so the stage list starts from an empty VEtaps, which
			// AsignarEtapas then fills with DbLeer.
			AsignarEtapas();

			// The last connection is restored only for Padre connections, the same condition
			// ivblnVerGCnn uses for the connection row's visibility.
			if (ginSeg.SpacPrincipal.ioSpacPrincipal.ieTipoCnn == Tools.UiBrDc.eTipoCnn.Padre)
			{
				// The key matches the one miccmdSelGCnn_Click saves under; the empty default means
				// nothing was saved, and a code the cache no longer knows leaves both fields
				// blank.
				var livcodGCnn = StorageHelper.Load("gicFiltroDalvedor_ivcodGCnn", "");
				if (!string.IsNullOrEmpty(livcodGCnn))
				{
					var lioVGCnn = VGCnns.Cache.GetVGCnn(livcodGCnn, 0);
					if (lioVGCnn != null)
					{
						miclblNomGCnn.Text = lioVGCnn.ivnomGCnn;
						mictxtCodGCnn.Text = lioVGCnn.ivcodGCnn;
					}
				}
			}

			// Restores the date range previously remembered under this key.
			micFiltroFechas.RecordarFiltroPrevio("gifFiltroDalvedor");

			// Bindings on this control's own properties, such as ivblnVerGCnn, resolve against the
			// control itself.
			this.DataContext = this;
		}
		#endregion

		#region Funcionalidades
		private void miccmdSelGCnn_Click(object sender, RoutedEventArgs e)
		{
			// Built on the first click and reused; only an OK result changes the fields.
			if (mifSelGCnn == null)
			{ mifSelGCnn = new gifGSel2(new VGCnns()); }

			mifSelGCnn.ShowDialog();
			if (mifSelGCnn.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					var lioVGCnn = mifSelGCnn.ioVSelItem as VGCnn;
					miclblNomGCnn.Text = lioVGCnn.ivnomGCnn;
					mictxtCodGCnn.Text = lioVGCnn.ivcodGCnn;
					// Persisting the code lets the constructor restore it the next time the panel
					// is created.
					StorageHelper.Save("gicFiltroDalvedor_ivcodGCnn", lioVGCnn.ivcodGCnn);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void mictxtCodGCnn_TextChanged(object sender, TextChangedEventArgs e)
		{
			// A blank or whitespace-only code clears the name, so no stale name remains beside an
			// empty box.
			if (string.IsNullOrEmpty(((TextBox)sender).Text.Trim()))
			{ miclblNomGCnn.Text = ""; }
		}

		private void mictxtCodGCnn_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Return)
			{
				// The typed code is uppercased before the lookup. On a hit the box is rewritten
				// with the cached code; on a miss a message is shown, the name is cleared and the
				// typed text is left as it was.
				IVSelItem lioV = VGCnns.Cache.GetVGCnn(mictxtCodGCnn.Text.ToUpper(), 0);
				if (lioV == null)
				{
					CyladorMessageBox.Show(Selriro.ZalsaVik.Resources.GlosarioToolsUi.gifGSel_SinDatos);
					miclblNomGCnn.Text = "";
					return;
				}

				mictxtCodGCnn.Text = (lioV as VGCnn).ivcodGCnn;
				miclblNomGCnn.Text = (lioV as VGCnn).ivnomGCnn;
			}
		}

		private void miccboTipoFiltroProd_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectionChanged can fire while the XAML is still loading, before miclblNomProd is
			// set.
			if (miclblNomProd == null)
				return;

			// The old code belongs to the previous kind, so it is cleared before the picker for
			// the new kind is opened right away; the handler does not use its event args, so null
			// is passed.
			miclblNomProd.Text = "";
			mictxtCodProd.Text = "";
			mictxtCodProd.Tag = null;

			miccmdSelProd_Click(sender, null);
		}

		private void miccmdSelProd_Click(object sender, RoutedEventArgs e)
		{
			gifGSel2 lifsel = null;
			// Index 0, 1 and 2 pick the Prod, Fami and Tipo pickers. Only the Prod and Fami
			// pickers get a tree manager.
			switch (miccboTipoFiltroProd.SelectedIndex)
			{
				case 0: //Productos
					if (mifSelProd == null)
					{
						mifSelProd = new gifGSel2(new VProds());
						mifSelProd.RegistrarIVSelTreeMgr(new ProdTree(true));
					}

					lifsel = mifSelProd;
					break;
				case 1: //Familias
					if (mifSelFami == null)
					{
						mifSelFami = new gifGSel2(new VFamis());
						mifSelFami.RegistrarIVSelTreeMgr(new FamiTree());
					}

					lifsel = mifSelFami;
					break;
				case 2: //Tipos
					if (mifSelTipo == null)
					{ mifSelTipo = new gifGSel2(new VTipos()); }

					lifsel = mifSelTipo;
					break;
			}

			lifsel.ShowDialog();
			// Only Cancel aborts; any other dialog result applies the selected item.
			if (lifsel.DialogResult == System.Windows.Forms.DialogResult.Cancel)
				return;

			AsignarProdFamiTipo(lifsel.ioVSelItem);
		}

		private void mictxtCodProd_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (string.IsNullOrEmpty(((TextBox)sender).Text.Trim()))
			{ miclblNomProd.Text = ""; }
		}

		private void mictxtCodProd_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Return)
			{
				IVSelItem livioV = null;
				switch (miccboTipoFiltroProd.SelectedIndex)
				{
					case 0:
						// The lookup, like the Fami and Tipo ones below, uses the uppercased text,
						// and the kind follows the combo's current index.
						livioV = VProds.Cache.GetVProd(mictxtCodProd.Text.ToUpper(), 0, 0);
						break;
					case 1:
						livioV = VFamis.Cache.GetVFami(mictxtCodProd.Text.ToUpper(), 0);
						break;
					case 2:
						livioV = VTipos.Cache.GetVTipo(mictxtCodProd.Text.ToUpper(), 0);
						break;
				}

				if (livioV == null)
				{
					CyladorMessageBox.Show(Selriro.ZalsaVik.Resources.GlosarioToolsUi.gifGSel_SinDatos);
					miclblNomProd.Text = "";
					return;
				}

				AsignarProdFamiTipo(livioV);
			}
		}

		/// <summary>
		/// The item is cast by the combo's current index, so its kind must match that index. The
		/// code and name are written, and the stage list is rebuilt because it depends on the code.
		/// </summary>
		private void AsignarProdFamiTipo(IVSelItem vioV)
		{
			string livcod = null, livnom = null;
			switch (miccboTipoFiltroProd.SelectedIndex)
			{
				case 0:
					livcod = (vioV as VProd).ivcodProd;
					livnom = (vioV as VProd).ivnomProd;
					break;
				case 1:
					livcod = (vioV as VFami).ivcodFami;
					livnom = (vioV as VFami).ivnomFami;
					break;
				case 2:
					livcod = (vioV as VTipo).ivcodTipo;
					livnom = (vioV as VTipo).ivnomTipo;
					break;
			}

			miclblNomProd.Text = livnom;
			mictxtCodProd.Text = livcod;

			AsignarEtapas();
		}

		private void AsignarEtapas()
		{
			// Starting from an empty collection lets a blank code fall through to the Count check
			// below.
			mcoVEtaps = new VEtaps();

			if (!string.IsNullOrEmpty(mictxtCodProd.Text))
			{
				switch (miccboTipoFiltroProd.SelectedIndex)
				{
					case 0:
						// Stages come from the trimmed code, using the Prod, Fami or Tipo lookup
						// that matches the combo.
						mcoVEtaps = VEtaps.Cache.GetVEtapsDeProd(mictxtCodProd.Text.Trim(), 0);
						break;
					case 1:
						mcoVEtaps = VEtaps.Cache.GetVEtapsDeFami(mictxtCodProd.Text.Trim(), 0);
						break;
					case 2:
						mcoVEtaps = VEtaps.Cache.GetVEtapsDeTipo(mictxtCodProd.Text.Trim(), 0);
						break;
				}
			}

			// When no code is set, or the code has no stages, DbLeer fills the collection instead.
			if (mcoVEtaps.Count == 0)
				mcoVEtaps.DbLeer();

			List<string> livllst = new List<string>();

			// The first entry is the "all" choice at index 0, and each stage follows as "name
			// (code)"; a stage named Cut with code C1 shows as "Cut (C1)".
			livllst.Add("* " + Selriro.ZalsaVik.Resources.GlosarioToolsUi.UiBr_Todos + " *");
			foreach (var lioVEtap in mcoVEtaps)
			{
				livllst.Add(string.Format("{0} ({1})", lioVEtap.ivnomEtap, lioVEtap.ivcodEtap));
			}

			// The list is handed to the combo as its DataContext rather than set on it directly.
			miccboEtap.DataContext = livllst;
		}

		private void miccmdSelFuen_Click(object sender, RoutedEventArgs e)
		{
			if (mifSelFuen == null)
			{ mifSelFuen = new gifGSel2(new VFuens()); }

			// Two buttons share this handler. The one named miccmdSelFuenDeProd limits the choices
			// to the chosen Prod and is refused unless the combo is on Prod (index 0).
			if ((sender as Control).Name == "miccmdSelFuenDeProd")
			{
				if (miccboTipoFiltroProd.SelectedIndex > 0)
				{
					MessageBox.Show(Spac.ginLst.Ui.LstResources.gifLst_CaraDeProdSoloProd);
					return;
				}

				VFuens lioVFuens = null;
				// Index 0 ("all") or no selection lists every Fuen of the Prod; otherwise the
				// stage at SelectedIndex - 1 narrows the list.
				if (miccboEtap.SelectedIndex <= 0)
					lioVFuens = VFuens.Cache.GetVFuensDeProd(mictxtCodProd.Text, 0);
				else
				{
					var lioEtap = mcoVEtaps[miccboEtap.SelectedIndex - 1];
					lioVFuens = VFuens.Cache.GetVFuensDeProdEtap(mictxtCodProd.Text, lioEtap.ivcodEtap, 0);
				}

				// A new picker is built on each such click, so its list reflects the current Prod
				// and stage.
				mifSelFuen = new gifGSel2(lioVFuens);
			}

			mifSelFuen.ShowDialog();
			if (mifSelFuen.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					this.Cursor = System.Windows.Input.Cursors.Wait;
					var lioVFuen = mifSelFuen.ioVSelItem as VFuen;
					miclblNomFuen.Text = lioVFuen.ivnomFuen;
					mictxtCodFuen.Text = lioVFuen.ivcodFuen;
					this.Cursor = System.Windows.Input.Cursors.Arrow;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void mictxtCodFuen_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (string.IsNullOrEmpty(((TextBox)sender).Text.Trim()))
			{ miclblNomFuen.Text = ""; }
		}

		private void mictxtCodFuen_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Return)
			{
				IVSelItem liov = VFuens.Cache.GetVFuen(mictxtCodFuen.Text.ToUpper(),0);
				if (liov == null)
				{
					CyladorMessageBox.Show(Selriro.ZalsaVik.Resources.GlosarioToolsUi.gifGSel_SinDatos);
					miclblNomFuen.Text = "";
					return;
				}
				mictxtCodFuen.Text = (liov as VFuen).ivcodFuen;
				miclblNomFuen.Text = (liov as VFuen).ivnomFuen;
			}
		}

		private void miccmdSelCara_Click(object sender, RoutedEventArgs e)
		{
			if (mifSelCara == null)
			{ mifSelCara = new gifGSel2(new VCaras()); }

			// Same flow as miccmdSelFuen_Click: the button named miccmdSelCaraDeProd is allowed
			// only for Prod and narrows the list by Prod and stage.
			if ((sender as Control).Name == "miccmdSelCaraDeProd")
			{
				if (miccboTipoFiltroProd.SelectedIndex > 0)
				{
					MessageBox.Show(Spac.ginLst.Ui.LstResources.gifLst_CaraDeProdSoloProd);
					return;
				}

				VCaras lioVCaras = null;
				if (miccboEtap.SelectedIndex <= 0)
					lioVCaras = VCaras.Cache.GetVCarasDeProd(mictxtCodProd.Text, 0);
				else
				{
					var lioEtap = mcoVEtaps[miccboEtap.SelectedIndex - 1];
					lioVCaras = VCaras.Cache.GetVCarasDeProdEtap(mictxtCodProd.Text, lioEtap.ivcodEtap, 0);
				}

				mifSelCara = new gifGSel2(lioVCaras);
			}

			mifSelCara.ShowDialog();
			if (mifSelCara.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					this.Cursor = System.Windows.Input.Cursors.Wait;

					// The selected item is read through IVCara rather than a concrete class.
					var lioV = mifSelCara.ioVSelItem as IVCara;
					miclblNomCara.Text = lioV.ivnomCara;
					mictxtCodCara.Text = lioV.ivcodCara;

					this.Cursor = System.Windows.Input.Cursors.Arrow;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void mictxtCodCara_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (string.IsNullOrEmpty(((TextBox)sender).Text.Trim()))
			{ miclblNomCara.Text = ""; }
		}

		private void mictxtCodCara_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Return)
			{
				IVSelItem liov = VCaras.Cache.GetVCara(mictxtCodCara.Text.ToUpper(),0);
				if (liov == null)
				{
					CyladorMessageBox.Show(Selriro.ZalsaVik.Resources.GlosarioToolsUi.gifGSel_SinDatos);
					miclblNomCara.Text = "";
					return;
				}

				mictxtCodCara.Text = (liov as IVCara).ivcodCara;
				miclblNomCara.Text = (liov as IVCara).ivnomCara;
			}
		}

		/// <summary>
		/// True only for Padre connections, the same test the constructor uses before restoring the
		/// saved GCnn code.
		/// </summary>
		public bool ivblnVerGCnn
		{
			get
			{ return ginSeg.SpacPrincipal.ioSpacPrincipal.ieTipoCnn == Tools.UiBrDc.eTipoCnn.Padre; }
		}


		#endregion

		#region Rellenar Filtros
		/// <summary>
		/// Writes the panel's current choices into vcoFlts. For FiltroTR, MAnes and RendPrueba the
		/// keys take the "Dalvedor." prefix, and for FiltroFI some keys take an "Afectado"/"Afectada"
		/// suffix.
		/// </summary>
		public void llenarFiltros(Flts vcoFlts, Spac.ginLst.Ui.eTipoObjetoR vieTipoObjetoR)
		{
			try
			{
				// The "Dalvedor." prefix applies only to FiltroTR, MAnes and RendPrueba; every
				// other type uses the keys unprefixed.
				string vivpto = "";
				switch (vieTipoObjetoR)
				{
					case Spac.ginLst.Ui.eTipoObjetoR.FiltroTR:
					case Spac.ginLst.Ui.eTipoObjetoR.MAnes:
					case Spac.ginLst.Ui.eTipoObjetoR.RendPrueba:
						vivpto = "Dalvedor.";
						break;
				}

				// The collection is reset before filling, so only the filters set below carry this
				// panel's values.
				vcoFlts.ReSet();

				string[] livllstr = null;
				FltFecha livioFlt = null;

				// FiltroNC fills ivdtmNC with the range. FiltroFI splits it: with Desde D1 and
				// Hasta D2, ivdtmFinFI gets MinValue..D2 and ivdtmUltimoDalvedor gets
				// D1..MaxValue. Every other type fills ivdtmDalvedor.
				switch (vieTipoObjetoR)
				{
					case Spac.ginLst.Ui.eTipoObjetoR.FiltroNC:
						livioFlt = vcoFlts[vivpto + "ivdtmNC"] as FltFecha;

						livioFlt.ivdtmDesde = micFiltroFechas.ivdtmDesde;
						livioFlt.ivdtmHasta = micFiltroFechas.ivdtmHasta;

						break;
					case Spac.ginLst.Ui.eTipoObjetoR.FiltroFI:
						livioFlt = vcoFlts[vivpto + "ivdtmFinFI"] as FltFecha;

						livioFlt.ivdtmDesde = DateTime.MinValue;
						livioFlt.ivdtmHasta = micFiltroFechas.ivdtmHasta;

						livioFlt = vcoFlts[vivpto + "ivdtmUltimoDalvedor"] as FltFecha;

						livioFlt.ivdtmDesde = micFiltroFechas.ivdtmDesde;
						livioFlt.ivdtmHasta = DateTime.MaxValue;

						break;
					default:
						livioFlt = vcoFlts[vivpto + "ivdtmDalvedor"] as FltFecha;

						livioFlt.ivdtmDesde = micFiltroFechas.ivdtmDesde;
						livioFlt.ivdtmHasta = micFiltroFechas.ivdtmHasta;

						break;
				}

				if (!string.IsNullOrEmpty(mictxtCodProd.Text.Trim()))
				{
					// The box may hold several codes separated by commas; spaces are removed and
					// the text uppercased, so " a1, b2" becomes ["A1", "B2"].
					livllstr = mictxtCodProd.Text.Replace(" ", "").ToUpper().Split(',');

					string livstr = null;
					switch (miccboTipoFiltroProd.SelectedIndex)
					{
						case 0:
							livstr = "ivcodProd";
							if (vieTipoObjetoR == Spac.ginLst.Ui.eTipoObjetoR.FiltroFI)
								livstr += "Afectado";
							// Only the Prod key takes the prefix; the Fami and Tipo keys below
							// never do. For example, FiltroTR with Prod gives
							// "Dalvedor.ivcodProd", and FiltroFI with Fami gives
							// "ivcodFamiAfectada".
							vcoFlts.AsignarFltDirecto(vivpto + livstr, livllstr);
							break;
						case 1:
							livstr = "ivcodFami";
							if (vieTipoObjetoR == Spac.ginLst.Ui.eTipoObjetoR.FiltroFI)
								livstr += "Afectada";

							vcoFlts.AsignarFltDirecto(livstr, livllstr);
							break;
						case 2:
							livstr = "ivcodTipo";
							if (vieTipoObjetoR == Spac.ginLst.Ui.eTipoObjetoR.FiltroFI)
								livstr += "Afectado";

							vcoFlts.AsignarFltDirecto(livstr, livllstr);
							break;
					}
				}

				// A single stage code is set, taken through the index - 1 offset; index 0 ("all")
				// adds no stage filter.
				if (miccboEtap.SelectedIndex > 0)
				{
					var lioEtap = mcoVEtaps[miccboEtap.SelectedIndex - 1];
					vcoFlts.AsignarFltDirecto(vivpto + "ivcodEtap", lioEtap.ivcodEtap);
				}

				if (!string.IsNullOrEmpty(mictxtCodFuen.Text.Trim()))
				{
					livllstr = mictxtCodFuen.Text.Replace(" ", "").ToUpper().Split(',');
					// The Fuen key takes the prefix, plus "Afectada" for FiltroFI.
					vcoFlts.AsignarFltDirecto(
						   vivpto + "ivcodFuen" + (vieTipoObjetoR == Spac.ginLst.Ui.eTipoObjetoR.FiltroFI ? "Afectada" : ""),
						   livllstr);
				}

				if (!string.IsNullOrEmpty(mictxtCodCara.Text.Trim()))
				{
					livllstr = mictxtCodCara.Text.Replace(" ", "").ToUpper().Split(',');

					// The Cara key ignores the prefix and is chosen by type; types not listed add
					// no Cara filter.
					switch (vieTipoObjetoR)
					{
						case Spac.ginLst.Ui.eTipoObjetoR.FiltroTR:
						case Spac.ginLst.Ui.eTipoObjetoR.MAnes:
						case Spac.ginLst.Ui.eTipoObjetoR.FiltroNC:
							vcoFlts.AsignarFltDirecto("ivcodCara", livllstr);
							break;
						case Spac.ginLst.Ui.eTipoObjetoR.MDalvedor:
						case Spac.ginLst.Ui.eTipoObjetoR.RendPrueba:
							vcoFlts.AsignarFltDirecto("DalvedorCara.ivcodCara", livllstr);
							break;
						case Spac.ginLst.Ui.eTipoObjetoR.FiltroFI:
							vcoFlts.AsignarFltDirecto("ivcodCaraAfectada", livllstr);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is shown to the user, and vcoFlts keeps whatever was assigned before
				// it.
				CyladorMessageBox.Show(ex.ToString());
			}
		}
		#endregion

		/// <summary>
		/// Null when the code box is empty; otherwise the text is looked up as it stands, without
		/// the uppercasing the Return handler applies.
		/// </summary>
		public VGCnn ioVGCnn
		{
			get
			{
				if (string.IsNullOrEmpty(mictxtCodGCnn.Text))
					return null;

				return VGCnns.Cache.GetVGCnn(mictxtCodGCnn.Text, 0);
			}
		}

		#region Mostrar Filtros
		public void llenarUi(List<IFlt> vcoFlts, Spac.ginLst.Ui.eTipoObjetoR vieTipoObjetoR)
		{
			try
			{
				string vivpto = "";
				switch (vieTipoObjetoR)
				{
					case Spac.ginLst.Ui.eTipoObjetoR.FiltroTR:
					case Spac.ginLst.Ui.eTipoObjetoR.MAnes:
					case Spac.ginLst.Ui.eTipoObjetoR.RendPrueba:
						vivpto = "Dalvedor.";
						break;
				}

				// Only filters flagged ivblnCargado are indexed by ivcod; a second filter with the
				// same ivcod makes Add throw, which ends in the message below.
				Dictionary<string, IFlt> livddFlt = new Dictionary<string, IFlt>();

				foreach (var lio in vcoFlts)
				{
					if (lio.ivblnCargado)
					{
						livddFlt.Add(lio.ivcod, lio);
					}
				}

				IFlt livioFlt = null;

				FltFecha lioFecha = null;
				switch (vieTipoObjetoR)
				{
					case Spac.ginLst.Ui.eTipoObjetoR.FiltroNC:
						if (livddFlt.TryGetValue(vivpto + "ivdtmNC", out livioFlt))
						{
							lioFecha = livioFlt as FltFecha;
							micFiltroFechas.ivdtmDesde = lioFecha.ivdtmDesde;
							micFiltroFechas.ivdtmHasta = lioFecha.ivdtmHasta;
						}
						break;
					// Both FiltroFI date filters write the same date control, so when both are
					// loaded the ivdtmUltimoDalvedor range is the one left showing.
					case Spac.ginLst.Ui.eTipoObjetoR.FiltroFI:
						if (livddFlt.TryGetValue(vivpto + "ivdtmFinFI", out livioFlt))
						{
							lioFecha = livioFlt as FltFecha;
							micFiltroFechas.ivdtmDesde = lioFecha.ivdtmDesde;
							micFiltroFechas.ivdtmHasta = lioFecha.ivdtmHasta;
						}

						if (livddFlt.TryGetValue(vivpto + "ivdtmUltimoDalvedor", out livioFlt))
						{
							lioFecha = livioFlt as FltFecha;
							micFiltroFechas.ivdtmDesde = lioFecha.ivdtmDesde;
							micFiltroFechas.ivdtmHasta = lioFecha.ivdtmHasta;
						}

						break;
					default:
						if (livddFlt.TryGetValue(vivpto + "ivdtmDalvedor", out livioFlt))
						{
							lioFecha = livioFlt as FltFecha;
							micFiltroFechas.ivdtmDesde = lioFecha.ivdtmDesde;
							micFiltroFechas.ivdtmHasta = lioFecha.ivdtmHasta;
						}

						break;
				}

				FltTexto livioFltT = null;
				// Saved filters are looked up with the same "Dalvedor." prefix and "Afectado" suffix
				// that llenarFiltros adds when it builds the product key, so both methods must
				// change together.
				if (livddFlt.TryGetValue(vivpto + "ivcodProd" + (vieTipoObjetoR == Spac.ginLst.Ui.eTipoObjetoR.FiltroFI ? "Afectado" : ""), out livioFlt))
				{
					// Prod is tried first, then Fami, then Tipo, so only one kind is restored. The
					// index is set before the text because changing it runs
					// miccboTipoFiltroProd_SelectionChanged, which clears mictxtCodProd and opens
					// the picker.
					miccboTipoFiltroProd.SelectedIndex = 0;
					livioFltT = livioFlt as FltTexto;
					mictxtCodProd.Text = string.Join(",", livioFltT.costr.ToArray());
				}
				else if (livddFlt.TryGetValue("ivcodFami" + (vieTipoObjetoR == Spac.ginLst.Ui.eTipoObjetoR.FiltroFI ? "Afectada" : ""), out livioFlt))
				{
					miccboTipoFiltroProd.SelectedIndex = 1;
					livioFltT = livioFlt as FltTexto;
					mictxtCodProd.Text = string.Join(",", livioFltT.costr.ToArray());
				}
				else if (livddFlt.TryGetValue("ivcodTipo" + (vieTipoObjetoR == Spac.ginLst.Ui.eTipoObjetoR.FiltroFI ? "Afectado" : ""), out livioFlt))
				{
					miccboTipoFiltroProd.SelectedIndex = 2;
					livioFltT = livioFlt as FltTexto;
					mictxtCodProd.Text = string.Join(",", livioFltT.costr.ToArray());
				}

				if (livddFlt.TryGetValue(vivpto + "ivcodEtap", out livioFlt))
				{
					// The saved stage code is matched against the current mcoVEtaps. A match at
					// position i selects combo index i + 1, so a match at 2 selects 3; with no
					// match the combo is left unchanged.
					var livstr = (livioFlt as FltTexto).ivstrValorCargado;
					for (int i = 0; i < mcoVEtaps.Count; i++)
					{
						if (mcoVEtaps[i].ivcodEtap == livstr)
						{
							miccboEtap.SelectedIndex = i + 1;
							break;
						}
					}
				}

				// The Fuen key is built as in llenarFiltros: prefix plus "Afectada" for FiltroFI.
				// The saved codes are joined back with commas.
				if (livddFlt.TryGetValue(vivpto + "ivcodFuen" + (vieTipoObjetoR == Spac.ginLst.Ui.eTipoObjetoR.FiltroFI ? "Afectada" : ""), out livioFlt))
				{
					livioFltT = livioFlt as FltTexto;
					mictxtCodFuen.Text = string.Join(",", livioFltT.costr.ToArray());
				}

				string livistrBusqCara = null;
				// The Cara key is chosen with the same per-type switch llenarFiltros uses.
				switch (vieTipoObjetoR)
				{
					case Spac.ginLst.Ui.eTipoObjetoR.FiltroTR:
					case Spac.ginLst.Ui.eTipoObjetoR.MAnes:
					case Spac.ginLst.Ui.eTipoObjetoR.FiltroNC:
						livistrBusqCara = "ivcodCara";
						break;
					case Spac.ginLst.Ui.eTipoObjetoR.MDalvedor:
					case Spac.ginLst.Ui.eTipoObjetoR.RendPrueba:
						livistrBusqCara = "DalvedorCara.ivcodCara";
						break;
					case Spac.ginLst.Ui.eTipoObjetoR.FiltroFI:
						livistrBusqCara = "ivcodCaraAfectada";
						break;
				}

				if (livddFlt.TryGetValue(livistrBusqCara, out livioFlt))
				{
					livioFltT = livioFlt as FltTexto;
					mictxtCodCara.Text = string.Join(",", livioFltT.costr.ToArray());
				}
			}
			catch (Exception ex)
			{
				// As in llenarFiltros, any exception ends the restore, and fields already set keep
				// their new values.
				CyladorMessageBox.Show(ex.ToString());
			}
		}
		#endregion
	}
}
