/*
 * On construction it finds a free loopback port, starts an HttpListener with a prefix on that
 * port, and starts one background thread. Serve takes one request at a time. It pulls out the
 * SOAPAction and the single body element, passes both to the callback, and wraps the callback's
 * element or a fault in an envelope for the response. Dispose stops the listener, which makes the
 * blocked GetContext throw and ends the thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Program.Tests.CommonInternet
{
    /// <summary>
    /// A small SOAP 1.1 service of the tests' own on 127.0.0.1: it hands each request's action and
    /// body element to the test, and answers with the response element the test builds from it
    /// (or a fault when the test throws).
    /// </summary>
    internal sealed class SoapStandIn : IDisposable
    {
        /// <summary>
        /// The SOAP 1.1 envelope namespace, used both to find the request body and to build the
        /// response envelope.
        /// </summary>
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener m_listener = new HttpListener();
        private readonly Func<string, XElement, XElement> m_answer;
        private readonly Thread m_thread;

        public SoapStandIn(Func<string, XElement, XElement> answer)
        {
            m_answer = answer;
            // Binding a TcpListener to port 0 lets the system choose a free port, which is read
            // and released before HttpListener takes it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/Service.asmx";
            // HttpListener prefixes must end in a slash; this one covers every path on the port,
            // including /Service.asmx.
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            // A background thread does not keep the process alive if the listener is never
            // disposed.
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        public string Url { get; private set; }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext blocks until a request arrives. It throws once Dispose stops the
                    // listener, and Serve then returns.
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                // A missing header gives an empty action, and the surrounding quotes SOAP 1.1 puts
                // on the value are trimmed.
                string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
                XElement request;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    // The body is expected to hold exactly one element, the operation's request
                    // element.
                    request = XDocument.Parse(reader.ReadToEnd()).Root.Element(Soap + "Body").Elements().Single();
                }

                XElement body;
                try
                {
                    body = m_answer(action, request);
                    context.Response.StatusCode = 200;
                }
                catch (Exception e)
                {
                    // Any exception from the callback becomes a SOAP fault with the exception's
                    // message as faultstring and status 500.
                    body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message));
                    context.Response.StatusCode = 500;
                }

                XElement envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName), new XElement(Soap + "Body", body));
                // XElement.ToString omits the XML declaration, so it is prepended before encoding
                // to UTF-8.
                byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting));
                context.Response.ContentType = "text/xml; charset=utf-8";
                // The length is set before writing, and closing the output stream completes the
                // response.
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
        }

        public void Dispose()
        {
            // Stop ends listening and unblocks Serve; Close then releases the listener.
            m_listener.Stop();
            m_listener.Close();
        }
    }
}
