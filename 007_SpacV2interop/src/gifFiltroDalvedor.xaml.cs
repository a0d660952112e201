/*
 * Code-behind for a reusable filter window that is hidden rather than destroyed when closed. Ok
 * fills a new filter collection from the embedded control and keeps it. Cancel or closing clears
 * it, so coFlts returns null when nothing was confirmed.
 */
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.Cylador.Spac.Br.G.ginSeg;
using Selriro.Cylador.Spac.ginLst.Ui;
using Selriro.MileVex.UiBr;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VEnsasDV = Selriro.Cylador.Spac.Br.DV.ginIng.VEnsas;

namespace SpacV2interop
{
  public partial class gifFiltroDalvedor : Window
  {
    Flts mcoFlts = null;

    public gifFiltroDalvedor()
    {
      InitializeComponent();
      Closing += GifFiltroDalvedor_Closing;
    }

    private void GifFiltroDalvedor_Closing(object sender, CancelEventArgs e)
    {
      // Cancelling the close keeps this instance alive so it can be shown again.
      e.Cancel = true;
      mcoFlts = null;
      Visibility = Visibility.Hidden;
    }

    private void Cancelar_Click(object sender, RoutedEventArgs e)
    {
      mcoFlts = null;
      Visibility = Visibility.Hidden;
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
      // On a Padre connection the dialog stays open until a connection is picked, so mcoFlts keeps its
      // previous value.
      if(SpacPrincipal.ioSpacPrincipal.ieTipoCnn == Selriro.MileVex.UiBrDc.eTipoCnn.Padre)
      {
        if(micFiltroDalvedor.ioVGCnn == null)
        {
          MessageBox.Show(LstResources.gifFiltroDalvedor_PedreSinGCnn);
          return;
        }
      }

      // A fresh collection replaces any earlier result before the control writes its filters into
      // it.
      mcoFlts = new VEnsasDV().coFlts;
      micFiltroDalvedor.llenarFiltros(mcoFlts, eTipoObjetoR.Ensas);

      Visibility = Visibility.Hidden;
    }

    public void llenarFiltros(Flts vcoFlts, eTipoObjetoR vieTipoObjetoR)
    {
      micFiltroDalvedor.llenarFiltros(vcoFlts, vieTipoObjetoR);
    }

    public VGCnn ioVGCnn
    {
      get { return micFiltroDalvedor.ioVGCnn; }
    }

    public List<IFlt> coFlts
    {
      get { if(mcoFlts == null) return null; else return mcoFlts.GetFlts(); }
      // Only the control's UI is loaded here; the stored result is untouched.
      set { micFiltroDalvedor.llenarUi(value, eTipoObjetoR.Ensas); }
    }
  }
}
