// Stand-in for the SPAC V2 program's user-interface pieces (Selriro.Cylador.Spac.Ui.G.*, ginLst.Ui) and its
// e-mail sender (Br.G.ginMisc). Sent mails are kept in EMail.coEnviados; no mail server is reached.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Selriro.Cylador.Spac.Br.EV.ginFami;
using Selriro.Cylador.Spac.Br.EV.ginProd;
using Selriro.Cylador.Spac.Br.EV.ginTipo;
using Selriro.Cylador.Spac.Br.G.ginSeg;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik;

namespace Selriro.Cylador.Spac.Br.G.ginMisc
{
    public class EMail
    {
        public static readonly List<EMail> coEnviados = new List<EMail>();
        public EMail(string vivcodObjeto, string vivcodId, string vivstrAsunto, string vivstrMsg, string vivstrDestinatarios)
        {
            ivcodObjeto = vivcodObjeto; ivcodId = vivcodId; ivstrAsunto = vivstrAsunto; ivstrMsg = vivstrMsg; ivstrDestinatarios = vivstrDestinatarios;
        }
        public string ivcodObjeto { get; }
        public string ivcodId { get; }
        public string ivstrAsunto { get; }
        public string ivstrMsg { get; }
        public string ivstrDestinatarios { get; }
        public Dictionary<string, string> coAdjs { get; } = new Dictionary<string, string>();
        public void AddAdjDirecto(string vivstrPath, string vivnom) { coAdjs.Add(vivnom, vivstrPath); }
        /// <summary>Returns the error text, empty when sent.</summary>
        public string Enviar()
        {
            if (!AuxTipoDatoEmbebidoCorto.IsEMailSendable(ivstrDestinatarios)) return "EMail: " + ivstrDestinatarios;
            coEnviados.Add(this);
            return "";
        }
    }
}

namespace Selriro.Cylador.Spac.Ui.G.gifGUtil
{
    /// <summary>Login form: DialogResult.No when the user or password is wrong.</summary>
    public class gifGLogin : Form
    {
        readonly TextBox mictxtUsua = new TextBox { Top = 10 }, mictxtPwd = new TextBox { Top = 40, UseSystemPasswordChar = true }, mictxtCnn = new TextBox { Top = 70 };

        public gifGLogin() : this(-1) { }
        public gifGLogin(int vivnumCnn)
        {
            Text = "SPAC";
            if (vivnumCnn != -1) { mictxtCnn.Text = vivnumCnn.ToString(); mictxtCnn.Enabled = false; }
            var loOk = new Button { Top = 100, Text = "Ok" };
            loOk.Click += (s, e) =>
            {
                int livnumCnn;
                int.TryParse(mictxtCnn.Text, out livnumCnn);
                var lo = new SpacPrincipal(livnumCnn, mictxtUsua.Text, mictxtPwd.Text);
                DialogResult = lo.IsAuthenticated ? DialogResult.OK : DialogResult.No;
            };
            Controls.AddRange(new Control[] { mictxtUsua, mictxtPwd, mictxtCnn, loOk });
            AcceptButton = loOk;
        }
    }
}

namespace Selriro.Cylador.Spac.Ui.G.ArbolesVSel
{
    /// <summary>Selection tree types, families, products.</summary>
    public class ProdTree : IVSelTreeMgr
    {
        public ProdTree(bool vivblnSoloVigentes) { }
        public int ivnumUltimoNivel { get { return 2; } }
        public IVSelCollection coVdeAncestors(List<IVSelItem> vcoVSelAncestros)
        {
            switch (vcoVSelAncestros.Count)
            {
                case 0: return VTipos.Cache;
                case 1: return new FamiTree().coVdeAncestors(vcoVSelAncestros);
                default:
                    var lco = new VProds();
                    lco.AddRange(VProds.Cache.Where(p => p.ivcodFami == ((VFami)vcoVSelAncestros[1]).ivcodFami));
                    return lco;
            }
        }
    }
    /// <summary>Selection tree types, families.</summary>
    public class FamiTree : IVSelTreeMgr
    {
        public int ivnumUltimoNivel { get { return 1; } }
        public IVSelCollection coVdeAncestors(List<IVSelItem> vcoVSelAncestros)
        {
            if (vcoVSelAncestros.Count == 0) return VTipos.Cache;
            var lco = new VFamis();
            lco.AddRange(VFamis.Cache.Where(f => f.ivcodTipo == ((VTipo)vcoVSelAncestros[0]).ivcodTipo));
            return lco;
        }
    }
}

namespace Selriro.Cylador.Spac.ginLst.Ui
{
    public enum eTipoObjetoR { Ensas, RDalvedor, RDalvedorCara, MDalvedor, MAnes, FiltroTR, FiltroNC, FiltroFI, RendPrueba }

    public static class LstResources
    {
        public static string gifFiltroDalvedor_PedreSinGCnn { get { return "Elija la conexión."; } }
        public static string gifLst_CaraDeProdSoloProd { get { return "Sólo para productos."; } }
    }
}
