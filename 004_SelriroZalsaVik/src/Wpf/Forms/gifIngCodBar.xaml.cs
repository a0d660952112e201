/*
 * Reads codes that are typed or scanned into a text box and hands each one to an
 * IgifIngCodBarProcesador, along with the request object and context given to the constructor. A
 * code is submitted when its length reaches the configured maximum, or when Enter is pressed on
 * non-empty text. The processor's result decides whether the box is cleared for the next code or
 * the window closes, and its message always goes to the info label.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Selriro.ZalsaVik;
using Selriro.ZalsaVik.BrToUi;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik.Wpf.Forms
{
	/// <summary>
	/// Lógica de interacción para gifIngCodBarMue.xaml
	/// </summary>
	public partial class gifIngCodBar : Window
	{
		public gifIngCodBar(IgifIngCodBarProcesador vioProcesador, short vivnroLongitudMaximaString, IBrToUiRequest vioBrToUiRequest, object vioContexto) 
		{
			mioProcesador = vioProcesador;
			mivnroLongitudMaximaString = vivnroLongitudMaximaString;
			InitializeComponent();
			// The subtitle resource depends on the current principal's connection type: Directa
			// picks gifIngCodBarMue_LecTTGlobal and any other value picks
			// gifIngCodBarMue_LecTTLocal.
			miclblSubTitulo.Text = (Thread.CurrentPrincipal as ICyladorPrincipal).ieTipoCnn == eTipoCnn.Directa ? Properties.Resources.gifIngCodBarMue_LecTTGlobal : Properties.Resources.gifIngCodBarMue_LecTTLocal;
			
			mioBrToUiRequest = vioBrToUiRequest;
			mioContexto = vioContexto;
			mictxtMue.Focus();
		}
		IgifIngCodBarProcesador mioProcesador = null;
		short mivnroLongitudMaximaString = 0;

		#region Prop
		public string ivstrTitulo { get { return miclblTitulo.Text; } set { miclblTitulo.Text = value; } }
		public string ivstrSubTitulo { get { return miclblSubTitulo.Text; } set { miclblSubTitulo.Text = value; } }
		#endregion

		IBrToUiRequest mioBrToUiRequest = null;
		object mioContexto = null;
		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			string livstrData = (sender as TextBox).Text;
			// Automatic submission applies only when a positive maximum is set. With a maximum of
			// 13, typing the 13th character processes the code; with 0, Enter is the only trigger.
			// Clearing the box afterwards raises this event again with length 0, which never
			// matches.
			if (mivnroLongitudMaximaString > 0)
			{
				if (Convert.ToInt16(livstrData.Length) == mivnroLongitudMaximaString)
				{
					ProcesarData(sender as TextBox);
				}
			}
		}

		private void ProcesarData(TextBox lictxt)
		{
			try
			{
				string livstrInfoMensaje;
				eResultadogifIngCodBarProcesador lie = mioProcesador.Procesar(lictxt.Text, mioBrToUiRequest, mioContexto, out livstrInfoMensaje);
				miclblInfo.Text = livstrInfoMensaje;
				switch (lie)
				{
					case eResultadogifIngCodBarProcesador.ErrorDeDatos:
						MessageBox.Show(livstrInfoMensaje); lictxt.Text = "";
						break;
					case eResultadogifIngCodBarProcesador.OkYContinuarLeyendo:
						lictxt.Text = "";
						break;
					case eResultadogifIngCodBarProcesador.OkYSalir:
						if (!string.IsNullOrEmpty(livstrInfoMensaje))
						{
							MessageBox.Show(livstrInfoMensaje);
						}
						// A success that ends reading closes the dialog with false, the same
						// result as the Salir button.
						DialogResult = false;
						break;
				}
			}
			catch (System.ApplicationException ex)
			{
				MessageBox.Show(ex.Message);
				// Only ApplicationException clears the box; other exceptions keep the text so it
				// can be resubmitted with Enter.
				miclblInfo.Text = ex.Message; lictxt.Text = "";
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				miclblInfo.Text = ex.Message;
			}
		}

		private void miccmdSalir_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void TextBox_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				string livstrData = (sender as TextBox).Text;
				if (livstrData == "") return;

				ProcesarData(sender as TextBox);
			}
		}
	}
}
