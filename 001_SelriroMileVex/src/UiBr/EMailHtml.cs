/*
 * Builds the parts of an HTML e-mail from a zip package: the body, an optional subject and
 * attachments, chosen by language code with fallback to more general codes. ProcesarZipHtml
 * extracts the zip to a temporary directory and asks ioEMailHtmlDePath to locate files, first for
 * the requested language, then for the database language, then with no language. It then replaces
 * %key% placeholders and rewrites references to files in subfolders as cid: links. qvcodLngs gives
 * the order of codes tried, from most specific to least. The temporary directory is not deleted
 * here; its path is returned in rivstrTmpDirectoryToErase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Selriro.MileVex.UiBr
{
    public class EMailHtml
    {
        /// <summary>
        /// Example: es-AR-x queues es-AR-x, then es-AR, then es. A code without a hyphen queues
        /// only itself, and a null or empty code queues one empty string, which means no language
        /// prefix.
        /// </summary>
        public static Queue qvcodLngs(string vivcodLng)
        {
            Queue lcoRetorno = new Queue();

            if (String.IsNullOrEmpty(vivcodLng))
            {
                lcoRetorno.Enqueue("");
                return lcoRetorno;
            }

            string codLngActual = vivcodLng;

            lcoRetorno.Enqueue(codLngActual);

            //aumento archivos html de acuerdo a supertable
            while (codLngActual.Contains("-"))
            {
                codLngActual = codLngActual.Substring(0, codLngActual.LastIndexOf('-'));
                lcoRetorno.Enqueue(codLngActual);
            }

            return lcoRetorno;
        }

        /// <summary>
        /// Searches only the top level of vivstrPath and its attach subfolder, once for each code
        /// from qvcodLngs. The body and the subject are each taken from the first code whose file
        /// exists.
        /// </summary>
        public static EMailHtml ioEMailHtmlDePath(string vivstrPath, string vivcodLng)
        {
            EMailHtml lcoRetorno = new EMailHtml(vivcodLng);

            Queue lqcodLngs = qvcodLngs(vivcodLng);
            bool blnEncHtml = false;
            bool blnEncSubject = false;


            foreach (string codLng in lqcodLngs)
            {
                // For the code es the prefix is _es_, so the names sought are _es_mail.htm and
                // _es_subject.txt. An empty code gives the plain names, and file names are
                // compared lower-cased.
                string strSufijoLng = codLng != "" ? "_" + codLng + "_" : "";

                string nomHtml = (strSufijoLng + "mail.htm").ToLower();
                string nomSubject = (strSufijoLng + "subject.txt").ToLower();


                foreach (string nomcompleto in Directory.GetFiles(vivstrPath))
                {
                    string nomArchivo = Path.GetFileName(nomcompleto).ToLower();

                    // After a match, continue skips the attachment test, so the body or subject
                    // file is not also taken as an attachment.
                    if (!blnEncHtml)
                    {
                        if (nomArchivo == nomHtml )
                        {
                            lcoRetorno.ivstrHtmlFile = nomcompleto;
                            blnEncHtml = true;
                            continue;
                        }
                    }
                    if (!blnEncSubject)
                    {
                        if (nomArchivo == nomSubject )
                        {
                            lcoRetorno.ivstrSubject = System.IO.File.ReadAllText(nomcompleto, System.Text.Encoding.Default);
                            blnEncSubject = true;
                            continue;
                        }
                    }
                    // Body and subject files for other languages are never taken as attachments,
                    // whatever their prefix.
                    if (!nomArchivo.EndsWith("mail.htm") && !nomArchivo.EndsWith("subject.txt"))
                    {
                        string ziznomAdj = ""; 
                        // los que no tienen prefijo se toman de coincidencia NO exacta pero los adjuntos no empiezan con _
                        if (codLng == "" )
                        {
                            // With no language, names that begin with an underscore count as
                            // language-specific and are skipped.
                            if (nomArchivo[0] != '_')
                            {
                                ziznomAdj = nomArchivo;
                            }
                        }
                        else
                        { 
                            // Strips the prefix so that _es_logo.png is stored under logo.png, the
                            // same key a generic logo.png would use.
                            if (nomArchivo.StartsWith(strSufijoLng) )
                            {
                                //superadd only add non-existent key
                                ziznomAdj = nomArchivo.Substring(strSufijoLng.Length);
                            }
                        }
                        if (ziznomAdj != "")
                        {
                            // Codes are tried from most specific to least, so the first file found
                            // for a key wins and later fallbacks never replace it.
                            if (!lcoRetorno.cvstrNomYPathAdjs.ContainsKey(ziznomAdj))
                            {
                                lcoRetorno.cvstrNomYPathAdjs.Add(ziznomAdj, nomcompleto);
                            }
                        }
                    }
                }


                // Names in attach are not lower-cased, so the prefix match here is case-sensitive.
                // With the empty prefix every file matches and keeps its full name as key.
                string zzstrAttach = vivstrPath + "\\attach";

                if (Directory.Exists(zzstrAttach))
                {
                    foreach (string nomcompleto in Directory.GetFiles(zzstrAttach))
                    {
                        string nomArchivo = Path.GetFileName(nomcompleto);
                        if (nomArchivo.StartsWith(strSufijoLng))
                        {
                            string ziznomAdj = nomArchivo.Substring(strSufijoLng.Length);
                            if (!lcoRetorno.cvstrNomYPathAdjs.ContainsKey(ziznomAdj))
                            {
                                lcoRetorno.cvstrNomYPathAdjs.Add(ziznomAdj, nomcompleto);
                            }
                        }
                    }
                }

            }


            return lcoRetorno;
        }

        public static string ProcesarZipHtml(string vivstrZipFile, Dictionary<string, string> vcvnomReemplazos,
            out Dictionary<string, string> rcvstrNomYPathAdjs, out string rivstrSubject, out string rivstrTmpDirectoryToErase, 
            string vivcodLng, string vivcodLngDb)
        {
            rivstrSubject = null;
            rivstrTmpDirectoryToErase = null;
            rcvstrNomYPathAdjs = new Dictionary<string, string>();

            StringBuilder sbHtml = new StringBuilder();
            StringBuilder sbSubject = new StringBuilder();
            string tmpDirectory = null;

            // GetTempFileName creates an empty file with a unique name; deleting it frees that
            // name for use as the extraction directory.
            tmpDirectory = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(tmpDirectory);

            System.IO.Compression.ZipFile.ExtractToDirectory(vivstrZipFile, tmpDirectory);


            EMailHtml lcoEmlHtml = ioEMailHtmlDePath(tmpDirectory, vivcodLng);
            // Stops at the first attempt that finds a body. The subject and attachments come from
            // that same attempt only, because the whole object is replaced.
            if (string.IsNullOrEmpty(lcoEmlHtml.ivstrHtmlFile))
            {
                lcoEmlHtml = ioEMailHtmlDePath(tmpDirectory, vivcodLngDb);
                if (string.IsNullOrEmpty(lcoEmlHtml.ivstrHtmlFile))
                {
                    lcoEmlHtml = ioEMailHtmlDePath(tmpDirectory, ""); //compatibilidad
                    if (string.IsNullOrEmpty(lcoEmlHtml.ivstrHtmlFile))
                    {
                        throw new Exception(string.Format("No 'mail.htm' file found in root of zip file (Path: {0}) File:{1} Lng:{2} LngDb:{3}",
                                    tmpDirectory, vivstrZipFile, vivcodLng, vivcodLngDb));
                    }
                }
            }

            sbHtml.Append(System.IO.File.ReadAllText(lcoEmlHtml.ivstrHtmlFile, System.Text.Encoding.Default));

            // The chosen object's dictionary is returned as is, and cid entries for referenced
            // resources are added to it below.
            rcvstrNomYPathAdjs = lcoEmlHtml.cvstrNomYPathAdjs;

            if (!string.IsNullOrEmpty(lcoEmlHtml.ivstrSubject))
            {
                //supertable
                sbSubject.Append(lcoEmlHtml.ivstrSubject);
            }
            else
            {
                // A fixed default subject is used when no subject file was found or the file is
                // empty.
                sbSubject.Append("SPAC Mail");
            }
            
            // Each key is matched as %key%. In the body, line breaks in the value become <BR/>, so
            // a two-line value A and B becomes A<BR/>B; the subject gets the value unchanged.
            foreach ( KeyValuePair<string, string> kp in vcvnomReemplazos )
            {
                sbHtml.Replace("%" + kp.Key + "%", kp.Value.Replace(System.Environment.NewLine, "<BR/>") );
                if (sbSubject != null)
                {
                    sbSubject.Replace("%" + kp.Key + "%", kp.Value );

                }
            }
            rivstrSubject = sbSubject.ToString();


            // One counter is shared by all subfolders, giving ids |1, |2 and so on in enumeration
            // order. Every file uses up an id even when the body never references it, so the ids
            // added can have gaps.
            int ziInd = 1;

            //ahora busco carpetas adicionales - excluyendo determinadas -, sus archivos se toman
            //como recursos adicionales del html de acuerdo a nombre de carpeta
            foreach (string zzstrFolder in Directory.GetDirectories(tmpDirectory))
            {
                if (Path.GetFileName(zzstrFolder) == "attach") continue; //lo ignoro por que ya lo trate antes

                foreach (string zzstrFile in Directory.GetFiles(zzstrFolder))
                {
                    string zzstrName = Path.GetFileNameWithoutExtension(zzstrFile);
                    string zzstrCid = "|" + ziInd++;

                    bool blnEnc = false;

                    // Both forward-slash and backslash references, such as img/logo.png and
                    // img\logo.png, are rewritten to cid:|n.
                    string strRefRecurso = String.Concat(Path.GetFileName(zzstrFolder), "/", Path.GetFileName(zzstrFile));
                    if ( sbHtml.ToString().Contains(strRefRecurso))
                    {
                        sbHtml.Replace(strRefRecurso , "cid:" + zzstrCid );
                        blnEnc = true;
                    }
                    strRefRecurso = String.Concat(Path.GetFileName(zzstrFolder), "\\", Path.GetFileName(zzstrFile));
                    if (sbHtml.ToString().Contains(strRefRecurso))
                    {
                        sbHtml.Replace(strRefRecurso, "cid:" + zzstrCid);
                        blnEnc = true;
                    }
                    
                    // Only files the body references are added; each id is unique, so Add does not
                    // meet a duplicate key.
                    if (blnEnc) rcvstrNomYPathAdjs.Add(zzstrCid, zzstrFile);
                }
            }

            rivstrTmpDirectoryToErase = tmpDirectory;
            return sbHtml.ToString() ;
            
        }
        public string ivcodLng { get; set; }
        public string ivstrHtmlFile { get; set; }
        /// <summary>
        /// Holds the text read from the subject file, not a path.
        /// </summary>
        public string ivstrSubject { get; set; }

        /// <summary>
        /// Maps an attachment name, or a cid id added by ProcesarZipHtml, to the full path of its
        /// file.
        /// </summary>
        public Dictionary<string, string> cvstrNomYPathAdjs { get; internal set; }
        public EMailHtml(string vivcodLng)
        {
            ivcodLng = vivcodLng;
            cvstrNomYPathAdjs = new Dictionary<string, string>();
        }
    }
}
