/*
 * Wraps a ServerLog so that messages and exceptions are written as event-log entries of a chosen
 * severity. Every error path ends in LogException(string), which flattens the text and writes it
 * as Error entries. GetMessage builds that text from an exception and its chain of inner
 * exceptions.
 */
using System;
using System.Diagnostics;
using System.Text;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
	public class ThunderLog
	{
		private readonly ServerLog _log;

		public ThunderLog(ServerLog log)
		{
			_log = log;
		}

		public void LogInfo(string msg)
		{
			_log.WriteLog(msg, EventLogEntryType.Information);
		}

		public void LogWarning(string msg)
		{
			_log.WriteLog(msg, EventLogEntryType.Warning);
		}

		public void LogError(Exception e)
		{
			LogError(e, "");
		}

		public void LogError(string msg)
		{
			LogError(null, msg);
		}

		/// <summary>
		/// An empty msg logs only the exception, and a null e logs only the message. A failure
		/// while logging is written to the ServerLog as an exception and rethrown.
		/// </summary>
		public void LogError(Exception e, string msg)
		{
			try
			{
				if (e != null)
					LogException(e);
				if (msg.Length > 0)
					LogException(msg);
			}
			catch (Exception ex)
			{
				_log.WriteLog(ex);
				throw;
			}
		}

		public void LogException(Exception e)
		{
			if (e == null)
				return;

			LogException(GetMessage(e));
		}

		public void LogException(string str)
		{
			try
			{
				// CR, LF and tab are removed, so multi-line text from GetMessage runs together.
				// The text is then written in pieces of at most 250 characters: 600 characters
				// become entries of 250, 250 and 100.
				string outStr = str;
				outStr = outStr.Replace("\r", "");
				outStr = outStr.Replace("\n", "");
				outStr = outStr.Replace("\t", "");
				int length = outStr.Length;

				while (length > 0)
				{
					string tmp = outStr.Substring(0, (length < 250) ? length : 250);
					_log.WriteLog(tmp, EventLogEntryType.Error);
					outStr = outStr.Substring((length < 250) ? length : 250);
					length = outStr.Length;
				}
			}
			catch (Exception ex)
			{
				_log.WriteLog(ex);
			}
		}

		public static string GetMessage(Exception ex)
		{
			var sb = new StringBuilder();

			sb.AppendLine(ex.Message);
			sb.AppendLine(ex.StackTrace);
			for (var inner = ex.InnerException; inner != null; inner = inner.InnerException)
			{
				sb.AppendLine();
				sb.AppendLine("--- Inner Exception:");
				sb.Append(inner.Message);
				sb.Append(inner.StackTrace);
			}

			return sb.ToString();
		}
	}
}
