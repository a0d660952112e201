// Test stand-in: a plain HTTP server on 127.0.0.1 (free port) that answers each request with the
// test's handler; it plays the data server and the sign-in service.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Selriro.Tests.MileVex
{
    internal sealed class LoopbackHttpServer : IDisposable
    {
        private readonly HttpListener mioListener = new HttpListener();
        public readonly int ivnumPort;

        public LoopbackHttpServer(Action<HttpListenerContext> vioHandler)
        {
            var lioTcp = new TcpListener(IPAddress.Loopback, 0);
            lioTcp.Start();
            ivnumPort = ((IPEndPoint)lioTcp.LocalEndpoint).Port;
            lioTcp.Stop();
            mioListener.Prefixes.Add("http://127.0.0.1:" + ivnumPort + "/");
            mioListener.Start();
            Task.Run(() =>
            {
                while (mioListener.IsListening)
                {
                    HttpListenerContext lioCtx;
                    try { lioCtx = mioListener.GetContext(); } catch (Exception) { return; }
                    try { vioHandler(lioCtx); } catch (Exception) { lioCtx.Response.StatusCode = 599; }
                    lioCtx.Response.Close();
                }
            });
        }

        public string ivstrUrl { get { return "http://127.0.0.1:" + ivnumPort + "/"; } }

        public void Dispose() { mioListener.Close(); }
    }
}
