using Selriro.Cylador.Spac.Br.E.ginFuen;
using Selriro.Cylador.Spac.Br.EV.ginFami;
using Selriro.Cylador.Spac.Br.EV.ginFuen;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.MileVex.UiBrDc;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Fuente = Selriro.Cylador.Spac.Br.E.ginFuen.Fuen;

namespace SpacV2interop
{
    /// <summary>
    /// COM-creatable class with no class interface of its own, so callers bind only through IFuen.
    /// Each method saves and restores Thread.CurrentPrincipal because logging in as another user
    /// replaces it.
    /// </summary>
    [Guid("93AA1349-45B9-4BA1-8ED7-5AB6E0C98EF0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Fuen : IFuen
    {
        /// <summary>
        /// Creates a data source or renames one, and links it to the given family and stage. The
        /// source code is trimmed and upper-cased first, so "abc " and "ABC" name the same source.
        /// </summary>
        public void AgregarOModificarFuente(int vivnumCnn,string vivcodUsua, string vivstrPassword, string vivcodFuen, string vivnomFuen, string vivcodFami, string vivcodEtap)
        {
            // Saved here and put back in finally, so a login made with the given user never
            // outlasts this call.
            IPrincipal prx = Thread.CurrentPrincipal;

            Fuente mioFuen = null;

            // The source level is Error, so Information and Verbose events are emitted only if the
            // configuration lowers the level of this source.
            var loTraceSource = new TraceSource("SpacV2Interop", SourceLevels.Error);
            loTraceSource.TraceEvent(TraceEventType.Information
                               , 0, "{0} Fuen.AgregarOModificarFuente Cnn[{1}] Usua:{2} Fuen:[{3}/{4}] Fami[{5}] Etap:[{6}] "
                               , DateTime.Now.ToString("yyyyMMdd HHmmss.fffff")
                               , vivnumCnn, vivcodUsua, vivcodFuen, vivnomFuen, vivcodFami, vivcodEtap);
            try
            {
                // A null vivcodFuen throws here, before anything is read or written.
                vivcodFuen = vivcodFuen.Trim().ToUpper();

                // PREPARO LA DB, si existe, me traigo una version Read only para analizar
                var lovFuens = new VFuens();
                // Reads only the rows whose code equals the normalized code. Only the first match
                // is used.
                lovFuens.coFlts.AsignarFltDirecto(nameof(VFuen.ivcodFuen), vivcodFuen);
                lovFuens.DbLeer();

                VFuen lovFuen = null;
                if (lovFuens.Count > 0)
                {
                    lovFuen = lovFuens[0];
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Fuen Existente: {0}", lovFuen.ivnomFuen);
                }

                if (lovFuen != null)  // si existe
                {
                    // An existing source whose trimmed name equals the new name, and that already
                    // has the family and stage link, returns at once and nothing is written. A null
                    // vivnomFuen throws here, but only when the source already exists.
                    if (lovFuen.ivnomFuen.Trim() == vivnomFuen.Trim() && ivblnTieneFamiEtap(lovFuen.ivcodFuen, vivcodFami, vivcodEtap))  // Nomras al ñuete
                    {
                        loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Fuen Nombre Igual: {0}", vivnomFuen);
                        return;  // ej GAYI - no choco la DB !!!
                    }

                    // ME LOGEO COMO NUEVO USUARIO
                    if (!String.IsNullOrEmpty(vivcodUsua))
                    {
                        var mioSpacMgr = new SpacMgr();
                        loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Loggeando nuevo Usuario...");
                        mioSpacMgr.LoginConUsuaYPwd(vivnumCnn,vivcodUsua, vivstrPassword, "", null, false);
                    }  // if (!String.IsNullOrEmpty
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Recuperando fuente...");
                    // Loads the editable object by the stored code, not by the normalized input.
                    mioFuen = new Fuente(null, lovFuen.ivcodFuen);

                }
                else  // si no existe
                {

                    // ME LOGEO COMO NUEVO USUARIO
                    if (!String.IsNullOrEmpty(vivcodUsua))
                    {
                        var mioSpacMgr = new SpacMgr();
                        loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Loggeando nuevo Usuario...");
                        mioSpacMgr.LoginConUsuaYPwd(vivnumCnn,vivcodUsua, vivstrPassword, "", null, false);
                    }  // if (!String.IsNullOrEmpty


                    mioFuen = new Fuente(null);
                    // Underscores are stripped only for new sources. "AB_1" is looked up as "AB_1"
                    // but stored as "AB1", so the next lookup of "AB_1" finds nothing and takes
                    // this branch again.
                    mioFuen.ivcodFuen = vivcodFuen.Replace("_", "");  // me hago un codigo nuevo, si esta marcado en paso 1
                }

                // An empty or null name falls back to the code, so a stored name is never empty.
                if (String.IsNullOrEmpty(vivnomFuen))
                {
                    mioFuen.ivnomFuen = mioFuen.ivcodFuen;
                }
                else
                {
                    mioFuen.ivnomFuen = vivnomFuen.Trim();
                }

                //Verifico si la Fami y Etap no estaban 
                var blnExisteRel = false;

                // recorro si existe la relacion
                foreach (FuenFamiEtap poFuenFamiEtap in mioFuen.coFuenFamiEtaps)
                {
                    // Codes are compared exactly here, without trimming or case folding, unlike
                    // the source code.
                    if ((poFuenFamiEtap.ivcodFami == vivcodFami)
                                && (poFuenFamiEtap.ivcodEtap == vivcodEtap))
                    {
                        blnExisteRel = true;
                        break;
                    }
                }

                // lo agrego si no existe
                if (!blnExisteRel)
                {
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Asignando Fami/Etap...");
                    // The family and stage are checked only when the link is missing, so unknown
                    // codes pass silently when a matching link already exists.
                    var voFami = VFamis.Cache.GetVFami(vivcodFami);
                    if (voFami == null) throw new Exception("Fuen ["+vivcodFuen+"]. Fami ["+vivcodFami+"] NOT EXISTS !");
                    var voEtap = VEtaps.Cache.GetVEtap(vivcodEtap);
                    if (voEtap == null) throw new Exception("Fuen ["+vivcodFuen+"]. Etap ["+vivcodEtap+"] NOT EXISTS !");

                    mioFuen.coFuenFamiEtaps.Add(voFami, voEtap);
                } // if (!blnExisteRel) 

                // solo cuando hubo alguno o mas cambios, vuelvo a actualizar el objeto (ej GAIP)
                if (mioFuen.ivblnModificado)
                {
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Grabando Cambios...");
                    mioFuen.EndEdit();
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Fuente almacenada [{0}].", mioFuen.ivcodFuen);
                }
            }
            catch (Exception gOEx)
            {
                // Matches on the full text, inner exceptions included, so a wrapped
                // BrObjetoExistenteException is also swallowed and the call returns as if it
                // succeeded.
                if (gOEx.ToString().Contains("BrObjetoExistenteException")) return;  // siempre arroja doble vez la misma excepcion -- si el objeto ya existe, NO ERROR !!! ,EJ. PROPG

                StringBuilder loSb = new StringBuilder();
                // mioFuen is null when the failure came before loading or creating, for example in
                // the read or the login.
                if (mioFuen != null)
                {
                    loSb.AppendFormat("Fuen: [{0}]- New: [{1}]", mioFuen.ivcodFuen, mioFuen.ivblnNuevo);
                    loSb.AppendLine();
                    if (gOEx is BrObjetoExistenteException)
                    {
                        loSb.AppendFormat("Fuen: [{0}]- Usua: [{1}] Accion: [{2}]", vivcodFuen, (gOEx as BrObjetoExistenteException).ivcodUsua, (gOEx as BrObjetoExistenteException).ivdtmAccion.ToString());
                        loSb.AppendLine();
                    }
                }
                // The exception text is used as a format string, so braces in it can make
                // AppendFormat throw. The rethrow wraps everything in a plain Exception and loses
                // the original type.
                loSb.AppendFormat(gOEx.ToString());
                throw new Exception(loSb.ToString());
            }
            finally
            {
                Thread.CurrentPrincipal = prx;
            }
        }


        /// <summary>
        /// Same flow as AgregarOModificarFuente, but it also assigns the given GCnn before the save
        /// check. Because of that step, the call can save even when the name and link are
        /// unchanged.
        /// </summary>
        public void AgregarOModificarFuenteConGCnn(int vivnumCnn,string vivcodUsua, string vivstrPassword, string vivcodFuen, string vivnomFuen, string vivcodFami, string vivcodEtap, string vivcodGCnn)               
        {
            // Put back in finally, because the login can replace the thread principal.
            IPrincipal prx = Thread.CurrentPrincipal;

            Fuente mioFuen = null;

            // The message reuses the AgregarOModificarFuente label, so the GCnn field is the only
            // way to tell the two calls apart in the log.
            var loTraceSource = new TraceSource("SpacV2Interop", SourceLevels.Error);
            loTraceSource.TraceEvent(TraceEventType.Information
                               , 0, "{0} Fuen.AgregarOModificarFuente Cnn[{1}] Usua:{2} Fuen:[{3}/{4}] Fami[{5}] Etap:[{6}] GCnn:[{7}] "
                               , DateTime.Now.ToString("yyyyMMdd HHmmss.fffff")
                               , vivnumCnn, vivcodUsua, vivcodFuen, vivnomFuen, vivcodFami, vivcodEtap, vivcodGCnn);

            try
            {
                // Same normalization as the other overload, and it throws on a null code.
                vivcodFuen = vivcodFuen.Trim().ToUpper();

                // PREPARO LA DB, si existe, me traigo una version Read only para analizar
                var lovFuens = new VFuens();
                lovFuens.coFlts.AsignarFltDirecto(nameof(VFuen.ivcodFuen), vivcodFuen);
                lovFuens.DbLeer();

                VFuen lovFuen = null;
                if (lovFuens.Count > 0)
                {
                    lovFuen = lovFuens[0];
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Fuen Existente: {0}", lovFuen.ivnomFuen);
                }

                if (lovFuen != null)  // si existe
                {
                    // An equal name returns before the GCnn step only when no GCnn is given and the
                    // family and stage link exists, so a changed GCnn or a new link alone is still
                    // stored for an existing source.
                    if (lovFuen.ivnomFuen.Trim() == vivnomFuen.Trim() && String.IsNullOrEmpty(vivcodGCnn) && ivblnTieneFamiEtap(lovFuen.ivcodFuen, vivcodFami, vivcodEtap))  // Nomras al ñuete
                    {
                        loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Fuen Nombre Igual: {0}", vivnomFuen);
                        return;  // ej GAYI - no choco la DB !!!
                    }

                    // ME LOGEO COMO NUEVO USUARIO
                    if (!String.IsNullOrEmpty(vivcodUsua))
                    {
                        var mioSpacMgr = new SpacMgr();
                        loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Loggeando nuevo Usuario...");
                        mioSpacMgr.LoginConUsuaYPwd(vivnumCnn, vivcodUsua, vivstrPassword, "", null, false);
                    }  // if (!String.IsNullOrEmpty
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Recuperando fuente...");
                    mioFuen = new Fuente(null, lovFuen.ivcodFuen);

                }
                else  // si no existe
                {

                    // ME LOGEO COMO NUEVO USUARIO
                    if (!String.IsNullOrEmpty(vivcodUsua))
                    {
                        var mioSpacMgr = new SpacMgr();
                        loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Loggeando nuevo Usuario...");
                        mioSpacMgr.LoginConUsuaYPwd(vivnumCnn, vivcodUsua, vivstrPassword, "", null, false);
                    }  // if (!String.IsNullOrEmpty


                    mioFuen = new Fuente(null);
                    // Underscores are dropped only on create, as in the other overload.
                    mioFuen.ivcodFuen = vivcodFuen.Replace("_", "");  // me hago un codigo nuevo, si esta marcado en paso 1
                }

                // An empty name falls back to the code.
                if (String.IsNullOrEmpty(vivnomFuen))
                {
                    mioFuen.ivnomFuen = mioFuen.ivcodFuen;
                }
                else
                {
                    mioFuen.ivnomFuen = vivnomFuen.Trim();
                }

                //Verifico si la Fami y Etap no estaban 
                var blnExisteRel = false;

                // recorro si existe la relacion
                foreach (FuenFamiEtap poFuenFamiEtap in mioFuen.coFuenFamiEtaps)
                {
                    // Exact string comparison of the family and stage codes.
                    if ((poFuenFamiEtap.ivcodFami == vivcodFami)
                                && (poFuenFamiEtap.ivcodEtap == vivcodEtap))
                    {
                        blnExisteRel = true;
                        break;
                    }
                }

                // lo agrego si no existe
                if (!blnExisteRel)
                {
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Asignando Fami/Etap...");
                    var voFami = VFamis.Cache.GetVFami(vivcodFami);
                    if (voFami == null) throw new Exception("Fuen [" + vivcodFuen + "]. Fami [" + vivcodFami + "] NOT EXISTS !");
                    var voEtap = VEtaps.Cache.GetVEtap(vivcodEtap);
                    if (voEtap == null) throw new Exception("Fuen [" + vivcodFuen + "]. Etap [" + vivcodEtap + "] NOT EXISTS !");

                    mioFuen.coFuenFamiEtaps.Add(voFami, voEtap);
                } // if (!blnExisteRel) 

                // 20201124 - AGREGANDO CODIGO Y GUARDANDO
                VGCnn lovGCnn = VGCnns.Cache.GetVGCnn(vivcodGCnn);

                mioFuen.AsignarVGCnn(lovGCnn);

                // solo cuando hubo alguno o mas cambios, vuelvo a actualizar el objeto (ej GAIP)
                if (mioFuen.ivblnModificado)
                {
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Grabando Cambios...");
                    mioFuen.EndEdit();
                    loTraceSource.TraceEvent(TraceEventType.Verbose, 0, "Fuente almacenada [{0}].", mioFuen.ivcodFuen);
                }
            }
            catch (Exception gOEx)
            {
                 // A BrObjetoExistenteException anywhere in the text is treated as success.
                 if (gOEx.ToString().Contains("BrObjetoExistenteException")) return;  // siempre arroja doble vez la misma excepcion -- si el objeto ya existe, NO ERROR !!! ,EJ. PROPG

                StringBuilder loSb = new StringBuilder();
                // The source details are added only when the object was built before the failure.
                if (mioFuen != null)
                {
                    loSb.AppendFormat("Fuen: [{0}]- New: [{1}]", mioFuen.ivcodFuen, mioFuen.ivblnNuevo);
                    loSb.AppendLine();
                    if (gOEx is BrObjetoExistenteException)
                    {
                        loSb.AppendFormat("Fuen: [{0}]- Usua: [{1}] Accion: [{2}]",vivcodFuen, (gOEx as BrObjetoExistenteException).ivcodUsua, (gOEx as BrObjetoExistenteException).ivdtmAccion.ToString());
                        loSb.AppendLine();
                    }
                }
                // The exception text is used as a format string, and the result is rethrown as a
                // plain Exception.
                loSb.AppendFormat(gOEx.ToString());
                throw new Exception(loSb.ToString());
            }
            finally
            {
                Thread.CurrentPrincipal = prx;
            }
        }

        /// <summary>
        /// True when the saved source already holds the family and stage link. The codes are
        /// compared exactly, as in the link loop of both methods.
        /// </summary>
        private static bool ivblnTieneFamiEtap(string vivcodFuen, string vivcodFami, string vivcodEtap)
        {
            foreach (FuenFamiEtap poFuenFamiEtap in new Fuente(null, vivcodFuen).coFuenFamiEtaps)
            {
                if ((poFuenFamiEtap.ivcodFami == vivcodFami) && (poFuenFamiEtap.ivcodEtap == vivcodEtap)) return true;
            }
            return false;
        }
    }
}
