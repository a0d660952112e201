/*
 * Builds an XR control chart ensemble from one dimension's data groups. A GrafContR is created and
 * recalculated first, then a GrafContXm that receives it as its dispersion calculator, and both
 * are added to mcoCharts in Xm, R order. The remaining members forward to these two charts or to
 * the base GetCoInfosXRs helper.
 */
using Selriro.MileVex.UiBrDc;
using System.Collections.Generic;


namespace Selriro.ZalsaVik.Graphics.Charting
{
	// ==================================================================================================================

	public class GrafContEnsambleXR : GrafContEnsamble
	{
		public GrafContXm ioGrafContXm { get; private set; }
		public GrafContR  ioGrafContR  { get; private set; }


		public GrafContEnsambleXR(
						GrafContDataDSDimN     vioDSDim,
						GrafContDataGrup[]     vaoGrafContDataGrups,
						EjeDiscreto            vioEjeX) :
			base(vioDSDim, vaoGrafContDataGrups, vioEjeX)
		{
			 ((IGrafContEnsamblePref)this).ivstrTitulo = string.Format("[{0}]: {1}",
			 	VeTipoGrafConts.ivstrAbreviatura(eTipoGrafCont.XR),
				vioDSDim.ivnomDSDim);

    
			// R is built with the three-argument constructor and recalculated before Xm is created
			// and recalculated, since Xm is handed R as its IGrafContCalculadorDeDispersion.
			ioGrafContR  = new GrafContR (vioDSDim, vaoGrafContDataGrups, vioEjeX);
			ioGrafContR.ReCalcular();

    
			ioGrafContXm = new GrafContXm(vioDSDim,
												   vaoGrafContDataGrups,
                                   vioEjeX, 
                                   (IGrafContCalculadorDeDispersion)ioGrafContR);
			ioGrafContXm.ReCalcular();
			
			
			mcoCharts.Add(ioGrafContXm);
			mcoCharts.Add(ioGrafContR);
		} // GrafContEnsambleXR //................


		public override List<TernaInfoJerarquica> coInfos
		{
			get
			{
				// Null is passed as the fourth argument; the type name comes from
				// ivstrTipoGrafCont.
				return GetCoInfosXRs(maoGrafContDataGrups,
		                           ioGrafContXm,
		                           ioGrafContR,
 			                        null,
		                           mioDSDim,
		                           this.ivstrTipoGrafCont);
			}
		} // coInfos //.........................


      public int ivnroObsPorSG
      {
         // The count is read from the R chart, so it reflects R's last ReCalcular.
         get { return ioGrafContR.ivnumObsPorSG; }
      } //..................................


		/// <summary>
		/// Both values come from the R chart and are nullable, so callers must handle a group with
		/// no value.
		/// </summary>
		public double? ivvalDesvioStdCP(GrafContDataGrup vioGrup)
      {
         return ioGrafContR.ivvalDesvioStdCP(vioGrup);
      } //..................................

		public double? ivvalDesvioStdLP(GrafContDataGrup vioGrup)
      {
         return ioGrafContR.ivvalDesvioStdLP(vioGrup);
      } //..................................
      
		public double? ivvalXmm(GrafContDataGrup vioGrup)
      {
         // Delegates to the Xm chart, which was recalculated after R in the constructor.
         return ioGrafContXm.ivvalXmm(vioGrup);
      } //..................................


		//...............................................................
		public override string ivstrTipoGrafCont
		{
			get
			{
				return VeTipoGrafConts.coVeTipoGrafConts[eTipoGrafCont.XR].ivnom;
			} // get
		} // ivstrTipoGrafCont //.............................................
   } // class GrafContEnsambleXR
} // namespace Selriro.ZalsaVik.Graphics.Charting
