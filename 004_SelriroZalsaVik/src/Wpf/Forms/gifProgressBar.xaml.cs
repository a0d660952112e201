/*
 * Borderless, centred progress window: callers push a value and a status text through
 * ReportProgress, and learn of cancellation from the Cancel event or ivblnIsCancelled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Selriro.ZalsaVik;


namespace Selriro.ZalsaVik.Wpf.Forms
{
	/// <summary>
	/// Lógica de interacción para gifProgressBar.xaml
	/// </summary>
	public partial class gifProgressBar : Window
	{
		/// <summary>
		/// The empty default handler lets Cancel be raised without a null check.
		/// </summary>
		public event EventHandler Cancel = (a, b) => { };

		public gifProgressBar(string vivstrTitulo)
		{
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			WindowStyle = WindowStyle.None;
			InitializeComponent();
			Title = vivstrTitulo;
		}

		public bool ivblnIsCancelled
		{
			get;
			private set;
		}

		private void miccmdCancel_Click(object sender, RoutedEventArgs e)
		{
			// The flag is set before the handlers run, so they already see it as true.
			ivblnIsCancelled = true;
			Cancel(sender, e);
		}

		public void ReportProgress(int vivnroValue, string vivstr)
		{
			miclblEstado.Text = vivstr;
			micpgb.Value = vivnroValue;
		}
	}
}
