/*
 * Answers product-data queries for COM clients by reading the shared product, family and
 * characteristic caches and the product property table. The product-detail methods, all except
 * ivnomProd, require that a login has already set a SpacPrincipal on Thread.CurrentPrincipal, and
 * they throw otherwise. Creating an instance also creates a SpacMgr, which makes sure SpacMgr's
 * static constructor, and with it the assembly resolver, has already run.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Security.Principal;

using System.Runtime.InteropServices;

using Selriro.Cylador.Spac.Br.G.ginSeg;
using Selriro.Cylador.Spac.Br.G.ginLib;
using Selriro.Cylador.Spac.Ui.G.gifGUtil;
using Selriro.Cylador.Spac.Br.EV.ginArea;
using Selriro.MileVex.UiBrDc;

namespace SpacV2interop
{
    /// <summary>
    /// da info de los productos
    /// (de las fichas de producto)
    /// </summary>
    [Guid("0F00923C-82A2-46E6-896A-8745A82DECD4")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SpacProdMgr : ISpacProdMgr
    {
        /// <summary>
        /// Building this field is what triggers SpacMgr's static constructor.
        /// </summary>
        SpacMgr mioSpacMgr = new SpacMgr();
        /// <summary>
        /// Same forwarding as SpacMgr's resolver, with ProdMgr in the trace text. Both feed the one
        /// static assembly cache in SpacMgr.
        /// </summary>
        System.Reflection.Assembly lioCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            TraceSource tc = new TraceSource("SpacV2Interop", SourceLevels.Error);
            tc.TraceEvent(TraceEventType.Information, 0, "{0} ProdMgr.AssemblyResolve [{1}] ", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), args.Name);

            return SpacMgr.GetAssembly(args.Name, AppDomain.CurrentDomain, tc);

        }

        /// <summary>
        /// nombre de un producto de acuerdo a su código
        /// </summary>
        /// <param name="vivcodProd"></param>
        /// <returns></returns>
        public string ivnomProd(string vivcodProd)
        {
            // An unknown code gives an empty string, not null. This method does not check for a
            // logged-in principal.
            Selriro.Cylador.Spac.Br.EV.ginProd.VProd lioProd = Selriro.Cylador.Spac.Br.EV.ginProd.VProds.Cache.GetVProd(vivcodProd, 0, 0);
            if (lioProd == null)
                return "";
            else
                return lioProd.ivnomProd;
        }
        /// <summary>
        /// devuelve el Nom del Prod, y la Familia, con su tipo
        /// </summary>
        /// <param name="vivcodProd">cod prod sin DV, obvio</param>
        /// <param name="rivnomProd"></param>
        /// <param name="rivcodFami"></param>
        /// <param name="rivnomFami"></param>
        /// <param name="rivcodTipo"></param>
        /// <returns></returns>
        public bool GetNomYFamiProd(string vivcodProd, ref string rivnomProd, ref string rivcodFami, ref string rivnomFami,
            ref string rivcodTipo)
        {
            if (!(Thread.CurrentPrincipal as SpacPrincipal != null))
            {
                throw new System.Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
            }

            // An unknown product returns false and leaves all four ref values unchanged. An
            // unknown family still returns true, with the product name and family code set and the
            // family name and type unchanged.
            Selriro.Cylador.Spac.Br.EV.ginProd.VProd lioProd = Selriro.Cylador.Spac.Br.EV.ginProd.VProds.Cache.GetVProd(vivcodProd, 0);
            if (lioProd != null)
            {
                rivnomProd = lioProd.ivnomProd;
                rivcodFami = lioProd.ivcodFami;
            }
            else
                return false;
            Selriro.Cylador.Spac.Br.EV.ginFami.VFami lioVFami = Selriro.Cylador.Spac.Br.EV.ginFami.VFamis.Cache.GetVFami(rivcodFami, 0);
            if (lioVFami != null)
            {
                rivnomFami = lioVFami.ivnomFami;
                rivcodTipo = lioVFami.ivcodTipo;
            }

            return true;
        }

        public bool GetImprimirEnCert(string vivcodProd, string vivcodEtap,string vivcodCara)
        {
            if (!(Thread.CurrentPrincipal as SpacPrincipal != null))
            {
                throw new System.Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
            }

            // When no characteristic matches the product, stage and code, the answer defaults to
            // true.
            Selriro.Cylador.Spac.Br.EV.ginProd.IVProdCara lioCara = Selriro.Cylador.Spac.Br.EV.ginProd.VProdCaras.Cache.GetIVProdCara(vivcodProd, vivcodEtap,vivcodCara, 0, 2);
            if (lioCara != null)
            {
                return lioCara.ivblnImprimirEnCert;
            }
            return true;
        }
        public string GetValorDeProdProp(string vivcodProd, string vivcodProp)
        {
            // Verify User....

            Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal loSpacPrincipal = (System.Threading.Thread.CurrentPrincipal as Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal);
            if (loSpacPrincipal == null)
            {
                throw new System.Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
            }

            // GetInfoKO supplies the owner connection number the property table is read from. The
            // read is filtered by product and property in the principal's language, and only the
            // first row returned is used.
            InfoKO loInfoKO = Selriro.Cylador.Spac.Br.EV.ginProd.VProds.Cache.GetInfoKO(vivcodProd);
            Selriro.Cylador.Spac.Br.EV.ginProd.VProdProps loVProdProps = new Selriro.Cylador.Spac.Br.EV.ginProd.VProdProps();
            Selriro.Cylador.Spac.Br.EV.ginProd.VProdProp loVProdProp = null;

            loVProdProps.coFlts.AsignarFltDirecto("ivcodProd", vivcodProd);
            loVProdProps.coFlts.AsignarFltDirecto("ivcodProp", vivcodProp);

            loVProdProps.DbLeer(0, loSpacPrincipal.ivcodLng, false, loInfoKO.ivnumCnnOwner);
            if (loVProdProps.Count > 0)
            {
                loVProdProp = loVProdProps[0];
            }

            if (loVProdProp == null)
            {
                return null;
            }
            else
            {
                // The stored value is turned into text according to the property type, from either
                // the plain or the RTF column. Null is returned when no row matched.
                return AuxLOBs.GetStrDeProp(loVProdProp.ieTipoProp, loVProdProp.ivobsProdProp, loVProdProp.ivrtfProdProp);
            }
        }
    }
}
