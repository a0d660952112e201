/*
 * Drives the interop layer end to end. Every test body runs inside HostSpacV2.Correr, and most
 * first sign in through HostSpacV2.Login as ANA on connection 1. The tests cover sign-in and
 * permission checks, settings and the registry-backed local storage, assembly lookup with its
 * cache of misses, and recording or changing tests through Dalvedor and the result of
 * ConfirmarEdicion. They also cover reading tests back as parallel arrays through SpacDalvedorMgr,
 * master data and interface lookups, creating and changing a source with Fuen, and the licence
 * call. Several tests add entries to the VFuens, VGCnns and VEtaps caches before using them.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Security;
using Selriro.Cylador.Spac.Br.EV.ginFami;
using Selriro.Cylador.Spac.Br.EV.ginFuen;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using SpacV2interop;
using Xunit;

namespace Selriro.Tests.SpacV2interop
{
    public class SpacV2interopTests
    {
        [Fact]
        public void LoginReadsUserConnectionAndArea()
        {
            HostSpacV2.Correr(() =>
            {
                // Login returns the manager for ANA, and the user's code, display name, connection
                // number and area name come back as stored.
                SpacMgr loSpacMgr = HostSpacV2.Login();
                Assert.Equal("ANA", loSpacMgr.GetivcodUsua());
                Assert.Equal("Ana", loSpacMgr.GetivnomUsua());
                Assert.Equal(1, loSpacMgr.GetIvnumCnn());
                Assert.Equal("Laboratorio", loSpacMgr.GetivnomArea());
            });
        }

        [Fact]
        public void LoginRefusesWrongPasswordAndMissingPermissionButNotIng()
        {
            HostSpacV2.Correr(() =>
            {
                ISpacMgr loSpacMgr = HostSpacV2.Login();
                // A wrong password throws SecurityException. LUIS with the right password still
                // throws for "S-Dalvedor", and the message names it, while the same credentials
                // pass for "Ing".
                Assert.Throws<SecurityException>(() => loSpacMgr.LoginConUsuaYPwd(1, "ANA", "mala", "S-Dalvedor"));
                var loEx = Assert.Throws<SecurityException>(() => loSpacMgr.LoginConUsuaYPwd(1, "LUIS", "luis1", "S-Dalvedor"));
                Assert.Contains("S-Dalvedor", loEx.Message);
                Assert.True(loSpacMgr.LoginConUsuaYPwd(1, "LUIS", "luis1", "Ing"));
            });
        }

        [Fact]
        public void SettingsComeFromTheHostConfigAndLocalStorage()
        {
            HostSpacV2.Correr(() =>
            {
                ISpacMgr loSpacMgr = new SpacMgr();
                // The "SpacV2Uri" setting resolves to the app domain's base directory, and the
                // layer reports itself available.
                Assert.Equal(AppDomain.CurrentDomain.BaseDirectory, loSpacMgr.GetivnomValorConfig("SpacV2Uri"));
                Assert.True(loSpacMgr.IsSpacV2Disponible);
                // A key that was never written returns the default passed in.
                Assert.Equal("def", loSpacMgr.GetValorDeLocalStorage("SpacV2interopTests_Nada", "def"));
                // A fresh GUID makes the stored value unique to this run, so a value left from an
                // earlier run cannot make the read pass.
                string livstr = Guid.NewGuid().ToString("N");
                loSpacMgr.SetValorDeLocalStorage("SpacV2interopTests", livstr);
                Assert.Equal(livstr, loSpacMgr.GetValorDeLocalStorage("SpacV2interopTests", "def"));
                // The value is stored under this current-user registry key, and it is deleted so
                // the test leaves nothing behind.
                using (var loKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Cylador\Spac2", true)) loKey.DeleteValue("SpacV2interopTests");
            });
        }

        [Fact]
        public void GetAssemblyFindsTheSpacV2LayerInItsFolderAndCachesMisses()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                // The trace source writes into a StringWriter, so the test can read what the
                // lookups logged.
                var loTc = new TraceSource("SpacV2Interop", SourceLevels.All);
                var loLog = new System.IO.StringWriter();
                loTc.Listeners.Add(new TextWriterTraceListener(loLog));
                string livnom = typeof(VFuen).Assembly.FullName;
                // Searching the folder for the loaded VFuen assembly by its full name finds it,
                // and GetAssembly returns that same loaded instance.
                Assert.Equal(livnom, SpacMgr.FindAssembliesInDirectory(livnom, loTc).FullName);
                Assert.Same(typeof(VFuen).Assembly, SpacMgr.GetAssembly(livnom, AppDomain.CurrentDomain, loTc));
                // An unknown name gives null and is kept as a cached miss.
                Assert.Null(SpacMgr.GetAssembly("Nada, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", AppDomain.CurrentDomain, loTc));
                // Clearing the log leaves only what the second lookup writes.
                loLog.GetStringBuilder().Clear();
                Assert.Null(SpacMgr.GetAssembly("Nada, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", AppDomain.CurrentDomain, loTc));
                // The second miss comes from the cache: the folder is not searched again.
                Assert.Contains("Cached Assembly [Nada,", loLog.ToString());
                Assert.DoesNotContain("FindAssembliesInDirectory", loLog.ToString());
            });
        }

        [Fact]
        public void RecordingATestReportsNumberRejectionNcAndResults()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                // The three DIAM values average 30.15 / 3 = 10.05. Against DIAM's limits of 9.9
                // and 10.1 (see MasterDataLookups), only 10.15 lies outside, so ivnroFde is 1 and
                // the test is rejected with a positive ivnumNC. LARGO gets 0.
                DalvedorResultado loRes = HostSpacV2.Ensayo(10.02, 9.98, 10.15);
                // The error text is passed as the assertion message, so a failed save shows its
                // reason.
                Assert.True(loRes.ivblnIngresadoEnDB, loRes.ivstrError);
                Assert.True(loRes.ivnumDalvedor > 0);
                Assert.True(loRes.ivblnRechazado);
                Assert.True(loRes.ivnumNC > 0);
                var loDiam = loRes.aoDalvedorCaraResultados.Single(r => r.ivcodCara == "DIAM");
                Assert.Equal(10.05, loDiam.ivvalXM, 9);
                Assert.Equal(1, loDiam.ivnroFde);
                Assert.Equal(0, loRes.aoDalvedorCaraResultados.Single(r => r.ivcodCara == "LARGO").ivnroFde);
            });
        }

        [Fact]
        public void AnUnknownProductIsReported()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                IDalvedor loDalvedor = new Dalvedor();
                // An unknown product fails as soon as the test is prepared, with its code in
                // brackets.
                var loEx = Assert.ThrowsAny<Exception>(() => loDalvedor.PrepararEnsayoNuevo("NOEXISTE", "REC", "PR1", "PROV1", "IF_BAL"));
                Assert.Contains("Producto inexistente: [NOEXISTE]", loEx.Message);
            });
        }

        [Fact]
        public void NothingSavedIsNotReportedAsSaved()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                IDalvedor loDalvedor = new Dalvedor();
                loDalvedor.PrepararEnsayoNuevo("P100", "REC", "PR1", "PROV1", "IF_BAL");
                // Only FALLAS, a type "A" characteristic, and the lot are set. ConfirmarEdicion
                // then reports nothing stored and number 0.
                loDalvedor.AsignarDalvedorCaraDato("FALLAS", 1);
                loDalvedor.AsignarDalvedorId("LOTE", "L-002");
                DalvedorResultado loRes = loDalvedor.ConfirmarEdicion();
                Assert.False(loRes.ivblnIngresadoEnDB);
                Assert.Equal(0, loRes.ivnumDalvedor);

                loDalvedor = new Dalvedor();
                loDalvedor.PrepararEnsayoNuevo("P100", "REC", "PR1", "PROV1", "IF_BAL");
                // DIAM is given but no LOTE identifier, so the save is refused with an error that
                // names the lot.
                loDalvedor.AsignarDalvedorCaraDato("DIAM", 10);
                loRes = loDalvedor.ConfirmarEdicion();
                Assert.False(loRes.ivblnIngresadoEnDB);
                Assert.Contains("Lote", loRes.ivstrError);
            });
        }

        [Fact]
        public void AnExistingTestIsModifiedOnlyWithItsNumberOfValues()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                // The existing test was recorded with two DIAM values. Changing it with two new
                // ones, 10.0 and 10.2, keeps its number and gives the mean 10.1.
                int livnum = HostSpacV2.Ensayo(10.0, 10.0).ivnumDalvedor;
                IDalvedor loDalvedor = new Dalvedor();
                loDalvedor.PrepararEnsayoExistente(livnum);
                double[] lavval = { 10.0, 10.2 };
                loDalvedor.AsignarDalvedorCaraDatos("DIAM", ref lavval);
                DalvedorResultado loRes = loDalvedor.ConfirmarEdicion();
                Assert.Equal(livnum, loRes.ivnumDalvedor);
                Assert.Equal(10.1, loRes.aoDalvedorCaraResultados[0].ivvalXM, 9);

                loDalvedor = new Dalvedor();
                loDalvedor.PrepararEnsayoExistente(livnum);
                // A single value for a test that holds two is refused, and the error names the
                // characteristic.
                loDalvedor.AsignarDalvedorCaraDato("DIAM", 10);
                loRes = loDalvedor.ConfirmarEdicion();
                Assert.False(loRes.ivblnIngresadoEnDB);
                Assert.Contains("Diámetro", loRes.ivstrError);
            });
        }

        [Fact]
        public void TestsAreReadBackAsParallelArrays()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                int livnum = HostSpacV2.Ensayo(9.95, 10.05).ivnumDalvedor;
                ISpacDalvedorMgr loMgr = new SpacDalvedorMgr();
                // Filters are parallel arrays of codes and values. Dates use the yyyyMMddHHmmss
                // text, here from today to tomorrow, together with product P100 and identifier
                // LOTE. Each result array starts null and is filled by reference.
                string[] lavcod = { "ivdtmDalvedor.Desde", "ivdtmDalvedor.Hasta", "ivcodProd", "ivcodId" };
                string[] lavstr = { DateTime.Today.ToString("yyyyMMddHHmmss"), DateTime.Today.AddDays(1).ToString("yyyyMMddHHmmss"), "P100", "LOTE" };
                string[] lavcodProds = null, lavcodEtaps = null, lavcodFuens = null, lavtms = null, lavnomValorIds = null, lavcodUsuas = null, lavcodCaras = null, lavbitTipos = null;
                int[] lavnumEnsas = null; short[] lavnroObss = null; double[] lavvalXms = null, lavvalRSs = null; string livnomId = null;
                Assert.True(loMgr.GetEnsasDeFiltros(ref lavcod, ref lavstr, ref lavcodProds, ref lavcodEtaps, ref lavcodFuens, ref lavnumEnsas, ref lavtms, ref livnomId, ref lavnomValorIds, ref lavcodUsuas, ref lavcodCaras, ref lavbitTipos, ref lavnroObss, ref lavvalXms, ref lavvalRSs));
                // Each row is one characteristic of one test, so the recorded test's DIAM row is
                // followed by its LARGO row.
                int i = Array.FindIndex(lavnumEnsas, n => n == livnum);
                Assert.Equal(new[] { "DIAM", "LARGO" }, new[] { lavcodCaras[i], lavcodCaras[i + 1] });
                // For 9.95 and 10.05 the DIAM row holds 2 values with mean 10.0 and range 0.1,
                // along with the product, stage, source, user, lot and type the test expects.
                Assert.Equal(new object[] { "P100", "REC", "PROV1", "ANA", "L-001", "V", (short)2, 10.0, 0.1 },
                    new object[] { lavcodProds[i], lavcodEtaps[i], lavcodFuens[i], lavcodUsuas[i], lavnomValorIds[i], lavbitTipos[i], lavnroObss[i], Math.Round(lavvalXms[i], 9), Math.Round(lavvalRSs[i], 9) });
                Assert.Equal(lavnumEnsas.Length, lavtms.Length);

                lavcod = new[] { "ivcodProd" };
                // Without any date filter the call throws.
                var loEx = Assert.ThrowsAny<Exception>(() => loMgr.GetEnsasDeFiltros(ref lavcod, ref lavstr, ref lavcodProds, ref lavcodEtaps, ref lavcodFuens, ref lavnumEnsas, ref lavtms, ref livnomId, ref lavnomValorIds, ref lavcodUsuas, ref lavcodCaras, ref lavbitTipos, ref lavnroObss, ref lavvalXms, ref lavvalRSs));
                Assert.Contains("Indique al menos una fecha", loEx.Message);
                lavcod = new[] { "ivcodNada" };
                // An unknown filter code throws with that code in brackets.
                loEx = Assert.ThrowsAny<Exception>(() => loMgr.GetEnsasDeFiltros(ref lavcod, ref lavstr, ref lavcodProds, ref lavcodEtaps, ref lavcodFuens, ref lavnumEnsas, ref lavtms, ref livnomId, ref lavnomValorIds, ref lavcodUsuas, ref lavcodCaras, ref lavbitTipos, ref lavnroObss, ref lavvalXms, ref lavvalRSs));
                Assert.Contains("Filtro desconocido: [ivcodNada]", loEx.Message);
            });
        }

        [Fact]
        public void ARangeOfIdentifierValuesReadsOnlyTheTestsInsideIt()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                // A source of its own keeps these tests out of the other tests' groups.
                VFuens.Cache.Add(new VFuen { ivcodFuen = "PROV7", ivnomFuen = "Proveedor siete", coFuenFamiEtaps = { new Selriro.Cylador.Spac.Br.E.ginFuen.FuenFamiEtap { ivcodFami = "F1", ivcodEtap = "REC" } } });
                var lcoNums = new System.Collections.Generic.List<int>();
                // "100" lies between "10" and "20" as text, not as a number.
                foreach (string livLote in new[] { "5", "15", "100" })
                {
                    IDalvedor loDalvedor = new Dalvedor();
                    // Each lot is recorded as its own test under PROV7 with one DIAM value.
                    loDalvedor.PrepararEnsayoNuevo("P100", "REC", "PR1", "PROV7", "IF_BAL");
                    loDalvedor.AsignarDalvedorCaraDato("DIAM", 10);
                    loDalvedor.AsignarDalvedorId("LOTE", livLote);
                    lcoNums.Add(loDalvedor.ConfirmarEdicion().ivnumDalvedor);
                }
                ISpacDalvedorMgr loMgr = new SpacDalvedorMgr();
                // Selects today's tests whose LOTE lies between "10" and "20".
                string[] lavcod = { "ivdtmDalvedor.Desde", "ivcodId", "ivnomValorId.Desde", "ivnomValorId.Hasta" };
                string[] lavstr = { DateTime.Today.ToString("yyyyMMddHHmmss"), "LOTE", "10", "20" };
                string[] lavcodProds = null, lavcodEtaps = null, lavcodFuens = null, lavtms = null, lavnomValorIds = null, lavcodUsuas = null, lavcodCaras = null, lavbitTipos = null;
                int[] lavnumEnsas = null; short[] lavnroObss = null; double[] lavvalXms = null, lavvalRSs = null; string livnomId = null;
                Assert.True(loMgr.GetEnsasDeFiltros(ref lavcod, ref lavstr, ref lavcodProds, ref lavcodEtaps, ref lavcodFuens, ref lavnumEnsas, ref lavtms, ref livnomId, ref lavnomValorIds, ref lavcodUsuas, ref lavcodCaras, ref lavbitTipos, ref lavnroObss, ref lavvalXms, ref lavvalRSs));
                // Only lot 15 comes back. As numbers, 5 and 100 lie outside 10 to 20, although 100
                // would lie inside as text.
                Assert.Equal(new[] { lcoNums[1] }, lavnumEnsas);
                Assert.Equal(new[] { "15" }, lavnomValorIds);
            });
        }

        [Fact]
        public void MasterDataLookups()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                ISpacDalvedorMgr loMgr = new SpacDalvedorMgr();
                EspeCV loEspe = loMgr.GetEspeCV("P100", "REC", "DIAM");
                // DIAM for P100 at REC has both limits, 9.9 and 10.1, ivblnVN false, unit mm and 2
                // decimals.
                Assert.Equal(new object[] { true, 9.9, true, 10.1, false, "mm", (short)2 }, new object[] { loEspe.ivblnLIE, loEspe.ivvalLIE, loEspe.ivblnLSE, loEspe.ivvalLSE, loEspe.ivblnVN, loEspe.ivcodUnid, loEspe.ivnroDeci });
                // FALLAS has no such spec, so the lookup gives null.
                Assert.Null(loMgr.GetEspeCV("P100", "REC", "FALLAS"));
                string livnom = null, livbit = null;
                Assert.True(loMgr.GetNomYTipoCara("FALLAS", ref livnom, ref livbit));
                Assert.Equal("Fallas/A", livnom + "/" + livbit);
                // An unknown characteristic returns false.
                Assert.False(loMgr.GetNomYTipoCara("NADA", ref livnom, ref livbit));
                string[] lavcodIds = null; short[] laeTipoIds = null;
                // PR1 has exactly one identifier, LOTE.
                Assert.True(new SpacProtMgr().GetIds("PR1", ref lavcodIds, ref laeTipoIds));
                Assert.Equal("LOTE", lavcodIds.Single());
            });
        }

        [Fact]
        public void InterfacePermissionsFollowTheUsersGroups()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                ISpacIFaceMgr loMgr = new SpacIFaceMgr();
                // For ANA, IF_BAL passes the user and Abm checks but not the Cfg check. A property
                // that is set comes back, and a missing one gives the default "-".
                Assert.True(loMgr.IsUserOfIFace("IF_BAL"));
                Assert.True(loMgr.IsAbmOfIFace("IF_BAL"));
                Assert.False(loMgr.IsCfgOfIFace("IF_BAL"));
                Assert.Equal("COM3", loMgr.GetivnomValorIFaceProp("IF_BAL", "PUERTO", "-"));
                Assert.Equal("-", loMgr.GetivnomValorIFaceProp("IF_BAL", "VELOCIDAD", "-"));
            });
        }

        [Fact]
        public void ASourceIsCreatedLinkedAndRenamed()
        {
            HostSpacV2.Correr(() =>
            {
                HostSpacV2.Login();
                IFuen loFuen = new global::SpacV2interop.Fuen();
                // The first call creates the source from " prov9", which is then found as PROV9.
                // The second call, with the same code, changes its name.
                loFuen.AgregarOModificarFuente(1, "ANA", "ana1", " prov9", "Proveedor nueve", "F1", "REC");
                loFuen.AgregarOModificarFuente(1, "ANA", "ana1", "PROV9", "Proveedor 9", "F1", "REC");
                string livnom = null, livstrEMail = null;
                Assert.True(new SpacDalvedorMgr().GetNomYEMailFuen("PROV9", ref livnom, ref livstrEMail));
                Assert.Equal("Proveedor 9", livnom);
                // The F1/REC link puts the source among those listed for product P100 at stage
                // REC.
                Assert.Contains(VFuens.Cache.GetVFuensDeProdEtap("P100", "REC", 0), f => f.ivcodFuen == "PROV9");
                // A family that does not exist throws, and the message carries its code.
                var loEx = Assert.ThrowsAny<Exception>(() => loFuen.AgregarOModificarFuente(1, "ANA", "ana1", "PROV8", "Proveedor 8", "F9", "REC"));
                Assert.Contains("Fami [F9] NOT EXISTS", loEx.Message);
                // A change made with another user's name leaves the session user's: a test recorded next is ANA's.
                loFuen.AgregarOModificarFuente(1, "LUIS", "luis1", "PROV9", "Proveedor nueve", "F1", "REC");
                int livnum = HostSpacV2.Ensayo(10.0).ivnumDalvedor;
                // Reading the headers of today's tests shows which user recorded the new one.
                string[] lavcod = { "ivdtmDalvedor.Desde" }, lavstr = { DateTime.Today.ToString("yyyyMMddHHmmss") };
                string[] lavcodProds = null, lavcodEtaps = null, lavcodFuens = null, lavcodClies = null, lavtms = null, lavcodUsuas = null;
                int[] lavnumEnsas = null;
                Assert.True(new SpacDalvedorMgr().GetDalvedorCabsDeFiltros(ref lavcod, ref lavstr, ref lavcodProds, ref lavcodEtaps, ref lavcodFuens, ref lavcodClies, ref lavnumEnsas, ref lavtms, ref lavcodUsuas));
                Assert.Equal("ANA", lavcodUsuas[Array.IndexOf(lavnumEnsas, livnum)]);
                // A new connection group is stored even when the name is unchanged.
                VGCnns.Cache.Add(new VGCnn { ivcodGCnn = "G1" });
                loFuen.AgregarOModificarFuenteConGCnn(1, "ANA", "ana1", "PROV9", "Proveedor nueve", "F1", "REC", "G1");
                Assert.Equal("G1", VFuens.Cache.GetVFuen("PROV9").ivcodGCnn);
                // A new family and stage link is added even when the name is unchanged.
                VEtaps.Cache.Add(new VEtap { ivcodEtap = "INS" });
                VEtaps.Cache.Add(new VEtap { ivcodEtap = "EXP" });
                loFuen.AgregarOModificarFuente(1, "ANA", "ana1", "PROV9", "Proveedor nueve", "F1", "INS");
                // An empty connection group still adds the EXP link, like the INS link added just
                // before.
                loFuen.AgregarOModificarFuenteConGCnn(1, "ANA", "ana1", "PROV9", "Proveedor nueve", "F1", "EXP", "");
                Assert.Contains(VFuens.Cache.GetVFuensDeProdEtap("P100", "INS", 0), f => f.ivcodFuen == "PROV9");
                Assert.Contains(VFuens.Cache.GetVFuensDeProdEtap("P100", "EXP", 0), f => f.ivcodFuen == "PROV9");
            });
        }

        [Fact]
        public void TheLicenceServiceRefuses()
        {
            HostSpacV2.Correr(() =>
            {
                IHabilitadorSpacFL loHabilitador = new HabilitadorSpacFL();
                // The call reaches the stand-in, which refuses it with 403, rather than granting anything.
                var loEx = Assert.ThrowsAny<Exception>(() => loHabilitador.Habilitar());
                Assert.Contains("403", loEx.Message);
            });
        }
    }
}
