using System.Windows;

namespace Selriro.ZalsaVik.Wpf.Forms
{
	/// <summary>
	/// Asks for a note; an obligatory note can't be accepted empty, and a note is at most 4000
	/// characters.
	/// </summary>
	public partial class gifNota : Window
	{
		private const int MAX_CHARS = 4000;
		private readonly bool mivblnObligatoria;

		public gifNota(bool vivblnObligatoria) : this(vivblnObligatoria, "")
		{
		}

		public gifNota(bool vivblnObligatoria, string vivstrTitulo)
		{
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			InitializeComponent();
			mivblnObligatoria = vivblnObligatoria;
			miclblTitulo.Text = vivstrTitulo;
		}

		public string ivobs
		{
			get { return mictxtObs.Text; }
			set { mictxtObs.Text = value; }
		}

		private void miccmdOK_Click(object sender, RoutedEventArgs e)
		{
			if (mivblnObligatoria && string.IsNullOrWhiteSpace(ivobs)) return;
			if (ivobs.Length > MAX_CHARS)
			{
				MessageBox.Show(Properties.Resources.gifNota_MaxCharExceeded);
				return;
			}
			DialogResult = true;
		}
	}
}
