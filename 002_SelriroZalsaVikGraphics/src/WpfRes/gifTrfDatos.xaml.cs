/*
 * Dialog for editing transformation settings. It binds to a clone of the given TrfDatos, so the
 * caller's object stays unchanged and the edited copy is read back through ioTrfDatos. When one or
 * more UniSets are supplied, OK may let TrfDatos.DeterminarMultiplierYAdd propose a new multiplier
 * and additive term, which the user must accept before the dialog closes with DialogResult true.
 */
namespace Selriro.ZalsaVik.Graphics.WpfRes {
	using Selriro.ZalsaVik.Resources;
	using Selriro.MileVex.UiBrDc;
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using Selriro.MileVex.UiBrDc.Stat;
	using Selriro.MileVex.UiBrDc.Stat.UniV;
	using Selriro.MileVex.UiBrDc.Math;
	
	
	/// <summary>
	/// Interaction logic for gifTrfDatos.xaml
	/// </summary>
	public partial class gifTrfDatos: System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
		
		private TrfDatos mioTrfDatosOriginal = null;

		/// <summary>
		/// Stays null when the dialog is built from a TrfDatos alone; in that case, OK skips the
		/// adjustment and the optimum search throws.
		/// </summary>
		private UniSet[] maoUniSet = null;

        public gifTrfDatos(TrfDatos vioTrfDatos) {
			this.mioTrfDatosOriginal = vioTrfDatos;
			// The clone is the DataContext, so bindings edit the copy; closing without OK leaves
			// vioTrfDatos as it was.
			this.DataContext = ObjectCopier.Clone(vioTrfDatos);
            this.InitializeComponent();
        }

        public gifTrfDatos(UniSet vioUniSet)
            : this(vioUniSet.ioTrfDatos) {
			this.maoUniSet = new UniSet[1];
			this.maoUniSet[0] = vioUniSet;
        }

        /// <summary>
        /// The first set's TrfDatos is edited; an empty array throws IndexOutOfRangeException in
        /// the constructor chaining, before this body runs.
        /// </summary>
        public gifTrfDatos(UniSet[] vaoUniSets)
            : this(vaoUniSets[0].ioTrfDatos) {
			this.maoUniSet = vaoUniSets;
        }

		/// <summary>
		/// Cuando se da foco a la textbox, seleccionar el item correspondiente de miclvwParamTrf.
		/// </summary>
		private void TextBox_GotFocus(object sender, RoutedEventArgs e) {
			TextBox txt = (TextBox)e.Source;
			this.miclvwParamTrf.SelectedItem = txt.DataContext;
		}

		private void miccmdOk_Click(object sender, RoutedEventArgs e) {
			TrfDatos trfDatos = (TrfDatos)this.DataContext;

			// A zero multiplier is rejected and the dialog stays open, because DialogResult is not
			// set.
			if (trfDatos.ivvalMultiplier == 0) {
                System.Windows.MessageBox.Show(FenteTro.gifTrfDatos_MultiplierCero);
				return;
			}

			// The adjustment runs only when sets are attached and the type is not
			// SinTransformacion.
			if (maoUniSet != null && trfDatos.ieTipoTrf != eTipoTrf.SinTransformacion) {
				if (maoUniSet.Length == 1) {
					UniSet uniSet = (UniSet)maoUniSet[0];
					double dblMultiplier = trfDatos.ivvalMultiplier;
					double dblAdd = trfDatos.ivvalAdd;
					// If the call returns true, the proposed values are shown formatted by
					// MathAux.ivstrFormatDeciRel with 5; answering No returns early, leaving both
					// values unchanged and the dialog open.
					if (TrfDatos.DeterminarMultiplierYAdd(trfDatos.ieTipoTrf, trfDatos.coTrfDatosParam, uniSet.avvalXSinTransformacion, uniSet.ivnumDatos, uniSet.ivvalMinIncluyendoLimites, uniSet.ivvalMaxIncluyendoLimites, ref dblMultiplier, ref dblAdd)) {
						if (System.Windows.MessageBox.Show(string.Format(FenteTro.gifTrfDatos_MultiplierOAddModificados, MathAux.ivstrFormatDeciRel(dblMultiplier, 5), MathAux.ivstrFormatDeciRel(dblAdd, 5)), "", MessageBoxButton.YesNo) == MessageBoxResult.No)
							return;

						trfDatos.ivvalMultiplier = dblMultiplier;
						trfDatos.ivvalAdd = dblAdd;
					}
				}
				else {
					double dblMultiplier = trfDatos.ivvalMultiplier;
					double dblAdd = trfDatos.ivvalAdd;
					// Passes the whole array, with double.MaxValue and double.MinValue in the
					// positions where the single-set call passes the set's minimum and maximum.
					if (TrfDatos.DeterminarMultiplierYAdd(trfDatos.ieTipoTrf, trfDatos.coTrfDatosParam, maoUniSet, double.MaxValue, double.MinValue, ref dblMultiplier, ref dblAdd)) {
                        if (System.Windows.MessageBox.Show(string.Format(FenteTro.gifTrfDatos_MultiplierOAddModificados, MathAux.ivstrFormatDeciRel(dblMultiplier, 5), MathAux.ivstrFormatDeciRel(dblAdd, 5)), "", MessageBoxButton.YesNo) == MessageBoxResult.No)
							return;

						trfDatos.ivvalMultiplier = dblMultiplier;
						trfDatos.ivvalAdd = dblAdd;
					}
				}
			}
			
			this.DialogResult = true;
		}

		public TrfDatos ioTrfDatos {
			get {
				return (TrfDatos)this.DataContext;
			}
		}

		/// <summary>
		/// Uses only the first UniSet, even when the dialog was given several.
		/// </summary>
		private void miccmdBuscarParametroOptimo_Click(object sender, RoutedEventArgs e) {
			if (maoUniSet == null) {
				throw new ApplicationException("There is no UniSet associated with Transformation");
			}

			TrfDatos trfDatos = (TrfDatos)this.DataContext;
			trfDatos.DeterminarParametrosOptimos(maoUniSet[0].avvalXSinTransformacion, maoUniSet[0].ivnumDatos, maoUniSet[0].ivvalMinIncluyendoLimites, maoUniSet[0].ivvalMaxIncluyendoLimites);
		}
	}
}
