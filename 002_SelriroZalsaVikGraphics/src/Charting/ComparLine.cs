/*
 * Keeps one comparison line's settings for a chart in two holders: a ComparLinePref for the group
 * id, name and value, and a ComparLineStyle for colour, stroke and font. Each property reads from
 * or writes to one of these holders, and setters raise PropertyChanged with the property's name so
 * bound views can refresh. Changing the group id also raises ivnumIdDataGrupOActivacionChanged
 * with the old and new ids. ioCyladorChartConfig exports both holders as one config object and
 * replaces them from one. Both events are marked NonSerialized, so serializing the object leaves
 * their subscribers out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [Serializable]
    public class ComparLine : IDataGrup, IComparLinePref,IComparLineStyle,INotifyPropertyChanged
    {


        /// <summary>
        /// Holds the group id, name and value that the data properties below read and write.
        /// </summary>
        private ComparLinePref mioComparLinePref=new ComparLinePref ();
        [field: NonSerialized()]
        public event ivnumIdDataGrupOActivacionChangedHandler ivnumIdDataGrupOActivacionChanged;
        public bool ivblnActivo
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public int ivnumIdDataGrup
        {
            get
            {
                return mioComparLinePref.ivnumIdDataGrup;
            }
            set
            {
                // Returns early on an unchanged id, so setting 5 when the id is already 5 raises
                // neither event.
                if (mioComparLinePref.ivnumIdDataGrup == value) return;

                // Captures the previous id before it is overwritten, so the handler can receive
                // both: going from 3 to 7 calls the handler with (this, 3, 7, true).
                int oldValue = mioComparLinePref.ivnumIdDataGrup;
                mioComparLinePref.ivnumIdDataGrup = value;

                // The event delegate is null while nobody is subscribed, so it is checked before
                // the call.
                if (ivnumIdDataGrupOActivacionChanged != null)
                {   
                    // The dedicated event fires before the general PropertyChanged notification,
                    // so its handlers run first.
                    ivnumIdDataGrupOActivacionChanged(this, oldValue, mioComparLinePref.ivnumIdDataGrup,true);
                }

                OnPropertyChanged("ivnumIdDataGrup");
            }
        }
        public string ivnomDataGrup
        {
            get
            {
                return mioComparLinePref.ivnomDataGrup;
            }
            set
            {
                mioComparLinePref.ivnomDataGrup = value;
                OnPropertyChanged("ivnomDataGrup");
            }
        }

        /// <summary>
        /// Reads and writes the same stored name as ivnomDataGrup and raises the change under that
        /// property's name.
        /// </summary>
        public string ivnomDataGrupAbreviado
        {
            get
            {
                return mioComparLinePref.ivnomDataGrup;
            }
            set
            {
                mioComparLinePref.ivnomDataGrup = value;
                OnPropertyChanged("ivnomDataGrup");
            }
        }

        public Dictionary<string, double> cvvals
        {
            get
            {
                return null;
            }
        }
        public Dictionary<string, object> cos
        {
            get
            {
                return null;
            }
        }

        public double ivval
        {
            get
            {
                return mioComparLinePref.ivval;
            }
            set
            {
                // The equality check skips the notification when the value is unchanged, but NaN
                // never equals itself, so assigning NaN always raises it.
                if (mioComparLinePref.ivval == value) return;

                mioComparLinePref.ivval = value;
                OnPropertyChanged("ivval");
            }
        }





        /// <summary>
        /// Has no setter, so this class never assigns the pen; it comes from the style holder as
        /// is.
        /// </summary>
        public Pen ioPen
        {
            get
            {
                return mioComparLineStyle.ioPen;
            }
        }
        public Brush ioBrush
        {
            get
            {
                return mioComparLineStyle.ioBrush;
            }
        }

        public Typeface ioTypeFace
        {
            get
            {
                return mioComparLineStyle.ioTypeFace;
            }
        }

        /// <summary>
        /// Holds the drawing settings: colour, stroke thickness, font and dash style.
        /// </summary>
        private ComparLineStyle mioComparLineStyle =new ComparLineStyle (true);
        /// <summary>
        /// El color RGB del Item
        /// </summary>
        public Color ioClr
        {
            get
            {
                return mioComparLineStyle.ioClr;
            }
            // Unlike ivval, this setter does not compare with the current value, so it raises
            // PropertyChanged even when the same colour is assigned again.
            set
            {
                mioComparLineStyle.ioClr = value;
                OnPropertyChanged("ioClr");
            }
        }
        /// <summary>
        /// El grosor del Trazo de la Curva de Comparación
        /// </summary>
        public double ivvalGrosor
        {
            get
            {
                return mioComparLineStyle.ivvalGrosor;
            }
            set
            {
                mioComparLineStyle.ivvalGrosor = value;
                OnPropertyChanged("ivvalGrosor");
            }
        }

        /// <summary>
        /// El tamaño de la fuente
        /// </summary>
        public double ivvalFontSize
        {
            get
            {
                return mioComparLineStyle.ivvalFontSize;
            }
            set
            {
                mioComparLineStyle.ivvalFontSize = value;
                OnPropertyChanged("ivvalFontSize");
            }
        }
        /// <summary>
        /// La familia de la fuente
        /// </summary>
        public string ivstrFontFamily
        {
            get
            {
                return mioComparLineStyle.ivstrFontFamily;
            }
            set
            {
                mioComparLineStyle.ivstrFontFamily = value;
                OnPropertyChanged("ivstrFontFamily");
            }
        }
        /// <summary>
        /// El grosor de la fuente
        /// </summary>
        public FontWeight ieFontWeight
        {
            get
            {
                return mioComparLineStyle.ieFontWeight;
            }
            set
            {
                mioComparLineStyle.ieFontWeight = value;
                OnPropertyChanged("ieFontWeight");
            }
        }
        /// <summary>
        /// El estilo de la fuente
        /// </summary>
        public FontStyle ieFontStyle
        {
            get
            {
                return mioComparLineStyle.ieFontStyle;
            }
            set
            {
                mioComparLineStyle.ieFontStyle = value;
                OnPropertyChanged("ieFontStyle");
            }
        }
        /// <summary>
        /// El estilo de la linea Punteada
        /// </summary>
        public eDashStyle ieDashStyle
        {
            get
            {
                return mioComparLineStyle.ieDashStyle;
            }
            set
            {
                mioComparLineStyle.ieDashStyle = value;
                OnPropertyChanged("ieDashStyle");
            }
        }

        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Shared by all setters. It sends the caller's name string unchanged, so that string must
        /// match the property name for bindings to react.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }


        public CyladorChartConfig ioCyladorChartConfig {
            get
            {
                // Builds a new config object on each read and fills it with the two current
                // holders.
                CyladorChartConfig cls = new CyladorChartConfig();
                cls.ioPref = this.mioComparLinePref;
                cls.ioStyle = this.mioComparLineStyle;

                return cls;
            }
            set
            {
                // The `as` casts give null when the config holds a different type, and later
                // property reads on this line then fail. A null config fails here. No
                // PropertyChanged is raised after the holders are replaced.
                this.mioComparLinePref = value.ioPref as ComparLinePref;
                this.mioComparLineStyle = value.ioStyle as ComparLineStyle;

            }
        }

    }
}
