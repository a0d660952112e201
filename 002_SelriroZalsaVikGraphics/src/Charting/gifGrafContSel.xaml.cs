/*
 * Lets the user pick an SG from a list, plus an optional dimension from a tree, and passes that
 * choice to the GrafContGrup given to the constructor. The window closes only when that group
 * accepts the choice, and checking a box makes the same group recalculate.
 */
using System.Windows;
using System.Windows.Controls;
using Selriro.MileVex.UiBrDc.Stat.UniV;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Lógica de interacción para gifGrafContSel.xaml
    /// </summary>
    public partial class gifGrafContSel : Window
    {
        GrafContGrup miovioGrafContGrup;

        public gifGrafContSel(GrafContGrup vioGrafContGrup)
        {
            this.miovioGrafContGrup = vioGrafContGrup;
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.miclvwSGs.SelectedItem == null)
            {
                // With no SG selected, a message is shown and the window stays open.
                MessageBox.Show(FenteTro.gifGrafContSel_SeleccionarValor);
                return;
            }

            SG ioSG = this.miclvwSGs.SelectedItem as SG;
            SGDim ioSGDim = null;
            // An index of -1 with a null dimension is passed on when no dimension is chosen.
            int ivnumIdx = -1;

            if (this.mictvwSGDim.SelectedItem != null)
            {
                SGDimViewModel ioSGDimVM = this.mictvwSGDim.SelectedItem as SGDimViewModel;

                if (ioSGDimVM != null)
                {
                    ioSGDim = ioSGDimVM.ioSGDim;
                    ivnumIdx = ioSGDimVM.ivnumIdx;
                }
            }
            else if (ioSG.aoSGDims.Length == 1)
            {
                // An SG with exactly one dimension uses it at index 0 without a tree selection.
                ioSGDim = ioSG.aoSGDims[0];
                ivnumIdx = 0;
            }

            // A false return keeps the window open for another choice.
            if (this.miovioGrafContGrup.AccederAInfoDeDato(ioSG, ioSGDim, ivnumIdx))
            {
                this.Close();
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.miovioGrafContGrup.Recalcular();
        }
    }
}
