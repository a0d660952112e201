/*
 * Holds a project item's serializable preferences: position, canvas size, image compression, item
 * type and tools type. The parameterless constructor leaves every value at its type default.
 */
using Selriro.MileVex;
using Selriro.ZalsaVik.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Selriro.Cylador.SpacPrj
{
	[DataContract]
	public class PrjItemPref : IPrjItemPref
	{
		[DataMember]
		public double ivvalPtXLeft { get; set; }
		[DataMember]
		public double ivvalPtYTop { get; set; }
		[DataMember]
		public double ivvalCanvasWidth { get; set; }
		[DataMember]
		public double ivvalCanvasHeight { get; set; }
		[DataMember]
		public double ivvalCompresionImagen { get; set; }
		[DataMember]
		public eTipoPrjItem ieTipoPrjItem { get; set; }
		[DataMember]
		public eTipoToolsPrjItem ieTipoToolsPrjItem { get; set; }

		public PrjItemPref()
		{
		}
		public PrjItemPref( bool vivblnCargarDefaults )
		{
			// Passing false gives the same object as the parameterless constructor; passing true
			// makes a 500 by 300 canvas item with compression 1, and the position stays at 0,0
			// either way.
			if (!vivblnCargarDefaults)
				return;
			ieTipoPrjItem = eTipoPrjItem.Canvas;
			ieTipoToolsPrjItem = eTipoToolsPrjItem.NoAsignado;
			ivvalCanvasWidth = 500;
			ivvalCanvasHeight = 300;
			ivvalCompresionImagen = 1;
		}
	}
}
