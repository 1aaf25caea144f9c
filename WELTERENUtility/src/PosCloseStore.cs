/*
 * Closes a point-of-sale store over one SQL connection: Close runs the register, job and final
 * checks in order, then the close procedure. Each check throws with a message, which stops the
 * sequence, so SP_POS_CloseStore runs only if every check passes. HandleError catches any failure,
 * records it and reports it, and Close then returns false.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using SelvaNix;

namespace WELTEREN.Utility
{
	public class PosCloseStore
	{
		public event ErrorMessageDelegate ErrorMessage;
		/// <summary>
		/// Progress log of message and flag pairs, where the flag is true only for errors. It is
		/// never cleared, so repeated Close calls keep appending.
		/// </summary>
		public List<Tuple<string, bool>> LogProxy = new List<Tuple<string, bool>>();

		public bool Close(string connecton, int nPosId, int nPosHistoryId)
		{
			try
			{
				using (SqlConnection conn = new SqlConnection(connecton))
				{
					LogProxy.Add(new Tuple<string, bool>("Preparing for store close.", false));
					conn.Open();
					this.IsRegisterOpen(conn, nPosId);
					this.IsJobRunning(conn, nPosId);
					this.CloseStoreCheck(conn, nPosHistoryId);
					this.CloseStore(conn, nPosHistoryId);
				}
			}
			catch (Exception ex)
			{
				this.HandleError(ex.Message);
				return false;
			}

			return true;
		}

        public bool Close(string dsn, string user, string password, int nPosId, int nPosHistoryId)
        {
            // Builds a connection string from the DSN and credentials, then delegates to the
            // string overload.
            return Close(GlobalFunctions.CreateConnectionFromDSN(dsn, user, password), nPosId, nPosHistoryId);
        }

		private void IsRegisterOpen(SqlConnection conn, int nPosId)
		{
			LogProxy.Add(new Tuple<string, bool>("Checking for Open Registers.", false));

			SqlCommand cmd = new SqlCommand("SP_POS_IsRegisterOpen", conn);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@POSID", nPosId));
			string strOpenReg = GlobalFunctions.GetSqlQueryString(cmd);

			// A non-empty result names the reason the store cannot close and becomes the exception
			// message.
			if (strOpenReg.Length > 0)
			{
				throw new Exception(strOpenReg);
			}
		}

		private void IsJobRunning(SqlConnection conn, int nPosId)
		{
			LogProxy.Add(new Tuple<string, bool>("Checking for running jobs.", false));

			SqlCommand cmd = new SqlCommand("P_POS_IsJobRunning", conn);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@PosId", nPosId));
			int nRetVal = GlobalFunctions.GetSqlQueryInt(cmd);

			// -1 lets the close continue. 0 and 1 throw specific messages, and any other value
			// also passes through without throwing.
			if (nRetVal == -1)
				return;
			if (nRetVal == 0)
				throw new Exception("The POS jobs are not running.  The store can't be closed until the jobs have finished successfully.");
			if (nRetVal == 1)
				throw new Exception("The POS jobs have not copied all transactions.  The store can't be closed until all transactions have been copied successfully.");
		}

		private void CloseStoreCheck(SqlConnection conn, int nPosHistoryId)
		{
			LogProxy.Add(new Tuple<string, bool>("Performing final checks.", false));

			SqlCommand cmd = new SqlCommand("SP_POS_CloseStoreCheck", conn);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@POSHistoryID", nPosHistoryId));
			string strRetVal = GlobalFunctions.GetSqlQueryString(cmd);

			// Like the other checks this throws, so Close stops before CloseStore.
			if (strRetVal.Length > 0)
			{
				throw new Exception(strRetVal);
			}
		}

		private void CloseStore(SqlConnection conn, int nPosHistoryId)
		{
			LogProxy.Add(new Tuple<string, bool>("Checking for running jobs.", false));

			SqlCommand cmd = new SqlCommand("SP_POS_CloseStore", conn);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@POSHistoryID", nPosHistoryId));
			// A timeout of 0 removes the command time limit, so the close procedure may run as
			// long as it needs.
			cmd.CommandTimeout = 0;
			cmd.ExecuteNonQuery();
 		}

		private void HandleError(string msg)
		{
			LogProxy.Add(new Tuple<string, bool>(msg, true));

			// With no subscriber to ErrorMessage, the error is shown in a message box instead.
			if (this.ErrorMessage != null)
				this.ErrorMessage(msg);
			else
				MessageBox.Show(msg);
		}

		public delegate void ErrorMessageDelegate(string msg);
	}
}
