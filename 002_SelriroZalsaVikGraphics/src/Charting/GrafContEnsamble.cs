/*
 * Builds a WPF DrawingVisual that stacks several control charts (GrafCont) vertically beside a
 * rotated title strip, and assembles the nested info tree for ensembles made of an averages chart
 * and one or two range charts. Layout takes two calls in order: Medir creates the title text and
 * reserves room for it on the left, then Arrange uses that text to build the title frame and
 * splits the remaining height evenly among the charts. Rendering, range correction, recalculation,
 * color schema and display preferences are passed on to every chart in mcoCharts, while the values
 * themselves live in the shared GrafContEnsamblePref and GrafContEnsambleStyle objects. The static
 * coInfos helpers turn means, sigmas, capability indices and control limits into nested
 * TernaInfoJerarquica nodes, first for the whole data set and then per data group.
 */
using UiBrDc = Selriro.MileVex.UiBrDc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;

using System.Windows;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Conjunto de gráficos de control.
    /// </summary>
    public abstract class GrafContEnsamble : DrawingVisual, IGrafContEnsamblePref, IGrafContEnsambleStyle, IGrafContPref, Shapes.ICyladorDV, ICyladorChartData, INotifyPropertyChanged
    {
        /// <summary>
        /// Colección de gráficos de control.
        /// </summary>
        protected List<GrafCont> mcoCharts = null;

        /// <summary>
        /// Extra shapes of the ensemble itself: the rounded title frame and the rotated title text.
        /// CrearShape rebuilds the list on each visible Arrange, and every Render overload draws it
        /// before the charts.
        /// </summary>
        protected List<Shapes.CyladorShape> mcoDrShapes = new List<Shapes.CyladorShape>();

        /// <summary>
        /// Preferencias.
        /// </summary>
        protected GrafContEnsamblePref mioGrafContEnsamblePref = null;

        /// <summary>
        /// Estilo.
        /// </summary>
        protected GrafContEnsambleStyle mioGrafContEnsambleStyle = null;

        /// <summary>
        /// Texto del título.
        /// </summary>
        private FormattedText mioTxtTitulo = null;
        
        /// <summary>
        /// Eje X
        /// </summary>
        protected EjeDiscreto mioEjeX;

        /// <summary>
        /// Dimensión del cálculo estadístico.
        /// </summary>
        protected UiBrDc.Stat.IDSDimN mioDSDim;

        /// <summary>
        /// DataGrups
        /// </summary>
        protected GrafContDataGrup[] maoGrafContDataGrups;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vioDSDim"></param>
        /// <param name="vaoGrafContDataGrups"></param>
        /// <param name="vioEjeX"></param>
        protected GrafContEnsamble(UiBrDc.Stat.IDSDimN vioDSDim, GrafContDataGrup[] vaoGrafContDataGrups, EjeDiscreto vioEjeX)
        {
            // Preferences and style are created here rather than received, so every property in
            // the IGrafContEnsamblePref, IGrafContEnsambleStyle and IGrafContPref regions reads
            // and writes these two private instances.
            mioGrafContEnsamblePref = new GrafContEnsamblePref(true);
            mioGrafContEnsambleStyle = new GrafContEnsambleStyle(true);
            mioDSDim = vioDSDim;
            maoGrafContDataGrups = vaoGrafContDataGrups;
            mioEjeX = vioEjeX;
            // Starts empty. Every forwarding loop in this class (Medir, Render, Arrange,
            // CorregirExtremos, Recalcular, schema and preference setters) iterates whatever this
            // list holds at the time of the call.
            mcoCharts = new List<GrafCont>();
        }
        #region IGrafContEnsamble

        #region ICyladorChart

        /// <summary>
        /// Colección de Charts.
        /// </summary>
        public List<GrafCont> coCharts { get { return mcoCharts; } }

        /// <summary>
        /// Tipo del gráfico de control.
        /// </summary>
        public abstract string ivstrTipoGrafCont { get; }

        /// <summary>
        /// Colección de etiquetas con información importante del gráfico de control.
        /// </summary>
        public abstract System.Collections.Generic.List<UiBrDc.TernaInfoJerarquica> coInfos { get; }

        /// <summary>
        /// Obtener Infos.
        /// </summary>
        /// <param name="vaoGrafContDataGrups"></param>
        /// <param name="vioGrafContXm"></param>
        /// <param name="vioGrafContR"></param>
        /// <param name="vioGrafContRm3w"></param>
        /// <param name="vioDSDim"></param>
        /// <param name="vivstrTipoGrafCont"></param>
        /// <returns></returns>
        protected static List<UiBrDc.TernaInfoJerarquica> GetCoInfosXRs(GrafContDataGrup[] vaoGrafContDataGrups, GrafContXm vioGrafContXm, GrafContR vioGrafContR,
            GrafContR vioGrafContRm3w, UiBrDc.Stat.IDSDimN vioDSDim, string vivstrTipoGrafCont)
        {
            // The tree is built top-down in a fixed order: type, observations per subgroup,
            // general mean, within sigma, optional 3w sigma, overall sigma, general limits, then
            // one branch per data group. Consumers see the nodes in this order.
            List<UiBrDc.TernaInfoJerarquica> rcoTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();
            try
            {
                // The first node is the chart type string passed in, shown under the key "Tipo".
                rcoTernaInfoJerarquicas.Add(new UiBrDc.TernaInfoJerarquica(null, "Tipo", FenteTro.Graf_Tipo, vivstrTipoGrafCont));
                //Números por subgrupo.
                if (vioGrafContR.ivnumObsPorSG != 0)
                    rcoTernaInfoJerarquicas.Add(new UiBrDc.TernaInfoJerarquica(null, "n", FenteTro.GrafCont_UnidPorSubgrupo, vioGrafContR.ivnumObsPorSG.ToString()));
                else
                    rcoTernaInfoJerarquicas.Add(new UiBrDc.TernaInfoJerarquica(null, "n", FenteTro.GrafCont_UnidPorSubgrupo, String.Format(FenteTro.GrafCont_UnidPorSubgrupoVariable,
                        String.Join(",", Array.ConvertAll(vioGrafContR.avnumObsPorSGs, vivnum => vivnum.ToString())))));
                // The general mean is read once and reused below. When it is null, no sigma node
                // is added at the general level, because every dispersion node needs the mean to
                // compute its K and m indices.
                double? lvalXXm = vioGrafContXm.ivvalXmmGeneral;
                if (lvalXXm != null) {
                    //Xm.
                    coInfos_AddPtoCentral(lvalXXm.Value, rcoTernaInfoJerarquicas);
                }
                //SigmaCP
                double? lvalSigmaCP = vioGrafContR.ivvalDesvioStdCPGeneral;
                // Within-subgroup dispersion from the range chart. The true flag selects the "C"
                // prefix, so this node and its spec children use the Cp/CpK/Cpm keys.
                if (lvalXXm != null && lvalSigmaCP != null)
                {
                    // Passing true makes coInfos_AddDispersionXRs use the green icon and the
                    // StdDevDentro label, and adds Cp-style indices for each specification in
                    // vioDSDim.
                    coInfos_AddDispersionXRs(lvalSigmaCP.Value, lvalXXm.Value, true, rcoTernaInfoJerarquicas,
                                             vioDSDim);
                }

                //SigmaCP3w
                if (vioGrafContRm3w != null)//Solo si llega un VioChartBarrasR
                {
                    // The second range chart only adds a plain sigma node. Unlike the call above,
                    // it gets no specification children and no capability indices.
                    double? lvalSigmaCP3W = vioGrafContRm3w.ivvalDesvioStdCPGeneral;
                    if (lvalXXm != null && lvalSigmaCP3W != null)
                    {
                        // Icon, key "SigmaCP3w", localized label and the sigma formatted with
                        // MathAux.ivstrFormatDeciRel at 4, in the same argument order as the other
                        // nodes.
                        UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(
                            new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FenteTro;component/Resources/GaussVerde16x16.ico")),
                            "SigmaCP3w", FenteTro.GrafContEnsamble_SigmaCP3w,
                            UiBrDc.Math.MathAux.ivstrFormatDeciRel(lvalSigmaCP3W.Value, 4));
                        rcoTernaInfoJerarquicas.Add(lcoTernaInfoJerarquica);
                    }
                }

                //SigmaLP
                double? lvalSigmaLP = vioGrafContR.ivvalDesvioStdLPGeneral;
                // Overall dispersion uses the long-term sigma of the same range chart. It is added
                // after the 3w node, so the general list reads within, 3w, overall.
                if (lvalXXm != null && lvalSigmaLP != null)
                {
                    // The false flag switches to the "P" prefix, the red icon and the StdDevGlobal
                    // label, producing Pp/PpK/Ppm nodes.
                    coInfos_AddDispersionXRs(lvalSigmaLP.Value, lvalXXm.Value, false, rcoTernaInfoJerarquicas,
                                                                vioDSDim);
                }

                //GCGral
                if (vioGrafContR.ivblnParamPorDataGrup == false && vioGrafContXm.ivblnParamPorDataGrup == false)
                {
                    // General limits go at the top level only when neither the averages chart nor
                    // the range chart computes parameters per data group. They are computed for
                    // the first data group, which stands for the whole set in that case.
                    coInfos_AddLimitesXRs(vaoGrafContDataGrups[0], rcoTernaInfoJerarquicas, vioGrafContXm, vioGrafContR, vioGrafContRm3w);
                }

                //GCGrups
                if (vaoGrafContDataGrups != null)
                    if (vaoGrafContDataGrups.Length > 1)
                    {
                        // A per-group branch is built only with more than one data group. With a
                        // single group the general nodes above already describe it.
                        foreach (GrafContDataGrup lvioGraf in vaoGrafContDataGrups)
                        { 
                            //Agregar el datagrup primero.
                            UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(new System.Windows.Media.Imaging.BitmapImage(
                            new Uri("pack://application:,,,/FenteTro;component/Resources/Grupos16x16.ico")),
                            "GC", lvioGraf.ivnomDataGrup);

                            // The group node is added to the result before its children are
                            // attached. The children hang off the same object, so the order of the
                            // Add and the child assignments does not change the tree.
                            rcoTernaInfoJerarquicas.Add(lcoTernaInfoJerarquica);

                            // Under each group sits an "n" node with its subgroup count. The
                            // group's mean, sigmas and limits are nested one level deeper, inside
                            // this node's own list.
                            UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquicaSG = new UiBrDc.TernaInfoJerarquica(null,
                            "n", FenteTro.GrafCont_NroSubgrupos, lvioGraf.coSGs.Count.ToString());

                            // Each child list is created here because the TernaInfoJerarquica
                            // constructor call leaves it for the caller to set, and the helpers
                            // below add straight into it.
                            lcoTernaInfoJerarquica.coTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();
                            lcoTernaInfoJerarquica.coTernaInfoJerarquicas.Add(lcoTernaInfoJerarquicaSG);
                            // The list is created even if no mean, sigma or limit gets added, so a
                            // group can end up with an "n" node that has an empty child list.
                            lcoTernaInfoJerarquicaSG.coTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();

                            // The mean for sigma indices in this group: the group's own mean when
                            // the averages chart is per group, otherwise the general mean from
                            // above.
                            double? lvalXXm_DataGrup = null;

                            //XXm
                            if (vioGrafContXm.ivblnParamPorDataGrup)
                            {
                                // Only a per-group averages chart shows a mean node under the
                                // group. Otherwise the general mean is reused silently for the
                                // indices.
                                lvalXXm_DataGrup = vioGrafContXm.ivvalXmm(lvioGraf);
                                if (lvalXXm_DataGrup != null)
                                {
                                    coInfos_AddPtoCentral(
                                        lvalXXm_DataGrup.Value, lcoTernaInfoJerarquicaSG.coTernaInfoJerarquicas);
                                }
                            }
                            else
                            {
                                // This may still be null if the general mean was null. The null
                                // checks below then skip the group's dispersion nodes.
                                lvalXXm_DataGrup = lvalXXm;
                            }

                            //Sigmas
                            if (vioGrafContR.ivblnParamPorDataGrup)
                            {
                                // Per-group sigmas appear only when the range chart computes per
                                // group. Each sigma needs both its own value and the group mean to
                                // be non-null.
                                double? lvalSigmaCP_DataGrup = vioGrafContR.ivvalDesvioStdCP(lvioGraf);
                                if (lvalSigmaCP_DataGrup != null && lvalXXm_DataGrup != null)
                                    coInfos_AddDispersionXRs(lvalSigmaCP_DataGrup.Value, lvalXXm_DataGrup.Value, true, lcoTernaInfoJerarquicaSG.coTernaInfoJerarquicas, vioDSDim);

                                double? lvalSigmaLP_DataGrup = vioGrafContR.ivvalDesvioStdLP(lvioGraf);
                                if (lvalSigmaLP_DataGrup != null && lvalXXm_DataGrup != null)
                                    coInfos_AddDispersionXRs(lvalSigmaLP_DataGrup.Value, lvalXXm_DataGrup.Value, false, lcoTernaInfoJerarquicaSG.coTernaInfoJerarquicas, vioDSDim);
                            }

                            //GCGral
                            if (vioGrafContR.ivblnParamPorDataGrup || vioGrafContXm.ivblnParamPorDataGrup)
                            {
                                // Limits are repeated per group when either chart is per group.
                                // This is the complement of the general-limits condition above, so
                                // the limits appear at exactly one of the two levels.
                                coInfos_AddLimitesXRs(lvioGraf, lcoTernaInfoJerarquicaSG.coTernaInfoJerarquicas, vioGrafContXm, vioGrafContR, vioGrafContRm3w);
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                // Any exception while building shows the full exception text and ends the build.
                // The list is still returned, holding whatever nodes were added before the
                // failure.
                CyladorMessageBox.Show(ex.ToString());
                // When the range chart keeps a log, its text is written to a new path formed by
                // appending ".txt" to a temp file name. That file is then opened with the shell's
                // default program so the log can be read.
                if (vioGrafContR.ivblnGenerarBitacora)
                {
                    string rutaBitacora = Path.GetTempFileName()+".txt";
                    File.WriteAllText(rutaBitacora, vioGrafContR.ivstrBitacora);
                    System.Diagnostics.Process.Start(rutaBitacora);
                }
            }
            //No es como el VioChartHistograma, que puede regresar null.
            return rcoTernaInfoJerarquicas;
        }

        /// <summary>
        /// Infos de límites xr.
        /// </summary>
        /// <param name="vioGraf"></param>
        /// <param name="vcoTIs"></param>
        /// <param name="vioGrafContXm"></param>
        /// <param name="vioGrafContR"></param>
        /// <param name="vioGrafContRm3w"></param>
        protected static void coInfos_AddLimitesXRs(GrafContDataGrup vioGraf, List<UiBrDc.TernaInfoJerarquica> vcoTIs,
                        GrafContXm vioGrafContXm, GrafContR vioGrafContR, GrafContR vioGrafContRm3w)
        {
            // Parent node for the control limits. It gets two children (means and ranges), or
            // three when a second range chart is given, each holding its own limit lines.
            UiBrDc.TernaInfoJerarquica lcoPadre =
                new UiBrDc.TernaInfoJerarquica(new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FenteTro;component/Resources/GrafCont16x16.ico")),
                 "GC", FenteTro.GrafCont_LimitesDeControl);
            vcoTIs.Add(lcoPadre);

            // The means node is labelled GrafCont_Promedios. When the averages chart uses manual
            // limits, its ivstr is replaced by the GrafCont_LimitesManuales text to mark that.
            UiBrDc.TernaInfoJerarquica lcoXm = new UiBrDc.TernaInfoJerarquica(null, "GCXm", FenteTro.GrafCont_Promedios);
            if (vioGrafContXm.ivblnLimitesManual)
            {
                lcoXm.ivstr = FenteTro.GrafCont_LimitesManuales;
            }
            // The parent's child list is created here and later receives the range nodes as well,
            // so it must exist before the first Add.
            lcoPadre.coTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();
            lcoPadre.coTernaInfoJerarquicas.Add(lcoXm);
            lcoXm.coTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();

            // Upper, central and lower limits are read for the given data group. Each is added
            // only when non-null, so a chart without a limit simply omits that line.
            double? lvalLXm = vioGrafContXm.ivvalLSC(vioGraf);
            if (lvalLXm != null)
            {
                UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(
                                                    null, "GCXmLSC",
                                                    FenteTro.GrafCont_LimiteSuperior,
                                                    UiBrDc.Math.MathAux.ivstrFormatDeciRel(lvalLXm.Value, 4));
                lcoXm.coTernaInfoJerarquicas.Add(lcoTernaInfoJerarquica);
            }
            // The nullable local is reused for each limit in turn. Each value is checked right
            // after it is read, so reusing it does not carry a value into the next check.
            lvalLXm = vioGrafContXm.ivvalLC(vioGraf);
            if (lvalLXm != null)
            {
                UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(
                                                    null, "GCXmLC",
                                                    FenteTro.GrafCont_LineaCentral,
                                                    UiBrDc.Math.MathAux.ivstrFormatDeciRel(lvalLXm.Value, 4));
                lcoXm.coTernaInfoJerarquicas.Add(lcoTernaInfoJerarquica);
            }
            // Lower limit of the means. Unlike the range charts below, it is shown even when zero
            // or negative.
            lvalLXm = vioGrafContXm.ivvalLIC(vioGraf);
            if (lvalLXm != null)
            {
                UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(
                                                    null, "GCXmLIC",
                                                    FenteTro.GrafCont_LimiteInferior,
                                                    UiBrDc.Math.MathAux.ivstrFormatDeciRel(lvalLXm.Value, 4));
                lcoXm.coTernaInfoJerarquicas.Add(lcoTernaInfoJerarquica);
            }

            //GCGral -> XX
            UiBrDc.TernaInfoJerarquica lcoRs = new UiBrDc.TernaInfoJerarquica(null, "GCRS", vioGrafContR.ioEjeY.ivstrTitulo);
            // Manual limits are flagged on the range node the same way as on the means node.
            if (vioGrafContR.ivblnLimitesManual)
            {
                lcoRs.ivstr = FenteTro.GrafCont_LimitesManuales;
            }
            lcoPadre.coTernaInfoJerarquicas.Add(lcoRs);
            lcoRs.coTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();

            // Range charts list only an upper and a lower limit. No central-line node is built for
            // them here.
            lvalLXm = vioGrafContR.ivvalLSC(vioGraf);
            if (lvalLXm != null)
            {
                UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(
                                                    null, "GCRSLSC",
                                                    FenteTro.GrafCont_LimiteSuperior,
                                                    UiBrDc.Math.MathAux.ivstrFormatDeciRel(lvalLXm.Value, 4));
                lcoRs.coTernaInfoJerarquicas.Add(lcoTernaInfoJerarquica);
            }
            lvalLXm = vioGrafContR.ivvalLIC(vioGraf);
            if (lvalLXm != null)
            {
                // A lower range limit is shown only when strictly positive. For example, a
                // computed LIC of 0 adds no node, so the range node then holds only its LSC.
                if(lvalLXm.Value > 0d)
                {
                    UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(
                                                        null, "GCRSLIC",
                                                        FenteTro.GrafCont_LimiteInferior,
                                                        UiBrDc.Math.MathAux.ivstrFormatDeciRel(lvalLXm.Value, 4));
                    lcoRs.coTernaInfoJerarquicas.Add(lcoTernaInfoJerarquica);
                }
            }

            //GCGral -> XXm - 3W
            if (vioGrafContRm3w != null)
            {
                // The optional second range chart gets its own node with the same "GCRS" key and
                // child keys as the first, labelled by its own Y-axis title.
                lcoRs = new UiBrDc.TernaInfoJerarquica(null, "GCRS", vioGrafContRm3w.ioEjeY.ivstrTitulo);
                if (vioGrafContRm3w.ivblnLimitesManual)
                {
                    lcoRs.ivstr = FenteTro.GrafCont_LimitesManuales;
                }
                // Added after the first range node, so the order under the parent is means, range,
                // then 3w range.
                lcoPadre.coTernaInfoJerarquicas.Add(lcoRs);
                lcoRs.coTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();

                lvalLXm = vioGrafContRm3w.ivvalLSC(vioGraf);
                if (lvalLXm != null)
                {
                    UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(
                                                        null, "GCRSLSC",
                                                        FenteTro.GrafCont_LimiteSuperior,
                                                        UiBrDc.Math.MathAux.ivstrFormatDeciRel(lvalLXm.Value, 4));
                    lcoRs.coTernaInfoJerarquicas.Add(lcoTernaInfoJerarquica);
                }
                lvalLXm = vioGrafContRm3w.ivvalLIC(vioGraf);
                if (lvalLXm != null)
                {
                    // Same positive-only rule as the first range chart's lower limit.
                    if (lvalLXm.Value > 0d)
                    {
                        UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(
                                                        null, "GCRSLIC",
                                                        FenteTro.GrafCont_LimiteInferior,
                                                        UiBrDc.Math.MathAux.ivstrFormatDeciRel(lvalLXm.Value, 4));
                        lcoRs.coTernaInfoJerarquicas.Add(lcoTernaInfoJerarquica);
                    }
                }
            }
        }

        /// <summary>
        /// Info de Xm
        /// </summary>
        /// <param name="vivval"></param>
        /// <param name="vcoTIs"></param>
        protected static void coInfos_AddPtoCentral(double vivval, List<UiBrDc.TernaInfoJerarquica> vcoTIs)
        {
            // Adds one mean node with the average icon, key "Xm", the Promedio resource label, and
            // the value formatted by MathAux.ivstrFormatDeciRel at 4.
            vcoTIs.Add(new UiBrDc.TernaInfoJerarquica(new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FenteTro;component/Resources/Promedio16x16.ico")),
                        "Xm", UiBrDc.Stat.StatResources.Promedio, UiBrDc.Math.MathAux.ivstrFormatDeciRel(vivval,4)));
        }

        /// <summary>
        /// Info de SigmaX
        /// </summary>
        /// <param name="vivvalS"></param>
        /// <param name="vivvalXm"></param>
        /// <param name="vivblnCP"></param>
        /// <param name="vcoTIs"></param>
        /// <param name="vioDSDim"></param>
        protected static void coInfos_AddDispersionXRs(double vivvalS, double vivvalXm,
                                                        bool vivblnCP,
                                                        List<UiBrDc.TernaInfoJerarquica> vcoTIs,
                                                        UiBrDc.Stat.IDSDimN vioDSDim)
        {
            // The prefix builds all keys and labels. With vivblnCP true the keys are "SigmaCP",
            // "Cp", "CpK", "CpU", "CpL" and "Cpm". With false they are "SigmaPP", "Pp", "PpK",
            // "PpU", "PpL" and "Ppm".
            string lstrp = vivblnCP ? "C" : "P";
            UiBrDc.TernaInfoJerarquica lcoTernaInfoJerarquica = new UiBrDc.TernaInfoJerarquica(
                                new System.Windows.Media.Imaging.BitmapImage(new Uri(vivblnCP ? "pack://application:,,,/FenteTro;component/Resources/GaussVerde16x16.ico" :
                                "pack://application:,,,/FenteTro;component/Resources/GaussRoja16x16.ico")),
                                "Sigma" +lstrp+ "P", vivblnCP ? UiBrDc.Stat.StatResources.StdDevDentro : UiBrDc.Stat.StatResources.StdDevGlobal, UiBrDc.Math.MathAux.ivstrFormatDeciRel(vivvalS, 4));
            // The sigma node is added and gets a child list even when there are no specifications,
            // so callers always find a list under it.
            vcoTIs.Add(lcoTernaInfoJerarquica);
            lcoTernaInfoJerarquica.coTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();
            // Capability indices exist only per specification. With a null coEspeCVs the sigma
            // node keeps an empty child list.
            if (vioDSDim.coEspeCVs != null)
            {
                foreach (UiBrDc.Stat.Spc.EspeCV logEspeCV in vioDSDim.coEspeCVs)
                {
                    // One node per specification, labelled with its ToString text. The indices
                    // computed from this sigma and mean hang below it.
                    var lcoEspeCV = new UiBrDc.TernaInfoJerarquica(null,
                       "Espe", logEspeCV.ToString());
                    lcoTernaInfoJerarquica.coTernaInfoJerarquicas.Add(lcoEspeCV);

                    lcoEspeCV.coTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();

                    // Each index is computed twice, once for the null check and once for the
                    // value. A null result, for example when the specification lacks a needed
                    // limit, skips just that index.
                    if (logEspeCV.ivvalXp(vivvalS) != null)
                    {
                        var lcoEspe = new UiBrDc.TernaInfoJerarquica(null,
                                        lstrp +"p", lstrp + "p",
                                    UiBrDc.Math.MathAux.ivstrFormatDeciRel(logEspeCV.ivvalXp(vivvalS).Value, 4));

                        lcoEspeCV.coTernaInfoJerarquicas.Add(lcoEspe);
                    }

                    // The K index takes both sigma and mean. Only when it exists are the upper and
                    // lower one-sided indices looked for and nested under it.
                    if (logEspeCV.ivvalXpK(vivvalS, vivvalXm) != null)
                    {
                        var lcoEspe = new UiBrDc.TernaInfoJerarquica(null,
                                        lstrp + "pK", lstrp + "pK",
                                    UiBrDc.Math.MathAux.ivstrFormatDeciRel(logEspeCV.ivvalXpK(vivvalS, vivvalXm).Value, 4));

                        lcoEspeCV.coTernaInfoJerarquicas.Add(lcoEspe);
                        // The one-sided indices go into the K node's list, not the
                        // specification's, so they show as its children.
                        lcoEspe.coTernaInfoJerarquicas = new List<UiBrDc.TernaInfoJerarquica>();

                        //Límites
                        if (logEspeCV.ivvalXpU(vivvalS, vivvalXm) != null)
                        {
                            var lcoEspeL = new UiBrDc.TernaInfoJerarquica(null,
                                            lstrp + "pU", lstrp + "pU",
                                        UiBrDc.Math.MathAux.ivstrFormatDeciRel(logEspeCV.ivvalXpU(vivvalS, vivvalXm).Value, 4));

                            lcoEspe.coTernaInfoJerarquicas.Add(lcoEspeL);
                        }

                        // Lower one-sided index, with the same null rule as the upper one.
                        if (logEspeCV.ivvalXpL(vivvalS, vivvalXm) != null)
                        {
                            var lcoEspeL = new UiBrDc.TernaInfoJerarquica(null,
                                            lstrp + "pL", lstrp + "pL",
                                        UiBrDc.Math.MathAux.ivstrFormatDeciRel(logEspeCV.ivvalXpL(vivvalS, vivvalXm).Value, 4));

                            lcoEspe.coTernaInfoJerarquicas.Add(lcoEspeL);
                        }
                    }

                    // The m index is read once into a local and sits beside the p and pK nodes
                    // under the specification. It is added whether or not pK existed.
                    double? lvalXpm = logEspeCV.ivvalXpm(vivvalS, vivvalXm);
                    if (lvalXpm != null)
                    {
                        var lcoEspeM = new UiBrDc.TernaInfoJerarquica(null,
                            lstrp + "pm", lstrp + "pm",
                            UiBrDc.Math.MathAux.ivstrFormatDeciRel(lvalXpm.Value, 4));

                        lcoEspeCV.coTernaInfoJerarquicas.Add(lcoEspeM);
                    }
                }
            }

        }

        #endregion
        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Dimensión del cálculo estadístico.
        /// </summary>
        public UiBrDc.Stat.IDSDimN ioDSDim { get { return mioDSDim; } }

        /// <summary>
        /// Representar como cadena.
        /// </summary>
        public override string ToString()
        {
            // The ensemble shows as its title, which comes from the preferences object.
            return ivstrTitulo;
        }

        /// <summary>
        /// Eventhandler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Lanzar el evento.
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(String propertyName)
        {
            // The handler is checked for subscribers first, so raising a change with no listeners
            // does nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region ICyladorChartData

        /// <summary>
        /// Medir el chart.
        /// </summary>
        /// <param name="rivvalPxALaDerecha"></param>
        /// <param name="rivvalPxALaIzquierda"></param>
        public void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            // Child charts write their right margin straight into the caller's value. Their left
            // margins go into this local accumulator, which is then widened by the title strip.
            double lvalPxALaderechaAux = 0d;
            foreach (GrafCont lioChart in mcoCharts)
            {
                lioChart.Medir(ref rivvalPxALaDerecha, ref lvalPxALaderechaAux);
            }
            // The title is measured here with invariant culture and the current style's typeface,
            // size and brush. CrearShape reads this text, so Medir must run before the first
            // visible Arrange. Style changes take effect only after the next Medir.
            mioTxtTitulo  = new FormattedText(ivstrTitulo,
                        System.Globalization.CultureInfo.InvariantCulture,
                        System.Windows.FlowDirection.LeftToRight,
                        mioGrafContEnsambleStyle.ioTypeFace, mioGrafContEnsambleStyle.ivvalFontSize, mioGrafContEnsambleStyle.ioBrush);
            mioTxtTitulo.TextAlignment = TextAlignment.Center;
            // Reserves the title height plus 8 for the frame and 6 for margins. This matches
            // CrearShape, which makes the frame Height + 8 wide and reports width + 6. For
            // example, a title 16 high reserves 30 px.
            lvalPxALaderechaAux += mioTxtTitulo.Height + 8d + 6d;
            // The caller's left margin only grows. A larger value from a sibling is kept.
            if (lvalPxALaderechaAux > rivvalPxALaIzquierda)
                rivvalPxALaIzquierda = lvalPxALaderechaAux;
        }


        /// <summary>
        /// Renderizar en el Panel V.
        /// </summary>
        /// <param name="vioG"></param>
        void Shapes.ICyladorDV.Render(System.Drawing.Graphics vioG)
        {
            // Shapes are drawn before the charts, so the charts paint over the title frame
            // wherever they overlap. The other three Render overloads keep the same order.
            foreach (var lcoShape in mcoDrShapes)
                lcoShape.Render(vioG);
            foreach (Shapes.ICyladorDV lcoChart in mcoCharts)
                lcoChart.Render(vioG);
        }

        /// <summary>
        /// Renderizar en el Panel.
        /// </summary>
        /// <param name="vioCtx"></param>
        void Shapes.ICyladorDV.Render(DrawingContext vioCtx)
        {
            // Same order for the WPF DrawingContext target: title frame and text first, then each
            // chart.
            foreach (var lcoShape in mcoDrShapes)
                lcoShape.Render(vioCtx);
            foreach (Shapes.ICyladorDV lcoChart in mcoCharts)
                lcoChart.Render(vioCtx);
        }

        /// <summary>
        /// Renderizar en un Canvas.
        /// </summary>
        /// <param name="vioCanvas"></param>
        void Shapes.ICyladorDV.Render(global::Siberix.Report.ICanvas vioCanvas)
        {
            // Same order when drawing to a report canvas.
            foreach (var lcoShape in mcoDrShapes)
                lcoShape.Render(vioCanvas);
            foreach (Shapes.ICyladorDV lcoChart in mcoCharts)
                lcoChart.Render(vioCanvas);
        }

        /// <summary>
        /// Renderizar en XML.
        /// </summary>
        /// <param name="vioXml"></param>
        void Shapes.ICyladorDV.Render(XmlWriter vioXml)
        {
            // Same order when writing to XML, so the title shapes come before the chart elements
            // in the output.
            foreach (var lcoShape in mcoDrShapes)
                lcoShape.Render(vioXml);
            foreach (Shapes.ICyladorDV lcoChart in mcoCharts)
                lcoChart.Render(vioXml);
        }

        /// <summary>
        /// The data range is passed by reference through every chart in list order, so each chart
        /// works on the range as the previous one left it.
        /// </summary>
        void ICyladorChartData.CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            foreach (ICyladorChartData lioCyladorChartData in mcoCharts)
            {
                lioCyladorChartData.CorregirExtremos(vieCoordenada, ref rivvalDtIni, ref rivvalDtFin);
            }
        }

        /// <summary>
        /// Last rectangle given to Arrange, used by the hit tests below. Before the first Arrange
        /// it holds the default Rect value.
        /// </summary>
        System.Windows.Rect mioRectRender;
        void ICyladorChartData.Arrange(System.Windows.Rect vioRect,
                                        double vivvalEspacioEjeYIzquierda,
                                        double vivvalEspacioEjeYDerecha,
                                        double vivvalEspacioEjeXInferior,
                                        double vivvalEspacioEjeXSuperior)
        {
            // The rectangle is stored before the visibility check, so hit tests keep working on a
            // hidden ensemble.
            mioRectRender = vioRect;
            // A hidden ensemble returns before building shapes and before arranging any chart.
            if (!mioGrafContEnsamblePref.ivblnVisible)
                return;
            double lvalPxTitulo;
            // Builds the title frame and reports how much width it takes. That width is 0 when the
            // rectangle is smaller than 7 px in either direction.
            CrearShape(vioRect, vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha,
                vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior, out lvalPxTitulo);
            double lvalDtTop = vioRect.Top;
            double lvalPosLeft = vioRect.Left + lvalPxTitulo;
            if (mcoCharts.Count > 0)
            {
                // Height is split evenly with a floor of 10. For example, 300 px and 3 charts give
                // 100 each. With 200 charts in 300 px each still gets 10, so the charts run past
                // the rectangle's bottom.
                double lvalAltoCadaChart = vioRect.Height / mcoCharts.Count;
                if (lvalAltoCadaChart < 10) lvalAltoCadaChart = 10;
                // The title width is capped at the full width, so a child width computed from it
                // is never negative (it becomes 0). The left position was taken before this cap.
                if (vioRect.Width - lvalPxTitulo < 0)
                {
                    lvalPxTitulo = vioRect.Width;
                }
                foreach (ICyladorChartData lioICyladorData in mcoCharts)
                {
                    // Each chart is inset 5 px from its slot's top and 10 px shorter, leaving a 10
                    // px gap between neighbors. With 100 px slots the charts sit at top+5, top+105
                    // and top+205, each 90 high.
                    System.Windows.Rect lioRect = new System.Windows.Rect(lvalPosLeft, lvalDtTop + 5, vioRect.Width - lvalPxTitulo,
                        lvalAltoCadaChart - 10);
                    // The left axis space given to each chart is reduced by the title strip, since
                    // that strip already takes part of the room Medir reserved on the left.
                    lioICyladorData.Arrange(lioRect, vivvalEspacioEjeYIzquierda - lvalPxTitulo, vivvalEspacioEjeYDerecha,
                        vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);
                    lvalDtTop += lvalAltoCadaChart;
                }
            }
        }


        private void CrearShape(System.Windows.Rect vioRect, double vivvalEspacioEjeYIzquierda,
                            double vivvalEspacioEjeYDerecha,
                            double vivvalEspacioEjeXInferior,
                            double vivvalEspacioEjeXSuperior, out double rivvalPxAltoTitulo)
        {
            // Shapes are cleared first, so shapes from an earlier layout never survive a too-small
            // rectangle.
            mcoDrShapes.Clear();
            rivvalPxAltoTitulo = 0d;
            // Rectangles under 7 px in width or height get no title and a reported width of 0,
            // which leaves all of the space to the charts.
            if (vioRect.Width < 7) return;
            if (vioRect.Height < 7) return;

            // Frame is inset 3 px on the left, top and bottom, and is as wide as the title text
            // height plus 8. The text is drawn rotated, so its height sets the strip's width.
            Rect lioRectT = new Rect(vioRect.Left + 3, vioRect.Top + 3, mioTxtTitulo.Height + 8, vioRect.Height - 6);

            Shapes.DrRectangle lcoRect = new Shapes.DrRectangle(lioRectT, mioGrafContEnsambleStyle.ioPen, null);
            // Rounded corners with radius 5, drawn with the style pen and no fill.
            lcoRect.ivvalRadious = 5;

            // Text anchored 4 px inside the frame at its vertical middle and rotated by 90, so the
            // title runs along the strip.
            Shapes.DrText lcoTextoAuxEje = new Shapes.DrText(mioTxtTitulo,
                new System.Windows.Point(lioRectT.Left + 4, lioRectT.Top + lioRectT.Height / 2), 
                mioGrafContEnsambleStyle.ioTypeFace, mioGrafContEnsambleStyle.ivvalFontSize, 
                mioGrafContEnsambleStyle.ioBrush, 90);
            mcoDrShapes.Add(lcoRect);
            mcoDrShapes.Add(lcoTextoAuxEje);

            // Frame width plus 6 covers the 3 px inset and a 3 px gap before the charts. For a 16
            // px title the frame is 24 wide and 30 is reported.
            rivvalPxAltoTitulo = lioRectT.Width + 6;
        }

        /// <summary>
        /// Pertence a rect
        /// </summary>
        /// <param name="vioRect"></param>
        /// <returns></returns>
        public bool RectPerteneciente(Rect vioRect)
        {
            // Any overlap with the last arranged rectangle counts, not only full containment.
            return mioRectRender.IntersectsWith(vioRect);
        }

        /// <summary>
        /// Pertence a punto
        /// </summary>
        /// <param name="vioPoint"></param>
        /// <returns></returns>
        public bool PointPerteneciente(Point vioPoint)
        {
            // Tests the point against the rectangle from the last Arrange, whether or not the
            // ensemble is visible.
            return mioRectRender.Contains(vioPoint);
        }

        /// <summary>
        /// Resetear selección
        /// </summary>
        public void ResetSel()
        {
            
        }

        /// <summary>
        /// Recalcular
        /// </summary>
        public void Recalcular()
        {
            // Each chart recalculates through its own ReCalcular, in list order.
            foreach (GrafCont lioCharts in mcoCharts)
                lioCharts.ReCalcular();
        }

        /// <summary>
        /// Seleccionar
        /// </summary>
        /// <param name="vioRect"></param>
        /// <returns></returns>
        public bool Seleccionar(Rect vioRect)
        {
            return false;
        }

        #endregion

        #region IGrafContEnsamblePref

        /// <summary>
        /// Título.
        /// </summary>
        public string ivstrTitulo {
            // The title is stored in the preferences, which is what Medir measures and ToString
            // returns.
            get { return mioGrafContEnsamblePref.ivstrTitulo; }
            // After notifying listeners, the parent is asked to redraw. The new text is measured
            // on the next Medir.
            set { mioGrafContEnsamblePref.ivstrTitulo = value; ; OnPropertyChanged("ivstrTitulo");
                if (Parent != null)
                    (Parent as FrameworkElement).InvalidateVisual(); 
            } }

        /// <summary>
        /// Visible.
        /// </summary>
        public bool ivblnVisible {
            get { return mioGrafContEnsamblePref.ivblnVisible; }
            // Visibility is read by Arrange, so the parent redraw lets the next layout skip or
            // rebuild the ensemble.
            set { mioGrafContEnsamblePref.ivblnVisible = value; OnPropertyChanged("ivblnVisible");
                if (Parent != null)
                    (Parent as FrameworkElement).InvalidateVisual(); }}

        /// <summary>
        /// Mostrar Especificaciones
        /// </summary>
        public bool ivblnMostrarEspe {
            get { return mioGrafContEnsamblePref.ivblnMostrarEspe; }
            // Only GrafContXm children take the setting. Both their spec lines and spec labels are
            // switched to the same value.
            set { mioGrafContEnsamblePref.ivblnMostrarEspe = value;
                if(mcoCharts != null)
                    foreach (var lcoGraf in mcoCharts)
                    {
                        //Solo Xm maneja espe
                        if (lcoGraf is GrafContXm)
                        {
                            (lcoGraf as GrafContXm).ivblnMostrarEspe = value;
                            (lcoGraf as GrafContXm).ivblnMostrarLabelsEspe = value;
                        }
                    }
                // Listeners are notified after the children are updated, so they see the charts in
                // the new state.
                OnPropertyChanged("ivblnMostrarEspe");
                // Measure is invalidated as well as visual, unlike the title and visibility
                // setters, so margins are measured again along with the redraw.
                if (Parent != null)
                {
                    (Parent as FrameworkElement).InvalidateMeasure();
                    (Parent as FrameworkElement).InvalidateVisual();
                }
            }
        }

        #endregion

        #region IGrafContEnsambleStyle

        /// <summary>
        /// Codigo schema.
        /// </summary>
        public string ivcodSchema
        {
            // Schema code is read from the style. AsignarSchema is the only member here that
            // changes it and raises its notification.
            get { return mioGrafContEnsambleStyle.ivcodSchema; }
        }

        /// <summary>
        /// Asigna el schema
        /// </summary>
        /// <param name="vioColorSchema"></param>
        public void AsignarSchema(Selriro.ZalsaVik.Wpf.ColorSchema vioColorSchema)
        {
            // The schema goes to the ensemble style and then to every chart, and the notification
            // comes last, after all of them have it.
            mioGrafContEnsambleStyle.AsignarSchema(vioColorSchema);
            foreach (var lioChart in mcoCharts)
                lioChart.AsignarSchema(vioColorSchema);
            OnPropertyChanged("ivcodSchema");
        }

        /// <summary>
        /// Color de fuente.
        /// </summary>
        public Color ioClrFont { get { return mioGrafContEnsambleStyle.ioClrFont; } set { mioGrafContEnsambleStyle.ioClrFont = value; OnPropertyChanged("ioClrFont"); } }

        /// <summary>
        /// Tamaño de fuente.
        /// </summary>
        public double ivvalFontSize { get { return mioGrafContEnsambleStyle.ivvalFontSize; } set {
                // Sizes below 1 are ignored without raising PropertyChanged, so the previous size
                // stays in effect.
                if (value < 1) return;
                mioGrafContEnsambleStyle.ivvalFontSize = value; OnPropertyChanged("ivvalFontSize"); } }

        /// <summary>
        /// Nombre de la fuente.
        /// </summary>
        public string ivstrFontFamily { get { return mioGrafContEnsambleStyle.ivstrFontFamily; } set { mioGrafContEnsambleStyle.ivstrFontFamily = value; OnPropertyChanged("ivstrFontFamily"); } }

        /// <summary>
        /// Peso de la fuente
        /// </summary>
        public FontWeight ieFontWeight { get { return mioGrafContEnsambleStyle.ieFontWeight; } set { mioGrafContEnsambleStyle.ieFontWeight = value; OnPropertyChanged("ieFontWeight"); } }

        /// <summary>
        /// Estilo de la fuente.
        /// </summary>
        public FontStyle ieFontStyle { get { return mioGrafContEnsambleStyle.ieFontStyle; } set { mioGrafContEnsambleStyle.ieFontStyle = value; OnPropertyChanged("ieFontStyle"); } }
        #endregion

        #region IGrafContPref

        /// <summary>
        /// Mostrar eje X
        /// </summary>
        public bool ivblnMostrarEjeX
        {
            // The IGrafContPref values are kept in the nested preferences object, which acts as
            // the ensemble-level default for all charts.
            get { return mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeX; }
            set {  
                // Setting an unchanged value returns early, so charts are not touched and no
                // notification is raised. The other IGrafContPref setters follow the same pattern.
                if (mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeX == value) return;
                mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeX = value; 
                // The new value is copied to each chart, overriding any chart-level value set
                // before.
                foreach(GrafCont lioGraf in mcoCharts)
                    lioGraf.ivblnMostrarEjeX = value;
                OnPropertyChanged("ivblnMostrarEjeX"); }
        }

        /// <summary>
        /// Mostrar eje Y
        /// </summary>
        public bool ivblnMostrarEjeY
        {
            get { return mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeY; }
            set {
                // Same rule: unchanged values do nothing, and changed values go to every chart
                // before the notification.
                if (mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeY == value) return;
                mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeY = value;
                foreach (GrafCont lioGraf in mcoCharts)
                    lioGraf.ivblnMostrarEjeY = value;
                OnPropertyChanged("ivblnMostrarEjeY"); }
        }

        /// <summary>
        /// Parametros por grupo de datos.
        /// </summary>
        public bool ivblnParamPorDataGrup
        {
            get { return mioGrafContEnsamblePref.ioGrafContPref.ivblnParamPorDataGrup; }
            set {
                // Switching per-group parameters is pushed to every chart. The info helpers read
                // this flag from the charts, not from the ensemble.
                if (mioGrafContEnsamblePref.ioGrafContPref.ivblnParamPorDataGrup == value) return;
                mioGrafContEnsamblePref.ioGrafContPref.ivblnParamPorDataGrup = value;
                foreach (GrafCont lioGraf in mcoCharts)
                    lioGraf.ivblnParamPorDataGrup = value;
                OnPropertyChanged("ivblnParamPorDataGrup"); }
        }

        /// <summary>
        /// Mostrar fase I
        /// </summary>
        public bool ivblnFaseI
        {
            get { return mioGrafContEnsamblePref.ioGrafContPref.ivblnFaseI; }
            set {
                // Stored once at the ensemble level and copied to each chart, like the other axis
                // and label settings.
                if (mioGrafContEnsamblePref.ioGrafContPref.ivblnFaseI == value) return;
                mioGrafContEnsamblePref.ioGrafContPref.ivblnFaseI = value;
                foreach (GrafCont lioGraf in mcoCharts)
                    lioGraf.ivblnFaseI = value;
                OnPropertyChanged("ivblnFaseI"); }
        }

        /// <summary>
        /// Mostrar labesl de los límites
        /// </summary>
        public bool ivblnMostrarLabelsLimites
        {
            get { return mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsLimites; }
            set {
                // Label visibility for limits is copied to every chart only when it actually
                // changes.
                if (mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsLimites == value) return;
                mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsLimites = value;
                foreach (GrafCont lioGraf in mcoCharts)
                    lioGraf.ivblnMostrarLabelsLimites = value;
                OnPropertyChanged("ivblnMostrarLabelsLimites"); }
        }

        /// <summary>
        /// Mostrar labels de los datos
        /// </summary>
        public bool ivblnMostrarLabelsDatos
        {
            get { return mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsDatos; }
            // Same early return and copy-to-all pattern for data labels.
            set { if (mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsDatos == value) return;
                mioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsDatos = value;
                foreach (GrafCont lioGraf in mcoCharts)
                    lioGraf.ivblnMostrarLabelsDatos = value;
                OnPropertyChanged("ivblnMostrarLabelsDatos"); }
        }

        #endregion
    }
}
