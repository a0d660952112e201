/*
 * A dialog that loads an item's name and notes into text boxes under localized labels and, on OK,
 * writes them back to the item.
 */
using System.Windows;
using Selriro.ZalsaVik.Resources;

namespace Selriro.Cylador.SpacPrj
{
    /// <summary>
    /// Edits the name and notes of one project item.
    /// </summary>
    public partial class gifPrjItemCfg : Window
    {
        PrjItem mioPrjItem;

        public gifPrjItemCfg(PrjItem vioPrjItem)
        {
            InitializeComponent();
            mioPrjItem = vioPrjItem;
            Title = PrjResources.gifPrjItemCfg_Titulo;
            miclblObs.Text = GlosarioToolsUi.UiBr_Obs;
            miccmdOk.Content = GlosarioToolsUi.UiBr_Ok;
            miccmdCancel.Content = GlosarioToolsUi.UiBr_Cancelar;
            mictxtNom.Text = vioPrjItem.ivnom;
            mictxtObs.Text = vioPrjItem.ivobs;
        }

        private void miccmdOk_Click(object sender, RoutedEventArgs e)
        {
            // Each setter calls Cambio, so OK flags the project modified even when the text is
            // unchanged; setting DialogResult closes the dialog.
            mioPrjItem.ivnom = mictxtNom.Text;
            mioPrjItem.ivobs = mictxtObs.Text;
            DialogResult = true;
        }
    }
}
