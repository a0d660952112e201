/*
 * Lets the axis serve as a data group of its own. Both group names read the axis title, and
 * writing either one sets the title. Changing the id or the active flag raises a combined change
 * event and then PropertyChanged. The configuration property packs the four pref and style objects
 * and unpacks them again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Selriro.MileVex;
using Selriro.MileVex.UiBrDc.Stat;

namespace Selriro.ZalsaVik.Graphics.Charting {
	public partial class EjeDiscreto : DrawingVisual, IEje, IEjeDiscretoPref, IEjeDiscretoStyle, IDataGrupDiscreto {

		#region DATAMEMBERS

		int mivnumIdDataGrup = 0;

		Boolean mivblnActivo = true;

		#endregion

		public event ivnumIdDataGrupOActivacionChangedHandler ivnumIdDataGrupOActivacionChanged;

		/// <summary>
		/// Writes go through ivstrTitulo, so PropertyChanged is raised for the title.
		/// </summary>
		public string ivnomDataGrup {
			get {
				return mioEjePref.ivstrTitulo;
			}
			set {
				this.ivstrTitulo = value;
			}
		}

		public string ivnomDataGrupAbreviado {
			get {
				return mioEjePref.ivstrTitulo;
			}
			set {
				this.ivstrTitulo = value;
			}
		}

		Dictionary<string, double> mcvvals = new Dictionary<string, double>();
		public Dictionary<string, double> cvvals {
			get { return mcvvals; }
		}

		Dictionary<string, object> mcos = new Dictionary<string, object>();
		public Dictionary<string, object> cos {
			get { return mcos; }
		}

		/// <summary>
		/// Handlers receive the old id, the new id and the active flag. Nothing is raised when the
		/// value does not change.
		/// </summary>
		public int ivnumIdDataGrup {
			get {
				return mivnumIdDataGrup;
			}
			set {
				if(mivnumIdDataGrup == value) return;
				int numOld = mivnumIdDataGrup;
				mivnumIdDataGrup = value;
				if(ivnumIdDataGrupOActivacionChanged != null) {
					ivnumIdDataGrupOActivacionChanged(this, numOld, mivnumIdDataGrup, mivblnActivo);
				}
				this.OnPropertyChanged("ivnumIdDataGrup");
			}
		}

		public Boolean ivblnActivo {
			get {
				return mivblnActivo;
			}
			set {
				if(mivblnActivo == value) return;
				mivblnActivo = value;
				if(ivnumIdDataGrupOActivacionChanged != null) {
					// For an activation change, the current id is passed as both the old and the
					// new id.
					ivnumIdDataGrupOActivacionChanged(this, mivnumIdDataGrup, mivnumIdDataGrup, mivblnActivo);
				}
				this.OnPropertyChanged("ivblnActivo");
			}
		}

		/// <summary>
		/// The getter builds a new configuration on each call: discrete pref and style at the top,
		/// general pref and style under the key "Eje". The setter reads the same layout back; an
		/// "as" cast gives null when the type differs, and it triggers no notification or relayout.
		/// </summary>
		public CyladorChartConfig ioCyladorChartConfig {
			get {
				CyladorChartConfig ioRet = new CyladorChartConfig();
				ioRet.ioPref = mioEjeDiscretoPref;
				ioRet.ioStyle = this.mioEjeDiscretoStyle;

				CyladorChartConfig ioCyladorChartConfigEje = new CyladorChartConfig();
				ioCyladorChartConfigEje.ioStyle = mioEjeStyle;
				ioCyladorChartConfigEje.ioPref = mioEjePref;
				ioRet.coCyladorChartConfigs.Add("Eje", ioCyladorChartConfigEje);

				return ioRet;
			}
			set {
				var ioRet = value;
				mioEjeDiscretoPref = ioRet.ioPref as EjeDiscretoPref;
				mioEjeDiscretoStyle = ioRet.ioStyle as EjeDiscretoStyle;
				var ioCyladorChartConfigEje = ioRet.coCyladorChartConfigs["Eje"];
				mioEjePref = ioCyladorChartConfigEje.ioPref as EjePref;
				mioEjeStyle = ioCyladorChartConfigEje.ioStyle as EjeStyle;
			}
		}

	}//class
}//namespace
