/*
 * Serves SOAP over HttpListener on a free loopback port, one request at a time on a background
 * thread. Each request's path is logged in Paths, and its body is decoded, with MTOM unpacked when
 * the content type is multipart/related. The first element of the SOAP body goes to Call, which
 * finds the handler method by that element's local name, deserializes each parameter from the
 * child element of the same name, invokes the method and wraps the result as
 * <operation>Response/<operation>Result. The reply is written as a plain or single-part MTOM
 * envelope to match the request, with status 500 and a SOAP fault when the call threw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Program.Tests.PritezaWebServices
{
    /// <summary>
    /// A small SOAP 1.1 service of the tests' own on 127.0.0.1 for the clients bound with
    /// BasicHttpBinding (plain or MTOM): it calls the handler's method named like the operation
    /// with the parameters read by the DataContractSerializer, and answers with its result written
    /// the same way, in MTOM when the call came in MTOM. An exception of the handler becomes a fault.
    /// </summary>
    internal sealed class WcfStandIn : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Xop = "http://www.w3.org/2004/08/xop/include";
        /// <summary>
        /// Latin-1 maps every byte value to a single char and back, so binary MIME parts survive
        /// being handled as strings.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        private readonly HttpListener m_listener = new HttpListener();
        private readonly object m_handler;

        public WcfStandIn(object handler)
        {
            m_handler = handler;
            // Binding port 0 finds a free port, and the probe is stopped before HttpListener takes
            // it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host = "http://127.0.0.1:" + port;
            m_listener.Prefixes.Add(Host + "/");
            m_listener.Start();
            // A background thread, so a listener left open never keeps the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Scheme, address and port, as the settings name a service host.
        /// </summary>
        public string Host { get; private set; }

        /// <summary>
        /// The path of each call, e.g. "/UpdateService.svc".
        /// </summary>
        public readonly List<string> Paths = new List<string>();

        private void Serve()
        {
            // Stop and Close in Dispose make GetContext throw, which ends this loop.
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                // Locked because the test thread may read Paths while this thread adds to it.
                lock (Paths)
                {
                    Paths.Add(context.Request.Url.AbsolutePath);
                }

                byte[] request;
                using (MemoryStream buffer = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(buffer);
                    request = buffer.ToArray();
                }

                string contentType = context.Request.Headers["Content-Type"] ?? "";
                bool mtom = contentType.StartsWith("multipart/related", StringComparison.OrdinalIgnoreCase);
                XElement operation = XDocument.Parse(mtom ? ReadMtom(request) : Encoding.UTF8.GetString(request))
                    .Root.Element(Soap + "Body").Elements().First();

                XElement body;
                try
                {
                    body = Call(operation);
                    context.Response.StatusCode = 200;
                }
                catch (Exception e)
                {
                    // method.Invoke wraps handler exceptions in TargetInvocationException, so the
                    // inner message is the one put into faultstring.
                    Exception cause = e is TargetInvocationException ? e.InnerException : e;
                    body = new XElement(Soap + "Fault", new XElement("faultcode", "s:Server"), new XElement("faultstring", cause.Message));
                    context.Response.StatusCode = 500;
                }

                string envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName), new XElement(Soap + "Body", body))
                    .ToString(SaveOptions.DisableFormatting);
                byte[] answer;
                if (mtom)
                {
                    // The answer is a single MIME part holding the envelope, and the start
                    // parameter names that part's Content-ID.
                    const string boundary = "uuid:stand-in";
                    context.Response.ContentType = "multipart/related; type=\"application/xop+xml\"; start=\"<http://tempuri.org/0>\"; boundary=\"" + boundary + "\"; start-info=\"text/xml\"";
                    answer = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-ID: <http://tempuri.org/0>\r\nContent-Transfer-Encoding: 8bit\r\n"
                        + "Content-Type: application/xop+xml;charset=utf-8;type=\"text/xml\"\r\n\r\n" + envelope + "\r\n--" + boundary + "--\r\n");
                }
                else
                {
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    answer = Encoding.UTF8.GetBytes(envelope);
                }

                // Setting the length before writing sends the body with a fixed length, and
                // closing the stream completes the response.
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.OutputStream.Close();
            }
        }

        /// <summary>
        /// The root part of an MTOM message, with each xop:Include replaced by its part in base64.
        /// </summary>
        private static string ReadMtom(byte[] message)
        {
            // If the text does not begin with a boundary line, the boundary line is taken as the
            // first line after a CRLF that starts with "--"; the +2 skips that CRLF.
            string text = Latin1.GetString(message);
            // Mono writes the message's MIME headers before the first boundary.
            int start = text.StartsWith("--", StringComparison.Ordinal) ? 0 : text.IndexOf("\r\n--", StringComparison.Ordinal) + 2;
            // The boundary keeps its leading "--". Splitting on it yields the preamble first,
            // which is skipped, and ends with a "--\r\n" piece that has no headers, which the
            // headersEnd check drops.
            string boundary = text.Substring(start, text.IndexOf("\r\n", start, StringComparison.Ordinal) - start);
            Dictionary<string, string> parts = new Dictionary<string, string>();
            string root = null;
            foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None).Skip(1))
            {
                int headersEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (headersEnd < 0)
                {
                    continue;
                }

                string headers = part.Substring(0, headersEnd);
                string content = part.Substring(headersEnd + 4);
                // Drops the CRLF that precedes the next boundary.
                content = content.Substring(0, content.Length - 2);
                string id = headers.Split('\n').Select(h => h.Trim()).First(h => h.StartsWith("Content-ID:", StringComparison.OrdinalIgnoreCase))
                    .Substring("Content-ID:".Length).Trim().Trim('<', '>');
                // The first part with headers is taken as the root XML part and decoded as UTF-8.
                // Later parts are kept, by Content-ID, as raw bytes in Latin-1 form.
                if (root == null)
                {
                    root = Encoding.UTF8.GetString(Latin1.GetBytes(content));
                }
                else
                {
                    parts[id] = content;
                }
            }

            XDocument document = XDocument.Parse(root);
            foreach (XElement include in document.Descendants(Xop + "Include").ToList())
            {
                // The href has the form cid:<escaped id>, so the prefix is cut and the id
                // unescaped to match the Content-ID key.
                string id = Uri.UnescapeDataString(((string)include.Attribute("href")).Substring("cid:".Length));
                // Putting base64 text in place of the include gives the DataContractSerializer a
                // byte array in its ordinary text form.
                include.Parent.Value = Convert.ToBase64String(Latin1.GetBytes(parts[id]));
            }

            return document.ToString();
        }

        private XElement Call(XElement operation)
        {
            string name = operation.Name.LocalName;
            XNamespace ns = operation.Name.Namespace;
            MethodInfo method = m_handler.GetType().GetMethod(name);
            if (method == null)
            {
                throw new InvalidOperationException("The stand-in has no operation " + name);
            }

            // Parameters are matched to child elements by local name only. A missing one becomes
            // the type's default, for example 0 for an int or null for a string.
            object[] arguments = method.GetParameters().Select(parameter =>
            {
                XElement argument = operation.Elements().FirstOrDefault(e => e.Name.LocalName == parameter.Name);
                if (argument == null)
                {
                    return parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null;
                }

                XmlReader reader = argument.CreateReader();
                reader.MoveToContent();
                // The serializer's root name and namespace are the parameter name and the
                // operation's namespace, which is how the argument element is named.
                return new DataContractSerializer(parameter.ParameterType, parameter.Name, ns.NamespaceName).ReadObject(reader);
            }).ToArray();

            object result = method.Invoke(m_handler, arguments);

            // A void method answers with an empty <operation>Response element; otherwise the
            // result is added as <operation>Result in the operation's namespace.
            XElement response = new XElement(ns + (name + "Response"));
            if (method.ReturnType != typeof(void))
            {
                XDocument written = new XDocument();
                using (XmlWriter writer = written.CreateWriter())
                {
                    new DataContractSerializer(method.ReturnType, name + "Result", ns.NamespaceName).WriteObject(writer, result);
                }
                response.Add(written.Root);
            }

            return response;
        }

        public void Dispose()
        {
            m_listener.Stop();
            m_listener.Close();
        }
    }
}
