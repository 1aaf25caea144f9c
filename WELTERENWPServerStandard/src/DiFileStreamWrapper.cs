/*
 * Downloads and uploads files over a streamed, MTOM-encoded WCF channel secured at the transport
 * level, using a site id and password. DownloadFile first asks a DiFileTransferWrapper built on
 * the same base URI for the file list. It then requests the first file and returns its stream
 * wrapped in an XmlReader, or returns null when the list is null or empty. UploadFile sends a
 * stream supplied by the caller. SiteId and Password must be set before either call, because every
 * request, including the file-list lookup, carries them as credentials.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;
using WELTEREN.WPServer.Standard.web.nbcservices.DIService;

namespace WELTEREN.WPServer.Standard
{
    public sealed class DiFileStreamWrapper : ServiceProxyHelper<FileStreamingServiceClient, IFileStreamingService>
    {
        /// <summary>
        /// Base service address, kept so GetFileList can reach the FileTransfer service at the same
        /// base.
        /// </summary>
        private readonly Uri _uri;

        public int SiteId { get; set; }
        public string Password { get; set; }

        //---------------------
        // File Download
        //---------------------
        public DiFileStreamWrapper(Uri uri, int Timeout)
        {
            _uri = uri;

            // Streamed transfer with MTOM avoids buffering whole files in one message. Timeout is
            // read as minutes, so Timeout 5 gives TimeSpan(0, 5, 0), a five-minute send timeout.
            var httpBinding = new BasicHttpBinding
                {
                    Security = { Mode = BasicHttpSecurityMode.Transport },
                    TransferMode = TransferMode.Streamed,
                    MessageEncoding = WSMessageEncoding.Mtom,
                    SendTimeout = new TimeSpan(0, Timeout, 0)
                };

            // The stream endpoint is formed by combining the base address text with "FileStream".
            var endpointUri = new Uri(Path.Combine(_uri.ToString(), "FileStream"));
            var endpoint = new EndpointAddress(endpointUri.ToString());

            Proxy = new FileStreamingServiceClient(httpBinding, endpoint);
        }

        public XmlReader DownloadFile()
        {
            var sourceFiles = GetFileList();

            // With no listed files there is nothing to download, so the caller gets null instead
            // of a reader.
            if (sourceFiles == null || sourceFiles.Count() == 0)
            {
                return null;
            }

            // Only the first file in the returned list is requested.
            var request = new DownloadFileRequest
                               {
                                   Credentials = new Credentials
                                                     {
                                                         SiteId = SiteId,
                                                         Password = Password
                                                     },
                                   FileMetadata = new FileMetadata
                                                      {
                                                          Filename = sourceFiles[0].Filename
                                                      }
                               };

            DownloadFileResponse response = ((IFileStreamingService)Proxy).DownloadFile(request);

            // CloseInput makes disposing the reader also close the response stream, so the caller
            // must dispose the reader to release the transfer.
            return XmlReader.Create(response.TransferStream, new XmlReaderSettings { CloseInput = true });
        }

        //---------------------
        // File Upload
        //---------------------
        public void UploadFile(Stream stream)
        {
            // The caller's stream is sent as the request's transfer stream, together with the same
            // credentials used for downloads.
            var request = new UploadFileRequest
                              {
                                  Credentials = new Credentials
                                                    {
                                                        SiteId = SiteId,
                                                        Password = Password
                                                    },
                                  TransferStream = stream
                              };

            ((IFileStreamingService)Proxy).UploadFile(request);
        }

        //---------------------
        // Private Methods
        //---------------------
        private FileMetadata[] GetFileList()
        {
            // The transfer wrapper is disposed after the single call, which closes or aborts its
            // channel through ServiceProxyHelper.Dispose.
            using (var diFileTransfer = new DiFileTransferWrapper(_uri))
            {
                var credentials = new Credentials
                                      {
                                          SiteId = SiteId,
                                          Password = Password
                                      };

                var response = diFileTransfer.GetFileList(credentials);

                return response;
            }
        }
    }
}
