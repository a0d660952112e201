// Test stand-ins: SupplierDc plays the data server behind ICyladorSupplierDc (it serves three fixed
// rows, B, A and C, and keeps the language and filters it is asked with) and Principal plays the
// signed-in user (ICyladorPrincipal) for the supplier list.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Principal;
using System.Threading;
using Selriro.MileVex.BrDc;
using Selriro.MileVex.BrDc.IFace;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBr.IFace;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.IFace;
using Xunit;

namespace Selriro.Tests.MileVex
{
    public class SupplierTests
    {
        // Fake data server: keeps what it was asked and serves its rows unsorted (total -1).
        private sealed class SupplierDc : ICyladorSupplierDc
        {
            public string ivcodLng = "?";
            public DcFlt[] aoDcFlts;

            public CyladorSupplierItemPropDescriptor[] GetCyladorSupplierInfo(int vivnumCnn, string vivcodUsua, string vivcodObj) { return null; }

            public VCyladorSupplierItemKO[] DbLeer(int vivnumCnn, string vivcodLng, string vivcodAccesor, string vivcodObj, int vivnumNivel, string vivcodOrd, DcFlt[] vaoDcFlts, out int rivnumFilaAContinuar)
            {
                ivcodLng = vivcodLng;
                aoDcFlts = vaoDcFlts;
                rivnumFilaAContinuar = -1;
                return new[] { new[] { "B", "beta" }, new[] { "A", "alfa" }, new[] { "C", "gamma" } }
                    .Select(a => new VCyladorSupplierItemKO { avstrInfo = a }).ToArray();
            }
        }

        // The signed-in user as the program sets it on the thread: only its database language is read here.
        private sealed class Principal : RealProxy
        {
            public Principal() : base(typeof(ICyladorPrincipal)) { }

            public override IMessage Invoke(IMessage vioMsg)
            {
                var lioCall = (IMethodCallMessage)vioMsg;
                return new ReturnMessage(lioCall.MethodName == "get_ivcodLngDb" ? "es" : null, null, 0, lioCall.LogicalCallContext, lioCall);
            }
        }

        [Fact]
        public void SupplierListSendsLoadedFiltersAndSortsLocally()
        {
            IPrincipal lioPrincipal = Thread.CurrentPrincipal;
            try
            {
                Thread.CurrentPrincipal = (IPrincipal)new Principal().GetTransparentProxy();
                var lioDc = new SupplierDc();
                var lco = new VCyladorSupplierItemCollection(lioDc, 1, "ana", "en", new[]
                {
                    new CyladorSupplierItemPropDescriptor { ivcodProp = "cod", ivstrHeader = "Codigo", ivblnEsClave = true },
                    new CyladorSupplierItemPropDescriptor { ivcodProp = "nom", ivstrHeader = "Nombre", ivblnEsDescripcion = true },
                }, "Proveedor");
                lco.coFlts.AsignarFltDirecto("nom", "a");
                lco.Ordenar("nom", ListSortDirection.Descending);
                lco.DbLeer(0, "es", false);

                Assert.Null(lioDc.ivcodLng);
                Assert.Equal("nom StringIgual a", string.Join(";", lioDc.aoDcFlts.Select(f => f.ivcod + " " + f.ieTipoDcFlt + " " + string.Join(",", f.avstr))));
                Assert.Equal(new[] { "gamma", "beta", "alfa" }, lco.Select(i => i.ivstrDescripcion));
                Assert.Equal("C", lco[0].aoKeys[0]);
                Assert.Equal("gamma", lco[0]["nom"]);
                Assert.Throws<KeyNotFoundException>(() => lco[0]["x"]);

                lco.LimpiarFlts();
                lco.DbLeer(0, "en", true);
                Assert.Empty(lioDc.aoDcFlts);
                Assert.Equal("en", lioDc.ivcodLng);
                Assert.Equal(6, lco.Count);
            }
            finally { Thread.CurrentPrincipal = lioPrincipal; }
        }
    }
}
