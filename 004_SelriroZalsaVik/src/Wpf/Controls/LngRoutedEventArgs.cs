/*
 * Routed event arguments that carry one extra string, ivcodLng, alongside the standard WPF
 * routed-event data; each constructor just forwards to RoutedEventArgs.
 */
using System.Windows;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    public class LngRoutedEventArgs : RoutedEventArgs
    {
        public LngRoutedEventArgs() { }

        public LngRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }

        public LngRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
        
        public string ivcodLng { get; set; }
    }
}
