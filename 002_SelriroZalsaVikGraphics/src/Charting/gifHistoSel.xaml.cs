/*
 * Lets the user pick a tree node and hands its set and index to the manager passed at
 * construction.
 */
using System.Windows;
using Selriro.MileVex.UiBrDc.Stat.UniV;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  /// <summary>
  /// Interaction logic for gifHistoSel.xaml
  /// </summary>
  public partial class gifHistoSel : Window
  {
    private HistoGrup mioMgr = null;
    public gifHistoSel(HistoGrup vioMgr)
    {
      mioMgr = vioMgr;
      InitializeComponent();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      if (this.mictvwDatos.SelectedItem == null)
      {
        MessageBox.Show(FenteTro.gifGrafContSel_SeleccionarValor);
      }
      else
      {
        var loSelectedNode = this.mictvwDatos.SelectedItem as UniSetDatoViewModel;
        // Items of another type cast to null and get the same prompt as no selection.
        if (loSelectedNode == null)
          MessageBox.Show(FenteTro.gifGrafContSel_SeleccionarValor);
        else if (mioMgr.AccederAInfoDeDato(loSelectedNode.ioUniSet, loSelectedNode.ivnumIdx))
        {
          // Reached only when the manager returns true; otherwise the window stays open for
          // another choice.
          this.Close();
        }
      }
    }


  }
}
