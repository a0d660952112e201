/*
 * Declares the full set of interfaces of the axis and a private minimal tick type used when the
 * axis is built from plain strings.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using Selriro.MileVex;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using Selriro.ZalsaVik.Graphics.Charting;

namespace Selriro.ZalsaVik.Graphics.Charting {
	public partial class EjeDiscreto : DrawingVisual, IEje, IEjeStyle, IEjePref, ICyladorDV, IEjeDiscretoPref, IEjeDiscretoStyle, IDataGrupDiscreto, IDataGrup, INotifyPropertyChanged {

		#region DATAMEMBERS

		/// <summary>
		/// Implementacion para los requisitos del IEjeDiscretoTick
		/// </summary>
		private class EjeDiscretoTickLocal : IEjeDiscretoTick {
			public EjeDiscretoTickLocal(string vivstr) {
				ivstrLabel = vivstr;
			}
			public string ivstrLabel {
				get;
				set;
			}

			/// <summary>
			/// Not set by the string constructor, so it stays 0.
			/// </summary>
			public double ivvalDt {
				get;
				set;
			}

			/// <summary>
			/// Pixel position along the axis, written by Arrange for ticks inside the window.
			/// </summary>
			public double ivvalPx {
				get;
				set;
			}


		}//class

		#endregion


	}//class
}//namespace
