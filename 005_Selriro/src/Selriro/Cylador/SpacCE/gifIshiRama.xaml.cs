/*
 * Edits one node of a cause-and-effect diagram in a modal dialog. The constructor copies the
 * node's text, note, cause type, colours, border width and font size into the controls. OK parses
 * both numbers, writes every value back into the same node object and closes with DialogResult
 * true. Cancel closes with false and leaves the node as it was.
 */
using Selriro.ZalsaVik.Graphics.Diagramming;
using Selriro.ZalsaVik.Resources;
using Selriro.MileVex.UiBrDc;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Selriro.Cylador.SpacCE
{
    /// <summary>
    /// Interaction logic for gifIshiRama.xaml
    /// </summary>
    public partial class gifIshiRama : Window
    {
        /// <summary>
        /// Node under edit, held by reference, so the OK handler changes the caller's node in
        /// place.
        /// </summary>
        Selriro.ZalsaVik.Graphics.Diagramming.IshiRamaView mioIshiRamaView = null;
        public gifIshiRama(Selriro.ZalsaVik.Graphics.Diagramming.IshiRamaView vioIshiRamaView)
        {
            this.InitializeComponent();
            miclblStr.Text = IshikawaResources.gifIshikawaRama_ivstr;
            miclblObs.Text = GlosarioToolsUi.UiBr_Obs;

            mioIshiRamaView = vioIshiRamaView;
            // Depth 0 is the root node, so its title shows the effect label; every deeper node
            // shows the cause label.
            if (mioIshiRamaView.ivnumProfundidad ==0) miclblTitulo.Text = IshikawaResources.gifIshikawaRama_efecto;
            else  miclblTitulo.Text = IshikawaResources.gifIshikawaRama_causa;
            miclblBandera.Text = IshikawaResources.gifIshikawaRama_TipoCausa;

            // The order of the items must match the switches below: SinIdentificar 0, Descartada 1, Raiz 2.
            miccboTipoCausa.Items.Add(Selriro.ZalsaVik.Graphics.Diagramming.VeTipoIshikawaCausas.coVeTipoIshikawaCausas[eTipoIshikawaCausa.SinIdentificar].ivnom);
            miccboTipoCausa.Items.Add(Selriro.ZalsaVik.Graphics.Diagramming.VeTipoIshikawaCausas.coVeTipoIshikawaCausas[eTipoIshikawaCausa.Descartada].ivnom);
            miccboTipoCausa.Items.Add(Selriro.ZalsaVik.Graphics.Diagramming.VeTipoIshikawaCausas.coVeTipoIshikawaCausas[eTipoIshikawaCausa.Raiz].ivnom);
            mictxtStr.Text = mioIshiRamaView.ivstr;

            // A node without a parent has no cause type, so the type controls are hidden. The
            // combo keeps SelectedIndex -1, so OK's switch matches no case and the node's type
            // stays unchanged.
            if (mioIshiRamaView.ioIshiRamaViewParent == null) 
            {
                miclblBandera.Visibility = System.Windows.Visibility.Collapsed;
                miccboTipoCausa.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                switch (mioIshiRamaView.ieTipoIshikawaCausa)
                {
                    case eTipoIshikawaCausa.SinIdentificar: miccboTipoCausa.SelectedIndex = 0; break;
                    case eTipoIshikawaCausa.Descartada: miccboTipoCausa.SelectedIndex = 1; break;
                    case eTipoIshikawaCausa.Raiz: miccboTipoCausa.SelectedIndex = 2; break;
                }
            }

            mictxtObs.Text = mioIshiRamaView.ivobs;
            micclrPickerBgColor.SelectedColor = mioIshiRamaView.ioClrBg;
            micclrPickerFgColor.SelectedColor = mioIshiRamaView.ioClrFont;
            // Both numbers are shown with ToString and read back with double.TryParse, so both use
            // the current culture.
            mictxtBorderWidth.Text = mioIshiRamaView.ivvalAnchoBorderTexto.ToString();
            mictxtFontSize.Text = mioIshiRamaView.ivvalFontSize.ToString();
        }

        private void miccmdOK_Click(object sender, RoutedEventArgs e)
        {
            double vvalAnchoBorder, vvalFontSize;
            // If either box fails to parse, for example "abc", the handler returns before writing
            // anything and the dialog stays open.
            if (!double.TryParse(mictxtBorderWidth.Text, out vvalAnchoBorder) || !double.TryParse(mictxtFontSize.Text, out vvalFontSize)) return;
            mioIshiRamaView.ivstr = mictxtStr.Text;
            mioIshiRamaView.ivobs = mictxtObs.Text;
            // Maps the combo index back to the enum, using the same item order the constructor
            // added.
            switch (miccboTipoCausa.SelectedIndex)
            {
                case 0:mioIshiRamaView.ieTipoIshikawaCausa = Selriro.ZalsaVik.Graphics.Diagramming.eTipoIshikawaCausa.SinIdentificar; break;
                case 1:mioIshiRamaView.ieTipoIshikawaCausa = Selriro.ZalsaVik.Graphics.Diagramming.eTipoIshikawaCausa.Descartada; break;
                case 2: mioIshiRamaView.ieTipoIshikawaCausa = Selriro.ZalsaVik.Graphics.Diagramming.eTipoIshikawaCausa.Raiz;
                    miccboTipoCausa.SelectedIndex = 2;
                    break;
            }
            mioIshiRamaView.ioClrBg = micclrPickerBgColor.SelectedColor;
            mioIshiRamaView.ioClrFont = micclrPickerFgColor.SelectedColor;
            mioIshiRamaView.ivvalAnchoBorderTexto = vvalAnchoBorder;
            mioIshiRamaView.ivvalFontSize = vvalFontSize;
            // Setting DialogResult closes the modal window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        private void miccmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
