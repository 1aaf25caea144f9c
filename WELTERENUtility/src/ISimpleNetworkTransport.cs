/*
 * Declares a late-bound COM contract for a network connection. Server name, port, timeout and
 * buffer size are exposed as Get and Set method pairs rather than properties. Open, Close and
 * IsOpen report through int return values.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("2E8C2F04-29E1-11E2-B033-FE6995A8DAF0")]
    public interface ISimpleNetworkTransport
    {
        [DispId(1)]
        string GetServerName_c();

        [DispId(2)]
        void SetServerName_c(string Name);

        [DispId(3)]
        int GetPortNumber_c();

        [DispId(4)]
        void SetPortNumber_c(int PortNumber_);

        [DispId(5)]
        int GetTimeout_c();

        [DispId(6)]
        void SetTimeout_c(int Timeout_);

        [DispId(7)]
        int GetBufferSize_c();

        [DispId(8)]
        void SetBufferSize_c(int Size);

        /// <summary>
        /// Both write methods return an int, as do the read methods below.
        /// </summary>
        [DispId(9)]
        int WriteString_c(string MessageToSend);

        [DispId(10)]
        int WriteData_c(byte[] DataToSend);

        /// <summary>
        /// The [In, Out] ref parameters hand received text or bytes back through the argument,
        /// leaving the int return value free for a count or status.
        /// </summary>
        [DispId(11)]
        int ReadString_c([In, Out] ref string ReceivedMessage);

        [DispId(12)]
        int ReadData_c([In, Out] ref byte[] ReceivedData);

        [DispId(13)]
        int IsOpen_c();

        [DispId(14)]
        int Close_c();

        [DispId(15)]
        int Open_c();
    }
}
