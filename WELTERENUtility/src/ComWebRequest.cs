/*
 * Sends one HTTP request to a configured address and reads its reply, for COM callers.
 * SetConnection stores the address and timeout, ContentType, UserAgent and AddHeader shape the
 * request, Send creates it and writes the body, and Receive then reads the reply into Response.
 * Failures are not thrown: their message goes into LastError and the method returns false or -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace WELTEREN.Utility
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Utility.WebRequest")]
    [ComVisible(true)]
    [Guid("17FEF08C-AFC4-4AEF-9524-B6BA2FF4F6DF")]
    public class ComWebRequest : IWebRequest
    {
        private class WebHeader
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Kept across calls and never emptied, so each Send adds every header added so far.
        /// </summary>
        private readonly List<WebHeader> _header = new List<WebHeader>();

        public void SetConnection(string server, int timeOut)
        {
            _timeOut = timeOut;
            _server = server;
        
        }

        public void AddHeader(string name, string value)
        {
            _header.Add(new WebHeader { Name = name, Value = value });
        }

        public string ContentType
        {
            private get;
            set;
        }

        public string Response { get; private set; }

        public string LastError { get; private set; }


        public string UserAgent
        {
            private get;
            set;
        }
        private int _timeOut ;
        private string _server;
        private HttpWebRequest _request;

       
        /// <summary>
        /// Send data to TCP/IP
        /// </summary>
        /// <param name="sendData"></param>
        /// <param name="method"></param>
        /// <returns></returns>
        public bool Send(string sendData, string method="POST")
        {
            bool bResult = true;
            try
            {
                // Raises the process-wide limit on concurrent connections per host to 32, which
                // affects every request in the process, not just this one.
                ServicePointManager.DefaultConnectionLimit = 32;
                Uri uri = new Uri(_server);
                _request = (HttpWebRequest) WebRequest.Create(uri);
                _request.Method = method;
                // The same value, in milliseconds, limits both getting a connection or response
                // and each read or write on the streams.
                _request.Timeout = _timeOut;
                _request.ReadWriteTimeout = _timeOut;

                // Replaces the process-wide certificate callback with one that accepts a server
                // certificate only when there are no policy errors.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(AcceptAllCertifications);

                // The body is sent as UTF-8, and ContentLength counts bytes, not characters: "é"
                // is one character but 2 bytes.
                byte[] temp = Encoding.UTF8.GetBytes(sendData);
                _request.ContentLength = temp.Length;
                _request.ContentType = ContentType;
                _request.UserAgent = UserAgent;
                
                // add in the header info
                foreach (WebHeader header in _header)
                {
                    _request.Headers.Add(header.Name, header.Value);    
                }
                

                using (Stream streams = _request.GetRequestStream())
                {
                    streams.Write(temp, 0, temp.Length);
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                bResult = false;
            }
            return bResult;
        }
        /// <summary>
        /// receive data from TCP/IP
        /// </summary>
        /// <returns></returns>
        public int Receive()
        {
            // Returns -1 when Send has not created a request, when the reply has no stream, or on
            // any error; otherwise it returns the numeric HTTP status, such as 200. Error statuses
            // that make GetResponse throw also end as -1, with the message in LastError.
            int nStatus = -1;
            if (_request == null)
            {
                return nStatus;
            }
            try
            {
                Uri baseUri = new Uri(_server);
                using (HttpWebResponse response = (HttpWebResponse) _request.GetResponse())
                {
                    using(Stream stream = response.GetResponseStream())
                    {
                        if (stream == null)
                        {
                            LastError = "Error Getting Response Stream";
                            return nStatus;
                        }
                        using (StreamReader strm = new StreamReader(stream))
                        {
                            Response = strm.ReadToEnd();
                        }
                        nStatus = (int)response.StatusCode;
                    }
                }
            }
            catch(Exception ex)
            {
                LastError = ex.Message;
            }
            return nStatus;
        }
        
        private static bool AcceptAllCertifications(object sender, X509Certificate certification, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
