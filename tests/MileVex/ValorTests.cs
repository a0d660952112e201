/*
 * Checks how typed values become stored text and come back, how that text is shown, how large
 * values are split into two text parts, how numbers are parsed and formatted, and how codes are
 * cleaned. Cases that depend on culture run inside EnCultura, so the expected text is tied to one
 * named culture, and the thread's own culture is restored afterwards.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Math;
using Xunit;

namespace Selriro.Tests.MileVex
{
    public class ValorTests
    {
        /// <summary>
        /// Runs the action under the named culture. The finally block puts the previous culture
        /// back even when an assertion throws, so a failing test does not leave later tests running
        /// in another culture. An empty name gives the invariant culture.
        /// </summary>
        private static void EnCultura(string vivcodCultura, Action vioAccion)
        {
            CultureInfo lioCulture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(vivcodCultura);
                vioAccion();
            }
            finally { Thread.CurrentThread.CurrentCulture = lioCulture; }
        }

        [Fact]
        public void TypedValuesRoundTripThroughStoredTextInACommaCulture()
        {
            EnCultura("es-ES", () =>
            {
                // Under es-ES the decimal mark is a comma, yet the stored text keeps a dot. The
                // display text further down uses the comma.
                string lvstr = AuxTipoDatoEmbebidoCorto.GetDatoEmbebidoDeObjeto(1.5, eTipoDatoEmbebidoCorto.NumeroPuntoFlotante);
                Assert.Equal("1.5", lvstr);
                Assert.Equal(1.5, AuxTipoDatoEmbebidoCorto.GetObjetoDeDatoEmbebido(eTipoDatoEmbebidoCorto.NumeroPuntoFlotante, lvstr));
                object lio;
                Assert.True(AuxTipoDatoEmbebidoCorto.TryGetObjetoDeDatoEmbebido(eTipoDatoEmbebidoCorto.NumeroPuntoFlotante, lvstr, out lio));
                Assert.Equal(1.5, lio);
                Assert.Equal("1,5", AuxTipoDatoEmbebidoCorto.GetStrDeDatoEmbebido(eTipoDatoEmbebidoCorto.NumeroPuntoFlotante, lvstr));
                Assert.Equal(1.5, AuxLOBs.GetObjetoDeProp(eTipoDatoEmbebido.NumeroPuntoFlotante, lvstr, null));

                DateTime ldtm = new DateTime(2024, 2, 29, 13, 45, 10);
                Assert.Equal("20240229134510", AuxTipoDatoEmbebidoCorto.GetDatoEmbebidoDeObjeto(ldtm, eTipoDatoEmbebidoCorto.FechaHora));
                // Fourteen digits are read back as a date and time, but the expected value drops
                // the seconds, so 13:45:10 comes back as 13:45:00. Eight digits give midnight of
                // that day.
                Assert.Equal(new DateTime(2024, 2, 29, 13, 45, 0), AuxTipoDatoEmbebidoCorto.GetObjetoDeDatoEmbebido(eTipoDatoEmbebidoCorto.FechaHora, "20240229134510"));
                Assert.Equal(new DateTime(2024, 2, 29), AuxTipoDatoEmbebidoCorto.GetObjetoDeDatoEmbebido(eTipoDatoEmbebidoCorto.FechaHora, "20240229"));
                Assert.Equal("1", AuxTipoDatoEmbebidoCorto.GetDatoEmbebidoDeObjeto("si", eTipoDatoEmbebidoCorto.SiNo));
            });
        }

        [Fact]
        public void YesNoTextWorksUnderTheInvariantAndPortugueseCultures()
        {
            EnCultura("", () =>
            {
                Assert.Equal("Yes", AuxTipoDatoEmbebidoCorto.GetStrDeDatoEmbebido(eTipoDatoEmbebidoCorto.SiNo, "1"));
                Assert.Equal("1", AuxTipoDatoEmbebidoCorto.GetDatoEmbebidoDeObjeto("YES", eTipoDatoEmbebidoCorto.SiNo));
            });
            EnCultura("pt-BR", () =>
            {
                Assert.Equal("Sim", AuxTipoDatoEmbebidoCorto.GetStrDeDatoEmbebido(eTipoDatoEmbebidoCorto.SiNo, "1"));
                Assert.Equal("1", AuxTipoDatoEmbebidoCorto.GetDatoEmbebidoDeObjeto("sim", eTipoDatoEmbebidoCorto.SiNo));
            });
        }

        [Fact]
        public void BadStoredTextThrowsOrComesBackRawAsAsked()
        {
            // Ten digits are neither the eight nor the fourteen accepted above, so reading throws.
            // Assert.Throws needs exactly System.Exception here, not a subclass.
            Assert.Throws<Exception>(() => AuxTipoDatoEmbebidoCorto.GetObjetoDeDatoEmbebido(eTipoDatoEmbebidoCorto.FechaHora, "2024022913"));
            Assert.Throws<Exception>(() => AuxTipoDatoEmbebidoCorto.GetStrDeDatoEmbebido(eTipoDatoEmbebidoCorto.NumeroEntero, "x"));
            // With the last argument false, text that is not an integer comes back unchanged
            // instead of throwing.
            Assert.Equal("x", AuxTipoDatoEmbebidoCorto.GetStrDeDatoEmbebido(eTipoDatoEmbebidoCorto.NumeroEntero, "x", false));
            // Addresses are split on ';' and the blank entry is skipped. One entry that is not an
            // address, such as "nadie", makes the whole list unsendable.
            Assert.True(AuxTipoDatoEmbebidoCorto.IsEMailSendable("a@b.com; ;c@d.org"));
            Assert.False(AuxTipoDatoEmbebidoCorto.IsEMailSendable("a@b.com;nadie"));
        }

        [Fact]
        public void LargeValuesRoundTripThroughCompressedBase64()
        {
            string lvobs, lvrtf;
            // Rich text gives the placeholder "[RTF]" in the first part and its content in the
            // second. Reading it back needs that second part wrapped in brackets.
            AuxLOBs.GetPropDeObjeto(@"{\rtf1 hola}", eTipoDatoEmbebido.TextoRico, out lvobs, out lvrtf);
            Assert.Equal("[RTF]", lvobs);
            Assert.Equal(@"{\rtf1 hola}", AuxLOBs.GetObjetoDeProp(eTipoDatoEmbebido.TextoRico, lvobs, "[" + lvrtf + "]"));

            var lioTabla = new DataTable("t");
            lioTabla.Columns.Add("x", typeof(double));
            lioTabla.Rows.Add(1.5);
            AuxLOBs.GetPropDeObjeto(lioTabla, eTipoDatoEmbebido.Tabla, out lvobs, out lvrtf);
            Assert.Equal(1.5, ((DataTable)AuxLOBs.GetObjetoDeProp(eTipoDatoEmbebido.Tabla, lvobs, lvrtf)).Rows[0]["x"]);
        }

        [Fact]
        public void NumbersParseWithEitherDecimalMarkAndFormat()
        {
            // When both marks appear, the later one is the decimal mark, so "1.234,5" and
            // "1,234.5" both give 1234.5. A lone comma is taken as decimal, and text that is not a
            // number gives null.
            Assert.Equal(1234.5, MathAux.Val("1.234,5"));
            Assert.Equal(1234.5, MathAux.Val("1,234.5"));
            Assert.Equal(1234567.5, MathAux.Val("1.234.567,5"));
            Assert.Equal(1.5, MathAux.Val("1,5"));
            Assert.Null(MathAux.Val("abc"));
            eTipoCensura leTipoCensura;
            // A leading '>' marks the value as right-censored and is stripped, which leaves 3.
            Assert.Equal(3, MathAux.Val("> 3", out leTipoCensura));
            Assert.Equal(eTipoCensura.Derecha, leTipoCensura);

            EnCultura("", () =>
            {
                // Absolute formatting keeps a fixed 2 decimals and puts '<' in front for left
                // censoring. Relative formatting keeps the given count of significant digits:
                // 123.4 with 5 gives 123.40, and 0.0123 with 3 keeps its leading zeros. Zero with
                // 3 gives three decimals.
                Assert.Equal("<2.50", MathAux.ivstrFormatDeciAbs(2.5, eTipoCensura.Izquierda, (short)2));
                Assert.Equal("123.40", MathAux.ivstrFormatDeciRel(123.4, 5));
                Assert.Equal("0.0123", MathAux.ivstrFormatDeciRel(0.0123, 3));
                Assert.Equal("0.000", MathAux.ivstrFormatDeciRel(0, 3));
            });
            // Even in a comma culture CComaPunto writes a dot and no group separator.
            EnCultura("es-ES", () => Assert.Equal("1234.5", MathAux.CComaPunto(1234.5)));
        }

        [Fact]
        public void CodesKeepOnlyWordCharsDotPlusMinusSlashAndParentheses()
        {
            // Letters are upper-cased. The underscore, the comma and the doubled dash between c
            // and d disappear, while the single dash, slash, parentheses, dot and plus stay.
            Assert.Equal("ABCDE-F/(G).H+I", AuxBr.GetCodFormatted("ab_c--d,e-f/(g).h+i"));
        }
    }
}
