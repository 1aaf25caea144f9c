/*
 * Loads the transfer setup for one web routing id from SQL Server. Initialize runs the steps in a
 * fixed order: the routing's location id, then that location's comma-separated POS id list, import
 * directory and export directory, then LoadConfig, which builds one ThunderTransportConfigPos per
 * POS id. Each step logs and returns false on a missing value or an exception, and Initialize
 * stops at the first false. All queries share one lazily opened connection checked by
 * GetSqlConnection, and both classes close their connection in Dispose.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
	/// <summary>
	/// One distinct pending change for a POS: Type and Code come from POS_Update, and IsDelete is
	/// set when fDelete is 1.
	/// </summary>
	public class ThunderTransportConfigUpdates
	{
		public int Type;
		public int Code;
		public bool IsDelete;
	}

	/// <summary>
	/// Per-POS snapshot built by ThunderTransportConfig.LoadConfig, with its own ThunderConnection
	/// and its own lazily opened SqlConnection on the same connection string.
	/// </summary>
	public class ThunderTransportConfigPos
	{
		public bool IsDistributedDb;
		public int PosId;
		public int LocationId;
		/// <summary>
		/// Holds the POS bit flag power(2, POSNum - 1) from LoadConfig, not POSNum itself.
		/// </summary>
		public int PosNum;
		public string ImportDirectory;
		public string ExportDirectory;
		public List<int> PosUpdatesWaiting;
		public List<ThunderTransportConfigUpdates> TransportUpdatesWaiting;
		/// <summary>
		/// Hex text of the newest matching tmDate at load time; both waiting lists hold only rows
		/// at or before it.
		/// </summary>
		public string LastPosUpdateTimeStamp;
		public DateTime LastModifyDate;
		public ThunderConnection Db;
		private readonly string _sqlConnectionString;
		private SqlConnection _sqlConnection;
		public ThunderLog Log;

		public ThunderTransportConfigPos(string sqlConnectionString, ServerLog log)
		{
			_sqlConnectionString = sqlConnectionString;
			Db = new ThunderConnection(sqlConnectionString, log);
			Log = new ThunderLog(log);
		}

		/// <summary>
		/// Shares the caller's ThunderLog instead of wrapping the ServerLog again.
		/// </summary>
		public ThunderTransportConfigPos(string sqlConnectionString, ThunderLog log)
		{
			_sqlConnectionString = sqlConnectionString;
			Db = new ThunderConnection(sqlConnectionString, log);
			Log = log;
		}

		/// <summary>
		/// Creates the connection on first use and opens it when closed, then runs a one-row probe.
		/// If the probe throws, the error is logged and the connection is closed and reopened
		/// before it is returned. The caller does not own the result; Dispose closes it.
		/// </summary>
		public SqlConnection GetSqlConnection()
		{
			if (_sqlConnection == null)
				_sqlConnection = new SqlConnection(_sqlConnectionString);
			if (_sqlConnection.State == ConnectionState.Closed)
				_sqlConnection.Open();
			try
			{
				//Check if it is still available
				SqlCommand sqlCmd = new SqlCommand("select top 1 LocationId from Location", _sqlConnection);
				sqlCmd.CommandType = CommandType.Text;
				sqlCmd.ExecuteScalar();
			}
			catch (Exception exc)
			{
				Log.LogError(exc);
				_sqlConnection.Close();
				_sqlConnection.Open();		//just opening a new connection doesn't work, will have stale connection either way
			}

			return _sqlConnection;
		}

		/// <summary>
		/// Closes the connection if it is open and logs any error instead of throwing. Db is not
		/// touched here.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (_sqlConnection != null && _sqlConnection.State == ConnectionState.Open)
					_sqlConnection.Close();
			}
			catch (Exception e)
			{
				Log.LogError(e);
			}
		}
	}

	public class ThunderTransportConfig : IDisposable
	{
		private readonly string _sqlConnectionString;
		private SqlConnection _sqlConnection;
		public ThunderLog Log;
		private readonly int _webRoutingId;
		/// <summary>
		/// Filled by GetWebRouting; it keys every SystemParameters lookup and error message after
		/// that.
		/// </summary>
		private int _webRoutingLocationId;
		/// <summary>
		/// Comma-separated POS ids from the POSID system parameter, split in LoadConfig.
		/// </summary>
		private string _posIdList;
		public string ImportDirectory;
		public string ExportDirectory;
		public List<ThunderTransportConfigPos> PosList = new List<ThunderTransportConfigPos>();

		public ThunderTransportConfig(string sqlConnectionString, ServerLog log, int webRoutingId)
		{
			_sqlConnectionString = sqlConnectionString;
			Log = new ThunderLog(log);
			_webRoutingId = webRoutingId;
		}

		/// <summary>
		/// The order matters: GetWebRouting sets the location id used by the next three queries,
		/// and LoadConfig needs _posIdList and copies ImportDirectory and ExportDirectory into each
		/// POS entry.
		/// </summary>
		public bool Initialize()
		{
			try
			{
				if (!GetWebRouting())
					return false;
				if (!GetPosIds())
					return false;
				if (!GetImportDirectory())					//By Location
					return false;
				if (!GetExportDirectory())                 //By Location
					return false;
				if (!LoadConfig())
					return false;

				return true;
			}
			catch (Exception exc)
			{
				Log.LogError(exc);
				return false;
			}
		}

		private bool GetWebRouting()
		{
			try
			{
				String strSQL = String.Format("select Location_Id from Web_Routing where Routing_Id = {0}", _webRoutingId);
				SqlCommand sqlCmd = new SqlCommand(strSQL, GetSqlConnection());
				sqlCmd.CommandType = System.Data.CommandType.Text;
				// There is no HasRows check here. If the routing id has no row, reading column 0
				// throws and the catch returns false.
				SqlDataReader dataReader = sqlCmd.ExecuteReader(CommandBehavior.SingleRow);
				dataReader.Read();
				_webRoutingLocationId = Convert.ToInt32(dataReader[0].ToString());
				dataReader.Close();

				return true;
			}
			catch (Exception exc)
			{
				Log.LogError(exc);
				return false;
			}
		}

		private bool GetPosIds()
		{
			try
			{
				String strSQL = String.Format("select ParamValue from SystemParameters where LocationId = {0} and ParamType = {1}", _webRoutingLocationId, (int)ThunderConfigParam.PosId);
				SqlCommand sqlCmd = new SqlCommand(strSQL, GetSqlConnection());
				sqlCmd.CommandType = System.Data.CommandType.Text;
				SqlDataReader dataReader = sqlCmd.ExecuteReader(CommandBehavior.SingleRow);
				// A missing row and a blank value are reported separately, and both stop
				// initialization.
				if (!dataReader.HasRows)
				{
					Log.LogError(String.Format("System Parameter \"POSID\" for Location {0} not found.", _webRoutingLocationId));
					return false;
				}

				dataReader.Read();
				_posIdList = dataReader[0].ToString();
				dataReader.Close();

				if (_posIdList == "")
				{
					Log.LogError(String.Format("System Parameter \"POSID\" for Location {0} is blank.", _webRoutingLocationId));
					return false;

				}

				return true;
			}
			catch (Exception exc)
			{
				Log.LogError(exc);
				return false;
			}
		}

		private bool GetImportDirectory()
		{
			try
			{
				// Same pattern as GetPosIds for the import directory parameter. The value is
				// stored in the public field so LoadConfig can copy it.
				String strSQL = String.Format("select ParamValue from SystemParameters where LocationId = {0} and ParamType = {1}", _webRoutingLocationId, (int)ThunderConfigParam.ImportDirectory);
				SqlCommand sqlCmd = new SqlCommand(strSQL, GetSqlConnection());
				sqlCmd.CommandType = System.Data.CommandType.Text;
				SqlDataReader dataReader = sqlCmd.ExecuteReader(CommandBehavior.SingleRow);
				if (!dataReader.HasRows)
				{
					Log.LogError(String.Format("System Parameter \"Import Directory\" for Location {0} not found.", _webRoutingLocationId));
					return false;
				}

				dataReader.Read();
				ImportDirectory = dataReader[0].ToString();
				dataReader.Close();

				if (ImportDirectory == "")
				{
					Log.LogError(String.Format("System Parameter \"Import Directory\" for Location {0} is blank.", _webRoutingLocationId));
					return false;

				}

				return true;
			}
			catch (Exception exc)
			{
				Log.LogError(exc);
				return false;
			}
		}

		private bool GetExportDirectory()
		{
			try
			{
				String strSQL = String.Format("select ParamValue from SystemParameters where LocationId = {0} and ParamType = {1}", _webRoutingLocationId, (int)ThunderConfigParam.ExportDirectory);
				SqlCommand sqlCmd = new SqlCommand(strSQL, GetSqlConnection());
				sqlCmd.CommandType = System.Data.CommandType.Text;
				SqlDataReader dataReader = sqlCmd.ExecuteReader(CommandBehavior.SingleRow);
				if (!dataReader.HasRows)
				{
					Log.LogError(String.Format("System Parameter \"Export Directory\" for Location {0} not found.", _webRoutingLocationId));
					return false;
				}

				dataReader.Read();
				ExportDirectory = dataReader[0].ToString();
				dataReader.Close();

				if (ExportDirectory == "")
				{
					Log.LogError(String.Format("System Parameter \"Export Directory\" for Location {0} is blank.", _webRoutingLocationId));
					return false;

				}

				return true;
			}
			catch (Exception exc)
			{
				Log.LogError(exc);
				return false;
			}
		}

		private bool LoadConfig()
		{
			try
			{
				// Each comma-separated entry is handled in turn. The first failure returns false
				// and leaves the earlier POS entries in PosList.
				foreach (var posId in _posIdList.Split(','))
				{
					// power(2, POSNum - 1) turns the POS number into its bit in Pos_Flag: POSNum 3
					// gives 4, so the later filters use (Pos_Flag & 4) <> 0.
					String strSQL = "select LocationID, power(2, POSNum - 1) from POS_Setup where POSID = @PosId";
					SqlCommand sqlCmd = new SqlCommand(strSQL, GetSqlConnection());
					sqlCmd.CommandType = System.Data.CommandType.Text;
					sqlCmd.Parameters.Add(new SqlParameter("@PosId", posId));
					SqlDataReader dataReader = sqlCmd.ExecuteReader(CommandBehavior.SingleRow);
					// A POS id missing from POS_Setup makes the column reads below throw, and the
					// catch returns false.
					dataReader.Read();

					int locationId = Convert.ToInt32(dataReader[0].ToString());
					if (locationId <= 0)
					{
						Log.LogError(String.Format("Export failed to get LocationID from POS_Setup for LocationId {0}, PosId {1}", _webRoutingLocationId, posId));
						return false;
					}
					int posFlag = Convert.ToInt32(dataReader[1].ToString());
					if (posFlag <= 0)
					{
						Log.LogError(String.Format("Export failed to get LocationID from POS_Setup for LocationId {0}, PosId {1}", _webRoutingLocationId, posId));
						return false;
					}
					dataReader.Close();

					// Runs the fill procedure for this location before POS_Update is read. A
					// failure there stops LoadConfig.
					if (!PosUpdateFill(locationId))
						return false;

					// Reads the newest matching row's ModifyDate and its tmDate as hex text. The
					// distributed-database prefix is used when IsDistributedDb is true.
					strSQL = String.Format("select top 1 ModifyDate, master.dbo.fn_varbintohexstr(convert(binary(8), tmDate)) from {0}pos_update where LocationID = {1} and (Pos_Flag & {2}) <> 0 order by tmDate desc", IsDistributedDb() ? "wpics.prism.dbo." : "", locationId, posFlag);
					sqlCmd = new SqlCommand(strSQL, GetSqlConnection());
					sqlCmd.CommandType = System.Data.CommandType.Text;
					dataReader = sqlCmd.ExecuteReader(CommandBehavior.SingleRow);
					dataReader.Read();
					// These defaults stay when no row matches.
					string ts = "0x0000000000000000";
					DateTime MD = new DateTime();
					if (dataReader.HasRows)
					{
						if (dataReader[0] != null)
							MD = Convert.ToDateTime(dataReader[0]);
						if (dataReader[1] != null)
							ts = dataReader[1].ToString();
					}
					dataReader.Close();

					List<int> posUpdatesWaiting = new List<int>();
					// Both lists take only rows whose tmDate is at or below ts, which is converted
					// back from hex text with style 1. Rows added after the timestamp was read are
					// therefore left out.
					strSQL = String.Format("select distinct [Type]" +
																"from {0}POS_Update where LocationID = {1} and (Pos_Flag & {2}) <> 0 " +
																"and tmDate <= convert(varbinary(max), @Ts, 1)",
																IsDistributedDb() ? "wpics.prism.dbo." : "", locationId, posFlag);
					sqlCmd = new SqlCommand(strSQL, GetSqlConnection());
					sqlCmd.Parameters.Add(new SqlParameter("@Ts", ts));
					dataReader = sqlCmd.ExecuteReader();
					if (dataReader.HasRows)
					{
						while (dataReader.Read())
						{
							if (dataReader[0] != null && dataReader[0].ToString().Length > 0)
								posUpdatesWaiting.Add(Convert.ToInt32(dataReader[0].ToString()));
						}
					}
					dataReader.Close();

					List<ThunderTransportConfigUpdates> transportUpdatesWaiting = new List<ThunderTransportConfigUpdates>();
					strSQL = String.Format("select distinct [Type], Code, fDelete " +
																"from {0}POS_Update where LocationID = {1} and (Pos_Flag & {2}) <> 0 " +
																"and tmDate <= convert(varbinary(max), @Ts, 1)",
																IsDistributedDb() ? "wpics.prism.dbo." : "", locationId, posFlag);
					sqlCmd = new SqlCommand(strSQL, GetSqlConnection());
					sqlCmd.Parameters.Add(new SqlParameter("@Ts", ts));
					dataReader = sqlCmd.ExecuteReader();
					if (dataReader.HasRows)
					{
						while (dataReader.Read())
						{
							if (dataReader[0] != null)
							{
								transportUpdatesWaiting.Add(new ThunderTransportConfigUpdates
								{
									Type = Convert.ToInt32(dataReader[0].ToString()),
									Code = Convert.ToInt32(dataReader[1].ToString()),
									IsDelete = Convert.ToInt32(dataReader[2].ToString()) == 1
								});
							}
						}
					}
					dataReader.Close();

					// IsDistributedDb is queried again here, and PosNum receives the bit flag, not
					// POSNum.
					PosList.Add(new ThunderTransportConfigPos(_sqlConnectionString, Log)
					{
						IsDistributedDb = IsDistributedDb(),
						PosId = Convert.ToInt32(posId),
						LocationId = locationId,
						PosNum = posFlag,
						PosUpdatesWaiting = posUpdatesWaiting,
						TransportUpdatesWaiting = transportUpdatesWaiting,
						LastPosUpdateTimeStamp = ts,
						LastModifyDate = MD,
						ImportDirectory = ImportDirectory,
						ExportDirectory = ExportDirectory
					});
					dataReader.Close();
				}

				return true;
			}
			catch (Exception exc)
			{
				Log.LogError(exc);
				return false;
			}
		}

		/// <summary>
		/// Runs SP_Wincom_Update_Fill for one location, on the distributed database when
		/// IsDistributedDb is true. Errors are logged after a marker line and return false.
		/// </summary>
		private bool PosUpdateFill(int locationId)
		{
			try
			{
				String strSQL = String.Format("{0}SP_Wincom_Update_Fill",  (IsDistributedDb() ? "WPICS.Prism.dbo." : ""));
				SqlCommand sqlCmd = new SqlCommand(strSQL, GetSqlConnection());
				sqlCmd.CommandType = System.Data.CommandType.StoredProcedure;
				sqlCmd.Parameters.Add(new SqlParameter("@LocationId", locationId));
				sqlCmd.ExecuteNonQuery();

				return true;
			}
			catch (Exception exc)
			{
				Log.LogError("ThunderExport Exception in PosUpdateTableFill()");
				Log.LogError(exc);
				return false;
			}
		}

		/// <summary>
		/// Same lazy open-and-probe logic as ThunderTransportConfigPos.GetSqlConnection, applied to
		/// this object's own connection.
		/// </summary>
		public SqlConnection GetSqlConnection()
		{
			if (_sqlConnection == null)
				_sqlConnection = new SqlConnection(_sqlConnectionString);
			if (_sqlConnection.State == ConnectionState.Closed)
				_sqlConnection.Open();
			try
			{
				//Check if it is still available
				SqlCommand sqlCmd = new SqlCommand("select top 1 LocationId from Location", _sqlConnection);
				sqlCmd.CommandType = CommandType.Text;
				sqlCmd.ExecuteScalar();
			}
			catch (Exception exc)
			{
				Log.LogError(exc);
				_sqlConnection.Close();
				_sqlConnection.Open();		//just opening a new connection doesn't work, will have stale connection either way
			}

			return _sqlConnection;
		}

		/// <summary>
		/// Calls P_IsDistributedDB on every call, and a result of 1 means true. Nothing is caught
		/// here, so a failure reaches the calling step's catch.
		/// </summary>
		public bool IsDistributedDb()
		{
			SqlCommand sqlCmd = new SqlCommand("P_IsDistributedDB", GetSqlConnection());
			sqlCmd.CommandType = CommandType.StoredProcedure;
			return Convert.ToInt32(sqlCmd.ExecuteScalar().ToString()) == 1;
		}


		public void Dispose()
		{
			try
			{
				if (_sqlConnection != null && _sqlConnection.State == ConnectionState.Open)
					_sqlConnection.Close();
			}
			catch (Exception e)
			{
				Log.LogError(e);
			}
		}
	}
}
