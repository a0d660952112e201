using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.ServiceModel;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.Cylador.Spac.Br.G.ginSeg;			// SpacPrincipal


namespace SpacV2interop
{
    /// <summary>
    /// The only class here marked ComVisible. The others depend on the assembly-level setting.
    /// </summary>
    [ComVisible(true)]
    [Guid("4EB6CA27-CC76-44F1-8EC8-1C50C2AF3F9C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class HabilitadorSpacFL : IHabilitadorSpacFL
    {
        /// <summary>
        /// Sends the machine name and the Windows user name, one per line, to the remote service
        /// and returns its answer as is. A failed call throws, and the client is then not closed.
        /// </summary>
        public bool Habilitar()
        {
            StringBuilder miosb = new StringBuilder();
            miosb.AppendLine(System.Environment.MachineName);
            miosb.AppendLine(System.Environment.UserName);

            var miowcf = new HabilitadorClient();
            bool SoloLectura = miowcf.Habilitar(miosb.ToString());
            // Close runs only after a successful call.
            miowcf.Close();

            return SoloLectura;
        }
    }

    /// <summary>
    /// Es la clase con los datos de una cara del Material a ensayar
    /// </summary>
    [Guid("A9B8D108-657B-4BFB-BA6C-F9E70C146BD6")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DalvedorCara : IDalvedorCara
    {
        /// <summary>
        /// Codigo de la cara
        /// </summary>
        public string ivcodCara { get; set; }
        /// <summary>
        /// Coleccion de Doubles de valores de los ensayos de la cara
        /// </summary>
        public double[] avvalDalvedorCaraDs { get; set; }
        /// <summary>
        /// Comentario Memo de la cara (si cambia, graba nueva cara y dicho memo al final de lo que ya estaba !!!)
        /// </summary>
        public string ivobs { get; set; }
    }

    /// <summary>
    /// Result for one face. It is a plain data holder with no logic.
    /// </summary>
    [Guid("CACBA958-E0B4-40A7-B3F5-19B4A24A10C3")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DalvedorCaraResultado : IDalvedorCaraResultado
    {
        public string ivcodCara { get; set; }
        public string ivstrEspe { get; set; }
        public double ivvalXM { get; set; }
        public short ivnroFde { get; set; }
    }

    /// <summary>
    /// Identifier of an item to test, sent over COM.
    /// </summary>
    [Guid("919AF462-E637-43C5-8C2C-F5C4D9E000C9")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DalvedorId : IDalvedorId
    {
        /// <summary>
        /// Codigo de la Id a ensayar
        /// </summary>
        public string ivcodId { get; set; }
        /// <summary>
        /// Ej. codigo Nro de Maestro, si NO existe muestra en SPAC. Si existe, NULL y guarda el codigo en char 100
        /// </summary>
        public string ivstrValorId { get; set; }
    }

    /// <summary>
    /// Outcome of storing a test, including the per-face results.
    /// </summary>
    [Guid("6D49319C-7CC0-4341-A296-1BB59C82D90A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DalvedorResultado : IDalvedorResultado
    {
        public bool ivblnIngresadoEnDB { get; set; }
        public string ivstrError { get; set; }
        public int ivnumDalvedor { get; set; }
        public int ivnumNC { get; set; }
        public bool ivblnRechazado { get; set; }
        public DalvedorCaraResultado[] aoDalvedorCaraResultados { get; set; }
    }

    /// <summary>
    /// Specification limits. The flags tell which of the LIE, VN and LSE values are in use.
    /// </summary>
    [Guid("BABA0C72-4FBF-4179-92DD-183C9B0AB0B5")]
    [ClassInterface(ClassInterfaceType.None)]
    public class EspeCV : IEspeCV
    {
        public bool ivblnLIE { get; set; }
        public bool ivblnVN { get; set; }
        public bool ivblnLSE { get; set; }
        public double ivvalLIE { get; set; }
        public double ivvalVN { get; set; }
        public double ivvalLSE { get; set; }
        public string ivcodUnid { get; set; }
        public short ivnroDeci { get; set; }


    }

    /// <summary>
    /// Not COM-attributed, so COM clients get no fixed GUID for it.
    /// </summary>
    public class Cara
    {
        public string ivcodCara { get; set; }
        public string ivnomCara { get; set; }
        public Int16 ivnroTipoCara { get; set; }
        public Int16 ivnroFuenCara { get; set; }
    }

    /// <summary>
    /// COM copy of one interface property. The value is already decrypted when ivcodObjetoSPAC is
    /// "CRYPTO".
    /// </summary>
    [Guid("CA74657F-01A0-4D96-ACA2-703B7E6FEC9B")]
    [ClassInterface(ClassInterfaceType.None)]
    public class IFaceProp : IIFaceProp
    {
        public string ivcodIFaceProp { get; set; }
        public string ivnomValorIFaceProp { get; set; }
        public string ivobs { get; set; }
        public string ivcodObjetoSPAC { get; set; }
    }
}
