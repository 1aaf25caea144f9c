/*
 * Holds a connection string and a log for a transport run. Execute only disposes the assigned
 * Config and reports success, so Config must be set before calling it.
 */
using System;
using System.Data.SqlClient;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
	public class ThunderTransport : IDisposable
	{
		private string _sqlConnectionString;
		private ServerLog _log;
		public ThunderConfig Config;

		public ThunderTransport(string sqlConnectionString, ServerLog log)
		{
			_sqlConnectionString = sqlConnectionString;
			_log = log;
		}

		public bool Execute()
		{
			Config.Dispose();
			return true;
		}

		public void Dispose()
		{
		}
	}
}
