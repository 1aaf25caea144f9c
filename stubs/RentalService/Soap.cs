// Stand-in plumbing shared by stubs/RentalService and stubs/DIService (the outside SOAP services that 007's
// WCF clients call; DIService links this file): an https listener on 127.0.0.1 that takes SOAP 1.1
// envelopes as BasicHttpBinding sends them, text/xml or MTOM (multipart/related, XOP parts resolved), and
// answers in the encoding of the request.
//
//   dotnet <StandIn>.dll <port> <cert.pem> <key.pem> ...
//
// The certificate and key are PEM files, e.g. made by
//   openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -keyout key.pem -out cert.pem
// which a Mono client trusts through its own store (cert-sync --user cert.pem) or a validation callback.
//
// Mono's MTOM writer puts the MIME headers at the top of the body and leaves the boundary out of the HTTP
// Content-Type; its reader reads the MIME headers from the body, drops the line ends of a part, and reads
// the part as ASCII. So an MTOM answer carries its MIME headers both in the HTTP Content-Type and as the
// preamble of the body (which MIME readers skip), is one line of ASCII XML (other characters and line
// ends as character references), and carries binary content inline as base64, which MTOM allows.
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace SoapStandIn;

/// <summary>A SOAP request: the action (SOAPAction header), the address path, the header and body elements.</summary>
public record SoapRequest(string Action, string Path, XElement Header, XElement Body)
{
    /// <summary>The operation: the last segment of the action.</summary>
    public string Operation => Action.Substring(Action.LastIndexOf('/') + 1);
    /// <summary>The text of the first element of this local name in the header or body, ignoring namespaces.</summary>
    public string Get(string name) => Find(name)?.Value;
    public XElement Find(string name) =>
        (Header?.Descendants() ?? []).Concat(Body.Descendants()).FirstOrDefault(e => e.Name.LocalName == name);
}

/// <summary>A fault the handler throws: sent back as a SOAP fault with this detail (HTTP 500).</summary>
public class SoapFault(string message, XElement detail = null) : Exception(message)
{
    public XElement Detail { get; } = detail;
}

public static class Soap
{
    public static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
    public static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
    static readonly XNamespace Xop = "http://www.w3.org/2004/08/xop/include";

    /// <summary>Serves the handler on 127.0.0.1:port over https until stopped.</summary>
    public static void Run(string[] args, Func<SoapRequest, (XElement[] Header, XElement[] Body)> handle)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var cert = X509Certificate2.CreateFromPemFile(args[1], args[2]);
        builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, int.Parse(args[0]), l => l.UseHttps(cert)));
        var app = builder.Build();
        var gate = new object();
        app.Run(async ctx =>
        {
            var ms = new MemoryStream();
            await ctx.Request.Body.CopyToAsync(ms);
            bool mtom = (ctx.Request.ContentType ?? "").StartsWith("multipart/related", StringComparison.OrdinalIgnoreCase);
            XElement[] header = [], body;
            try
            {
                var env = Parse(ms.ToArray(), ctx.Request.ContentType ?? "", mtom);
                var request = new SoapRequest(ctx.Request.Headers["SOAPAction"].ToString().Trim('"'), ctx.Request.Path,
                    env.Element(Env + "Header"), env.Element(Env + "Body"));
                lock (gate)
                    (header, body) = handle(request);
                Console.WriteLine($"{request.Path} {request.Operation}: ok");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{ctx.Request.Path}: fault: {ex.Message}");
                ctx.Response.StatusCode = 500;
                body = [new XElement(Env + "Fault", new XElement("faultcode", ex is SoapFault ? "s:Client" : "s:Server"),
                    new XElement("faultstring", ex.Message), (ex as SoapFault)?.Detail is { } d ? new XElement("detail", d) : null)];
            }
            await Write(ctx.Response, mtom, new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Env),
                header.Length > 0 ? new XElement(Env + "Header", header) : null, new XElement(Env + "Body", body)));
        });
        app.Run();
    }

    static string Param(string headers, string name) =>
        Regex.Match(headers, name + @"=""?<?([^"";>\r\n]+)", RegexOptions.IgnoreCase) is { Success: true } m ? m.Groups[1].Value : null;

    /// <summary>The envelope of a text/xml or MTOM body; XOP includes are replaced by their part in base64.</summary>
    static XElement Parse(byte[] body, string contentType, bool mtom)
    {
        if (!mtom)
            return XElement.Load(new MemoryStream(body));
        // Latin-1 keeps every byte as one char, so binary parts survive the split.
        string text = Encoding.Latin1.GetString(body);
        string preamble = text.StartsWith("--") ? "" : text.Substring(0, text.IndexOf("\r\n\r\n") + 2);
        string boundary = Param(contentType, "boundary") ?? Param(preamble, "boundary");
        string start = Param(contentType, "start") ?? Param(preamble, "start");
        var parts = new Dictionary<string, byte[]>();
        string root = null;
        foreach (string part in text.Split("--" + boundary).Skip(1).TakeWhile(p => !p.StartsWith("--")))
        {
            int end = part.IndexOf("\r\n\r\n");
            string head = part.Substring(0, end), content = part.Substring(end + 4, part.Length - end - 6);
            string id = Regex.Match(head, @"Content-ID:\s*<?([^>\r\n]+)", RegexOptions.IgnoreCase).Groups[1].Value;
            parts[id] = Regex.IsMatch(head, @"Content-Transfer-Encoding:\s*base64", RegexOptions.IgnoreCase)
                ? Convert.FromBase64String(content) : Encoding.Latin1.GetBytes(content);
            root ??= id;
        }
        var env = XElement.Load(new MemoryStream(parts[start ?? root]));
        foreach (var include in env.Descendants(Xop + "Include").ToList())
            include.ReplaceWith(Convert.ToBase64String(parts[Uri.UnescapeDataString(include.Attribute("href").Value.Substring(4))]));
        return env;
    }

    static async Task Write(HttpResponse response, bool mtom, XElement envelope)
    {
        var ms = new MemoryStream();
        using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = Encoding.ASCII, OmitXmlDeclaration = true }))
            envelope.WriteTo(w);
        string xml = Encoding.ASCII.GetString(ms.ToArray()).Replace("\r", "&#xD;").Replace("\n", "&#xA;");
        if (!mtom)
        {
            response.ContentType = "text/xml; charset=utf-8";
            await response.WriteAsync(xml);
            return;
        }
        string boundary = "uuid:" + Guid.NewGuid(), type = $"multipart/related; type=\"application/xop+xml\"; boundary=\"{boundary}\"; start=\"<root>\"; start-info=\"text/xml\"";
        response.ContentType = type;
        await response.WriteAsync($"MIME-Version: 1.0\r\nContent-Type: {type}\r\n\r\n--{boundary}\r\nContent-ID: <root>\r\n" +
            $"Content-Transfer-Encoding: 8bit\r\nContent-Type: application/xop+xml; charset=utf-8; type=\"text/xml\"\r\n\r\n{xml}\r\n--{boundary}--\r\n");
    }

    /// <summary>An element of a data contract or message part: null values are left out; true/false, decimals
    /// and dates as DataContractSerializer writes them, byte[] as base64, elements as children.</summary>
    public static XElement E(XName name, object value) => value switch
    {
        null => null,
        bool b => new XElement(name, b ? "true" : "false"),
        DateTime d => new XElement(name, d.ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF")),
        byte[] bytes => new XElement(name, Convert.ToBase64String(bytes)),
        IFormattable f => new XElement(name, f.ToString(null, System.Globalization.CultureInfo.InvariantCulture)),
        _ => new XElement(name, value),
    };

    /// <summary>The members of a data contract object in the contract's namespace, in DataContractSerializer's
    /// order (by name; no member here has an Order).</summary>
    public static XElement[] Members(XNamespace contract, params (string Member, object Value)[] members) =>
        members.OrderBy(m => m.Member, StringComparer.Ordinal).Select(m => E(contract + m.Member, m.Value)).ToArray();
}
