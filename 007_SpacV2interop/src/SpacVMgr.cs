/*
 * Gives COM callers lookups of users, object collections, interface properties and interface
 * permissions. SpacIFaceMgr reads properties and groups from the database once per interface code
 * and keeps them in its own dictionaries, so each instance has its own cache and later changes in
 * the database are not seen by it. The permission checks compare the groups of the current
 * SpacPrincipal with the groups linked to an interface. Errors in SpacIFaceMgr are shown in a
 * message box and rethrown in an interactive session; otherwise they are wrapped in a new
 * exception whose text starts with the method name.
 */
using Selriro.Cylador.Spac.Br.G.ginSeg;
using Selriro.MileVex.UiBr;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;


namespace SpacV2interop
{

    // V == VIRTUAL
    // GENERALES
    public class SpacVMgr
    {
        private SpacMgr mioSpacMgr = new SpacMgr();


        // le busco a pribar los Assemblys
        private Assembly lioCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Resolves a missing assembly through SpacMgr.GetAssembly in the current domain,
            // tracing the requested name first so a failed load can be followed in the trace
            // output.
            var loTraceSource = new TraceSource("SpacV2Interop", SourceLevels.Error);
            loTraceSource.TraceEvent(TraceEventType.Information
                               , 0, "{0} ProdMgr.AssemblyResolve [{1}] "
                               , DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), args.Name);

            return SpacMgr.GetAssembly(args.Name, AppDomain.CurrentDomain, loTraceSource);
        }




        public IVSelCollection GetVSelCollection(string vivcodObj)
        {
            // The codes are matched exactly and are case-sensitive, so "usua" or a null code falls
            // to the default and throws.
            switch (vivcodObj)
            {
                case "Usua":                    return new Selriro.Cylador.Spac.Br.EV.ginSeg.VUsuas();
                case "Cnn":                     return new Selriro.Cylador.Spac.Br.EV.ginGlob.VCnns();
                default:                        throw new Exception(vivcodObj + ": Objeto sin coleccion preparada");
            }                
        }


    }

    // Usuario
    public class SpacUsuaMgr
    {
        private SpacMgr mioSpacMgr = new SpacMgr();


        // le busco a pribar los Assemblys
        private Assembly lioCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var loTraceSource = new TraceSource("SpacV2Interop", SourceLevels.Error);
            loTraceSource.TraceEvent(TraceEventType.Information
                               , 0, "{0} ProdMgr.AssemblyResolve [{1}] "
                               , DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), args.Name);

            return SpacMgr.GetAssembly(args.Name, AppDomain.CurrentDomain, loTraceSource);
        }


        public Usua GetUsua(string vivcodUsua)
        {
            // Reads from the shared user cache, not from a fresh database query.
            var miovUsua = Selriro.Cylador.Spac.Br.EV.ginSeg.VUsuas.Cache.GetVUsua(vivcodUsua);

            // An unknown user code gives null instead of an exception, so callers must check the
            // result.
            if (miovUsua == null) return null;

            // Only the code, name and e-mail are copied into the returned Usua; nothing else of
            // the cached user reaches the caller.
            Usua Usua = new Usua
            {
                ivcodUsua = miovUsua.ivcodUsua,
                ivnomUsua = miovUsua.ivnomUsua,
                ivnomEMail = miovUsua.ivnomEMail
            };

            return Usua;
        }


    }

    // Propiedadesd de IFaces
    [Guid("881F133F-6FA4-4D2A-901E-53F742E6A5CA")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SpacIFaceMgr: ISpacIFaceMgr
    {
        /// <summary>
        /// Cache of property code to plain value per interface code, filled by cvcodnomIFaceProps.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> mcoIFaceProps = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();
        /// <summary>
        /// Cache of property code to full IFaceProp per interface code, filled by coIFaceProps; it
        /// is kept apart from the plain value cache because it reads with another DbLeer argument
        /// and keeps more fields.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, IFaceProp>> mcocoIFaceProps = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, IFaceProp>>();
        /// <summary>
        /// Cache of group lists per interface code; it holds only interfaces that have at least one
        /// group.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceGrups> mcoIFaceGrups = new System.Collections.Generic.Dictionary<string, Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceGrups>();


        // le busco a pribar los Assemblys
        private Assembly lioCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var loTraceSource = new TraceSource("SpacV2Interop", SourceLevels.Error);
            loTraceSource.TraceEvent(TraceEventType.Information
                               , 0, "{0} IFaceMgr.AssemblyResolve [{1}] "
                               , DateTime.Now.ToString("yyyyMMdd HHmmss.fffff"), args.Name);

            return SpacMgr.GetAssembly(args.Name, AppDomain.CurrentDomain, loTraceSource);
        }

        /// <summary>
        /// Builds the plain value map of one interface on its first request and serves it from
        /// mcoIFaceProps after that. The interface code is the key as given, so callers must pass
        /// it in one case to hit the cache.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> cvcodnomIFaceProps(string vivcodIFace)
        {
            try
            {
                System.Collections.Generic.Dictionary<string, string> mioIFaceProp = null;
                if (!mcoIFaceProps.TryGetValue(vivcodIFace, out mioIFaceProp))
                {

                    var mioProps = new Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceProps();
                    // Only the properties of this interface code are read.
                    mioProps.coFlts.AsignarFltDirecto("ivcodIFace", vivcodIFace);
                    mioProps.DbLeer(0);

                    mioIFaceProp = new System.Collections.Generic.Dictionary<string, string>();
                    foreach (Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceProp mioProp in mioProps)
                    {
                        // Values marked CRYPTO are decrypted before they are cached, so callers
                        // always get the plain text.
                        if (mioProp.ivcodObjetoSPAC == "CRYPTO")
                        {
                            mioIFaceProp.Add(mioProp.ivcodIFaceProp, Selriro.MileVex.UiBrDc.EncDec.Decrypt(mioProp.ivnomValorIFaceProp, "<decryption-key>"));
                        }
                        else mioIFaceProp.Add(mioProp.ivcodIFaceProp, mioProp.ivnomValorIFaceProp);

                    }


                    // The map is cached only after the whole loop ends; a duplicate property code
                    // makes Add throw inside the loop, nothing is cached and the next call reads
                    // the database again.
                    mcoIFaceProps.Add(vivcodIFace, mioIFaceProp);
                }

                return mioIFaceProp;
            }
            catch (Exception ex)
            {
                // In an interactive session the message is shown and the throw below rethrows the
                // original exception; otherwise the new exception leaves first and the throw below
                // is not reached.
                if (System.Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString());
                else throw new System.Exception("cvcodnomIfaceprop " + ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Retorna una coleccion de Propiedades de un IFace
        /// </summary>
        public System.Collections.Generic.Dictionary<string, IFaceProp> coIFaceProps(string vivcodIFace)
        {
            try
            {
                System.Collections.Generic.Dictionary<string, IFaceProp> mioIFaceProp = null;
                if (!mcocoIFaceProps.TryGetValue(vivcodIFace, out mioIFaceProp))
                {

                    var mioProps = new Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceProps();
                    mioProps.coFlts.AsignarFltDirecto("ivcodIFace", vivcodIFace);
                    mioProps.DbLeer(1);

                    mioIFaceProp = new System.Collections.Generic.Dictionary<string, IFaceProp>();
                    foreach (Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceProp mioProp in mioProps)
                    {

                        var nuevoIFaceProps = new IFaceProp()
                        {
                            ivcodIFaceProp = mioProp.ivcodIFaceProp,
                            ivobs = mioProp.ivobs,
                            ivcodObjetoSPAC = mioProp.ivcodObjetoSPAC
                        };

                        if (mioProp.ivcodObjetoSPAC == "CRYPTO")
                        {
                            // Decrypts with the same key as cvcodnomIFaceProps, so both maps hold
                            // the same value for a CRYPTO property.
                            nuevoIFaceProps.ivnomValorIFaceProp = Selriro.MileVex.UiBrDc.EncDec.Decrypt(mioProp.ivnomValorIFaceProp, "<decryption-key>");
                        }
                        else nuevoIFaceProps.ivnomValorIFaceProp = mioProp.ivnomValorIFaceProp;

                        mioIFaceProp.Add(mioProp.ivcodIFaceProp, nuevoIFaceProps);

                    }

                    mcocoIFaceProps.Add(vivcodIFace, mioIFaceProp);
                }

                return mioIFaceProp;
            }
            catch (Exception ex)
            {
                if (System.Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString());
                else throw new System.Exception("coIFAceProps " + ex.ToString());
                throw;
            }
        }


        /// <summary>
        /// Returns the groups linked to an interface; the same collection object is handed to every
        /// caller that hits the cache.
        /// </summary>
        private Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceGrups coVIFaceGrups(string vivcodIFace)
        {
            try
            {
                Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceGrups miovIFaceGrups = null;
                if (!mcoIFaceGrups.TryGetValue(vivcodIFace, out miovIFaceGrups))
                {

                    miovIFaceGrups = new Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceGrups();
                    miovIFaceGrups.coFlts.AsignarFltDirecto("ivcodIFace", vivcodIFace);
                    miovIFaceGrups.DbLeer(0);

                    // An interface with no groups is not cached, so each later permission check on
                    // it reads the database again.
                    if (miovIFaceGrups.Count > 0)   // Me ahorro tiempo en el Cache si no tiene grupos !!!
                    {
                        mcoIFaceGrups.Add(vivcodIFace, miovIFaceGrups);
                    }
                }

                return miovIFaceGrups;
            }
            catch (Exception ex)
            {
                if (System.Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString());
                else throw new System.Exception("coVIFaceGrups " + ex.ToString());
                throw;
            }
        }

        // solo miro los grupos del usuario - NO me fijo que sea ABM ni CFG en el Objeto
        /// <summary>
        /// Retorna true si el usuario tiene esta IFace habilitada dentro de los grupos del mismo
        /// </summary>
        public bool IsUserOfIFace(string vivcodIFace)
        {
            try
            {
                // The principal is the one SpacPrincipal holds, not Thread.CurrentPrincipal.
                ISpacPrincipal mioPrinc = SpacPrincipal.ioSpacPrincipal;
                foreach (Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceGrup mioIFaceGrup in coVIFaceGrups(vivcodIFace))
                {
                    if (mioPrinc.avcodGrups.Contains(mioIFaceGrup.ivcodGrup))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {

                if (System.Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString());
                else throw new System.Exception("isUserOfIFace " + ex.ToString());
                throw;
            }
        }



        // miro el grupo del user, de la interface Y ADEMAS, que sea ABM
        /// <summary>
        /// Retorna true si el usuario tiene habilitado ADEMAS el modo ABM dentro de la IFace
        /// </summary>
        public bool IsAbmOfIFace(string vivcodIFace)
        {
            try
            {
                ISpacPrincipal mioPrinc = SpacPrincipal.ioSpacPrincipal;
                foreach (Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceGrup mioIFaceGrup in coVIFaceGrups(vivcodIFace))
                {
                    if (mioIFaceGrup.ivblnAdm)
                        if (mioPrinc.avcodGrups.Contains(mioIFaceGrup.ivcodGrup))
                        {
                            return true;
                        }
                }
                return false;
            }
            catch (Exception ex)
            {
                if (System.Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString());
                else throw new System.Exception("IsAbmOfIFace " + ex.ToString());
                throw;
            }
        }


        /// <summary>
        /// Retorna true si el usuario tiene habilitado ADEMAS el modo CFG dentro de la IFace
        /// </summary>
        public bool IsCfgOfIFace(string vivcodIFace)
        {
            try
            {
                ISpacPrincipal mioPrinc = SpacPrincipal.ioSpacPrincipal;
                foreach (Selriro.Cylador.Spac.Br.EV.ginGlob.VIFaceGrup mioIFaceGrup in coVIFaceGrups(vivcodIFace))
                {
                    if (mioIFaceGrup.ivblnCfg)
                        if (mioPrinc.avcodGrups.Contains(mioIFaceGrup.ivcodGrup))
                        {
                            return true;
                        }
                }
                return false;
            }
            catch (Exception ex)
            {
                if (System.Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString());
                else throw new System.Exception("IsCfgOfIFace " + ex.ToString());
                throw;
            }
        }

    
        /// <summary>
        /// Obtiene el valor Char/Date/Strring/Memo/Imagen de la propiedad
        /// </summary>
        /// <param name="vivcodIFace">Codigo Inteface. Ej. "SpacCFG_GINGLOB_MAIN"</param>
        /// <param name="vivcodIFaceProp">Codigo IfaceProp, del mismo IFace</param>
        /// <param name="vivstrDefault">Valor default si no encontró</param>
        public string GetivnomValorIFaceProp(string vivcodIFace, string vivcodIFaceProp, string vivstrDefault)
        {
            try
            {
                string mioValor;
                if (cvcodnomIFaceProps(vivcodIFace.ToUpper()).TryGetValue(vivcodIFaceProp.ToUpper(), out mioValor)) return mioValor;
                return vivstrDefault;
            }
            catch (Exception ex)
            {
                if (System.Environment.UserInteractive) System.Windows.Forms.MessageBox.Show(ex.ToString());
                else throw new System.Exception("GetivnomValorIFaceProp " + ex.ToString());
                throw;
            }
            
        }
    }
}
