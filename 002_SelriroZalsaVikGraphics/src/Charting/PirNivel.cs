/*
 * Holds one string value and raises PropertyChanged with the name "ivcod" whenever that value is
 * set to something different. The constructor also goes through the setter, but no handler can be
 * attached at that point.
 */
using System.ComponentModel;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    public class PirNivel : INotifyPropertyChanged
    {
        string mivcod = null;

        public PirNivel(string vivcod)
        {
            ivcod = vivcod;
        }

        public string ivcod
        {
            get { return mivcod; }
            set
            {
                // Setting the value it already holds raises no event.
                if (value != mivcod)
                {
                    mivcod = value;
                    OnPropertyChanged("ivcod");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
