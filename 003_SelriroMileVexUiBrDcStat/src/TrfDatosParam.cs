/*
 * Holds a serializable name and numeric value, and raises PropertyChanged with the property's name
 * whenever either one is set.
 */
using System.ComponentModel;

namespace Selriro.MileVex.UiBrDc.Stat {
    [System.Serializable]
    public class TrfDatosParam : INotifyPropertyChanged {
        /// <summary>
        /// The field target marks the event's backing field as not serialized, so subscribers are
        /// left out when the parameter is serialized.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        private string mivnom;
        public string ivnom {
            get { return mivnom; }
            set { mivnom = value; NotifyPropertyChanged("ivnom"); }
        }
        private double mivval;
        public double ivval {
            get { return mivval; }
            set { mivval = value; NotifyPropertyChanged("ivval"); }
        }

        /// <summary>
        /// Writes the backing fields directly, so constructing a parameter raises no change
        /// notifications.
        /// </summary>
        public TrfDatosParam(string vivnom, double vivvalDefault) {
            this.mivnom = vivnom;
            this.mivval = vivvalDefault;
        }
    }
}
