// Stand-in for the SPAC V2 business layer (Selriro.Cylador.Spac.*): login principal and users.
// Users, their passwords, groups and permissions and the connections are given by the caller (VUsuas.Cache, VCnns.Cache).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.Cylador.Spac.Br.EV.ginSeg;
using Selriro.Cylador.Spac.Br.G.ginLib;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;

namespace Selriro.Cylador.Spac.Br.EV.ginSeg
{
    public class VUsua : VItem
    {
        public string ivcodUsua { get; set; }
        public string ivnomUsua { get; set; }
        public string ivnomEMail { get; set; }
        public string ivstrPwd { get; set; }
        public string ivcodLng { get; set; }
        public Image ioimgLogo { get; set; }
        public string[] avcodGrups { get; set; } = new string[0];
        /// <summary>Permissions (roles) the user holds, e.g. "S-Dalvedor".</summary>
        public string[] avcodPermisos { get; set; } = new string[0];
        public int ivnroIntentosFallidos { get; set; }
    }
    public class VUsuas : VCol<VUsua, VUsuas>
    {
        public VUsuas() : base("ivcodUsua") { }
        public VUsua GetVUsua(string vivcod, int vivnumNivel = 0) { return Get(o => o.ivcodUsua == vivcod); }
    }
}

namespace Selriro.Cylador.Spac.Br.G.ginSeg
{
    public interface ISpacPrincipal : ICyladorPrincipal { }

    /// <summary>
    /// Authenticates a user of VUsuas.Cache on a connection of VCnns.Cache. On success it becomes
    /// the thread's principal, which ioSpacPrincipal reads; three wrong passwords lock the user out.
    /// </summary>
    public class SpacPrincipal : ISpacPrincipal, IIdentity
    {
        public static ISpacPrincipal ioSpacPrincipal { get { return Thread.CurrentPrincipal as ISpacPrincipal; } }
        readonly VUsua mioVUsua;
        int mivnumCnnOriginal;

        public SpacPrincipal(int vivnumCnn, string vivcodUsua, string vivstrPwd)
        {
            var loVCnn = VCnns.Cache.GetVCnn(vivnumCnn);
            if (loVCnn == null) throw new BrObjetoInexistenteException("Cnn " + vivnumCnn);
            ivnumCnn = mivnumCnnOriginal = vivnumCnn;
            mioVUsua = VUsuas.Cache.GetVUsua(vivcodUsua);
            if (mioVUsua == null) { ieResultadoAutenticacion = eResultadoAutenticacion.UsuaPwdIncorrecto; return; }
            if (mioVUsua.ivnroIntentosFallidos >= 3) { ieResultadoAutenticacion = eResultadoAutenticacion.MultiplesPwdsIncorrectos; return; }
            if (mioVUsua.ivstrPwd != vivstrPwd)
            {
                mioVUsua.ivnroIntentosFallidos++;
                ieResultadoAutenticacion = eResultadoAutenticacion.UsuaPwdIncorrecto;
                return;
            }
            mioVUsua.ivnroIntentosFallidos = 0;
            ieResultadoAutenticacion = eResultadoAutenticacion.UsuaAutenticado;
            ivcodLng = mioVUsua.ivcodLng;
            Thread.CurrentPrincipal = this;
        }

        public eResultadoAutenticacion ieResultadoAutenticacion { get; }
        public int ivnumCnn { get; private set; }
        public eTipoCnn ieTipoCnn { get { return VCnns.Cache.GetVCnn(ivnumCnn).ieTipoCnn; } }
        public string ivnomCnn { get { return VCnns.Cache.GetVCnn(ivnumCnn).ivnomCnn; } }
        public string ivcodUsua { get { return mioVUsua.ivcodUsua; } }
        public string ivnomUsua { get { return mioVUsua.ivnomUsua; } }
        public string ivcodLng { get; set; }
        public Image ioimgLogo { get { return mioVUsua.ioimgLogo; } }
        public string[] avcodGrups { get { return mioVUsua.avcodGrups; } }
        public bool IsInRole(string vivstrRole) { return mioVUsua.avcodPermisos.Contains(vivstrRole); }
        public bool IsInGrup(string vivcodGrup) { return avcodGrups.Contains(vivcodGrup); }

        /// <summary>Works on a child connection until ResetCNNOriginal.</summary>
        public void MoverACnnHijo(int vivnumCnn)
        {
            if (VCnns.Cache.GetVCnn(vivnumCnn) == null) throw new BrObjetoInexistenteException("Cnn " + vivnumCnn);
            ivnumCnn = vivnumCnn;
        }
        public void ResetCNNOriginal() { ivnumCnn = mivnumCnnOriginal; }

        public IIdentity Identity { get { return this; } }
        public string Name { get { return ivcodUsua; } }
        public string AuthenticationType { get { return "SPAC"; } }
        public bool IsAuthenticated { get { return ieResultadoAutenticacion == eResultadoAutenticacion.UsuaAutenticado; } }

        public string ivcodClient { get { return null; } }
        public string ivcodPue { get { return Environment.MachineName; } }
        public string ivstrEmpresa { get { return null; } }
        public bool ivblnTest { get { return false; } }
        public bool ivblnHistD { get { return false; } }
        public bool ivblnHistE { get { return false; } }
        public int ivnumVersionBR { get { return 2; } }
        public string ivcodLngDb { get { return ivcodLng; } }
        public string ivcodLngUsua { get { return mioVUsua.ivcodLng; } }
        public string ivstrServidorDc { get { return null; } }
        public string ivstrServidorAPI { get { return null; } }
        public string ivstrUrlIDM { get { return null; } }
        public string[] avcodIFaces { get { return VIFaceGrups.Cache.Where(g => IsInGrup(g.ivcodGrup)).Select(g => g.ivcodIFace).Distinct().ToArray(); } }
        public string[] avstrInfo { get { return new string[0]; } }
        public eTipoAutenticacionUsua ieTipoAutenticacionUsua { get { return eTipoAutenticacionUsua.Application; } }
        public int ivnumDiasHastaVencimientoPwd { get { return int.MaxValue; } }
        public List<CultureInfo> coLngs { get { return new List<CultureInfo>(); } }
        public string[] avcodLngDbAlts { get { return new string[0]; } }
        public bool ivblnConectadoConDc { get { return false; } }

        public void CambiarClave(string vivcodUsua, string vivstrPwd, string vivstrNewPwd)
        {
            var lo = VUsuas.Cache.GetVUsua(vivcodUsua);
            if (lo == null || lo.ivstrPwd != vivstrPwd) throw new System.Security.SecurityException(vivcodUsua);
            lo.ivstrPwd = vivstrNewPwd;
        }
        public bool ResetClave(string vivcodUsua, string vivstrNewPwd, out string rivstrEMail)
        {
            var lo = VUsuas.Cache.GetVUsua(vivcodUsua);
            rivstrEMail = lo?.ivnomEMail;
            if (lo == null) return false;
            lo.ivstrPwd = vivstrNewPwd;
            lo.ivnroIntentosFallidos = 0;
            return true;
        }
        public bool ivblnAdmDeIFace(string vivcodIFace) { return VIFaceGrups.Cache.Any(g => g.ivcodIFace == vivcodIFace && g.ivblnAdm && IsInGrup(g.ivcodGrup)); }
        public bool ivblnCfgDeIFace(string vivcodIFace) { return VIFaceGrups.Cache.Any(g => g.ivcodIFace == vivcodIFace && g.ivblnCfg && IsInGrup(g.ivcodGrup)); }
        public bool IsCnnAccesible(int vivnumCnn) { return VCnns.Cache.GetVCnn(vivnumCnn) != null; }
        public bool IsInGrupForGCnn(string vivcodGrup, string vivcodGCnn) { return IsInGrup(vivcodGrup); }
        public bool IsInRoleForGCnn(string vivstrRole, string vivcodGCnn) { return IsInRole(vivstrRole); }
        public string[] cvcodGCnnsForRole(string vivstrRole) { return IsInRole(vivstrRole) ? VGCnns.Cache.Select(g => g.ivcodGCnn).ToArray() : new string[0]; }
        public void RegistrarAccesor(string vivcodUsua, string vivstrPwd) { new SpacPrincipal(ivnumCnn, vivcodUsua, vivstrPwd); }

        // The stand-in has no Dc application server.
        public void ConectarDc() { throw new NotSupportedException("Dc"); }
        public Selriro.MileVex.UiBr.IFace.VCyladorSupplierItemCollection ioVSupplier(string vivcodObj) { throw new NotSupportedException("Dc"); }
        public LogTimer GetLogTimer() { throw new NotSupportedException("Dc"); }
        public AppServerKO GetServerInfo(string vivcodClient) { throw new NotSupportedException("Dc"); }
        public GCnnPropsInfoKO GetGCnnPropsInfo(int vivnumCnnOwner, int vivnumCnn, string vivcodLng) { throw new NotSupportedException("Dc"); }
    }
}
