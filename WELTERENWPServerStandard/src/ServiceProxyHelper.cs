/*
 * Owns a WCF client proxy for a derived wrapper and releases it on Dispose, closing a healthy
 * channel and aborting a faulted one. Before a subclass sets the proxy, or after disposal, reading
 * Proxy throws ObjectDisposedException.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WELTEREN.WPServer.Standard
{
    public class ServiceProxyHelper<TProxy, TChannel> : IDisposable
        where TProxy : ClientBase<TChannel>
        where TChannel : class
    {
        private TProxy _proxy;

        protected TProxy Proxy
        {
            get
            {
                if (_proxy != null)
                    return _proxy;

                throw new ObjectDisposedException("ServiceProxyHelper");
            }
            set { _proxy = value; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (_proxy == null)
                return;
            try
            {
                // Close on a faulted channel would throw, so a faulted channel is aborted instead.
                if (_proxy.State != CommunicationState.Faulted)
                {
                    _proxy.Close();
                }
                else _proxy.Abort();
            }
            catch (CommunicationException)
            {
                _proxy.Abort();
            }
            catch (TimeoutException)
            {
                _proxy.Abort();
            }
            catch (Exception)
            {
                // Unexpected errors still abort the channel but are rethrown, while communication
                // and timeout errors are absorbed.
                _proxy.Abort();
                throw;
            }
            finally
            {
                // Clearing the field makes a second Dispose return at once.
                _proxy = null;
            }
        }

        #endregion
    }
}
