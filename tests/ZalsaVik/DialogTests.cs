/*
 * Drives several of the program's WinForms dialogs in-process: it finds their child controls by
 * name, clicks buttons through PerformClick, then checks DialogResult and the result fields each
 * dialog exposes. A static constructor fills a private static colour table in ColorPattern by
 * reflection before the first test in the class runs, so the dialogs can be built without their
 * usual colour source. Each test owns its dialog in a using block, so the form is disposed even
 * when an assertion fails.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik;
using Xunit;

namespace Selriro.Tests.ZalsaVik
{
    // WinForms dialogs under Mono and Xvfb. The program gives ColorPattern its colours from the
    // WPF ColorSchema, which Mono can't load, so the tests put colours in its table directly.
    public class DialogTests
    {
        static DialogTests()
        {
            // GetValue(null) is used because the field is static. The array is filled in place
            // rather than replaced, so ColorPattern reads the new values. If the field is renamed,
            // GetField returns null, the type initializer throws, and every test in the class
            // fails.
            var loClr = (Color[])typeof(ColorPattern).GetField("maoClr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            // Each entry gets its own colour, with red growing by 40 per index; for example, index
            // 2 gives (80, 200, 100). Color.FromArgb accepts red only up to 255, so this loop
            // works for tables of at most seven entries.
            for (int i = 0; i < loClr.Length; i++) loClr[i] = Color.FromArgb(40 * i, 200, 100);
        }

        static T Control<T>(Form vif, string vivnom) where T : Control
        {
            // Passing true searches nested containers as well. Indexing [0] throws if no control
            // has that name, and takes the first match if several do.
            return (T)vif.Controls.Find(vivnom, true)[0];
        }

        [Fact]
        public void InputBoxKeepsAskingUntilTheValueIsValid()
        {
            using (var lif = new gifGInputBox("Peso", eTipoDatoEmbebidoCorto.NumeroPuntoFlotante, null))
            {
                // Show is modeless, so the test keeps running; ShowDialog would block until the
                // form closed.
                lif.Show();
                Control<TextBox>(lif, "mictxtValor").Text = "";
                // An empty value leaves the dialog open: DialogResult stays None and no result is
                // stored.
                Control<Button>(lif, "miccmdOk").PerformClick();
                Assert.Equal(DialogResult.None, lif.DialogResult);
                Assert.Null(lif.ioResultado);

                Control<TextBox>(lif, "mictxtValor").Text = "12";
                Control<Button>(lif, "miccmdOk").PerformClick();
                Assert.Equal(DialogResult.OK, lif.DialogResult);
                // The cast unboxes, so it succeeds only if the stored value is exactly a double.
                Assert.Equal(12.0, (double)lif.ioResultado);
            }
        }

        [Fact]
        public void InputBoxGivesTheTextThatMatchesItsPattern()
        {
            using (var lif = new gifGInputBox("Lote", eTipoDatoEmbebidoCorto.Texto, null))
            {
                // The pattern anchors both ends, so the whole text must be L followed by one or
                // more digits; "L42" matches, but "L" or "xL42" would not.
                lif.AsignarRegEx(new RegExHolder { ivstrRegEx = "^L[0-9]+$" });
                lif.Show();
                Control<TextBox>(lif, "mictxtValor").Text = "L42";
                Control<Button>(lif, "miccmdOk").PerformClick();
                Assert.Equal("L42", lif.ioResultado);
            }
        }

        [Fact]
        public void InputBoxWithAListGivesTheChosenIndex()
        {
            using (var lif = new gifGInputBox("Elegir", new List<string> { "a", "b", "c" }, 1))
            {
                lif.Show();
                // OK is clicked without changing the choice, so the result is the initial index 1.
                Control<Button>(lif, "miccmdOk").PerformClick();
                Assert.Equal(1, lif.ioResultado);
            }
            // With keys and nothing chosen, OK gives -1 and no text.
            using (var lif = new gifGInputBox("Elegir", new Dictionary<short, string> { { 7, "a" }, { 9, "b" } }, 5))
            {
                lif.Show();
                Control<Button>(lif, "miccmdOk").PerformClick();
                Assert.Equal(-1, lif.ioResultado);
                Assert.Equal("", lif.ivstrResultadoComoDatoEmbebido);
            }
        }

        [Fact]
        public void RtfInfoShowsItsTitleAndOkCancelInsteadOfExit()
        {
            using (var lif = new gifGRtfInfo("Aviso", true))
            {
                lif.Show();
                Assert.Equal("Aviso", Control<Control>(lif, "miclbl1").Text);
                Assert.True(Control<Button>(lif, "miccmdOk").Visible);
                Assert.False(Control<Button>(lif, "miccmdSalir").Visible);
                Control<Button>(lif, "miccmdOk").PerformClick();
                Assert.Equal(DialogResult.OK, lif.DialogResult);
            }
        }

        [Fact]
        public void OutputChooserKeepsDependentOptionsTogether()
        {
            var lcoOpciones = new List<gifGOut.GOutOpcion>
            {
                new gifGOut.GOutOpcion { ivstr = "Graficos" },
                new gifGOut.GOutOpcion { ivstr = "Graficos en color", ivnumIdxOutOpcionObligatoriaJuntoAEsta = 0 },
            };
            using (var lif = new gifGOut(new[] { eTipoGOut.Excel, eTipoGOut.PDF }, lcoOpciones))
            {
                Assert.Equal(eTipoGOut.Excel, lif.ieTipoGOutSelected);
                var lachk = Control<Control>(lif, "micflpOpciones").Controls;
                ((CheckBox)lachk[1]).Checked = true;
                Assert.True(lcoOpciones[0].ivbln && lcoOpciones[1].ivbln);
                ((CheckBox)lachk[0]).Checked = false;
                Assert.False(lcoOpciones[1].ivbln);
            }
        }

        [Fact]
        public void AuditTrailListsEachActionWithItsUser()
        {
            var laoAcciones = new[]
            {
                new AccionKIO { ieAccionSobreObjeto = (short)eAccionSobreObjeto.HijoAgregado, ivnomSubObj = "Caracteristica", ivstrIdSubObj = "7", ivnomUsua = "ana" },
                new AccionKIO { ieAccionSobreObjeto = (short)eAccionSobreObjeto.VersionableEnvioARevision, ivobsInfoAdicional = "luis", ivnomUsua = "eva" },
                new AccionKIO { ieAccionSobreObjeto = (short)eAccionSobreObjeto.EliminarAfijo, ivobsPrev = "A1", ivobsNew = "A2", ivnomUsua = "eva" },
            };
            using (var lif = new gifGAccionKIOInfo("Pieza 12", "Historial", laoAcciones))
            {
                var lgrd = Control<DataGridView>(lif, "micgrd1");
                // Exactly three rows means the grid shows no extra new-row placeholder.
                Assert.Equal(3, lgrd.Rows.Count);
                Assert.Contains("7", (string)lgrd.Rows[0].Cells[1].Value);
                Assert.Equal("ana", lgrd.Rows[0].Cells[2].Value);
                Assert.Contains("luis", (string)lgrd.Rows[1].Cells[4].Value);
                // The third row expects the action name split into words and the previous and new
                // values joined as "A1->A2".
                Assert.Equal(new object[] { "Eliminar Afijo", "A1->A2" }, new[] { lgrd.Rows[2].Cells[1].Value, lgrd.Rows[2].Cells[4].Value });
            }
        }
    }
}
