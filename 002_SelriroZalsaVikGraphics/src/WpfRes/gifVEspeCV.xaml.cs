/*
 * Edits a specification with three optional limits, LIE, VN and LSE. It works on a clone of the
 * given EspeCV, or on a new one with 3 decimals when none is given. On OK, each checked limit is
 * parsed and each unchecked one is set to null. VerificarEspe must then accept the result before
 * the dialog closes, and the caller reads the result through ioEspeCV.
 */
namespace Selriro.ZalsaVik.Graphics.WpfRes {
	using Selriro.ZalsaVik.Resources;
	using System.Windows;
	using System.Windows.Controls;
	using Selriro.MileVex.UiBrDc;
	using Selriro.MileVex.UiBrDc.Stat;
	using Selriro.MileVex.UiBrDc.Stat.Spc;
	
	
	/// <summary>
	/// Interaction logic for gifVEspeCV.xaml
	/// </summary>
	public partial class gifVEspeCV: Window {
		
		private EspeCV mioEspeCV = null;

		public gifVEspeCV(EspeCV vioEspeCV) {
			InitializeComponent();
			if (vioEspeCV != null)
				this.mioEspeCV = ObjectCopier.Clone(vioEspeCV);
			else {
				// Starts with no limits, since all three constructor arguments are null.
				this.mioEspeCV = new EspeCV(null, null, null);
				this.mioEspeCV.ivnroDecimales = 3;
			}
			this.DataContext = mioEspeCV;
		}

		private void miccmdOk_Click(object sender, RoutedEventArgs e) {
			double dblValor;
			if (this.micchkLIE.IsChecked.Value) {
				// double.TryParse uses the current culture, so under a culture with a comma
				// decimal separator, "1,5" parses as 1.5.
				if (!double.TryParse(this.mictxtLIE.Text, out dblValor)) {
					MessageBox.Show(string.Format(GlosarioToolsUi.Exception_DatoNoPuedeConvertirseANro, this.mictxtLIE.Text));
					return;
				}
				// Each value is written as soon as it parses, so if a later field fails, the
				// earlier fields stay updated on the copy.
				this.mioEspeCV.ivvalLIE = dblValor;
			} else
				this.mioEspeCV.ivvalLIE = null;
			if (this.micchkVN.IsChecked.Value) {
				if (!double.TryParse(this.mictxtVN.Text, out dblValor)) {
					MessageBox.Show(string.Format(GlosarioToolsUi.Exception_DatoNoPuedeConvertirseANro, this.mictxtVN.Text));
					return;
				}
				this.mioEspeCV.ivvalVN = dblValor;
			} else
				this.mioEspeCV.ivvalVN = null;
			if (this.micchkLSE.IsChecked.Value) {
				if (!double.TryParse(this.mictxtLSE.Text, out dblValor)) {
					MessageBox.Show(string.Format(GlosarioToolsUi.Exception_DatoNoPuedeConvertirseANro, this.mictxtLSE.Text));
					return;
				}
				this.mioEspeCV.ivvalLSE = dblValor;
			} else
				this.mioEspeCV.ivvalLSE = null;

			string strMsgGenerado;
			// The check runs only after all three fields are assigned; on failure, its message is
			// shown and the dialog stays open.
			if (!this.mioEspeCV.VerificarEspe(out strMsgGenerado)) {
				MessageBox.Show(strMsgGenerado);
				return;
			}

			this.DialogResult = true;
		}

		public EspeCV ioEspeCV {
			get {
				return mioEspeCV;
			}
		}
	}
}
