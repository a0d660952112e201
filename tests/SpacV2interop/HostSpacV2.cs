/*
 * Runs test code inside a second AppDomain whose generated config supplies an appSettings folder
 * and a WCF client endpoint pointing at a local HTTP server that answers 403. Correr builds that
 * domain and a HostSpacV2 proxy in it on the first call, then hands each delegate to Ejecutar
 * across the boundary. Errors come back as text and are rethrown as xunit failures. Login and
 * Ensayo are meant to run inside the host: Login seeds the in-memory caches once and logs in on
 * connection 1, and Ensayo records a test against those seeded rows, so Login must run first in
 * the same domain.
 */
using System;
using System.IO;
using Selriro.Cylador.Spac.Br.EV.ginArea;
using Selriro.Cylador.Spac.Br.EV.ginCara;
using Selriro.Cylador.Spac.Br.EV.ginClie;
using Selriro.Cylador.Spac.Br.EV.ginFami;
using Selriro.Cylador.Spac.Br.EV.ginFuen;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.Cylador.Spac.Br.EV.ginProd;
using Selriro.Cylador.Spac.Br.EV.ginProt;
using Selriro.Cylador.Spac.Br.EV.ginSeg;
using Selriro.Cylador.Spac.Br.E.ginFuen;
using Selriro.MileVex.UiBrDc;
using SpacV2interop;

namespace Selriro.Tests.SpacV2interop
{
    /// <summary>
    /// 007's host for the tests: an AppDomain whose config names the folder of the SPAC V2
    /// stand-in (SpacV2Uri) and the licence service's stand-in on 127.0.0.1, as a COM host's exe config does.
    /// </summary>
    public class HostSpacV2 : MarshalByRefObject
    {
        /// <summary>
        /// Statics are per AppDomain. This field is filled only in the calling domain, and inside
        /// the host it stays null.
        /// </summary>
        static HostSpacV2 sioHost;
        /// <summary>
        /// Held in a static so the listener keeps answering for every later test in the run.
        /// </summary>
        static Selriro.Tests.MileVex.LoopbackHttpServer sioLicencias;
        /// <summary>
        /// Read and set by Login, which runs in the host, so the flag lives in the host domain's
        /// statics and the caches are filled once per host.
        /// </summary>
        static bool sivblnDatos;

        /// <summary>Runs vio in the host; whatever it throws fails the calling test.</summary>
        public static void Correr(CrossAppDomainDelegate vio)
        {
            // Only the first call builds the server, config and domain; later calls reuse the
            // proxy.
            if (sioHost == null)
            {
                // Stand-in for the licence service: it refuses every request.
                sioLicencias = new Selriro.Tests.MileVex.LoopbackHttpServer(lio => lio.Response.StatusCode = 403);
                // The same directory serves as the host's ApplicationBase, so it loads the same
                // assemblies, and as the SpacV2Uri value.
                string lsoDir = AppDomain.CurrentDomain.BaseDirectory;
                // A fixed file name, rewritten whenever a new host is built.
                string lsoCfg = Path.Combine(Path.GetTempPath(), "SpacV2Host.config");
                // The endpoint address is the loopback server's base URL plus
                // "SpacFL/Habilitador", so every call to that service gets the 403 answer.
                File.WriteAllText(lsoCfg, "<configuration><appSettings><add key=\"SpacV2Uri\" value=\"" + lsoDir + "\"/></appSettings>"
                    + "<system.serviceModel><client><endpoint address=\"" + sioLicencias.ivstrUrl + "SpacFL/Habilitador\" binding=\"basicHttpBinding\" contract=\"IHabilitador\"/></client></system.serviceModel></configuration>");
                // Passing null evidence makes the new domain take the current domain's evidence.
                var loDomain = AppDomain.CreateDomain("SpacV2Host", null, new AppDomainSetup { ApplicationBase = lsoDir, ConfigurationFile = lsoCfg });
                // Mono's WCF looks the config's contract name up assembly by assembly, in load order,
                // and stops at the first one whose types need WPF: 007 goes first, as in a COM host.
                loDomain.Load(typeof(SpacMgr).Assembly.FullName);
                // HostSpacV2 derives from MarshalByRefObject, so this returns a proxy and calls on
                // sioHost execute in the host domain.
                sioHost = (HostSpacV2)loDomain.CreateInstanceAndUnwrap(typeof(HostSpacV2).Assembly.FullName, typeof(HostSpacV2).FullName);
            }
            // Only a string crosses the domain boundary, so the failure carries the host's full
            // exception text whatever the exception type.
            string lsoError = sioHost.Ejecutar(vio);
            if (lsoError != null) throw new Xunit.Sdk.XunitException(lsoError);
        }

        /// <summary>
        /// Runs in the host domain. vio is marshalled in, so it sees that domain's statics and
        /// caches.
        /// </summary>
        public string Ejecutar(CrossAppDomainDelegate vio)
        {
            try
            {
                vio();
                return null;
            }
            catch (Exception ex)
            {
                // ToString includes the type, message, inner exceptions and stack trace.
                return ex.ToString();
            }
        }

        /// <summary>Gives SPAC V2 its data once, then logs ANA in on connection 1.</summary>
        public static SpacMgr Login()
        {
            // A new manager is created on every call; only the data seeding is guarded.
            var loSpacMgr = new SpacMgr();
            if (!sivblnDatos)
            {
                // The flag is set before any Add, so if one throws the caches are not seeded again
                // on later calls.
                sivblnDatos = true;
                // Connection number 1 is the one LoginConUsuaYPwd uses below.
                VCnns.Cache.Add(new VCnn { ivnumCnn = 1, ivnomCnn = "Planta", ieTipoCnn = eTipoCnn.StandAlone });
                // This user's group CAL is the one given admin on IF_BAL further down.
                // "S-Dalvedor" is the same permission code passed at login.
                VUsuas.Cache.Add(new VUsua { ivcodUsua = "ANA", ivnomUsua = "Ana", ivstrPwd = "ana1", avcodGrups = new[] { "CAL" }, avcodPermisos = new[] { "S-Dalvedor" } });
                VUsuas.Cache.Add(new VUsua { ivcodUsua = "LUIS", ivnomUsua = "Luis", ivstrPwd = "luis1" });
                VAreas.Cache.Add(new VArea { ivcodArea = "LAB", ivnomArea = "Laboratorio" });
                // The workstation is keyed by the machine name, so whichever machine runs the
                // tests maps to area LAB.
                VPues.Cache.Add(new VPue { ivcodPue = Environment.MachineName, ivcodArea = "LAB" });
                VFamis.Cache.Add(new VFami { ivcodFami = "F1", ivnomFami = "Ejes" });
                VProds.Cache.Add(new VProd { ivcodProd = "P100", ivnomProd = "Eje", ivcodFami = "F1" });
                VEtaps.Cache.Add(new VEtap { ivcodEtap = "REC", ivnomEtap = "Recepción" });
                VCaras.Cache.Add(new VCara { ivcodCara = "DIAM", ivnomCara = "Diámetro", ieTipoCara = eTipoCara.eCar_VarNum });
                VCaras.Cache.Add(new VCara { ivcodCara = "LARGO", ivnomCara = "Largo", ieTipoCara = eTipoCara.eCar_VarNum });
                VCaras.Cache.Add(new VCara { ivcodCara = "FALLAS", ivnomCara = "Fallas", ieTipoCara = eTipoCara.eCar_AbierChkFp });
                // DIAM has both ivvalLIE and ivvalLSE enabled with 2 decimals in mm, while LARGO
                // below sets only ivvalLSE.
                VProdCaras.Cache.Add(new VProdCaraV { ivcodProd = "P100", ivcodEtap = "REC", ivcodCara = "DIAM", ivblnLIE = true, ivvalLIE = 9.9, ivblnLSE = true, ivvalLSE = 10.1, ivcodUnid = "mm", ivnroDecimales = 2 });
                VProdCaras.Cache.Add(new VProdCaraV { ivcodProd = "P100", ivcodEtap = "REC", ivcodCara = "LARGO", ivblnLSE = true, ivvalLSE = 51 });
                VProts.Cache.Add(new VProt { ivcodProt = "PR1", ivnomProt = "Recepción", ivcodEtap = "REC", ivcodFami = "F1" });
                VProtCaras.Cache.Add(new VProtCara { ivcodProt = "PR1", ivcodCara = "DIAM" });
                VProtCaras.Cache.Add(new VProtCara { ivcodProt = "PR1", ivcodCara = "LARGO" });
                VIds.Cache.Add(new VId { ivcodId = "LOTE", ivnomId = "Lote", ieTipoId = eTipoDatoEmbebidoCorto.Texto });
                // LOTE is obligatory for PR1, which is why Ensayo always assigns it.
                VProtIds.Cache.Add(new VProtId { ivcodProt = "PR1", ivcodId = "LOTE", ivblnObligatorio = true });
                // Links PROV1 to family F1 at stage REC, the same pair Ensayo prepares with.
                VFuens.Cache.Add(new VFuen { ivcodFuen = "PROV1", ivnomFuen = "Proveedor uno", coFuenFamiEtaps = { new FuenFamiEtap { ivcodFami = "F1", ivcodEtap = "REC" } } });
                VClies.Cache.Add(new VClie { ivcodClie = "C1", ivnomClie = "Cliente uno" });
                VIFaces.Cache.Add(new VIFace { ivcodIFace = "IF_BAL" });
                VIFaceGrups.Cache.Add(new VIFaceGrup { ivcodIFace = "IF_BAL", ivcodGrup = "CAL", ivblnAdm = true });
                VIFaceProps.Cache.Add(new VIFaceProp { ivcodIFace = "IF_BAL", ivcodIFaceProp = "PUERTO", ivnomValorIFaceProp = "COM3" });
            }
            // Logs in with the code, password and permission seeded above on connection 1.
            loSpacMgr.LoginConUsuaYPwd(1, "ANA", "ana1", "S-Dalvedor");
            return loSpacMgr;
        }

        /// <summary>Records a test of P100 with the given diameters, a length and its lot.</summary>
        public static DalvedorResultado Ensayo(params double[] vavvalDiam)
        {
            IDalvedor loDalvedor = new Dalvedor();
            // P100, REC, PR1, PROV1 and IF_BAL all name rows seeded in Login.
            loDalvedor.PrepararEnsayoNuevo("P100", "REC", "PR1", "PROV1", "IF_BAL");
            // The array goes by ref because the method signature takes it that way; the caller's
            // params array is what gets passed.
            loDalvedor.AsignarDalvedorCaraDatos("DIAM", ref vavvalDiam);
            loDalvedor.AsignarDalvedorCaraDato("LARGO", 50.2);
            loDalvedor.AsignarDalvedorId("LOTE", "L-001");
            loDalvedor.AsignarClie("C1");
            // The recorded result is returned so the test can inspect it.
            return loDalvedor.ConfirmarEdicion();
        }
    }
}
