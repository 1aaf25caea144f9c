// Stand-in for the distributor's file service DIService (https, MTOM), which cannot be had here: the file
// list, upload and download that 007's DiFileTransferWrapper and DiFileStreamWrapper call (actions, header
// and body parts, data contracts as their WCF clients send and read them), over a folder.
//
//   dotnet DIService.dll <port> <cert.pem> <key.pem> <folder> <siteId>=<password> ...
//
// The service's address is https://127.0.0.1:<port>/<anything>/; the wrappers add FileTransfer (GetFileList,
// text/xml) and FileStream (UploadFile, DownloadFile, MTOM). A site's files are kept in <folder>/<siteId>: an
// upload is saved there under the time it arrived (yyyyMMddHHmmssfff.xml), the list names the files in that
// order, a download sends one back. Credentials that name no site given on the command line, or the wrong
// password, get a SenderFault, as does a download of a file that is not there.
using System.Xml.Linq;
using SoapStandIn;
using static SoapStandIn.Soap;

namespace DIServiceStandIn;

static class Program
{
    static readonly XNamespace C = "http://web.fileexchange.example/diservice/contract", T = "http://web.nbcservices.example/diservice/types",
        F = "http://web.fileexchange.example/diservice/types";
    static string folder;
    static Dictionary<string, string> sites;

    static void Main(string[] args)
    {
        folder = args[3];
        sites = args.Skip(4).Select(a => a.Split('=', 2)).ToDictionary(a => a[0], a => a[1]);
        Run(args, Handle);
    }

    /// <summary>A SenderFault, named as its data contract is (Mono's client matches a fault's detail to the
    /// operation's fault contracts by the detail type's data contract, not by the FaultContract's name).</summary>
    static SoapFault Fault(string message) => new(message, new XElement(F + "SenderFault", E(F + "Timestamp", DateTime.Now), E(F + "Message", message)));

    static (XElement[], XElement[]) Handle(SoapRequest r)
    {
        string site = r.Get("SiteId") ?? "";
        if (!sites.TryGetValue(site, out var password) || password != r.Get("Password"))
            throw Fault("Site " + site + " is unknown or its password is wrong");
        string dir = Path.Combine(folder, site);
        Directory.CreateDirectory(dir);
        switch (r.Operation)
        {
            case "GetFileList":
                return ([], [new XElement(C + "FileMetadatas", Directory.GetFiles(dir).Order(StringComparer.Ordinal)
                    .Select(f => new XElement(T + "FileMetadata", new XElement(T + "Filename", Path.GetFileName(f)))))]);
            case "UploadFile":
                string name = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                for (int n = 1; File.Exists(Path.Combine(dir, name + ".xml")); n++)
                    name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + n;
                File.WriteAllBytes(Path.Combine(dir, name + ".xml"), Convert.FromBase64String(r.Get("TransferStream") ?? ""));
                return ([], []);
            case "DownloadFile":
                string file = Path.Combine(dir, Path.GetFileName(r.Get("Filename") ?? ""));
                if (!File.Exists(file))
                    throw Fault("No file " + r.Get("Filename"));
                return ([new XElement(C + "FileMetadata", new XElement(T + "Filename", Path.GetFileName(file)))],
                    [E(C + "TransferStream", File.ReadAllBytes(file))]);
        }
        throw new SoapFault("The action " + r.Action + " is not an operation of this service");
    }
}
