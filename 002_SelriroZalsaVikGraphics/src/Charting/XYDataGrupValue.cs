/*
 * Holds one chart point's name, active flag, colour, numeric value and marker shape. Every setter
 * raises PropertyChanged with its own property name, even when the value is unchanged.
 */
using Selriro.ZalsaVik.Graphics.Shapes;
using System.ComponentModel;
using System.Windows.Media;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    public class XYDataGrupValue : INotifyPropertyChanged
    {
        private string mivnom = null;
        public string ivnom
        {
            get { return mivnom; }
            set { mivnom = value; OnPropertyChanged("ivnom"); }
        }

        /// <summary>
        /// Points start active.
        /// </summary>
        private bool mivblnActivo = true;
        public bool ivblnActivo
        {
            get { return mivblnActivo; }
            set { mivblnActivo = value; OnPropertyChanged("ivblnActivo"); }
        }

        private Color mioClr;
        /// <summary>
        /// XYDataGrup matches these property names as strings to clear its caches, so renaming a
        /// property or its event name would leave those arrays stale.
        /// </summary>
        public Color ioClr
        {
            get { return mioClr; }
            set { mioClr = value; OnPropertyChanged("ioClr"); }
        }

        private double mivval;
        public double ivval
        {
            get { return mivval; }
            set { mivval = value; OnPropertyChanged("ivval"); }
        }

        private eTipoDrPoint mieTipoDrPoint;
        public eTipoDrPoint ieTipoDrPoint
        {
            get { return mieTipoDrPoint; }
            set { mieTipoDrPoint = value; OnPropertyChanged("ieTipoDrPoint"); }
        }

        /// <summary>
        /// Only code in this assembly can create points, and AddValue does so; the name set here
        /// notifies no one, because nothing is subscribed yet.
        /// </summary>
        internal XYDataGrupValue(string vivnom)
        {
            ivnom = vivnom;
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
