/*
 * Borderless, screen-centred confirmation dialog that shows the given text; OK returns
 * DialogResult true and Cancel returns false.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selriro.ZalsaVik.Wpf.Forms
{
	/// <summary>
	/// Lógica de interacción para gifMsgBoxOkNoOk.xaml
	/// </summary>
	public partial class gifMsgBoxOkNoOk : Window
	{
		public gifMsgBoxOkNoOk(string vivstr, bool vivblnSoloOK)
		{
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			WindowStyle = WindowStyle.None;
			InitializeComponent();
			mictxtObs.Text = vivstr;

			if (vivblnSoloOK)
			{
				// Hidden rather than Collapsed, so the button still reserves its layout space.
				miccmdCancel.Visibility = Visibility.Hidden;
			}
		}

		private void miccmdOK_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void miccmdCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}
}
