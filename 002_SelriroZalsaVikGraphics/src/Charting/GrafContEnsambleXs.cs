/*
 * Builds an Xs control chart ensemble. A GrafContR set to DesviosStd is created and recalculated,
 * then a GrafContXm that uses it as its dispersion calculator, and both are added to mcoCharts
 * with Xm first. Its members mirror the XRm ensemble, except that R's calculation type is
 * DesviosStd and ivnroObsPorSG comes from ioGrafContR.
 */
using Selriro.MileVex.UiBrDc;
using System.Collections.Generic;


namespace Selriro.ZalsaVik.Graphics.Charting
{
	// ==================================================================================================================

	public class GrafContEnsambleXs : GrafContEnsamble
	{
		public GrafContXm ioGrafContXm { get; private set; }
		public GrafContR  ioGrafContR  { get; private set; }


		public GrafContEnsambleXs(
						GrafContDataDSDimN     vioDSDim,
						GrafContDataGrup[]     vaoGrafContDataGrups,
						EjeDiscreto            vioEjeX) :
			base(vioDSDim, vaoGrafContDataGrups, vioEjeX)
		{
			 ((IGrafContEnsamblePref)this).ivstrTitulo = string.Format("[{0}]: {1}",
			 	VeTipoGrafConts.ivstrAbreviatura(eTipoGrafCont.Xs),
				vioDSDim.ivnomDSDim);

    
			// R is recalculated before Xm is created because Xm is handed it as its
			// IGrafContCalculadorDeDispersion; Xm gets the extra true argument, as in the XRm
			// ensemble.
			ioGrafContR  = new GrafContR (vioDSDim, vaoGrafContDataGrups, vioEjeX, GrafContR.eTipoCalculoDesvio.DesviosStd, false);
			ioGrafContR.ReCalcular();

			ioGrafContXm = new GrafContXm(vioDSDim, vaoGrafContDataGrups, vioEjeX, (IGrafContCalculadorDeDispersion)ioGrafContR, true);
			ioGrafContXm.ReCalcular();
			
			
			mcoCharts.Add(ioGrafContXm);
			mcoCharts.Add(ioGrafContR);
		} // GrafContEnsambleXs //................


		public override List<TernaInfoJerarquica> coInfos
		{
			get
			{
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
         // Unlike XRm, the count is taken from the R chart rather than fixed at 1.
         get { return ioGrafContR.ivnumObsPorSG; }
      } //..................................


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
         return ioGrafContXm.ivvalXmm(vioGrup);
      } //..................................


		//...............................................................
		public override string ivstrTipoGrafCont
		{
			get
			{
				return VeTipoGrafConts.coVeTipoGrafConts[eTipoGrafCont.Xs].ivnom;
			} // get
		} // ivstrTipoGrafCont //.............................................
   } // class GrafContEnsambleXs
} // namespace Selriro.ZalsaVik.Graphics.Charting
