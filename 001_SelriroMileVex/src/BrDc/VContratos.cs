/*
 * Defines protobuf contracts for attachments, versions with their reviewers, and a result
 * envelope, plus WCFUtil, which handles HTTP requests over HttpClient. WCFUtil.ioCert looks up a
 * client certificate from configuration once and keeps it in static fields. ProcesarVRequest and
 * ProcesarRRequest put protobuf-serialized filters or a report description into the request body,
 * add a header asking the server to treat it as GET, and block until the response arrives; on 200
 * they return a deserialized object or raw bytes. Any other status goes to ProcesarHttpStatusNoOK,
 * which turns it into a specific exception.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using ProtoBuf;
using System.IO;

namespace Selriro.MileVex.BrDc
{
    /// <summary>
    /// Tag numbers in these contracts are each field's identity on the wire; changing or reusing
    /// one breaks decoding of data written with the old numbers.
    /// </summary>
    [ProtoContract]
    public class VAdjKO
    {
        [ProtoMember(1)]
        public short ivnroAdj;
        [ProtoMember(2)]
        public short ivnroOrden;
        [ProtoMember(3)]
        public string ivuidAdj;
        [ProtoMember(4)]
        public string ivcodUsua;
        [ProtoMember(5)]
        public string ivnomExtension;
        [ProtoMember(6)]
        public string ivnomAdj;
        [ProtoMember(7)]
        public DateTime ivdtuAdj;
        [ProtoMember(8)]
        public bool ivblnAttachEnEmail;
    }
    [ProtoContract]
    public class VersionKIO
    {
        [ProtoMember(1)]
        public short ieEstadoPrevio;
        [ProtoMember(2)]
        public short ieEstadoNuevo;
        [ProtoMember(3)]
        public string ivcodUsuaAut;
        [ProtoMember(4)]
        public short ieTipoAprobador;
        [ProtoMember(5)]
        public string ivcodAprobador;
        [ProtoMember(6)]
        public string ivnomAprobador;
        [ProtoMember(7)]
        public string ivcodUsuaCbioEstado;
        [ProtoMember(8)]
        public string ivnomUsuaCbioEstado;
        [ProtoMember(9)]
        public string ivobsCbioEstado;
        [ProtoMember(10)]
        public DateTime ivdtmCbioEstado;
        [ProtoMember(11)]
        public bool ivblnNewVersion;
        [ProtoMember(12)]
        public string ivcodNew;
        [ProtoMember(13)]
        public short ivnroNewVersion;
        [ProtoMember(14)]
        public bool ivblnNuevo;
        [ProtoMember(15)]
        public bool ivblnModificado;
        [ProtoMember(16)]
        public bool ivblnBorrado;
        /// <summary>
        /// Reviewer entries travel nested inside the same message, each with its own new, modified
        /// and deleted flags.
        /// </summary>
        [ProtoMember(17)]
        public VersionKIORev[] aoRevs;
    }
    [ProtoContract]
    public class VersionKIORev
    {
        [ProtoMember(1)]
        public short ivnroRevisor;
        [ProtoMember(2)]
        public short ieTipoRevisor;
        [ProtoMember(3)]
        public string ivcodRevisor;
        [ProtoMember(4)]
        public string ivnomRevisor;
        [ProtoMember(5)]
        public DateTime ivdtmRevisado;
        [ProtoMember(6)]
        public bool ivblnRevisado;
        [ProtoMember(7)]
        public bool ivblnNuevo;
        [ProtoMember(8)]
        public bool ivblnModificado;
        [ProtoMember(9)]
        public bool ivblnBorrado;
    }
    [ProtoContract]
    public class VersionKIOHijo
    {
        [ProtoMember(1)]
        public bool ivblnNuevo;
        [ProtoMember(2)]
        public bool ivblnNewOrden;
        [ProtoMember(3)]
        public bool ivblnModificado;
        [ProtoMember(4)]
        public bool ivblnBorrado;
        [ProtoMember(5)]
        public DateTime ivdtuIni;
    }
    [ProtoContract]
    public class VersionKO
    {
        [ProtoMember(1)]
        public short ivnroVersion;
        [ProtoMember(2)]
        public short ieEstadoVersion;
        [ProtoMember(3)]
        public string ivcodUsuaAut;
        [ProtoMember(4)]
        public string ivnomUsuaAut;
        [ProtoMember(5)]
        public string ivcodUsuaApro;
        [ProtoMember(6)]
        public string ivnomUsuaApro;
        [ProtoMember(7)]
        public DateTime ivdtuIni;
        [ProtoMember(8)]
        public DateTime ivdtuFin;
    }
    /// <summary>
    /// Uses properties instead of fields; protobuf-net serializes either kind the same way once
    /// tagged.
    /// </summary>
    [ProtoContract]
    public class KIOInfoDcBr
    {
        [ProtoMember(1)]
        public int ivnumReturnCode { get; set; }
        [ProtoMember(2)]
        public string ivxmlInfo { get; set; }
        [ProtoMember(3)]
        public DateTime ivdtuIO { get; set; }
        [ProtoMember(4)]
        public string ivcodKey { get; set; }
        [ProtoMember(5)]
        public int ivnumKey { get; set; }
    }

    /// <summary>
    /// Static helpers; the certificate cache below is shared by every caller in the process.
    /// </summary>
    public static class WCFUtil
    {
        static string mivcodBinding;
        static string mivstrServidorDc;
        /// <summary>
        /// mioCert holds the found certificate; mivblnioCertVerificado records that a lookup
        /// finished, so a lookup that found nothing is not repeated and null is returned from then
        /// on.
        /// </summary>
        static X509Certificate2 mioCert = null;
        static bool mivblnioCertVerificado = false;
        public static X509Certificate2 ioCert
        {
            get
            {
                // Fast paths: a cached certificate, or an earlier finished lookup that found none.
                if (mioCert != null) return mioCert;
                if (mivblnioCertVerificado) return null;
                // When the CertLog setting is present it names a file; the lookup steps gather in
                // oSB and are written there, replacing any earlier content.
                string t_STR_CERTLOG = System.Configuration.ConfigurationManager.AppSettings["CertLog"];
                StringBuilder oSB = new StringBuilder();
                var ioStoreCurrentUser = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                ioStoreCurrentUser.Open(OpenFlags.ReadOnly);

                if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                    oSB.AppendLine("Connected to CURRENT USER");

                string clientThumb = System.Configuration.ConfigurationManager.AppSettings["Client"];
                if (!string.IsNullOrEmpty(clientThumb))
                {
                    if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                        oSB.AppendLine(string.Format("Looking for cert [{0}]", clientThumb));

                    // A "*" setting means no client certificate: null is returned and, once the
                    // flag is set below, stays cached as null.
                    if (clientThumb.Trim() == "*")
                    {
                        mioCert = null;
                    }
                    else
                    {
                        // Strips separators and upper-cases the rest, so a thumbprint pasted as
                        // "ab cd 12" becomes "ABCD12" before the search.
                        clientThumb = System.Text.RegularExpressions.Regex.Replace(clientThumb, @"[^\da-zA-z]", string.Empty).ToUpper();
                        // validOnly is false here, so an expired or untrusted certificate still
                        // matches by thumbprint; CurrentUser is searched before LocalMachine.
                        var matchingCertificates = ioStoreCurrentUser.Certificates.Find(X509FindType.FindByThumbprint, clientThumb, false);
                        ioStoreCurrentUser.Close();

                        if (matchingCertificates.Count == 0)
                        {
                            if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                                oSB.AppendLine(string.Format("Not Found, looking in LocalMachine "));

                            ioStoreCurrentUser = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                            ioStoreCurrentUser.Open(OpenFlags.ReadOnly);
                            matchingCertificates = ioStoreCurrentUser.Certificates.Find(X509FindType.FindByThumbprint, clientThumb, false);
                            ioStoreCurrentUser.Close();
                            if (matchingCertificates.Count == 0)
                            {
                                if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                                {
                                    oSB.AppendLine(string.Format("Not Found! "));
                                    oSB.AppendLine("Finished!");
                                    System.IO.File.WriteAllText(t_STR_CERTLOG, oSB.ToString());
                                }
                                // Throws before mivblnioCertVerificado is set, so every later read
                                // searches again and throws again until the certificate is found.
                                throw new Selriro.MileVex.UiBrDc.BrCertNoHalladoException()
                                {
                                    ivnomCertThumbPrint = clientThumb
                                };
                            }

                        }

                        // With several matches the first one is taken.
                        mioCert = matchingCertificates[0];

                        if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                            oSB.AppendLine(string.Format("Attached Cert [{0}]", mioCert.Thumbprint));
                    }
                }
                else
                {//ES QUE NO TENGO EL THUMB - DEFAULT
                    // Without a configured thumbprint the lookup uses a fixed subject name with
                    // validOnly true, so only certificates that pass validation match; CurrentUser
                    // first, then LocalMachine.
                    var matchingCertificates = ioStoreCurrentUser.Certificates.Find(X509FindType.FindBySubjectName, "selriro.cylador.spac.client", true);
                    ioStoreCurrentUser.Close();

                    if (matchingCertificates.Count == 0)
                    {
                        if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                            oSB.AppendLine(string.Format("Cert with Subject selriro.cylador.spac.client not found on CurrentUser "));

                        ioStoreCurrentUser = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                        ioStoreCurrentUser.Open(OpenFlags.ReadOnly);
                        matchingCertificates = ioStoreCurrentUser.Certificates.Find(X509FindType.FindBySubjectName, "selriro.cylador.spac.client", true);
                        ioStoreCurrentUser.Close();
                        if (matchingCertificates.Count > 0)
                        {
                            mioCert = matchingCertificates[0];
                            if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                                oSB.AppendLine(string.Format("Attached Cert [{0}]", mioCert.Thumbprint));
                        }
                        else
                        {
                            // Unlike the thumbprint path, a missing default certificate is not an
                            // error: null is cached and returned.
                            if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                                oSB.AppendLine(string.Format("Not Found! "));
                        }
                    }
                    else
                    {
                        mioCert = matchingCertificates[0];
                        if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                            oSB.AppendLine(string.Format("Attached Cert [{0}]", mioCert.Thumbprint));
                    }
                }
                if (!string.IsNullOrEmpty(t_STR_CERTLOG))
                {
                    oSB.AppendLine("Finished!");
                    System.IO.File.WriteAllText(t_STR_CERTLOG, oSB.ToString());
                }
                // Set only after a lookup that did not throw; from here on the getter never opens
                // the stores again.
                mivblnioCertVerificado = true;

                return mioCert;
            }
        }



        /// <summary>
        /// Sends a request the caller has built and decodes a 200 body as T with protobuf-net,
        /// returning it as object; the calling thread blocks on .Result until the response arrives.
        /// </summary>
        public static object ProcesarVRequest<T>(HttpClient vioHttpClient, HttpRequestMessage vioRequest, DcFlt[] vaoDCFlts)
            where T : class
        {
            // With null filters nothing is added, neither body nor override header, so the request
            // goes out exactly as the caller built it.
            if (vaoDCFlts != null)
            {
                using (var ms = new MemoryStream())
                {
                    ProtoBuf.Serializer.Serialize(ms, vaoDCFlts);
                    vioRequest.Content = new ByteArrayContent(ms.ToArray());
                }
                vioRequest.Headers.Add("X-HTTP-Method-Override", "GET");//method override is required to send GET requests with content.
            }

            var response = vioHttpClient.SendAsync(vioRequest).Result;

            // Only exactly 200 counts as success; 201 or 204 also go through the error mapping and
            // throw.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var raw = response.Content.ReadAsByteArrayAsync().Result;
                object wcfResponse = null;
                using (var ms = new MemoryStream(raw))
                {
                    wcfResponse = ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(raw));
                }
                return wcfResponse;
            }
            else
            {
                // ProcesarHttpStatusNoOK throws on every status, so a failed call surfaces as an
                // exception rather than as a null result.
                ProcesarHttpStatusNoOK(vioRequest, response);
            }
            return null;
        }

        /// <summary>
        /// Wraps filters, levels and variables in a BrDcRInfo, sends it as the protobuf body, and
        /// returns the 200 body as raw bytes without decoding it.
        /// </summary>
        public static Byte[] ProcesarRRequest(
            HttpClient vioHttpClient,
            HttpRequestMessage vioRequest,
            DcFlt[] vaoDCFlts,
            Selriro.MileVex.BrDc.R.DcNivel[] vaoDcNiveles,
            Selriro.MileVex.BrDc.R.DcVariable[] vaoDcVariables)
        {
            Selriro.MileVex.BrDc.R.BrDcRInfo rparams = new Selriro.MileVex.BrDc.R.BrDcRInfo()
            {
                aoDcFlts = vaoDCFlts,
                aoDcNiveles = vaoDcNiveles,
                aoDcVariables = vaoDcVariables
            };

            // Unlike ProcesarVRequest, the body and the override header are sent every time, even
            // when all three arrays are null.
            using (var ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, rparams);
                vioRequest.Content = new ByteArrayContent(ms.ToArray());
            }


            vioRequest.Headers.Add("X-HTTP-Method-Override", "GET");//method override is required to send GET requests with content.
            var response = vioHttpClient.SendAsync(vioRequest).Result;

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Content.ReadAsByteArrayAsync().Result;
            }
            else
            {
                ProcesarHttpStatusNoOK(vioRequest, response);
            }
            return null;
        }

        /// <summary>
        /// Maps a non-OK response to an exception and never returns normally. Body markers are
        /// case-sensitive substring tests tried in order, so the first marker found picks the
        /// exception type.
        /// </summary>
        public static void ProcesarHttpStatusNoOK(HttpRequestMessage vioRequest, HttpResponseMessage vioResponse)
        {
            X509Store rootStore = null;
            if (vioResponse.StatusCode == HttpStatusCode.NotFound)
            {
                // 404 is reported with the requested URI only; the body is not read.
                throw new ApplicationException(string.Format("[{0}] not found.", vioRequest.RequestUri));
            }
            else if (vioResponse.StatusCode == HttpStatusCode.Forbidden)
            {
                string sstr_StatusDesc = vioResponse.Content.ReadAsStringAsync().Result;
                if (sstr_StatusDesc.Contains("ClientCertNotFound"))
                    throw new Selriro.MileVex.UiBrDc.DcClientCertNotFoundException();
                else if (sstr_StatusDesc.Contains("Client Certificate Required"))
                {
                    // The server asked for a client certificate: if a fixed root certificate,
                    // searched by thumbprint among valid entries of the CurrentUser Root store, is
                    // absent, the missing CA is reported; otherwise the client certificate is
                    // reported as not installed locally.
                    rootStore = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                    rootStore.Open(OpenFlags.ReadOnly);
                    var matchingCertificates = rootStore.Certificates.Find(
                        X509FindType.FindByThumbprint,
                        "708a555c4e17c97433ae71de8c2f70d3bd1f31e0", true);
                    rootStore.Close();
                    if (matchingCertificates.Count == 0)
                        throw new Selriro.MileVex.UiBrDc.DcCyladorCACertNotInstalledException();
                    else throw new Selriro.MileVex.UiBrDc.DcClientCertNotInstalledLocallyException();
                }
                else throw new ApplicationException(sstr_StatusDesc);
            }
            else if (vioResponse.StatusCode == HttpStatusCode.MethodNotAllowed)
            {
                // 405 bodies carry markers for an unknown connection number or a forbidden client;
                // any other text is thrown as the message of an ApplicationException.
                string sstr_StatusDesc = vioResponse.Content.ReadAsStringAsync().Result;
                if (sstr_StatusDesc.Contains("NumCnnInexistente"))
                    throw new Selriro.MileVex.UiBrDc.DcNumCnnInexistenteException("NumCnnInexistente");
                else if (sstr_StatusDesc.Contains("ClientForbidden"))
                    throw new Selriro.MileVex.UiBrDc.DcClientForbiddenException();
                else
                    throw new ApplicationException(sstr_StatusDesc);
            }
            else if (vioResponse.StatusCode == HttpStatusCode.InternalServerError)
            {
                // 500 puts the server's body text and the URI into the message.
                throw new ApplicationException(string.Format("Server Error [{0}] at [{1}]", vioResponse.Content.ReadAsStringAsync().Result, vioRequest.RequestUri));
            }
            else
            {
                var t_mensaje = "";
                // A failed body read is swallowed and the text stays empty, so the generic error
                // can still be built.
                try
                {
                    t_mensaje = vioResponse.Content.ReadAsStringAsync().Result;
                }
                catch (Exception)
                {
                }
                // The certificate marker can also arrive under any status not handled above and
                // then gets a short fixed message.
                if (t_mensaje.Contains("Client Certificate Required"))
                {
                    throw new ApplicationException(string.Format("ERROR: Client Certificate Required !"));
                }
                // Otherwise the message holds status, reason phrase, URI and body, for example
                // "Error Code [BadRequest/Bad Request] [uri] [text]".
                throw new ApplicationException(string.Format("Error Code [{0}/{1}] [{2}] [{3}]", vioResponse.StatusCode, vioResponse.ReasonPhrase, vioRequest.RequestUri, t_mensaje));
            }

        }
    }
}
