/*
 * xUnit tests for the filter set Flts and its filter kinds: text, number, date and yes/no. They
 * check the wire code and values each filter puts in ioDcFlt, saving and restoring a set through
 * avbytSerializado, cloning, matching of shown values with IsMatch, and the ranges the date
 * presets produce. NuevosFlts builds a fresh set of one filter per kind, and Wire renders a set's
 * wire form as one string. The date-preset test changes the static first day of the week and puts
 * it back when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selriro.MileVex.BrDc;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Xunit;

namespace Selriro.Tests.MileVex
{
    public class FltTests
    {
        /// <summary>
        /// Restore tests load the saved bytes into a second fresh set, so only codes that this set
        /// holds can come back.
        /// </summary>
        private static Flts NuevosFlts()
        {
            return new Flts
            {
                new FltTexto("cod", "Codigo", ePopularidadFlt.Alta),
                new FltNumero("peso", "Peso", ePopularidadFlt.Alta),
                new FltFecha("fec", "Fecha", ePopularidadFlt.Alta),
                new FltBln("act", "Activo", ePopularidadFlt.Alta),
            };
        }

        /// <summary>
        /// Renders each filter as "kind:value,value" and joins them with "|", for example
        /// "Bit:S|NumIgual:2".
        /// </summary>
        private static string Wire(Flts vcoFlts)
        {
            return string.Join("|", vcoFlts.GetFlts().Select(f => f.ioDcFlt.ieTipoDcFlt + ":" + string.Join(",", f.ioDcFlt.avstr)));
        }

        [Fact]
        public void LoadedFiltersSurviveSaveAndRestoreAndSendTheirWireCodes()
        {
            Flts lcoFlts = NuevosFlts();
            // The quoted part stays whole, giving the two values "a" and "b c", which go out as
            // ArrayString.
            lcoFlts.AsignarFltDirecto("cod", (object)"a,'b c'");
            lcoFlts.AsignarFltDirecto("peso", (object)new List<int> { 2, 7 });
            lcoFlts.AsignarFltDirecto("act", (object)true);
            // Two dates give EntreTms, with each bound written as yyyyMMddHHmmss.
            lcoFlts.AsignarFltDirecto("fec", new DateTime(2024, 1, 1), new DateTime(2024, 1, 31, 23, 59, 59));

            Flts lcoRestaurados = NuevosFlts();
            lcoRestaurados.avbytSerializado = lcoFlts.avbytSerializado;

            // The expected string lists the filters by code in alphabetical order (act, cod, fec,
            // peso), not in the order they were created or loaded.
            Assert.Equal("Bit:S|ArrayString:a,b c|EntreTms:20240101000000,20240131235959|ArrayNum:2,7", Wire(lcoRestaurados));
        }

        [Fact]
        public void RestoreSkipsUnknownCodesAndKeepsExtraFilters()
        {
            Flts lcoFlts = NuevosFlts();
            // "aaa" exists only in the source set, so the restored set has nothing to take it and
            // it is absent from the result.
            lcoFlts.Add(new FltTexto("aaa", "Otro", ePopularidadFlt.Alta));
            lcoFlts.AsignarFltDirecto("aaa", (object)"x");
            lcoFlts.AsignarFltDirecto("cod", (object)"a");
            // An extra filter that shares the code "cod" comes back as a second StringIgual, right
            // after the main one.
            lcoFlts.AddFltAdicional(new FltTexto("cod", "Codigo", ePopularidadFlt.Alta) { ivstr = "b" });
            // An enum whose underlying type is int goes in as its number.
            lcoFlts.AsignarFltDirecto("peso", (object)eTipoFltFecha.Ayer);

            Flts lcoRestaurados = NuevosFlts();
            lcoRestaurados.avbytSerializado = lcoFlts.avbytSerializado;

            // Per this expectation, Ayer's number is 2, so the enum is sent as "NumIgual:2".
            Assert.Equal("StringIgual:a|StringIgual:b|NumIgual:2", Wire(lcoRestaurados));
        }

        [Fact]
        public void ACloneKeepsTheSourcesKindAndLoadedState()
        {
            var lioPreset = new FltFecha("f", "F", ePopularidadFlt.Alta) { ieTipoFltFecha = eTipoFltFecha.Ayer };
            // NuevaInstancia gives a new filter of the same kind, and Clonar copies the preset
            // into it.
            IFlt lioCopia = lioPreset.NuevaInstancia();
            lioCopia.Clonar(lioPreset);
            Assert.Equal(eTipoFltFecha.Ayer, ((FltFecha)lioCopia).ieTipoFltFecha);
            // Freshly made filters have nothing loaded, and their clones must stay unloaded too;
            // the code is passed as the assertion message.
            foreach (IFlt lioVacio in NuevosFlts())
            {
                lioCopia = lioVacio.NuevaInstancia();
                lioCopia.Clonar(lioVacio);
                Assert.False(lioCopia.ivblnCargado, lioVacio.ivcod);
            }
        }

        [Fact]
        public void EachFilterKindSendsTheAgreedWireCode()
        {
            var lioTexto = new FltTexto("t", "T", ePopularidadFlt.Alta) { ivstr = "x", ieTipoFltTexto = eTipoFltTexto.ConcordanciaInicio };
            Assert.Equal(eTipoDcFlt.StringInicio, lioTexto.ioDcFlt.ieTipoDcFlt);
            lioTexto.AddStr("y");
            // A second value turns the single prefix match into its array form, and Rango with two
            // values becomes EntreString.
            Assert.Equal(eTipoDcFlt.ArrayStringInicio, lioTexto.ioDcFlt.ieTipoDcFlt);
            lioTexto.ieTipoFltTexto = eTipoFltTexto.Rango;
            Assert.Equal(eTipoDcFlt.EntreString, lioTexto.ioDcFlt.ieTipoDcFlt);
            lioTexto.AddStr("z");
            // A range with a third value can't be sent, so reading ioDcFlt throws.
            Assert.Throws<ApplicationException>(() => lioTexto.ioDcFlt);

            var lioNumero = new FltNumero("n", "N", ePopularidadFlt.Alta) { ieTipoFltNumero = eTipoFltNumero.IntervaloExcluido, ivvalDesde = 1.5, ivvalHasta = 3 };
            Assert.Equal(eTipoDcFlt.EntreNumExcluidos, lioNumero.ioDcFlt.ieTipoDcFlt);
            // The bounds are sent as text, with 3 written without decimals.
            Assert.Equal(new[] { "1.5", "3" }, lioNumero.ioDcFlt.avstr);
        }

        [Fact]
        public void TextWithQuotesSplitsOnCommasAndSpacesOutsideQuotes()
        {
            // Commas, and spaces outside quotes, split the values; single and double quotes both
            // group text.
            Assert.Equal(new[] { "a", "b c", "d" }, FltTexto.avstrDeStringConComas("a 'b c',\"d\""));
            // With no quotes, only commas split, so "a b" stays whole and the empty entry between
            // ",," is dropped.
            Assert.Equal(new[] { "a b", "c" }, FltTexto.avstrDeStringConComas("a b,,c"));
            // A doubled single quote stays as it is, in one value.
            Assert.Equal(new[] { "it''s" }, FltTexto.avstrDeStringConComas("it''s"));
        }

        [Fact]
        public void TextMatchRules()
        {
            // Two values; by default a value must equal one of them whole, ignoring case, so "abc"
            // fails.
            var lioFlt = new FltTexto("t", "T", ePopularidadFlt.Alta) { ivstr = "ab,cd" };
            Assert.True(lioFlt.IsMatch("AB"));
            Assert.False(lioFlt.IsMatch("abc"));
            lioFlt.ieTipoFltTexto = eTipoFltTexto.ConcordanciaInicio;
            // Prefix match against either value, ignoring case.
            Assert.True(lioFlt.IsMatch("CDx"));
            Assert.False(lioFlt.IsMatch("xcd"));
            lioFlt.ieTipoFltTexto = eTipoFltTexto.ConcordanciaParcial;
            Assert.True(lioFlt.IsMatch("xcdx"));
            lioFlt.ieTipoFltTexto = eTipoFltTexto.ConcordanciaNula;
            // In these two cases the result is the reverse of a prefix match: "xab" starts with
            // neither value, and "abcd" starts with "ab".
            Assert.True(lioFlt.IsMatch("xab"));
            Assert.False(lioFlt.IsMatch("abcd"));
        }

        [Fact]
        public void EnumNumberFilterMatchesNamesAndNegatesTheExcludedKinds()
        {
            var lcoItems = new Dictionary<short, string> { { 1, "uno" }, { 2, "dos" }, { 3, "tres" }, { 4, "cuatro" } };
            // The number filter maps short codes to names, and IsMatch is given a name; with codes
            // 1 and 3 loaded, "tres" matches and "dos" does not.
            var lioFlt = new FltNumero("n", "N", ePopularidadFlt.Alta, lcoItems) { avval = new double[] { 1, 3 } };
            Assert.True(lioFlt.IsMatch("tres"));
            Assert.False(lioFlt.IsMatch("dos"));
            // The loaded value is shown as each name in brackets, in code order.
            Assert.Equal("[uno][tres]", lioFlt.ivstrValorCargado);

            lioFlt.ieTipoFltNumero = eTipoFltNumero.ListaExcluida;
            lioFlt.avval = new double[] { 1, 3 };
            Assert.False(lioFlt.IsMatch("tres"));
            Assert.True(lioFlt.IsMatch("dos"));

            // With the upper bound 3, "dos" (2) is inside the excluded interval and "cuatro" (4)
            // is outside it.
            lioFlt.ieTipoFltNumero = eTipoFltNumero.IntervaloExcluido;
            lioFlt.ivvalHasta = 3;
            Assert.False(lioFlt.IsMatch("dos"));
            Assert.True(lioFlt.IsMatch("cuatro"));
        }

        [Fact]
        public void YesNoFilterMatchesTrueOrFalseTextAndSendsSOrN()
        {
            var lioFlt = new FltBln("b", "B", ePopularidadFlt.Alta);
            // A new yes/no filter does not match "N".
            Assert.False(lioFlt.IsMatch("N"));
            lioFlt.ivbln = false;
            Assert.True(lioFlt.IsMatch("N"));
            Assert.False(lioFlt.IsMatch("true"));
            // Only the text "N" matches false, not "true", and false is sent as "N".
            Assert.Equal("N", lioFlt.ioDcFlt.avstr[0]);
        }

        [Fact]
        public void DateFilterMatchesWithinItsBoundsAndSendsDatesOnlyWhenAsked()
        {
            var lioFlt = new FltFecha("f", "F", ePopularidadFlt.Alta) { ivdtmDesde = new DateTime(2024, 3, 1), ivdtmHasta = new DateTime(2024, 3, 31) };
            Assert.True(lioFlt.IsMatch(new DateTime(2024, 3, 15).ToString()));
            Assert.False(lioFlt.IsMatch(new DateTime(2024, 4, 1).ToString()));
            // With dates only, the bounds go out as yyyyMMdd, without the time.
            lioFlt.ivblnFechaSinHora = true;
            Assert.Equal(new[] { "20240301", "20240331" }, lioFlt.ioDcFlt.avstr);
        }

        [Fact]
        public void DatePresets()
        {
            // The first day of the week is static and shared, so it is saved here and put back in
            // finally.
            short lnroDiaIniSem = FltFecha.ivnroDiaIniSem;
            DateTime ldtmDesde, ldtmHasta;
            try
            {
                // A week that starts tomorrow's weekday began six days ago, never tomorrow.
                FltFecha.ivnroDiaIniSem = (short)(((int)DateTime.Today.DayOfWeek + 1) % 7);
                // Example: on a Wednesday, a week starting Thursday began last Thursday, six days
                // ago; EstaSemana has no upper bound (MaxValue).
                FltFecha.DeterminarRangoFecha(eTipoFltFecha.EstaSemana, out ldtmDesde, out ldtmHasta);
                Assert.Equal(DateTime.Today.AddDays(-6), ldtmDesde);
                Assert.Equal(DateTime.MaxValue, ldtmHasta);

                // Last week ends one second before this week's start, for weeks from Monday and from Sunday.
                foreach (short lnroDia in new short[] { 1, 0 })
                {
                    FltFecha.ivnroDiaIniSem = lnroDia;
                    // Walks back from today, today included, to the most recent start of week;
                    // DayOfWeek counts Sunday as 0 and Monday as 1.
                    DateTime ldtmIniSem = DateTime.Today;
                    while ((int)ldtmIniSem.DayOfWeek != lnroDia) ldtmIniSem = ldtmIniSem.AddDays(-1);
                    FltFecha.DeterminarRangoFecha(eTipoFltFecha.SemanaPasada, out ldtmDesde, out ldtmHasta);
                    Assert.Equal(ldtmIniSem.AddDays(-7), ldtmDesde);
                    Assert.Equal(ldtmIniSem.AddSeconds(-1), ldtmHasta);
                }
            }
            finally { FltFecha.ivnroDiaIniSem = lnroDiaIniSem; }

            DateTime ldtmMes = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // On any day of a month, MesPasado runs from the first of the previous month at
            // midnight to the last second before this month's first.
            FltFecha.DeterminarRangoFecha(eTipoFltFecha.MesPasado, out ldtmDesde, out ldtmHasta);
            Assert.Equal(ldtmMes.AddMonths(-1), ldtmDesde);
            Assert.Equal(ldtmMes.AddSeconds(-1), ldtmHasta);

            FltFecha.DeterminarRangoFecha(eTipoFltFecha.Ayer, out ldtmDesde, out ldtmHasta);
            // Ayer covers yesterday from midnight up to one second before today.
            Assert.Equal(DateTime.Today.AddDays(-1), ldtmDesde);
            Assert.Equal(DateTime.Today.AddSeconds(-1), ldtmHasta);
        }
    }
}
