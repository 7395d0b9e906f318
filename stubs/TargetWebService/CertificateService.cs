// Stand-in for the target's certificate web service: an HTTP listener on loopback that keeps a
// certificate list in memory and answers certmgt/info, certmgt/upload and certmgt/remove.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace TargetWebService
{
    public class CertificateService : IDisposable
    {
        private const int InvalidCertificateFile = -225785;
        private const int InvalidFilesPosted = -225790;
        private const int InvalidCertificateID = -225792;

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<ServiceCertificate> _certificates = new List<ServiceCertificate>();
        private readonly Thread _thread;
        private HttpStatusCode? _failWith;
        private int _nextId;

        public CertificateService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            HostAndPort = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://" + HostAndPort + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>The host and port to give the item as its target host.</summary>
        public string HostAndPort { get; }

        public void Add(ServiceCertificate certificate)
        {
            lock (_certificates)
                _certificates.Add(certificate);
        }

        public ServiceCertificate[] Certificates
        {
            get { lock (_certificates) return _certificates.ToArray(); }
        }

        /// <summary>Answers every request with this status (for tests of failing targets).</summary>
        public void FailWith(HttpStatusCode status)
        {
            _failWith = status;
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    try
                    {
                        Answer(context);
                    }
                    catch (Exception)
                    {
                        context.Response.StatusCode = 500;
                    }
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // A client that went away, or a listener closed while answering.
                    context.Response.Abort();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            if (_failWith.HasValue)
            {
                context.Response.StatusCode = (int)_failWith.Value;
                return;
            }

            byte[] body;
            using (var buffer = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }

            XElement answer;
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            if (path == "certmgt/info" && context.Request.HttpMethod == "GET")
                answer = Info();
            else if (path == "certmgt/upload" && context.Request.HttpMethod == "POST")
                answer = new XElement("upload", new XAttribute("status", Upload(context.Request.ContentType, body)));
            else if (path == "certmgt/remove" && context.Request.HttpMethod == "POST")
                answer = new XElement("remove", new XAttribute("status", Remove(XElement.Parse(Encoding.UTF8.GetString(body)))));
            else
            {
                context.Response.StatusCode = 404;
                return;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
            context.Response.ContentType = "text/xml; charset=UTF-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private XElement Info()
        {
            return new XElement("certificates", Certificates.Select(c => new XElement("certificate",
                new XAttribute("certID", c.ID),
                new XAttribute("type", c.Type),
                new XAttribute("notBefore", XmlConvert.ToString(c.NotBefore, XmlDateTimeSerializationMode.Utc)),
                new XAttribute("notAfter", XmlConvert.ToString(c.NotAfter, XmlDateTimeSerializationMode.Utc)),
                new XAttribute("version", c.Version),
                new XAttribute("serialNumber", c.SerialNumber ?? c.ID),
                c.SignatureType == null ? null : new XAttribute("signatureType", c.SignatureType),
                new XAttribute("builtIn", c.BuiltIn ? "yes" : "no"),
                new XElement("subject", new XElement("cn", c.SubjectCN)),
                new XElement("issuer", new XElement("cn", c.IssuerCN)))));
        }

        private int Upload(string contentType, byte[] body)
        {
            string boundary = contentType.Substring(contentType.IndexOf("boundary=", StringComparison.Ordinal) + 9).Trim('"');
            var parts = new Dictionary<string, byte[]>();
            // A delimiter is CRLF, "--" and the boundary; the first one may open the body.
            foreach (string part in ("\r\n" + Latin1.GetString(body)).Split(new[] { "\r\n--" + boundary }, StringSplitOptions.None))
            {
                int headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (headerEnd < 0)
                    continue;
                string headers = part.Substring(0, headerEnd);
                int nameAt = headers.IndexOf("name=\"", StringComparison.Ordinal);
                if (nameAt < 0)
                    continue;
                string name = headers.Substring(nameAt + 6, headers.IndexOf('"', nameAt + 6) - nameAt - 6);
                parts[name] = Latin1.GetBytes(part.Substring(headerEnd + 4));
            }

            byte[] requestPart, certificatePart, keyPart = null;
            if (!parts.TryGetValue("request", out requestPart))
                return InvalidFilesPosted;
            XElement request = XElement.Parse(Encoding.UTF8.GetString(requestPart));
            XElement privateKey = request.Element("private");
            if (!parts.TryGetValue((string)request.Attribute("certfile") ?? string.Empty, out certificatePart)
                || (privateKey != null && !parts.TryGetValue((string)privateKey.Attribute("keyfile") ?? string.Empty, out keyPart)))
                return InvalidFilesPosted;

            X509Certificate2 certificate;
            try
            {
                certificate = new X509Certificate2(certificatePart);
            }
            catch (CryptographicException)
            {
                return InvalidCertificateFile;
            }

            Add(new ServiceCertificate
            {
                ID = "u" + Interlocked.Increment(ref _nextId),
                Type = keyPart != null ? "client" : "ca",
                SubjectCN = certificate.GetNameInfo(X509NameType.SimpleName, false),
                IssuerCN = certificate.GetNameInfo(X509NameType.SimpleName, true),
                NotBefore = certificate.NotBefore.ToUniversalTime(),
                NotAfter = certificate.NotAfter.ToUniversalTime(),
                SerialNumber = certificate.SerialNumber,
                Version = certificate.Version,
                SignatureType = certificate.SignatureAlgorithm.FriendlyName
            });
            return 0;
        }

        private int Remove(XElement request)
        {
            string id = (string)request.Attribute("certID");
            lock (_certificates)
            {
                int removed = _certificates.RemoveAll(c => c.ID == id && !c.BuiltIn);
                return removed > 0 ? 0 : InvalidCertificateID;
            }
        }
    }
}
