using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using WELTEREN.WPServer.Standard.web.nbcservices.DIService;

namespace WELTEREN.WPServer.Standard
{
    public sealed class DiFileTransferWrapper : ServiceProxyHelper<FileTransferServiceClient, IFileTransferService>

    {
        public DiFileTransferWrapper(Uri baseUri)
        {
            var httpBinding = new BasicHttpBinding();
            // Transport security requires an https endpoint.
            httpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            var endpointUri = new Uri(baseUri, "FileTransfer");
            var s = endpointUri.ToString();
            var endpoint = new EndpointAddress(endpointUri.ToString());

            Proxy = new FileTransferServiceClient(httpBinding, endpoint);
        }

        public FileMetadata[] GetFileList(Credentials credentials)
        {
            var request = new GetFileListRequest(credentials);
            GetFileListResponse response = Proxy.GetFileList(request);

            return response.FileMetadatas;
        }
    }
}
