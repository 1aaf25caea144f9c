/*
 * Declares a late-bound COM contract for an HTTP-style exchange. SetConnection, the set-only
 * ContentType and UserAgent properties and AddHeader configure the request before Send. Receive,
 * Response and LastError then report the outcome.
 */
using System;
using System.Web;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("8D0DC260-2EED-46CA-95C9-87A123BF5777")]
    public interface IWebRequest
    {
        /// <summary>
        /// The optional method parameter defaults to "POST", and the default is exported to the
        /// type library, so COM callers may omit it.
        /// </summary>
        [DispId(1)]
        bool Send(string sendData, string method = "POST");

        [DispId(2)]
        void SetConnection(string server, int timeOut);

        [DispId(3)]
        string ContentType { set; }

        [DispId(4)]
        void AddHeader(string name, string value);

        [DispId(5)]
        string Response { get; }

        [DispId(6)]
        string LastError { get; }

        [DispId(7)]
        int Receive();

        [DispId(8)]
        string UserAgent { set; }

    }

}
