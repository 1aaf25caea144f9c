/*
 * Wraps a .NET Remoting proxy for IServiceCommand on a given machine, port and object name, over
 * TCP or HTTP. The constructor registers a client channel, or reuses one that is already
 * registered, and creates the proxy. Each command then forwards through it under one lock shared
 * by all instances, so calls from every client in the process are serialized. Remote failures are
 * swallowed, and GetStatus reports them as a numeric image id instead. Dispose unregisters the
 * channel, which is process-wide state that other clients may also be using.
 */
using System;
using System.Text;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting;

namespace WELTEREN.WPServerUtil
    {
    public class ServiceCommandClient : IDisposable
        {
        #region Constructor / Deconstructor
        public ServiceCommandClient ( int port, string channelType, string remotingName, string machineName )
            {
            _port = port;
            _channelType = channelType;
            _remotingName = remotingName;
            _machineName = machineName;

            DoStartUpProcessing ();
            }

        public void Dispose ()
            {
            if ( _channel != null )
                {
                // Unregistering a channel that is no longer registered throws, so the registration
                // is checked first. The field is cleared so a second Dispose does nothing.
                if ( ChannelServices.RegisteredChannels.Where ( ( p ) => p.ChannelName == _channel.ChannelName ).Any () )
                    {
                    ChannelServices.UnregisterChannel ( _channel );
                    }
                _channel = null;
                }
            }

        private bool DoStartUpProcessing ()
            {
            try
                {
                StringBuilder strUrl = new StringBuilder ();
                strUrl.Append ( _channelType ).Append ( "://" ).Append ( _machineName ).Append ( ":" ).Append ( _port ).Append ( "/" ).Append ( _remotingName );

                // Only a case-insensitive match with "TCP" selects TCP; every other channel type
                // string falls through to the HTTP branch.
                if ( String.Compare ( _channelType, "TCP", true ) == 0 )
                    {
                    _channel = ChannelServices.GetChannel ( "TCP" );
                    if ( _channel == null )
                        {
                        TcpChannel chan = new TcpChannel ();
                        ChannelServices.RegisterChannel ( chan, false );
                        _channel = chan;
                        }
                    }
                else
                    {
                    _channel = ChannelServices.GetChannel ( "HTTP" );
                    if ( _channel == null )
                        {
                        HttpChannel chan = new HttpChannel ( 8018 );
                        ChannelServices.RegisterChannel ( chan, false );
                        _channel = chan;
                        }
                    }

                // Activator.GetObject only builds a proxy and does not contact the server, so an
                // unreachable server shows up on the first command call, not here. On an exception
                // here, _srvCmd stays null and every command becomes a no-op.
                _srvCmd = ( IServiceCommand ) Activator.GetObject ( typeof ( IServiceCommand ), strUrl.ToString () );
                }
            catch ( Exception ex )
                {
                WriteEventLog.Write ( ex.ToString () );
                return false;
                }
            return true;
            }
        #endregion Constructor / Deconstructor

        #region Public Methods
        public void StartUp ( int routingId, int dbNum )
            {
            try
                {
                // The static lock serializes remote calls across all instances. The empty catch
                // discards remoting errors, so a failed command cannot be told apart from a
                // successful one.
                lock ( Lock )
                    {
                    if ( _srvCmd != null )
                        {
                        _srvCmd.StartUp ( routingId, dbNum );
                        }
                    }
                }
            catch
                {
                }
            }

        public void Shutdown ( int routingId, int dbNum )
            {
            try
                {
                lock ( Lock )
                    {
                    if ( _srvCmd != null )
                        {
                        _srvCmd.ShutDown ( routingId, dbNum );
                        }
                    }
                }
            catch
                {
                }
            }
        
        public void Update ( int routingId, int dbNum )
            {
            try
                {
                lock ( Lock )
                    {
                    if ( _srvCmd != null )
                        {
                        _srvCmd.Update ( routingId, dbNum );
                        }
                    }
                }
            catch
                {
                }
            }

        public void RunNow ( int routingId, int dbNum )
            {
            try
                {
                lock ( Lock )
                    {
                    if ( _srvCmd != null )
                        {
                        _srvCmd.RunNow ( routingId, dbNum );
                        }
                    }
                }
            catch
                {
                }
            }

        public int GetStatus ( int routingId, int dbNum, out string lastRun )
            {
            eStatus srvStatus = eStatus.Status_NoServer;
            lastRun = "";
            try
                {
                // A missing proxy leaves the status at Status_NoServer, which GetImageId maps to
                // 4, and lastRun carries an error text.
                if ( _srvCmd != null )
                    {
                    lock ( Lock )
                        {
                        srvStatus = _srvCmd.GetStatus ( routingId, dbNum, ref lastRun );
                        }
                    }
                else
                    {
                    lastRun = "Error in GetStatus";
                    }

                return GetImageId ( srvStatus );
                }
            catch
                {
                }
            // A remoting failure gives 4, the same value as a missing server.
            return ( 4 );
            }

        /// <summary>
        /// Maps Running to 2, Stopped to 3 and NoSql to 8. NoServer and any other value give 4.
        /// </summary>
        private int GetImageId ( eStatus srvStatus )
            {
            switch ( srvStatus )
                {
                case eStatus.Status_Running:
                    return 2;
                case eStatus.Status_Stopped:
                    return 3;
                case eStatus.Status_NoSql:
                    return 8;
                default:
                    return 4;
                }
            }
        #endregion Public Methods

        #region Private Members
        private static readonly object Lock = new object ();
        private readonly int _port;
        private readonly string _channelType;
        private readonly string _remotingName;
        private readonly string _machineName;
        private IServiceCommand _srvCmd;
        private IChannel _channel;
        #endregion Private Members
        }
    }
