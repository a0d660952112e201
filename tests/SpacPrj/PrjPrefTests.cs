using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using OfficeOpenXml;
using Selriro.Cylador.SpacPrj;
using Selriro.MileVex.UiBrDc;
using Xunit;

namespace Selriro.Tests.SpacPrj
{
    public class PrjPrefTests
    {
        // Prj writes and reads each part of a .SpacPrj file with a DataContractSerializer.
        static T Guardar<T>(T vio)
        {
            DataContractSerializer loSer = new DataContractSerializer(typeof(T));
            using (MemoryStream loMs = new MemoryStream())
            {
                loSer.WriteObject(loMs, vio);
                loMs.Position = 0;
                return (T)loSer.ReadObject(loMs);
            }
        }

        [Fact]
        public void ASavedProjectKeepsItsSize()
        {
            PrjPref lo = Guardar(new PrjPref(true) { ivvalWidth = 850 });
            Assert.Equal(850, lo.ivvalWidth);
            Assert.Equal(500, lo.ivvalHeight);
        }

        [Fact]
        public void ASavedItemKeepsItsDataAndPreferences()
        {
            PrjItemPref loPref = Guardar(new PrjItemPref(true) { ieTipoPrjItem = eTipoPrjItem.Attachment, ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_MSA, ivvalPtXLeft = 160, ivvalPtYTop = 100, ivvalCompresionImagen = 0.25 });
            Assert.Equal(eTipoPrjItem.Attachment, loPref.ieTipoPrjItem);
            Assert.Equal(eTipoToolsPrjItem.Cylador_MSA, loPref.ieTipoToolsPrjItem);
            Assert.Equal(160, loPref.ivvalPtXLeft);
            Assert.Equal(100, loPref.ivvalPtYTop);
            Assert.Equal(500, loPref.ivvalCanvasWidth);
            Assert.Equal(300, loPref.ivvalCanvasHeight);
            Assert.Equal(0.25, loPref.ivvalCompresionImagen);

            PrjItemData loData = Guardar(new PrjItemData { ivnom = "AMFE", ivobs = "o", ieEstadoAvance = eEstadoAvance.Iniciado, ivnomExtension = "xlsx", ivuidAdj = "u1" });
            Assert.Equal(new[] { "AMFE", "o", "xlsx", "u1" }, new[] { loData.ivnom, loData.ivobs, loData.ivnomExtension, loData.ivuidAdj });
            Assert.Equal(eEstadoAvance.Iniciado, loData.ieEstadoAvance);
        }

        [Fact]
        public void TheTemplatesAreEmbeddedUnderTheNamesTheWindowReads()
        {
            Assembly loAsm = typeof(PrjPref).Assembly;
            foreach (string lvinom in new[] { "AMFE", "StakeHolders", "GanttProyecto" })
            {
                using (Stream loStream = loAsm.GetManifestResourceStream("Selriro.Cylador.SpacPrj.Templates." + lvinom + "-es.xlsx"))
                using (ExcelPackage loPkg = new ExcelPackage(loStream))
                {
                    Assert.NotEmpty(loPkg.Workbook.Worksheets[1].Cells[1, 1].Text);
                }
            }
            using (Stream loStream = loAsm.GetManifestResourceStream("Selriro.Cylador.SpacPrj.Templates.HojaDeInicioDeProyecto-es.docx"))
            using (ZipArchive loZip = new ZipArchive(loStream))
            {
                Assert.NotNull(loZip.GetEntry("word/document.xml"));
            }
        }

        [Fact]
        public void EveryTextOfTheWindowIsFound()
        {
            System.Type loType = typeof(PrjPref).Assembly.GetType("Selriro.Cylador.SpacPrj.PrjResources");
            PropertyInfo[] lcoProps = loType.GetProperties(BindingFlags.Static | BindingFlags.NonPublic);
            Assert.Equal(41, lcoProps.Length);
            foreach (PropertyInfo lo in lcoProps)
            {
                if (lo.PropertyType == typeof(string)) Assert.False(string.IsNullOrEmpty((string)lo.GetValue(null)), lo.Name);
            }
        }
    }
}
