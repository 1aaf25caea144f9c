using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Text;
using System.Security;

/** 
 * Simple SSL Transport.  This class provides a basic SSL transport class 
 * written in C# for compatibility with SED, with COM supported API calls.
 * This class is not meant to be a complete solution, but rather it should
 * be used as reference for writing similar classes.
*/
namespace WELTEREN.Utility
{
    /// <summary>
    /// COM clients locate this class by the fixed Guid and ProgId, so changing either breaks
    /// existing registrations. The _c methods return 0 or an HRESULT instead of throwing.
    /// </summary>
    [Guid("35FDFD44-29E1-11E2-9095-FE6995A8DAF0")]
    [ProgId("WELTEREN.Utility.SimpleSslTransport")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class SimpleSslTransport : ISimpleNetworkTransport
    {
        // Private member variables
        private string _ServerName;
        private Int32 _PortNumber;
        private Int32 _Timeout;
        private Int32 _BufferSize;

        // Protected (i.e. not-visible to client) member variables
        protected TcpClient Client;
        protected SslStream RemoteServerStream;

        // Delegates
        private RemoteCertificateValidationCallback CertValidation;

        // Public member variables (i.e. getters/setters)

        public string ServerName
        {
            get { return _ServerName; }
            set 
            { 
                _ServerName = value;

                // VersaCheck sends http:// and https:// prefixed server names,
                // but we don't need them.  Slice these off as necessary.  We're
                // probably missing old-skool unencrypted traffic if there is any.

                if (_ServerName.ToLower().StartsWith("http://"))
                {
                    _ServerName = _ServerName.Substring(7);
                }
                if (_ServerName.ToLower().StartsWith("https://"))
                {
                    _ServerName = _ServerName.Substring(8);
                }
            }
        }
        
        public Int32 PortNumber
        {
            get { return _PortNumber; }
            set { _PortNumber = value; }
        }
        
        public Int32 Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; }
        }

        public Int32 BufferSize
        {
            get { return _BufferSize; }
            set { _BufferSize = value; }
        }
                
        // Constructor
        public SimpleSslTransport() :
            base()
        {
            // Default settings
            _ServerName = "127.0.0.1";
            // Defaults are port 80, a timeout of 10 000 ms and a 4096-byte receive buffer.
            _PortNumber = 80;
            _Timeout = 10 * 1000;
            _BufferSize = 4096;

            // Validate the remote server cert.
            CertValidation = new RemoteCertificateValidationCallback(NoCertificateValidation);
        }

        // Methods callable from COM
        public string GetServerName_c()
        {
            return ServerName;
        }

        public void SetServerName_c(string Name)
        {
            ServerName = Name;
        }

        public Int32 GetPortNumber_c()
        {
            return PortNumber;
        }

        public void SetPortNumber_c(Int32 PortNumber_)
        {
            PortNumber = PortNumber_;
        }

        public Int32 GetTimeout_c()
        {
            return Timeout;
        }

        public void SetTimeout_c(Int32 Timeout_)
        {
            Timeout = Timeout_;
        }

        public Int32 GetBufferSize_c()
        {
            return BufferSize;
        }

        public void SetBufferSize_c(Int32 Size)
        {
            BufferSize = Size;
        }

        /// <summary>
        /// Each wrapper returns 0 on success or the HRESULT that matches the caught exception.
        /// </summary>
        public Int32 WriteString_c(string MessageToSend)
        {
            try
            {
                WriteString(MessageToSend);
                return 0;
            }
            catch (Exception ex)
            {
                return Marshal.GetHRForException(ex);
            }
        }

        public Int32 WriteData_c(byte[] DataToSend)
        {
            try
            {
                WriteData(DataToSend);
                return 0;
            }
            catch (Exception ex)
            {
                return Marshal.GetHRForException(ex);
            }
        }

        public Int32 ReadString_c([In, Out] ref string ReceivedMessage)
        {
            try
            {
                ReceivedMessage = ReadString();
                return 0;
            }
            catch (Exception ex)
            {
                return Marshal.GetHRForException(ex);
            }
        }

        public Int32 ReadData_c([In, Out] ref byte[] ReceivedData)
        {
            try
            {
                ReceivedData = ReadData();
                return 0;
            }
            catch (Exception ex)
            {
                return Marshal.GetHRForException(ex);
            }
        }

        /// <summary>
        /// The bool is inverted so that 0 means open, in line with the 0-on-success convention of
        /// the other wrappers.
        /// </summary>
        public Int32 IsOpen_c()
        {
            try
            {
                if (IsOpen())
                {
                    return 0;
                }
                return 1;
            }

            catch (Exception ex)
            {
                return Marshal.GetHRForException(ex);
            }
        }

        public Int32 Close_c()
        {
            try
            {
                Close();
                return 0;
            }
            catch (Exception ex)
            {
                return Marshal.GetHRForException(ex);
            }
        }

        public Int32 Open_c()
        {
            try
            {
                Open();
                return 0;
            }
            catch (Exception ex)
            {
                Close();
                return Marshal.GetHRForException(ex);
            }
        }

        // Methods
        public void WriteString(string MessageToSend)
        {
            // ASCII encoding turns every non-ASCII character into '?'.
            byte[] DataToSend = Encoding.ASCII.GetBytes(MessageToSend);
            WriteData(DataToSend);
        }

        public void WriteData(byte[] DataToSend)
        {
            // Calling this before Open throws, because the stream is still null.
            RemoteServerStream.WriteTimeout = _Timeout;
            RemoteServerStream.Write(DataToSend, 0, DataToSend.Length);
        }

        public string ReadString()
        {
            RemoteServerStream.ReadTimeout = _Timeout;

            // Create the buffer and fill it
            byte[] ReceiveBuffer = new byte[_BufferSize];
            // A single Read fills at most _BufferSize bytes and may return fewer; nothing loops to
            // gather the rest.
            Int32 ReceivedBytes = RemoteServerStream.Read(ReceiveBuffer, 0, ReceiveBuffer.Length);

            // Check buffer overflow
            if (ReceivedBytes == ReceiveBuffer.Length && -1 != RemoteServerStream.ReadByte())
            {
                throw (new InternalBufferOverflowException("Internal buffer not large enough for received message"));
            }

            return Encoding.ASCII.GetString(ReceiveBuffer, 0, ReceivedBytes);
        }

        public byte[] ReadData()
        {
            RemoteServerStream.ReadTimeout = _Timeout;

            // Create the buffer and fill it
            byte[] ReceiveBuffer = new byte[_BufferSize];
            Int32 ReceivedBytes = RemoteServerStream.Read(ReceiveBuffer, 0, ReceiveBuffer.Length);

            // Check buffer overflow
            if (ReceivedBytes == ReceiveBuffer.Length && -1 != RemoteServerStream.ReadByte())
            {
                throw (new InternalBufferOverflowException("Internal buffer not large enough for received message"));
            }

            // Only the bytes read are returned. For example, 10 bytes received into 4096
            // gives a 10-byte array.
            Array.Resize(ref ReceiveBuffer, ReceivedBytes);
            return ReceiveBuffer;
        }
        /// <summary>
        /// Closes the TCP connection with the SED head (or proxy).
        /// </summary>
        public void Close()
        {
            // Both fields are nulled, so calling this a second time does nothing.
            if (RemoteServerStream != null)
            {
                RemoteServerStream.Close();
                RemoteServerStream.Dispose();
                RemoteServerStream = null;
            }
            if (Client != null)
            {
                Client.Close();
                Client = null;
            }
        }

        public bool IsOpen()
        {
            return (null != RemoteServerStream);
        }

        public void Open()
        {
            // The connect runs synchronously and does not use _Timeout; only reads and writes do.
            Client = new TcpClient(_ServerName, _PortNumber);

            // Create the PEP-level network stream over our TCP/IP network
            RemoteServerStream = new SslStream(
                Client.GetStream(),
                false,
                CertValidation
            );

            // Authenticate
            RemoteServerStream.AuthenticateAsClient(_ServerName);

            // Validate.  At this point, the real work is done.  We should have
            // a non-null SslStream.
            if (!RemoteServerStream.IsAuthenticated)
            {
                throw (new AuthenticationException("Remote server could not be authenticated."));
            }
            if (!RemoteServerStream.IsEncrypted)
            {
                throw (new SecurityException("Could not establish an encrypted channel with remote server."));
            }
        }

        // Cert validator callback.  Accepts only remote server certs without policy errors.
        public virtual bool NoCertificateValidation(Object Sender, X509Certificate Cert, X509Chain TrustChain, SslPolicyErrors PolicyErrors)
        {
            // Accepts a certificate only when the chain and name checks report no errors.
            return PolicyErrors == SslPolicyErrors.None;
        }

        // Implement COM-friendly Close()
        public void Dispose()
        {
            Close();
        }
    }
}
