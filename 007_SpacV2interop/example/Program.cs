/*
 * A console host that exercises SpacV2interop's COM interfaces in-process. It loads SpacBRG.dll
 * and seeds the SPAC V2 caches. It then logs in, saves a Dalvedor entry, and queries entries, a
 * spec, interface rights and a source before asking for a license. Main keeps the order that
 * loading needs: SpacMgr is created before seeding, and both the data and the jobs sit in separate
 * non-inlined methods. The exit code tells whether the entry reached the database.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using SpacV2interop;
using Selriro.Cylador.Spac.Br.EV.ginArea;
using Selriro.Cylador.Spac.Br.EV.ginCara;
using Selriro.Cylador.Spac.Br.EV.ginClie;
using Selriro.Cylador.Spac.Br.EV.ginFami;
using Selriro.Cylador.Spac.Br.EV.ginFuen;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.Cylador.Spac.Br.EV.ginProd;
using Selriro.Cylador.Spac.Br.EV.ginProt;
using Selriro.Cylador.Spac.Br.EV.ginSeg;
using Selriro.Cylador.Spac.Br.EV.ginTipo;
using Selriro.Cylador.Spac.Br.E.ginFuen;
using Selriro.MileVex.UiBrDc;

namespace SpacV2Host
{
    /// <summary>
    /// Does what a COM host of SpacV2interop does, through the same interfaces. The SPAC V2
    /// stand-in plays the installed program and its database, so the host fills it first.
    /// </summary>
    static class Program
    {
        static int Main()
        {
            // Relative paths then resolve against the executable's folder, not the folder the host
            // was started from.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ISpacMgr loSpacMgr = new SpacMgr();
            // The folder comes from the SpacV2Uri config value read through SpacMgr, and
            // SpacBRG.dll is loaded from it before the caches are seeded.
            Assembly.LoadFrom(Path.Combine(loSpacMgr.GetivnomValorConfig("SpacV2Uri"), "SpacBRG.dll"));
            CargarDatosSpacV2();
            return Trabajos(loSpacMgr);
        }

        /// <summary>
        /// The jobs, kept out of Main like the data: under Mono, loading SpacV2interop's classes
        /// loads the types of their fields too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int Trabajos(ISpacMgr loSpacMgr)
        {
            // Logs in with the user code, password and permission seeded in CargarDatosSpacV2, and
            // prints the result.
            Console.WriteLine("Login: {0}", loSpacMgr.LoginConUsuaYPwd(1, "ANA", "ana1", "S-Dalvedor"));
            // The connection number and area are read through casts to SpacMgr, since they are not
            // reached through ISpacMgr.
            Console.WriteLine("Usuario: {0} ({1}), conexión {2}, área {3}", loSpacMgr.GetivcodUsua(), loSpacMgr.GetivnomUsua(), ((SpacMgr)loSpacMgr).GetIvnumCnn(), ((SpacMgr)loSpacMgr).GetivnomArea());

            IDalvedor loDalvedor = new Dalvedor();
            // The entry is prepared for product, stage, protocol, source and interface codes that
            // are all seeded below. It is then filled and confirmed once.
            loDalvedor.PrepararEnsayoNuevo("P100", "REC", "PR1", "PROV1", "IF_BAL");
            double[] lavval = { 10.02, 9.98, 10.15 };
            // DIAM gets three observations. With the seeded limits of 9.9 to 10.1, 10.15 lies
            // above the upper limit while 10.02 and 9.98 lie inside.
            loDalvedor.AsignarDalvedorCaraDatos("DIAM", ref lavval);
            loDalvedor.AsignarDalvedorCaraDato("LARGO", 50.2);
            // LOTE is a required identifier of protocol PR1, so it is set before ConfirmarEdicion.
            loDalvedor.AsignarDalvedorId("LOTE", "L-001");
            loDalvedor.AsignarClie("C1");
            DalvedorResultado loRes = loDalvedor.ConfirmarEdicion();
            Console.WriteLine("Ensayo: grabado {0}, número {1}, rechazado {2}, NC {3} {4}", loRes.ivblnIngresadoEnDB, loRes.ivnumDalvedor, loRes.ivblnRechazado, loRes.ivnumNC, loRes.ivstrError);
            // A null result array prints no lines.
            foreach (var lo in loRes.aoDalvedorCaraResultados ?? new DalvedorCaraResultado[0])
                Console.WriteLine("  {0}: XM {1:0.000}, fuera de especificación {2}", lo.ivcodCara, lo.ivvalXM, lo.ivnroFde);

            ISpacDalvedorMgr loDalvedorMgr = new SpacDalvedorMgr();
            // Filter codes and values pair by index, and the dates run from midnight today to
            // midnight tomorrow in yyyyMMddHHmmss form.
            string[] lavcodFlts = { "ivdtmDalvedor.Desde", "ivdtmDalvedor.Hasta" };
            string[] lavstrFlts = { DateTime.Today.ToString("yyyyMMddHHmmss"), DateTime.Today.AddDays(1).ToString("yyyyMMddHHmmss") };
            // All output arrays go in as null and come back filled through ref. They are parallel,
            // so index i describes the same entry in each.
            string[] lavcodProds = null, lavcodEtaps = null, lavcodFuens = null, lavtmsEnsas = null, lavnomValorIds = null, lavcodUsuas = null, lavcodCaras = null, lavbitTipos = null;
            int[] lavnumEnsas = null; short[] lavnroObss = null; double[] lavvalXms = null, lavvalRSs = null; string livnomId = null;
            loDalvedorMgr.GetEnsasDeFiltros(ref lavcodFlts, ref lavstrFlts, ref lavcodProds, ref lavcodEtaps, ref lavcodFuens, ref lavnumEnsas, ref lavtmsEnsas, ref livnomId, ref lavnomValorIds, ref lavcodUsuas, ref lavcodCaras, ref lavbitTipos, ref lavnroObss, ref lavvalXms, ref lavvalRSs);
            for (int i = 0; i < lavnumEnsas.Length; i++)
                Console.WriteLine("  ensayo {0} {1} {2}/{3}/{4} {5} {6} n={7} XM={8:0.000} R={9:0.000}", lavnumEnsas[i], lavtmsEnsas[i], lavcodProds[i], lavcodEtaps[i], lavcodFuens[i], lavcodCaras[i], lavbitTipos[i], lavnroObss[i], lavvalXms[i], lavvalRSs[i]);

            // Reads the spec and name of DIAM for P100 at stage REC; the seeded spec gives limits
            // of 9.9 and 10.1 in mm.
            EspeCV loEspe = loDalvedorMgr.GetEspeCV("P100", "REC", "DIAM");
            string livnomCara = null, livbitTipo = null;
            loDalvedorMgr.GetNomYTipoCara("DIAM", ref livnomCara, ref livbitTipo);
            Console.WriteLine("DIAM: {0} ({1}), {2} .. {3} {4}", livnomCara, livbitTipo, loEspe.ivvalLIE, loEspe.ivvalLSE, loEspe.ivcodUnid);

            ISpacIFaceMgr loIFaceMgr = new SpacIFaceMgr();
            // The rights come from the seeded group link of IF_BAL, and PUERTO reads its seeded
            // value, with "-" passed as the third argument.
            Console.WriteLine("IF_BAL: usuario {0}, ABM {1}, CFG {2}, PUERTO {3}", loIFaceMgr.IsUserOfIFace("IF_BAL"), loIFaceMgr.IsAbmOfIFace("IF_BAL"), loIFaceMgr.IsCfgOfIFace("IF_BAL"), loIFaceMgr.GetivnomValorIFaceProp("IF_BAL", "PUERTO", "-"));

            IFuen loFuen = new SpacV2interop.Fuen();
            // Adds source PROV2 under family F1 and stage REC, then reads it back through
            // SpacDalvedorMgr. The cast is needed because GetNomYEMailFuen is called on the class,
            // not on ISpacDalvedorMgr.
            loFuen.AgregarOModificarFuente(1, "ANA", "ana1", "PROV2", "Proveedor dos", "F1", "REC");
            string livnomFuen = null, livstrEMail = null;
            ((SpacDalvedorMgr)loDalvedorMgr).GetNomYEMailFuen("PROV2", ref livnomFuen, ref livstrEMail);
            Console.WriteLine("Fuente PROV2: {0}", livnomFuen);

            IHabilitadorSpacFL loHabilitador = new HabilitadorSpacFL();
            // A license failure is reported by its exception type and does not stop the run.
            try
            {
                Console.WriteLine("Licencia: {0}", loHabilitador.Habilitar());
            }
            catch (Exception ex)
            {
                Console.WriteLine("Licencia rechazada: {0}", ex.GetType().Name);
            }
            // The exit code is 0 when the entry was saved in the database, otherwise 1.
            return loRes.ivblnIngresadoEnDB ? 0 : 1;
        }

        /// <summary>
        /// What the SPAC V2 database would hold. Kept out of Main: its types load only once
        /// SpacMgr has hooked its AssemblyResolve.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CargarDatosSpacV2()
        {
            // Caches are filled parent before child: connection, user, area, station, type,
            // family, product, stage, features with their limits, protocol, identifiers, source,
            // client and interface.
            VCnns.Cache.Add(new VCnn { ivnumCnn = 1, ivnomCnn = "Planta", ieTipoCnn = eTipoCnn.StandAlone });
            VUsuas.Cache.Add(new VUsua { ivcodUsua = "ANA", ivnomUsua = "Ana Laborante", ivstrPwd = "ana1", avcodGrups = new[] { "CAL" }, avcodPermisos = new[] { "S-Dalvedor" } });
            VAreas.Cache.Add(new VArea { ivcodArea = "LAB", ivnomArea = "Laboratorio" });
            // The station key is this machine's name, which places it in area LAB for the login.
            VPues.Cache.Add(new VPue { ivcodPue = Environment.MachineName, ivcodArea = "LAB" });
            VTipos.Cache.Add(new VTipo { ivcodTipo = "T1", ivnomTipo = "Metálicos" });
            VFamis.Cache.Add(new VFami { ivcodFami = "F1", ivnomFami = "Ejes", ivcodTipo = "T1" });
            VProds.Cache.Add(new VProd { ivcodProd = "P100", ivnomProd = "Eje 10 mm", ivcodFami = "F1", ivnroVersion = 1 });
            VEtaps.Cache.Add(new VEtap { ivcodEtap = "REC", ivnomEtap = "Recepción" });
            VCaras.Cache.Add(new VCara { ivcodCara = "DIAM", ivnomCara = "Diámetro", ieTipoCara = eTipoCara.eCar_VarNum });
            VCaras.Cache.Add(new VCara { ivcodCara = "LARGO", ivnomCara = "Largo", ieTipoCara = eTipoCara.eCar_VarNum });
            // DIAM runs from 9.9 to 10.1 mm with a nominal value of 10 and two decimals. LARGO
            // runs from 49 to 51 mm, so the 50.2 sent in Trabajos lies inside.
            VProdCaras.Cache.Add(new VProdCaraV { ivcodProd = "P100", ivcodEtap = "REC", ivcodCara = "DIAM", ivblnLIE = true, ivvalLIE = 9.9, ivblnLSE = true, ivvalLSE = 10.1, ivblnVN = true, ivvalVN = 10, ivcodUnid = "mm", ivnroDecimales = 2, ivnroVersion = 1 });
            VProdCaras.Cache.Add(new VProdCaraV { ivcodProd = "P100", ivcodEtap = "REC", ivcodCara = "LARGO", ivblnLIE = true, ivvalLIE = 49, ivblnLSE = true, ivvalLSE = 51, ivcodUnid = "mm", ivnroVersion = 1 });
            VProts.Cache.Add(new VProt { ivcodProt = "PR1", ivnomProt = "Recepción de ejes", ivcodEtap = "REC", ivcodFami = "F1" });
            VProtCaras.Cache.Add(new VProtCara { ivcodProt = "PR1", ivcodCara = "DIAM" });
            VProtCaras.Cache.Add(new VProtCara { ivcodProt = "PR1", ivcodCara = "LARGO" });
            VIds.Cache.Add(new VId { ivcodId = "LOTE", ivnomId = "Lote", ieTipoId = eTipoDatoEmbebidoCorto.Texto });
            // LOTE is marked required for PR1.
            VProtIds.Cache.Add(new VProtId { ivcodProt = "PR1", ivcodId = "LOTE", ivblnObligatorio = true });
            // PROV1 is enabled for family F1 at stage REC, which matches the entry prepared in
            // Trabajos.
            VFuens.Cache.Add(new VFuen { ivcodFuen = "PROV1", ivnomFuen = "Proveedor uno", coFuenFamiEtaps = { new FuenFamiEtap { ivcodFami = "F1", ivcodEtap = "REC" } } });
            VClies.Cache.Add(new VClie { ivcodClie = "C1", ivnomClie = "Cliente uno" });
            VIFaces.Cache.Add(new VIFace { ivcodIFace = "IF_BAL", ivnomIFace = "Balanza" });
            // Group CAL, the user's group, is linked to IF_BAL with the admin flag set, and IF_BAL
            // gets the property PUERTO.
            VIFaceGrups.Cache.Add(new VIFaceGrup { ivcodIFace = "IF_BAL", ivcodGrup = "CAL", ivblnAdm = true });
            VIFaceProps.Cache.Add(new VIFaceProp { ivcodIFace = "IF_BAL", ivcodIFaceProp = "PUERTO", ivnomValorIFaceProp = "COM3" });
        }
    }
}
