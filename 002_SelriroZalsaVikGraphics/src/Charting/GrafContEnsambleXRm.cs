/*
 * Builds an XRm control chart ensemble. A GrafContR set to RangosMoviles is created and
 * recalculated, then a GrafContXm that receives it as its dispersion calculator, and both go to
 * mcoCharts with Xm first. The other members forward to these charts, except ivnroObsPorSG, which
 * is fixed at 1.
 */
using Selriro.MileVex.UiBrDc;
using System.Collections.Generic;


namespace Selriro.ZalsaVik.Graphics.Charting
{
	// ==================================================================================================================

	public class GrafContEnsambleXRm : GrafContEnsamble
	{
		public GrafContXm ioGrafContXm { get; private set; }
		public GrafContR  ioGrafContR  { get; private set; }


		public GrafContEnsambleXRm(
						GrafContDataDSDimN     vioDSDim,
						GrafContDataGrup[]     vaoGrafContDataGrups,
						EjeDiscreto            vioEjeX) :
			base(vioDSDim, vaoGrafContDataGrups, vioEjeX)
		{
			 ((IGrafContEnsamblePref)this).ivstrTitulo = string.Format("[{0}]: {1}",
			 	VeTipoGrafConts.ivstrAbreviatura(eTipoGrafCont.XRm),
				vioDSDim.ivnomDSDim);

			

			// R is recalculated before Xm is built because Xm is handed it as its
			// IGrafContCalculadorDeDispersion; the false here and the true passed to Xm differ
			// from the XR ensemble, which uses the shorter constructors.
			ioGrafContR   = new GrafContR (vioDSDim, vaoGrafContDataGrups, vioEjeX, GrafContR.eTipoCalculoDesvio.RangosMoviles, false);
         ioGrafContR.ReCalcular();

			ioGrafContXm = new GrafContXm(vioDSDim, vaoGrafContDataGrups, vioEjeX, (IGrafContCalculadorDeDispersion)ioGrafContR, true);
			ioGrafContXm.ReCalcular();
			
			
			mcoCharts.Add(ioGrafContXm);
			mcoCharts.Add(ioGrafContR);
		} // GrafContEnsambleXRm //................


		public override List<TernaInfoJerarquica> coInfos
		{
			get
			{
				// Same call as the other ensembles, with null as the fourth argument and this
				// type's name.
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
         // Returns 1 regardless of the R chart, unlike the XR and Xs ensembles, which ask
         // ioGrafContR.
         get { return 1; }
      } //..................................


		public double? ivvalDesvioStdCP(GrafContDataGrup vioGrup)
      {
         // Both deviation values come from the R chart and are nullable per group.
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
				// Returns the name of the XRm type.
				return VeTipoGrafConts.coVeTipoGrafConts[eTipoGrafCont.XRm].ivnom;
			} // get
		} // ivstrTipoGrafCont //.............................................
   } // class GrafContEnsambleXRm
} // namespace Selriro.ZalsaVik.Graphics.Charting
