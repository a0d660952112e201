/*
 * Exposes a COM-callable object that gathers the inputs of one test record and then writes them
 * through the business layer in a single confirmation call. A caller first prepares either a new
 * record or an existing one. A new record is prepared by product, stage, protocol, source,
 * interface and station codes, or by connection and sample number; an existing one by its number.
 * The caller then fills two dictionaries, keyed by code, with characteristic values and identifier
 * values, and may set a client and an analyst user. ConfirmarEdicion reads all of that instance
 * state, builds or loads the business-layer Dalvedor, checks the identifiers and characteristics
 * against its definition, and may ask the caller through an IBrToUiRequest. It then feeds the
 * values to a DalvedorCaraMgr, saves, and returns a DalvedorResultado. If the save switched to
 * another connection, a finally block switches back.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;
using System.ServiceModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Selriro.Cylador.Spac.BrUi.D.ginIng;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.BrToUi;
using System.Diagnostics;

using Selriro.Cylador.Spac.Br.E;
using Selriro.Cylador.Spac.Br.G.ginSeg;

namespace SpacV2interop
{
    /// <summary>
    /// ClassInterfaceType.None gives COM clients no generated class interface, so they reach the
    /// members only through IDalvedor. The explicit Guid fixes the CLSID that COM clients use to
    /// create the class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D4124ED4-F79E-4104-8CB1-CEE7C11619C1")]
    public class Dalvedor : IDalvedor
    {
        /// <summary>
        /// Used for two things: the constructor reads the current connection number from it, and
        /// ConfirmarEdicion compares that number with mivnumCnn to decide whether it must move to
        /// another connection.
        /// </summary>
        private SpacMgr mioSpacMgr = new SpacMgr();

        /// <summary>
        /// Identifier values keyed by identifier code, filled by AsignarDalvedorId. A second
        /// assignment to the same code overwrites the value instead of adding an entry. Nothing in
        /// this class clears the dictionary, so entries stay for later confirmations on the same
        /// instance.
        /// </summary>
        private Dictionary<string, DalvedorId> mcoDalvedorIds = new Dictionary<string, DalvedorId>();
        /// <summary>
        /// Characteristic values keyed by characteristic code, filled by the
        /// AsignarDalvedorCaraDato(s) overloads. ConfirmarEdicion walks it twice: once to split
        /// known codes from unknown ones, and once to push the values of the known codes.
        /// </summary>
        private Dictionary<string, DalvedorCara> mcoDalvedorCaras = new Dictionary<string, DalvedorCara>();

        /// <summary>
        /// Lookup values resolved by the PrepararEnsayoNuevo overloads. They are kept here until
        /// ConfirmarEdicion uses them to create a new record; when an existing record is loaded,
        /// they are not used.
        /// </summary>
        private Selriro.Cylador.Spac.Br.EV.ginArea.VPue mioVPue = null;
        private Selriro.Cylador.Spac.Br.EV.ginProd.VProd mioVProd = null;
        private Selriro.Cylador.Spac.Br.EV.ginFami.VEtap mioVEtap = null;
        private Selriro.Cylador.Spac.Br.EV.ginFuen.VFuen mioVFuen = null;
        private Selriro.Cylador.Spac.Br.EV.ginProt.VProt mioVProt = null;
        private Selriro.Cylador.Spac.Br.EV.ginGlob.VIFace mioVIFace = null;
        private Selriro.Cylador.Spac.Br.EV.ginClie.VClie mioVClie = null;

        /// <summary>
        /// Set or cleared by AsignarUsua. When it is non-null, ConfirmarEdicion applies it to the
        /// record just before saving.
        /// </summary>
        private Selriro.Cylador.Spac.Br.EV.ginSeg.VUsua mioVUsuaAnalista = null;

        public Dalvedor()
        {
            // Stores the connection number current at construction. The sample overload of
            // PrepararEnsayoNuevo can replace it, and ConfirmarEdicion then switches connections
            // only if the value differs from the manager's current one.
            mivnumCnn = mioSpacMgr.GetIvnumCnn();
        }

        /// <summary>
        /// Resolves an assembly by name: it logs the requested name, then delegates the lookup to
        /// SpacMgr.GetAssembly for the current application domain, passing the same trace source.
        /// </summary>
        private System.Reflection.Assembly lioCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // The trace source is created with a default level of Error, so the Information event
            // below is written only if configuration raises that level. The same pattern is
            // repeated in each method.
            TraceSource mioTsInterop = new TraceSource("SpacV2Interop", SourceLevels.Error);
            mioTsInterop.TraceEvent(TraceEventType.Information, 0, "{0} Dalvedor.AssemblyResolve [{1}] ", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), args.Name);

            return SpacMgr.GetAssembly(args.Name, AppDomain.CurrentDomain, mioTsInterop);
        }

        #region "Metodos Publicos"

        #region "Variables Publicas "

        //Para todos los ensayos
        public string ivcodUnidCant { get; set; } //Inicializado a ""

        //Para todos los ensayos
        public double ivvalCant { get; set; } //Inicializado a 0

        //Para todos los ensayos
        public DateTime ivdtm { get; set; } //Inicializado a Minvalue

        //Para todos los ensayos
        public string ivcodIFace { get; set; } //Inicializado a ""

        //Para todos los ensayos
        public int ivnumInfoHostIn { get; set; } //Inicializado a 0

        //Para todos los ensayos
        public string ivobs { get; set; } //Inicializado a ""

        /// <summary>
        /// Returns the same dictionary instance that the Asignar methods fill, not a copy. Any
        /// change a caller makes through it alters what ConfirmarEdicion will submit.
        /// </summary>
        public Dictionary<string, DalvedorCara> coDalvedorCaras
        {
            get
            {
                return mcoDalvedorCaras;
            }
        }
        /// <summary>
        /// Like coDalvedorCaras, this is the live dictionary. ConfirmarEdicion also uses its
        /// ContainsKey to check the mandatory identifiers.
        /// </summary>
        public Dictionary<string, DalvedorId> coDalvedorIds
        {
            get
            {
                return mcoDalvedorIds;
            }
        }

        /// <summary>
        /// A non-zero value, set only by PrepararEnsayoExistente, makes ConfirmarEdicion load and
        /// modify that record instead of creating one.
        /// </summary>
        private int mivnumDalvedor { get; set; }//Inicializados a 0
        private int mivnumCnn { get; set; }
        /// <summary>
        /// Set by the sample overload of PrepararEnsayoNuevo. When it is positive, the info text
        /// names the sample, and it is passed to the constructor of a new record.
        /// </summary>
        private int mivnumMue { get; set; }

        #endregion

        #region Preparacion Ensayo

        /// <summary>
        ///Preparar ensayo de muestra nueva (creación).<para></para>
        ///Asigna valores de conexion; muestra y puesto.    
        /// </summary>
        public void PrepararEnsayoNuevo(int vivnumCnn, int vivnumMue, string vivcodIFace, string vivcodPue)
        {
            TraceSource mioTsInterop = new TraceSource("SpacV2Interop",SourceLevels.Error);
            mioTsInterop.TraceEvent(TraceEventType.Information, 0, "{0} Dalvedor.PrepararEnsayoNuevo Mue[{1}]  ", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), vivnumMue);

            // The connection number is stored before the principal check, so it is kept even when
            // that check fails.
            mivnumCnn = vivnumCnn;

            Selriro.Cylador.Spac.Br.G.ginSeg.ISpacPrincipal loioSpacPrincipal = null;

            try
            {
                // A logged-in principal is required. Without one, the SecurityException is caught
                // below and rethrown as a plain Exception.
                loioSpacPrincipal = Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal.ioSpacPrincipal;
                if (loioSpacPrincipal == null) throw new System.Security.SecurityException("Accesor no Registrado.");

                mivnumMue = vivnumMue;
            }
            catch (Exception ex)
            {
                // The message box is shown only when the process is user-interactive, so a
                // non-interactive host does not block on a dialog.
                if (Environment.UserInteractive) MessageBox.Show(ex.ToString());
                // Callers receive a plain Exception whose message is the full text of the
                // original, stack trace included; the original exception type is not kept.
                throw new Exception(ex.ToString());
            }

            //Setear propiedades de ensayo
            if (string.IsNullOrEmpty(vivcodPue))
            {
                // An empty station code falls back to the cache's current station, and the error
                // message then names this machine. These lookups sit outside the try, so their
                // failures reach the caller without a message box.
                mioTsInterop.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.PrepararEnsayoNuevo VPue (I)", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                mioVPue = Selriro.Cylador.Spac.Br.EV.ginArea.VPues.Cache.ioVPueActual;
                if (mioVPue == null) throw new Exception(String.Format(Resource1.Dalvedor_PuestoNoRegistrado, Environment.MachineName, loioSpacPrincipal.ivnumCnn));
            }
            else
            {
                mioTsInterop.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.PrepararEnsayoNuevo VPue (II)", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                mioVPue = Selriro.Cylador.Spac.Br.EV.ginArea.VPues.Cache.GetVPue(vivcodPue);
                if (mioVPue == null) throw new Exception(String.Format(Resource1.Dalvedor_PuestoNoRegistrado, vivcodPue, loioSpacPrincipal.ivnumCnn));
            }

            // The interface code is optional. When it is empty, mioVIFace keeps whatever an
            // earlier preparation left in it.
            if (!string.IsNullOrEmpty(vivcodIFace))
            {
                mioVIFace = Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaces.Cache.GetVIFace(vivcodIFace);
                if (mioVIFace == null) throw new Exception(String.Format(Resource1.Dalvedor_IFaceInexistente, vivcodIFace));
            }
        }

        /// <summary>
        ///Preparar ensayo nuevo.
        ///Carga variables de ensayo para hacer el pase posterior a la DB.
        /// </summary>
        public void PrepararEnsayoNuevo(string vivcodProd, string vivcodEtap, string vivcodProt, string vivcodFuen, string vivcodIFace)
        {
            // Passes a null station, so the six-argument overload uses the cache's current
            // station.
            PrepararEnsayoNuevo(vivcodProd, vivcodEtap, vivcodProt, vivcodFuen, vivcodIFace, null);
        }

        public void PrepararEnsayoNuevo(string vivcodProd,string vivcodEtap, string vivcodProt, string vivcodFuen, string vivcodIFace, string vivcodPue)
        {
            TraceSource mioTsInterop = new TraceSource("SpacV2Interop", SourceLevels.Error);
            mioTsInterop.TraceEvent(TraceEventType.Information, 0, "{0} Dalvedor.PrepararEnsayoNuevo Prod[{1}] Etap:{2} Prot:{3} Fuen[{4}] IFace:[{5}] Pue:[{6}]", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), vivcodProd, vivcodEtap, vivcodProt, vivcodFuen, vivcodIFace, vivcodPue);

            Selriro.Cylador.Spac.Br.G.ginSeg.ISpacPrincipal loioSpacPrincipal = null;
            
            // Each field is assigned as soon as its lookup succeeds. If a later lookup throws, the
            // earlier fields keep their new values and the later ones keep their old ones.
            try
            {  
                loioSpacPrincipal = Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal.ioSpacPrincipal;
                if (loioSpacPrincipal == null) throw new System.Security.SecurityException("Accesor no Registrado.");

                mioTsInterop.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.PrepararEnsayoNuevo VProd", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                mioVProd = Selriro.Cylador.Spac.Br.EV.ginProd.VProds.Cache.GetVProd(vivcodProd, 0);
                if (mioVProd == null) throw new Exception(String.Format(Resource1.Dalvedor_ProdInexistente, vivcodProd));
            
                mioTsInterop.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.PrepararEnsayoNuevo VFuen", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                mioVFuen = Selriro.Cylador.Spac.Br.EV.ginFuen.VFuens.Cache.GetVFuen(vivcodFuen);
                if (mioVFuen == null) throw new Exception(String.Format(Resource1.Dalvedor_FuenInexistente, vivcodFuen));

                mioTsInterop.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.PrepararEnsayoNuevo VProt", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                // The protocol has to be resolved before the stage, because the stage fallback
                // below reads mioVProt.ivcodEtap.
                mioVProt = Selriro.Cylador.Spac.Br.EV.ginProt.VProts.Cache.GetVProt(vivcodProt);
                if (mioVProt == null) throw new Exception(String.Format(Resource1.Dalvedor_ProtInexistente, vivcodProt));

                // An explicit stage code wins; otherwise the stage comes from the protocol. For
                // example, an empty vivcodEtap with a protocol whose ivcodEtap is "A" resolves
                // stage "A".
                if (!string.IsNullOrEmpty(vivcodEtap))
                {
                    mioVEtap = Selriro.Cylador.Spac.Br.EV.ginFami.VEtaps.Cache.GetVEtap(vivcodEtap);
                }
                else
                {
                    mioVEtap = Selriro.Cylador.Spac.Br.EV.ginFami.VEtaps.Cache.GetVEtap(mioVProt.ivcodEtap);
                }
                if (mioVEtap == null) throw new Exception(String.Format(Resource1.Dalvedor_EtapInexistente, vivcodEtap));

                mioTsInterop.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.PrepararEnsayoNuevo VIFace", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                if (!string.IsNullOrEmpty(vivcodIFace))
                {
                    mioVIFace = Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaces.Cache.GetVIFace(vivcodIFace);
                    if (mioVIFace == null) throw new Exception(String.Format(Resource1.Dalvedor_IFaceInexistente, vivcodIFace));
                }
            }
            catch (Exception ex)
            {
                if (Environment.UserInteractive) MessageBox.Show(ex.ToString());
                throw new Exception(ex.ToString());
            }

            //Setear propiedades de ensayo
            if (string.IsNullOrEmpty(vivcodPue))
            {
                mioTsInterop.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.PrepararEnsayoNuevo VPue (I)", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                mioVPue = Selriro.Cylador.Spac.Br.EV.ginArea.VPues.Cache.ioVPueActual;
                if (mioVPue == null) throw new Exception(String.Format(Resource1.Dalvedor_PuestoNoRegistrado, Environment.MachineName, loioSpacPrincipal.ivnumCnn));
            }
            else
            {
                mioTsInterop.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.PrepararEnsayoNuevo VPue (II)", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                mioVPue = Selriro.Cylador.Spac.Br.EV.ginArea.VPues.Cache.GetVPue(vivcodPue);
                if (mioVPue == null) throw new Exception(String.Format(Resource1.Dalvedor_PuestoNoRegistrado, vivcodPue, loioSpacPrincipal.ivnumCnn));
            }
        }

        /// <summary>
        ///Preparar ensayo nuevo sin tener que indicar la etapa.    
        /// </summary>
        public void PrepararEnsayoNuevoSinEtap(string vivcodProd, string vivcodProt, string vivcodFuen, string vivcodIFace)
        {
            // Resolves the protocol first only to read its stage, then calls the five-argument
            // overload, which resolves the protocol again and uses the current station.
            Selriro.Cylador.Spac.Br.G.ginSeg.ISpacPrincipal loioSpacPrincipal = Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal.ioSpacPrincipal;
            if (loioSpacPrincipal == null) throw new System.Security.SecurityException("Accesor no Registrado/User not logged in.");

            mioVProt = Selriro.Cylador.Spac.Br.EV.ginProt.VProts.Cache.GetVProt(vivcodProt);
            if (mioVProt == null) throw new Exception(String.Format(Resource1.Dalvedor_ProtInexistente, vivcodProt));

            PrepararEnsayoNuevo(vivcodProd, mioVProt.ivcodEtap, vivcodProt, vivcodFuen, vivcodIFace);
        }
        #endregion

        #region "Asignacion de valores "

        /// <summary>
        ///Setea un array de valores para la caracteristica especificada. 
        /// </summary>
        /// <param name="vivcodCara"></param>
        /// <param name="vavval"></param>
        public void AsignarDalvedorCaraDatos(string vivcodCara, ref double[] vavval)
        {
            // Passes a null observation, which clears any observation stored earlier for this
            // code.
            AsignarDalvedorCaraDatos(vivcodCara, ref vavval, null);
        }
        
        /// <summary>
        ///Setea un array de valores para la caracteristica especificada.
        ///Tambien asigna una observacion especifica para el dato 
        /// </summary>
        /// <param name="vivcodCara"></param>
        /// <param name="vavval"></param>
        /// <param name="vivobs"></param>
        public void AsignarDalvedorCaraDatos(string vivcodCara, ref double[] vavval, string vivobs)
        {
            // Creates the entry the first time a code is seen. On every call it replaces both the
            // value array and the observation, so a null vivobs removes an earlier observation.
            DalvedorCara loDalvedorCara;
            if (!mcoDalvedorCaras.TryGetValue(vivcodCara, out loDalvedorCara))
            {
                loDalvedorCara = new DalvedorCara();
                loDalvedorCara.ivcodCara = vivcodCara;
                mcoDalvedorCaras.Add(loDalvedorCara.ivcodCara, loDalvedorCara);
            }
            // The array reference itself is stored. Changing the caller's array before
            // ConfirmarEdicion changes the values that get submitted.
            loDalvedorCara.avvalDalvedorCaraDs = vavval;
            loDalvedorCara.ivobs = vivobs;

        }

        /// <summary>
        ///Setea un valor para la caracterisitica indicada 
        /// </summary>
        /// <param name="vivcodCara"></param>
        /// <param name="vivval"></param>
        public void AsignarDalvedorCaraDato(string vivcodCara, double vivval)
        {
            AsignarDalvedorCaraDato(vivcodCara, vivval, null);
        }

        /// <summary>
        ///Setea un valor para la caracterisitica indicada
        ///Tambien asigna una observacion especifica para el dato 
        /// </summary>
        /// <param name="vivcodCara"></param>
        /// <param name="vivval"></param>
        /// <param name="vivobs"></param>
        public void AsignarDalvedorCaraDato(string vivcodCara, double vivval, string vivobs)
        {
            // Unlike the array overload, this one records the observation only when it creates the
            // entry and vivobs is non-empty. For example, ("X", 2.5) followed by ("X", 3.0, "obs")
            // leaves values {3.0} and no observation.
            DalvedorCara loDalvedorCara;
            if (!mcoDalvedorCaras.TryGetValue(vivcodCara, out loDalvedorCara))
            {
                loDalvedorCara = new DalvedorCara();
                loDalvedorCara.ivcodCara = vivcodCara;
                if (!string.IsNullOrEmpty(vivobs))
                {
                    loDalvedorCara.ivobs = vivobs;
                }
                mcoDalvedorCaras.Add(loDalvedorCara.ivcodCara, loDalvedorCara);
            }
            // Any earlier values for this code are replaced by a one-element array, so
            // ConfirmarEdicion treats it as a single observation.
            loDalvedorCara.avvalDalvedorCaraDs = new double[] {vivval};

        }
        /// <summary>
        ///Asigna valores en los identificadores de dalvedor
        /// </summary>
        /// <param name="vivcodId"></param>
        /// <param name="vivstrValorId"></param>
        public void AsignarDalvedorId(string vivcodId, string vivstrValorId)
        {
            // Creates the entry on first use and overwrites the string value after that. The value
            // is converted to the identifier's type only in ConfirmarEdicion.
            DalvedorId loDalvedorId;
            if (!mcoDalvedorIds.TryGetValue(vivcodId, out loDalvedorId))
            {
                loDalvedorId = new DalvedorId();
                loDalvedorId.ivcodId = vivcodId;
                mcoDalvedorIds.Add(vivcodId, loDalvedorId);
            }
            loDalvedorId.ivstrValorId = vivstrValorId;

        }

        /// <summary>
        ///asigna un cliente al ensayo
        /// </summary>
        /// <param name="vivcodClie"></param>
        public void AsignarClie(string vivcodClie)
        {
            // An empty code clears the client, so ConfirmarEdicion leaves the record's client
            // untouched. An unknown code throws, and mioVClie keeps its earlier value.
            if (string.IsNullOrEmpty(vivcodClie))
            {
                mioVClie = null;
            }
            else
            {
                mioVClie = Selriro.Cylador.Spac.Br.EV.ginClie.VClies.Cache.GetVClie(vivcodClie);
                if (mioVClie == null) throw new Exception(String.Format(Resource1.Dalvedor_ClieInexistente, vivcodClie));
            }

        }

        /// <summary>
        ///asigna el usuario analista del ensayo
        /// </summary>
        /// <param name="vivcodUsua"></param>
        public void AsignarUsua(string vivcodUsua)
        {
            // An empty code clears the analyst. An unknown code throws with the toolkit's
            // not-found text followed by the code.
            if (string.IsNullOrEmpty(vivcodUsua))
            {
                mioVUsuaAnalista = null;
            }
            else
            {
                mioVUsuaAnalista = Selriro.Cylador.Spac.Br.EV.ginSeg.VUsuas.Cache.GetVUsua(vivcodUsua);
                if (mioVUsuaAnalista == null) throw new Exception(String.Format(Selriro.ZalsaVik.Resources.GlosarioToolsUi.UiBr_ObjetoNoHallado + "- {0}", vivcodUsua));
            }

        }


        #endregion

        #region Preparacion Ensayo Existente
        /// <summary>
        /// Only stores the number. The record is loaded later, inside ConfirmarEdicion, and no
        /// check is made here that it exists.
        /// </summary>
        public void PrepararEnsayoExistente(int vivnumDalvedor)
        {
            mivnumDalvedor = vivnumDalvedor;
        }
        #endregion 
               
        #region Ingreso/confirmacion del ensayo
        /// <summary>
        /// Uses a fresh trace source and no UI request. With no request, neither confirmation
        /// prompt is shown, and unknown characteristics are skipped silently.
        /// </summary>
        public DalvedorResultado ConfirmarEdicion()
        {
            TraceSource mioTsInterop = new TraceSource("SpacV2Interop", SourceLevels.Error);
            return ConfirmarEdicion(mioTsInterop, null);
        }

        public DalvedorResultado ConfirmarEdicion(TraceSource vioTc)
        {
            return ConfirmarEdicion(vioTc, null);
        }

        /// <summary>
        /// Confirma el ensayo en la base de datos-
        /// si se indica vivnumDalvedor solo modifica el ensayo existente; resultados y timestamp de prueba  
        /// </summary>
        public DalvedorResultado ConfirmarEdicion(TraceSource vioTc, IBrToUiRequest vioBrToUiRequest)
        {
            bool blnConectadoACnnHijo = false;
            vioTc.TraceEvent(TraceEventType.Information, 0, "{0} Dalvedor.ConfirmarEdicion.", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));

            StringBuilder loSbInfo = new StringBuilder();
            // The info text names the product, stage, protocol, source and date when neither a
            // record nor a sample number is set, then the sample when one is set, otherwise the
            // record number. The first branch needs the product, stage, protocol and source fields
            // to have been set by a PrepararEnsayoNuevo overload.
            if (mivnumDalvedor == 0 && mivnumMue == 0)
            {
                loSbInfo.AppendFormat("Prod: [{0}]. Etap: [{1}]. Prot:[{2}]. Fuen: [{3}]. Dtm: [{4}]{5}", this.mioVProd.ivcodProd, this.mioVEtap.ivcodEtap, this.mioVProt.ivcodProt, this.mioVFuen.ivcodFuen, ivdtm.ToString(), Environment.NewLine);
            }
            else if (mivnumMue > 0)
            {
                loSbInfo.AppendFormat("Mue: [{0}]. {1}", this.mivnumMue, Environment.NewLine);
            }
            else
            {
                loSbInfo.AppendFormat("Dalvedor: [{0}]. {1}", this.mivnumDalvedor, Environment.NewLine);
            }


            // Lists every characteristic's values and every identifier. This text is appended to
            // error messages and to the final trace.
            foreach (KeyValuePair<string, DalvedorCara> loKvp in this.coDalvedorCaras)
            {
                loSbInfo.AppendFormat("Cara: [{0}]: ", loKvp.Key);
                foreach (double lodbl in loKvp.Value.avvalDalvedorCaraDs)
                {
                    loSbInfo.AppendFormat("[{0}] ", lodbl.ToString());
                }
                loSbInfo.AppendLine();
            }

            foreach (KeyValuePair<string, DalvedorId> loKvp in this.coDalvedorIds)
            {
                loSbInfo.AppendFormat("Id: [{0}]:[{1}] ", loKvp.Key, loKvp.Value.ivstrValorId);
                loSbInfo.AppendLine();
            }

            DalvedorResultado rslret = new DalvedorResultado();

            // The `as` cast yields null if the registered principal is not a SpacPrincipal; it is
            // used only when a connection switch is needed.
            Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal spacPrincipal = Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal.ioSpacPrincipal as Selriro.Cylador.Spac.Br.G.ginSeg.SpacPrincipal;

            try
            {
                // A differing connection number means the record belongs to another connection.
                // The flag makes the finally block restore the original connection, including
                // after the early cancel returns.
                if (mivnumCnn != mioSpacMgr.GetIvnumCnn())
                {
                    blnConectadoACnnHijo = true;

                    spacPrincipal.MoverACnnHijo(mivnumCnn);
                }

                Selriro.Cylador.Spac.Br.D.ginIng.Dalvedor loDalvedor = null;
                // For a new record the constructor receives the product, protocol, source and
                // sample number. The resolved stage appears here only in the info text.
                if (mivnumDalvedor == 0)
                {
                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion Crea Dalvedor", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                    loDalvedor = new Selriro.Cylador.Spac.Br.D.ginIng.Dalvedor(null, mioVProd, mioVProt, mioVFuen, mivnumMue, 0, 0);
                    loDalvedor.AsignarVPue(mioVPue);
                    loDalvedor.AsignarVIFace(mioVIFace);

                    // DateTime.MinValue means the date was never set, so the date is overridden
                    // only when the caller set it and the record's definition allows changing it.
                    if (loDalvedor.ioPrepDalvedor.ivblnPermitirCambioFecha && ivdtm != DateTime.MinValue)
                    {
                        loDalvedor.ivdtmDalvedor = ivdtm;
                    }
                }
                else
                {
                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion Recupera Dalvedor", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                    loDalvedor = new Selriro.Cylador.Spac.Br.D.ginIng.Dalvedor(null, mivnumDalvedor, true);
                }

                //asignar cliente
                vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion VClie", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                if (mioVClie != null) loDalvedor.AsignarVClie(mioVClie);

                // The quantity is applied only when it is positive and different, so zero or a
                // negative value never clears an existing quantity.
                if (ivvalCant > 0 && ivvalCant != loDalvedor.ivvalCant)
                {
                    loDalvedor.ivvalCant = ivvalCant;
                }

                // Only a non-empty observation overwrites the record's observation.
                if (!string.IsNullOrEmpty(ivobs) && loDalvedor.ivobs != ivobs)
                {
                    loDalvedor.ivobs = ivobs;
                }

                //ingreso de los Ids
                vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion Ids", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                foreach (KeyValuePair<string, DalvedorId> loKvp in this.coDalvedorIds)
                {
                    bool blnExisteIdEnDefDalvedor = false;
                    foreach (Selriro.Cylador.Spac.Br.D.ginIng.DalvedorId loDalvedorId in loDalvedor.coDalvedorIds)
                    {
                        // A key that is blank after trimming matches the first identifier in the
                        // record's definition, so its value goes there. If the definition has no
                        // identifiers, a blank key is simply ignored.
                        if (loDalvedorId.ivcodId == loKvp.Key || loKvp.Key.Trim() == "")
                        {
                            // The string is converted through the identifier's type. If the
                            // conversion returns null, the stored value is left unchanged, but the
                            // identifier still counts as found.
                            object loObjetoDelTipoDato = AuxTipoDatoEmbebidoCorto.GetObjetoDeDatoEmbebido(loDalvedorId.ieTipoId, loKvp.Value.ivstrValorId);
                            if (loObjetoDelTipoDato != null) loDalvedorId.ivnomValorId = AuxTipoDatoEmbebidoCorto.GetDatoEmbebidoDeObjeto(loObjetoDelTipoDato, loDalvedorId.ieTipoId);
                            blnExisteIdEnDefDalvedor = true;
                            break;
                        }
                    }
                    // An unknown, non-blank identifier code throws. The catch below turns that
                    // into an error result that includes the info text.
                    if (!blnExisteIdEnDefDalvedor && loKvp.Key.Trim() != "")
                    {
                        throw new Exception(String.Format(Resource1.Dalvedor_IdInexistente, loKvp.Key, loSbInfo.ToString()));
                    }
                }

                //validar ids obligatorios cargados
                foreach (Selriro.Cylador.Spac.Br.D.ginIng.DalvedorId loDalvedorId in loDalvedor.coDalvedorIds)
                {
                    if (!string.IsNullOrEmpty(loDalvedorId.ivnomValorId))
                    {
                        continue;
                    }
                    if (loDalvedorId.ioPrepDalvedorId.ivblnObligatorio)
                    {
                        if (!coDalvedorIds.ContainsKey(loDalvedorId.ivcodId)) throw new Exception(String.Format(Resource1.Dalvedor_IdObligatorioNoCargados, loDalvedorId.ivnomId));
                    }
                }

                vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion DalvedorCaraMgr", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                List<DalvedorCaraResultado> loAlDalvedorCaraResultados = new List<DalvedorCaraResultado>();
                // The UI adapter wraps vioBrToUiRequest, which may be null, and the manager works
                // on the record just built or loaded.
                DalvedorCaraMgr loCaraMgr = new DalvedorCaraMgr(loDalvedor, new SpacV2interop.InteropLocal.Objetos.DalvedorMgrUI(vioBrToUiRequest));

                vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion Caracteristicas", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"));
                //Chequea la existencia de las caracteristicas 
                List<string> loAlString = new List<string>();
                List<string> loAlStringCaras = new List<string>();
                int lincoincidencias = 0;
                // Splits the assigned characteristics into those the record defines, which are
                // counted, and those it does not. The unknown ones are collected both as display
                // text for the prompt and as codes for skipping.
                foreach (KeyValuePair<string, DalvedorCara> loKvp in this.coDalvedorCaras)
                {
                    bool blnExisteCaraEnDefDalvedor = false;
                    foreach (Selriro.Cylador.Spac.Br.D.ginIng.DalvedorCara loDalvedorCara in loDalvedor.coDalvedorCaras)
                    {
                        if (loDalvedorCara.ivcodCara == loKvp.Key)
                        {
                            blnExisteCaraEnDefDalvedor = true;
                            break;
                        }
                    }
                    if (!blnExisteCaraEnDefDalvedor)
                    {
                        loAlString.Add(string.Format("{0} [{1}]", loKvp.Key, Selriro.Cylador.Spac.Br.EV.ginCara.VCaras.Cache.ivnomCara(loKvp.Key)));
                        loAlStringCaras.Add(loKvp.Key);
                    }
                    else
                    {
                        lincoincidencias++;
                    }
                }

                //En caso de no haber ninguna coincidencia pregunta si cancelar
                if (lincoincidencias == 0)
                {
                    string lostrError = string.Format("Ninguna de las características del protocolo [{0}] se encuentra en las características cargadas en el ensayo para el producto [{1}]. Cancelar la operacion?", Selriro.Cylador.Spac.Br.EV.ginProt.VProts.Cache.ivnomProt(loDalvedor.ivcodProt), Selriro.Cylador.Spac.Br.EV.ginProd.VProds.Cache.ivnomProd(loDalvedor.ivcodProd));
                    if (vioBrToUiRequest != null)
                    {
                        Object loReturn = vioBrToUiRequest.GetData("DalvedorNoCaras", lostrError,  eTipoDatoEmbebidoCorto.SiNo, null);
                        if (loReturn != null)
                        {
                            if ((bool)loReturn)
                            {
                                vioTc.TraceEvent(TraceEventType.Critical, 0, lostrError);
                                rslret.ivstrError = lostrError;
                                rslret.ivblnIngresadoEnDB = false;
                                return rslret;
                            }
                        }
                    }
                }
                //En caso en que una o más características no se encuentren cargadas en el ensayo tira una advertencia
                if (loAlString.Count > 0)
                {
                    // With a request, the caller must answer true to go on without the unknown
                    // characteristics; false or no answer cancels. Without a request, they are
                    // ignored silently.
                    if (vioBrToUiRequest != null)
                    {
                        
                        string lostrError = string.Format("El Protocolo [{0}] para el producto {1} ({2}) ({3}) NO solicita la/s característica/s:{4}{4}{5}{4}{4}¿Desea ingresar el ensayo IGNORANDO esas características? ",
                                                Selriro.Cylador.Spac.Br.EV.ginProt.VProts.Cache.ivnomProt(loDalvedor.ivcodProt),
                                                Selriro.Cylador.Spac.Br.EV.ginProd.VProds.Cache.ivnomProd(loDalvedor.ivcodProd), 
                                                loDalvedor.ivcodProd,
                                                loDalvedor.ivnumMue > 0 ? Selriro.Cylador.Spac.Br.DV.ginMue.VMue.Lng.Mue + loDalvedor.ivnumMue : loDalvedor.ivnomFuen,
                                                Environment.NewLine, 
                                                String.Join(Environment.NewLine, loAlString.ToArray()));

                        Object loReturn = vioBrToUiRequest.GetData("DalvedorSinCaras", lostrError, eTipoDatoEmbebidoCorto.SiNo, null);
                        if (loReturn == null || !(bool)loReturn)
                        {
                            lostrError = string.Format("Cancelado porque el protocolo [{0}] NO solicita la/s característica/s {1} para el producto [{2}]",Selriro.Cylador.Spac.Br.EV.ginProt.VProts.Cache.ivnomProt(loDalvedor.ivcodProt),String.Join(" - ", loAlString.ToArray()),Selriro.Cylador.Spac.Br.EV.ginProd.VProds.Cache.ivnomProd(loDalvedor.ivcodProd));
                            vioTc.TraceEvent(TraceEventType.Critical, 0, lostrError);
                            rslret.ivstrError = lostrError;
                            rslret.ivblnIngresadoEnDB = false;
                            return rslret;
                        }
                    }
                }

                foreach (KeyValuePair<string, DalvedorCara> loKvp in this.coDalvedorCaras)
                {
                    if (loAlStringCaras.Contains(loKvp.Key))
                    {
                        continue;
                    }
                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion [{1}]", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), loKvp.Key);
                    double lodbl;
                    // The number of values sent is taken as the number of observations for this
                    // characteristic.
                    int loobsPre = loKvp.Value.avvalDalvedorCaraDs.Length;

                    // On an existing record the counts must agree. For example, a characteristic
                    // stored with 3 observations and sent with 2 values throws, which turns into
                    // an error result.
                    if (mivnumDalvedor != 0)
                    {
                        loCaraMgr.ActualizarCaracteristica(loKvp.Key);
                        if (loCaraMgr.ioDalvedorCaraActual.ivnroObs != loobsPre)
                        {
                            throw new Exception(String.Format(Resource1.Dalvedor_CaraExistenteConDifNroObs, loCaraMgr.ioDalvedorCaraActual.ivnomCara, mivnumDalvedor, loCaraMgr.ioDalvedorCaraActual.ivnroObs, loobsPre));
                        }
                    }
                    else
                    {
                        loCaraMgr.ActualizarCaracteristica(loKvp.Key, loobsPre);
                    }
                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion [{1}] II", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), loKvp.Key);
                    DalvedorCaraResultado loDalvedorCaraResultado = new DalvedorCaraResultado();
                    loDalvedorCaraResultado.ivcodCara = loKvp.Key;

                    Selriro.Cylador.Spac.Br.D.ginIng.DalvedorCara loCara = loCaraMgr.ioDalvedorCaraActual;
                    if (!string.IsNullOrEmpty(loKvp.Value.ivobs))
                    {
                        loCara.ivobs = loKvp.Value.ivobs;
                    }

                    // Characteristic types other than the three handled here get no values
                    // applied, but their result entry is still added below.
                    switch (loCara.ieTipoCara)
                    {
                        case Selriro.Cylador.Spac.Br.EV.ginCara.eTipoCara.caraAProm:

                            // A new record gets each value as an uncensored measurement, then
                            // moves to the next one. An existing record is changed only at the
                            // indexes whose stored value differs.
                            for (int i = 0; i < loKvp.Value.avvalDalvedorCaraDs.Length; i++)
                            {
                                lodbl = loKvp.Value.avvalDalvedorCaraDs[i];
                                if (mivnumDalvedor == 0)
                                {
                                    loCaraMgr.CaraV_SetValDato(lodbl, Selriro.MileVex.UiBrDc.Math.eTipoCensura.NoCensurado);
                                    loCaraMgr.MedicionProxima(false);
                                }
                                else
                                {
                                    if (loCaraMgr.ioDalvedorCaraActual.coDalvedorCaraDs[i].ivvalDato != lodbl)
                                    {
                                        loCaraMgr.CaraV_Modificar_ValDato(i, lodbl, Selriro.MileVex.UiBrDc.Math.eTipoCensura.NoCensurado, "-");
                                    }
                                }
                            }
                            vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion [{1}] III", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), loKvp.Key);

                            break;
                        case Selriro.Cylador.Spac.Br.EV.ginCara.eTipoCara.caraAEstado:
                            if (mivnumDalvedor == 0)
                            {
                                // Only the first value is used, converted to a count.
                                // Convert.ToInt32 rounds to the nearest even integer on ties, so
                                // 2.5 becomes 2 and 3.5 becomes 4.
                                loCaraMgr.CaraA_NroNoOk = Convert.ToInt32(loKvp.Value.avvalDalvedorCaraDs[0]);
                            }
                            else
                            {
                                loCaraMgr.CaraA_ModificarNroNoOk(0, Convert.ToInt32(loKvp.Value.avvalDalvedorCaraDs[0]), "-");
                            }
                            break;
                        case Selriro.Cylador.Spac.Br.EV.ginCara.eTipoCara.caraCOrd:
                            // Every value is converted to Int16 as an order. Unlike the averaged
                            // case, existing records are modified at every index whether or not
                            // the value changed.
                            for (int i = 0; i < loKvp.Value.avvalDalvedorCaraDs.Length; i++)
                            {
                                if (mivnumDalvedor == 0)
                                {
                                    loCaraMgr.CaraC_OrdenDeValor = Convert.ToInt16(loKvp.Value.avvalDalvedorCaraDs[i]);
                                    loCaraMgr.MedicionProxima(false);
                                }
                                else
                                {
                                    loCaraMgr.CaraC_ModificarOrdenDeValor(i, Convert.ToInt16(loKvp.Value.avvalDalvedorCaraDs[i]), "-");
                                }
                            }
                            break;
                    }
                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion [{1}] IV", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), loKvp.Key);

                    //cargar los datos del ensayo cara para devolver
                    loDalvedorCaraResultado.ivnroFde = Convert.ToInt16(loCaraMgr.ioDalvedorCaraActual.ivnroFdEInf + loCaraMgr.ioDalvedorCaraActual.ivnroFdESup);
                    loDalvedorCaraResultado.ivvalXM = loCaraMgr.ioDalvedorCaraActual.ivvalXM;
                    loAlDalvedorCaraResultados.Add(loDalvedorCaraResultado);
                }
                vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion FinalizarYGrabarEnsayo: {1}", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), loSbInfo.ToString());
                // The analyst is applied after all characteristics and before the save, so it is
                // included in the same save.
                if (this.mioVUsuaAnalista != null)
                {
                    vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.Modificando analista a -> {1}  ", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), mioVUsuaAnalista.ivcodUsua);
                    loDalvedor.Modificar_VUsua(this.mioVUsuaAnalista, "-");
                }

                // When the save reports false, the result has neither a record number nor an error
                // text.
                rslret.ivblnIngresadoEnDB = loCaraMgr.FinalizarYGrabarEnsayo();
                vioTc.TraceEvent(TraceEventType.Verbose, 0, "{0} Dalvedor.ConfirmarEdicion -> {1} Dalvedor: {2} NC: {3}", DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), rslret.ivblnIngresadoEnDB, loCaraMgr.ivnumNC, loCaraMgr.ivnumNC);
                if (rslret.ivblnIngresadoEnDB)
                {
                    rslret.ivnumDalvedor = loCaraMgr.ioDalvedor.ivnumDalvedor;
                    rslret.ivnumNC = loCaraMgr.ivnumNC;
                    rslret.ivblnRechazado = loCaraMgr.ioDalvedor.ivblnRechazado;
                    rslret.aoDalvedorCaraResultados = loAlDalvedorCaraResultados.ToArray();
                }
            }
            catch (Exception ex)
            {
                StringBuilder loSbError = new StringBuilder();
                loSbError.AppendFormat("Error: {0}{1}Info:{2}", ex.ToString(), Environment.NewLine, loSbInfo.ToString());
                vioTc.TraceEvent(TraceEventType.Critical, 0, loSbError.ToString());

                rslret.ivstrError = loSbError.ToString();
                rslret.ivblnIngresadoEnDB = false;
                return rslret;
            }
            finally
            {
                // Restores the original connection whenever this call switched away from it,
                // whether the method returned normally, cancelled or failed.
                if (blnConectadoACnnHijo)
                {
                    spacPrincipal.ResetCNNOriginal();
                }
            }

            return rslret;
        }
        #endregion

        #endregion
    }
}
