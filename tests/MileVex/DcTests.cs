/*
 * xUnit tests that drive the WCFUtil request helpers and the REST sign-in against a
 * LoopbackHttpServer. Each test starts the server with a handler lambda that gets the
 * HttpListenerContext of every request, then points an HttpClient or the sign-in at the server's
 * URL or port. The two helpers are shared by those handlers: Leer takes the whole request body,
 * and Responder sends a status with a body. The handlers echo what they received into the reply,
 * so the assertions can check both what the client sent and how it read the answer.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using ProtoBuf;
using Selriro.MileVex.BrDc;
using Selriro.MileVex.BrDc.R;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Xunit;

namespace Selriro.Tests.MileVex
{
    public class DcTests
    {
        /// <summary>
        /// Sets the status before writing, because once the body starts going out HttpListener has
        /// sent the headers and the code can no longer change.
        /// </summary>
        private static void Responder(HttpListenerContext vioCtx, int vivnumStatus, byte[] vavbyt)
        {
            vioCtx.Response.StatusCode = vivnumStatus;
            vioCtx.Response.OutputStream.Write(vavbyt, 0, vavbyt.Length);
        }

        /// <summary>
        /// Copies the whole request body, so the handler can decode it in one piece.
        /// </summary>
        private static byte[] Leer(HttpListenerContext vioCtx)
        {
            var lms = new MemoryStream();
            vioCtx.Request.InputStream.CopyTo(lms);
            return lms.ToArray();
        }

        [Fact]
        public void FiltersGoAsProtobufAndTheReplyComesBackTyped()
        {
            // The handler replies with the filter count as the return code, and puts the
            // method-override header, code, kind and first value of the first filter into the key,
            // so that a single string shows the whole request.
            using (var lioServer = new LoopbackHttpServer(c =>
            {
                DcFlt[] laoFlts = Serializer.Deserialize<DcFlt[]>(new MemoryStream(Leer(c)));
                var lms = new MemoryStream();
                Serializer.Serialize(lms, new KIOInfoDcBr { ivnumReturnCode = laoFlts.Length, ivcodKey = c.Request.Headers["X-HTTP-Method-Override"] + " " + laoFlts[0].ivcod + " " + laoFlts[0].ieTipoDcFlt + " " + laoFlts[0].avstr[0] });
                Responder(c, 200, lms.ToArray());
            }))
            using (var lioClient = new HttpClient { BaseAddress = new Uri(lioServer.ivstrUrl) })
            {
                var lioFlt = new FltNumero("peso", "Peso", ePopularidadFlt.Alta) { ivval = 2.5 };
                // A number filter "peso" set to 2.5 goes out as NumIgual with the value "2.5". The
                // message is built as a POST, but the test expects the server to see the override
                // header "GET".
                var lio = (KIOInfoDcBr)WCFUtil.ProcesarVRequest<KIOInfoDcBr>(lioClient, new HttpRequestMessage(HttpMethod.Post, "v"), new[] { lioFlt.ioDcFlt });
                Assert.Equal(1, lio.ivnumReturnCode);
                Assert.Equal("GET peso NumIgual 2.5", lio.ivcodKey);
            }
        }

        [Fact]
        public void ReportRequestContractsRoundTrip()
        {
            // Echo server: the reply is the request body, so deserializing it as BrDcRInfo shows
            // exactly what ProcesarRRequest sent.
            using (var lioServer = new LoopbackHttpServer(c => Responder(c, 200, Leer(c))))
            using (var lioClient = new HttpClient { BaseAddress = new Uri(lioServer.ivstrUrl) })
            {
                // The condition's value is the text "TRUE", and the test expects it to arrive as
                // the boolean ivbln set to true.
                var lioVar = new DcVariable("ivvalPeso", eTipoDcVariable.Avg) { aoCondiciones = new[] { new DcVariableCondicion("ivblnOk", eTipoDcVariableCondicion.Igual, "TRUE") } };
                // A filter nested inside another checks that nesting survives the trip, along with
                // the string array.
                var lioFlt = new DcFlt { ivcod = "cod", ieTipoDcFlt = eTipoDcFlt.ArrayString, avstr = new[] { "a", "b" }, aoDcFlts = new[] { new DcFlt { ivcod = "sub", ieTipoDcFlt = eTipoDcFlt.Bit } } };
                byte[] lavbyt = WCFUtil.ProcesarRRequest(lioClient, new HttpRequestMessage(HttpMethod.Post, "r"), new[] { lioFlt },
                    new[] { new DcNivel("ivcodLote") { ieDcNivelDtmGrouping = eDcNivelDtmGrouping.Mes } }, new[] { lioVar });

                BrDcRInfo lio = Serializer.Deserialize<BrDcRInfo>(new MemoryStream(lavbyt));
                Assert.Equal(new[] { "a", "b" }, lio.aoDcFlts[0].avstr);
                Assert.Equal(eTipoDcFlt.Bit, lio.aoDcFlts[0].aoDcFlts[0].ieTipoDcFlt);
                Assert.Equal(eDcNivelDtmGrouping.Mes, lio.aoDcNiveles[0].ieDcNivelDtmGrouping);
                Assert.Equal(eTipoDcVariable.Avg, lio.aoDcVariables[0].ieTipoDcVariable);
                Assert.True(lio.aoDcVariables[0].aoCondiciones[0].ivbln);
            }
        }

        [Fact]
        public void FailedRepliesMapToTheirExceptions()
        {
            using (var lioServer = new LoopbackHttpServer(c =>
            {
                // The request path carries the reply: "/403/x%20ClientCertNotFound" gives status
                // 403 and the body "x ClientCertNotFound" once unescaped.
                string[] lavstr = c.Request.Url.AbsolutePath.Trim('/').Split('/');
                Responder(c, int.Parse(lavstr[0]), Encoding.UTF8.GetBytes(Uri.UnescapeDataString(lavstr[1])));
            }))
            using (var lioClient = new HttpClient { BaseAddress = new Uri(lioServer.ivstrUrl) })
            {
                // Sends a request with no filters to the given path and returns whatever exception
                // ProcesarVRequest throws.
                Func<string, Exception> Pedir = vivstr => Assert.ThrowsAny<Exception>(() =>
                    WCFUtil.ProcesarVRequest<KIOInfoDcBr>(lioClient, new HttpRequestMessage(HttpMethod.Post, vivstr), null));
                // For 403 and 405, the body text picks the exception type, and
                // "ClientCertNotFound" counts even with text before it. The other statuses are
                // checked only by their message.
                Assert.IsType<DcClientCertNotFoundException>(Pedir("403/x ClientCertNotFound"));
                Assert.IsType<DcCyladorCACertNotInstalledException>(Pedir("403/Client Certificate Required"));
                Assert.IsType<DcNumCnnInexistenteException>(Pedir("405/NumCnnInexistente"));
                Assert.IsType<DcClientForbiddenException>(Pedir("405/ClientForbidden"));
                Assert.Contains("Server Error [boom]", Pedir("500/boom").Message);
                Assert.Contains("not found", Pedir("404/x").Message);
                Assert.Contains("Unauthorized", Pedir("401/x").Message);
            }
        }

        [Fact]
        public void RestLoginAcceptsOnlyTheCredentialsTheSignInServiceTakes()
        {
            // Keeps the last request body, so the test can check the JSON the sign-in sent.
            string lvstrBody = null;
            using (var lioServer = new LoopbackHttpServer(c =>
            {
                lvstrBody = Encoding.UTF8.GetString(Leer(c));
                // Only the path "/auth" with a body holding exactly this user and password gets
                // 200; every other request gets 401.
                c.Response.StatusCode = c.Request.Url.AbsolutePath == "/auth" && lvstrBody.Contains("\"user\":\"ana\",\"password\":\"clave\"") ? 200 : 401;
            }))
            {
                // The port comes from the loopback server and the search context is used as the
                // request path.
                var lioCfg = new AuthenticationCfg
                {
                    ieTipoAutenticacionUsua = (int)eTipoAutenticacionUsua.REST,
                    ivnumPort = lioServer.ivnumPort,
                    ivstrSearchContext = "/auth",
                    ivstrAttribute = "app:spac",
                };
                // The first server can't be reached; the sign-in goes on to the next one.
                lioCfg.avstrServer.Add("127.0.0.2");
                lioCfg.avstrServer.Add("127.0.0.1");
                var lioAuth = new Selriro.MileVex.BrDc.AuthenticationManager(lioCfg);
                // Three sign-ins in a row: each must give its connection back.
                for (int i = 0; i < 3; i++) Assert.True(lioAuth.Login("ana", "clave"));
                // The attribute "app:spac" goes out as a third JSON field, "app":"spac", after
                // user and password.
                Assert.Equal("{\"user\":\"ana\",\"password\":\"clave\",\"app\":\"spac\"}", lvstrBody);
                Assert.False(lioAuth.Login("ana", "mala"));
                // A quote inside the password is escaped in the JSON, so the body no longer
                // contains the accepted text and the sign-in fails.
                Assert.False(lioAuth.Login("ana", "cla\"ve"));
                Assert.Equal("{\"user\":\"ana\",\"password\":\"cla\\\"ve\",\"app\":\"spac\"}", lvstrBody);
            }
        }
    }
}
