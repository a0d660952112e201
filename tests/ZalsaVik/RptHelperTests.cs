/*
 * Builds a small PDF with RptHelper, made of a title, a filter list and a one-row table, publishes
 * it to a temporary file and checks the file's text. Filters are expected after the title and
 * before the table. The checks read the PDF as plain text, so they pass only if those strings
 * appear literally in the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selriro.ZalsaVik.Rpt;
using Xunit;

namespace Selriro.Tests.ZalsaVik
{
    public class RptHelperTests
    {
        [Fact]
        public void ReportPublishesTitleTableAndFilters()
        {
            // The report code and user name given here are among the strings expected in the
            // output.
            var lir = new RptHelper("RPT-07", true, "ana", "Fundiciones Norte", null);
            lir.AddTitulo("Inspeccion de ejes");
            lir.PdfAgregarFiltros(new Dictionary<string, string> { { "Turno", "Mañana" }, { "Linea", "L2" }, { "Lote", "<> 7" } });
            Siberix.Report.Table.ICell licel;
            // The table is given the heading "Medidas", whose position is compared with the
            // filters.
            var litbl = lir.AddTabla("Medidas", 1, 1, out licel);
            var lirow = litbl.AddRow();
            lirow.AddCell().AddText().AddContent("Diametro");
            lirow.AddCell().AddText().AddContent("24.98");

            string lnomPdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            // Publishing goes through the wrapped report object exposed as irrpt.
            lir.irrpt.Publish(lnomPdf, Siberix.Report.FileFormat.PDF);
            try
            {
                string lstr = File.ReadAllText(lnomPdf);
                // IndexOf returns -1 for a missing string, so the title must also be present for
                // this order check to mean anything.
                Assert.True(lstr.IndexOf("Inspeccion de ejes") < lstr.IndexOf("Mañana"));
                Assert.True(lstr.IndexOf("Mañana") < lstr.IndexOf("Medidas"));
                foreach (string lstrEsperado in new[] { "L2", "<> 7", "Diametro", "24.98", "RPT-07", "ana" }) Assert.Contains(lstrEsperado, lstr);
            }
            finally { File.Delete(lnomPdf); }
        }
    }
}
