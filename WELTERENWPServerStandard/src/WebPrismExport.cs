/*
 * Runs one export activation as a COM-visible periodic service. It marks the transfer Processing,
 * stages catalog media, then runs each element command built for the transfer type and sends every
 * returned XML row to the hub. StageMedia failures and logged linker errors set _error, which
 * turns the final status into Error. An exception from either step also ends in Error.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using WELTEREN.WPServer.Common;
using SelvaNix;

namespace WELTEREN.WPServer.Standard
{
	[ProgId("WELTEREN.Wpserver.WebPrismExport")]
	[ComVisible(true), Guid("3CA3E13F-2C45-4e47-AA33-28D5917C4CCB"), ClassInterface(ClassInterfaceType.None)]
	public sealed class WebPrismExport : WebPrismBase
	{
		private bool _error;

		protected override string Prefix
		{
			get { return "Web_Export_"; }
		}

		protected override void OnActivate(int nRoutingId)
		{
			_error = false;
			base.OnActivate(nRoutingId);

			try
			{
				// If the Processing status cannot be set, nothing else runs and no final status is
				// written.
				if (!WebSetTranStatus(StatusTypes.Processing, true))
					return;

				StageMedia();
				CreateXml();

				WebSetTranStatus(_error ? StatusTypes.Error : StatusTypes.Success, false);
			}
			catch (Exception ex)
			{
				Log.WriteLog(ex);
				WebSetTranStatus(StatusTypes.Error, false);
			}
		}

		private void CreateXml()
		{
			using (var connection = new SqlConnection(Connection))
			{
				connection.Open();

				var sqlCmdBuilder = new WebElementSqlCmdBuilder();
				foreach (var element in sqlCmdBuilder.GetSqlCommand(Connection, Data.TransferTypeId))
				{   
					// All element commands share this one open connection, which is closed after
					// the last one.
					element.WebElementCommand.Connection = connection;
					element.WebElementCommand.CommandTimeout = 0x0; // infinite
					// wait 5 seconds, so the transfer timestamp is later than any record collected this time.
					Thread.Sleep(5000);
					ProcessCmd(element.WebElementCommand);
				}
			}
		}

		private void ProcessCmd(SqlCommand sqlCmd)
		{
			var builder = new System.Text.StringBuilder();
			builder.Append(sqlCmd.CommandText + " ");
			foreach (SqlParameter param in sqlCmd.Parameters)
			{
				// The transfer id is filled in with a case-insensitive name match. The log line
				// lists each parameter after the command text.
				if (String.Compare(param.ParameterName, "@TransferId", true) == 0)
					param.Value = Data.TransferId;

				builder.AppendFormat("{0} = {1}", param.ParameterName, param.Value);
			}
			Log.WriteLog(builder.ToString(), EventLogEntryType.Information);
			ProcessElement(sqlCmd);
		}

		private void SendToHub(string xml)
		{
			// ASCII encoding turns any non-ASCII character into '?'. The bytes are saved locally
			// before the upload.
			byte[] temp = System.Text.Encoding.ASCII.GetBytes(xml);
			SaveFile(temp);
			string res = @"File Saved";
			Log.WriteLog(res, EventLogEntryType.Information);

			using (var stream = new MemoryStream(temp))
			{
				using (var client = new DiFileStreamWrapper(new Uri(Data.GetParamString("Endpoint")), Data.GetParamInt("Timeout")))
				{
					client.SiteId = Data.GetParamInt("SiteId");
					client.Password = Data.GetParamString("Password");
					client.UploadFile(stream);
				}
			}
			res = @"File Sent";
			Log.WriteLog(res, EventLogEntryType.Information);
		}

		private void ProcessElement(SqlCommand cmd)
		{
			SqlDataReader reader = null;
			try
			{
				reader = cmd.ExecuteReader();

				while (reader.Read())
				{
					// Column 0 of each row must be an XML string, and each row becomes its own
					// saved file and upload.
					var sr = reader.GetString(0);
					SendToHub(sr);
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}

		}

		private void StageMedia()
		{
			using (var connection = new SqlConnection(Connection))
			{
				connection.Open();

				var link = new CatalogMediaLinker();
				link.Log += LogErrorEvent;
				link.SetConnection(connection);
				if (!link.StageFile())
				{
					Log.WriteLog("Stage File Errors", EventLogEntryType.Error);
					_error = true;
				}
			}
		}

		/// <summary>
		/// Hooked to CatalogMediaLinker.Log, so any message the linker reports marks the run as
		/// failed.
		/// </summary>
		private void LogErrorEvent(string errorMsg)
		{
			Log.WriteLog(errorMsg, EventLogEntryType.Error);
			_error = true;
		}
	}
}
