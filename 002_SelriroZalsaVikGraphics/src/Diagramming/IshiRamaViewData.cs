using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    [DataContract]
    public class IshiRamaViewData : IIshiRamaViewData
    {
        [DataMember]
        public string ivstr { get; set; }
        [DataMember]
        public string ivobs { get; set; }
        [DataMember]
        private string mivxamlTTip;
        public string ivxamlTTip
        {
            get { return mivxamlTTip; }
            set
            {
                // A value already containing "<Span>", or null or empty (no tooltip), is stored as
                // is; any other text is wrapped in a Span with the WPF presentation namespace, so
                // a stored tooltip parses as a XAML Span.
                if (string.IsNullOrEmpty(value) || value.Contains("<Span>"))
                    mivxamlTTip = value;
                else
                    mivxamlTTip = "<Span xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + value + "</Span>";
            }
        }

        public IshiRamaViewData()
        {

        }

        /// <summary>
        /// Branch data has no defaults, so this flag changes nothing.
        /// </summary>
        public IshiRamaViewData(bool vivblnCargarDefaults)
        {
            if (!vivblnCargarDefaults)
                return;
        }
    }
}
