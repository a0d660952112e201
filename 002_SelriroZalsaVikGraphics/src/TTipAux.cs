using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
namespace Selriro.ZalsaVik.Wpf.ControlStd {
    public static class TTipAux {
        /// <summary>
        /// Fills a tooltip's TextBlock from XAML inline content (Run, Bold, LineBreak …, without
        /// the xmlns); text that is not such XAML is shown as it is.
        /// </summary>
        public static void SetTextBlockXAMLContent(TextBlock vioTextBlock, string vivxaml) {
            if (vioTextBlock == null) return;
            vioTextBlock.Inlines.Clear();
            if (string.IsNullOrEmpty(vivxaml)) return;
            try {
                Span loSpan = (Span)XamlReader.Parse("<Span xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + vivxaml + "</Span>");
                vioTextBlock.Inlines.Add(loSpan);
            } catch (XamlParseException) {
                vioTextBlock.Text = vivxaml;
            }
        }
    }
}
