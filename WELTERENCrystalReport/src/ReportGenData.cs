/*
 * Loads and saves report-generator settings for one report header id, in three kinds: query
 * conditions, groups and sorts, each with its own item type. ReportGenData holds a shared
 * SqlConnection and a case-insensitive field-to-description map. InitializeData must run first: it
 * opens the connection if none was supplied and loads the descriptions for the header's template.
 * Subclasses supply the select, delete and insert SQL (or override Delete/Insert), and AddToList
 * turns rows into items. Save runs a full replace: it deletes every stored row for the header,
 * then inserts the items in list order with their position as FieldOrder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SelvaNix;

namespace WELTEREN.CrystalReport
{
	/// <summary>
	/// Base for the settings tables; every query is scoped to RGHID and runs on the one _SqlConn,
	/// so callers must set RGHID and a connection before any data call.
	/// </summary>
	public abstract class ReportGenData : IDisposable
	{
		public int				RGHID					{ get; set; }
		public string			Connection				{ get; set; }
		public bool				FillSchema				{ get; set; }
		/// <summary>
		/// A connection given here with no Connection string is never opened or closed by this
		/// class, so its owner must manage it.
		/// </summary>
		public SqlConnection	SqlConn					{ set { _SqlConn = value; } }

		protected SqlConnection	_SqlConn				= null;

		private HybridDictionary _DescDict = new HybridDictionary(true);

		/// <summary>
		/// Closes only a connection this object could have opened from Connection; one supplied
		/// through SqlConn with Connection empty is left open.
		/// </summary>
		public void Dispose()
		{
			if (_SqlConn != null && !String.IsNullOrEmpty(Connection))
			{
				_SqlConn.Close();
			}
		}

		public virtual void InitializeData(int nRGHID, string connection)
		{
			RGHID = nRGHID;
			Connection = connection;
			InitializeData();
		}

		/// <summary>
		/// Reuses an injected connection. Otherwise it calls Connect, which throws if Connection is
		/// empty. Descriptions load every time, so this must precede AddToList for items to get a
		/// Description.
		/// </summary>
		public virtual void InitializeData()
		{
			if (_SqlConn == null)
			{
				Connect();
			}
			FillDescDictionary();
		}

		/// <summary>
		/// A null _SqlConn is the only check that initialisation happened, so a connection injected
		/// through SqlConn also passes it.
		/// </summary>
		public virtual DataSet GetViewItems()
		{
			if (_SqlConn == null)
			{
				throw new Exception("InitializeData has not been called");
			}

			return GetItems(GetViewItemQuery());
		}

		public virtual DataSet GetSelectedItems()
		{
			if (_SqlConn == null)
			{
				throw new Exception("InitializeData has not been called");
			}

			return GetItems(GetSelectedItemQuery());
		}

		/// <summary>
		/// The delete runs before any insert and there is no transaction, so a failing insert
		/// leaves the earlier rows deleted and only some new rows stored.
		/// </summary>
		public virtual void Save(List<ReportGenDataItem> listData)
		{
			try
			{
				Delete();
                // nIdx counts from 0 and becomes FieldOrder, which the select queries sort by, so
                // a saved list reads back in the same order.
                int nIdx = 0;
				foreach (ReportGenDataItem data in listData)
				{
					Insert(data, nIdx++);
				}
			}
			catch (Exception ex)
			{
                throw ex;
			}
		}

		/// <summary>
		/// Returns whatever tables the query yields; with FillSchema set, the source key and column
		/// schema are added after the data fill.
		/// </summary>
		protected DataSet GetItems(string strSql)
		{
			SqlCommand cmdSql = new SqlCommand(strSql, _SqlConn);
			SqlDataAdapter adapter = new SqlDataAdapter(cmdSql);
			DataSet dsReturn = new DataSet();
			adapter.Fill(dsReturn);
            if (FillSchema)
            {
                adapter.FillSchema(dsReturn, SchemaType.Source);
            }

			return dsReturn;
		}
		
		protected void Connect()
		{
			if (String.IsNullOrEmpty(Connection))
			{
				throw new Exception("Connection string not set");
			}

            _SqlConn = new SqlConnection(Connection);
            _SqlConn.Open();
		}

		/// <summary>
		/// Runs only when the header has a non-null EQListId; otherwise it returns without touching
		/// the user list.
		/// </summary>
		protected virtual void SaveUserListQuery()
		{
			int ? nEQListId = GetEQListId();
			if (nEQListId == null ) return;

			ReportGenUserList userList = new ReportGenUserList();
			userList.SaveQuery(RGHID, nEQListId.Value, Connection);
		}
		
		/// <summary>
		/// The 0=1 filter returns no rows, only the column layout of the template's view.
		/// </summary>
		protected virtual string GetViewItemQuery()
		{
			return String.Format("select * from {0} where 0=1", GetTemplateView());
		}

		protected string GetTemplateView()
		{
			string strQuery = String.Format("select ViewName from VW_ReportGenHeader where RGHID = {0}", RGHID);
			return GlobalFunctions.GetSqlQueryString(_SqlConn, strQuery);
		}

		protected int ? GetTemplateId()
		{
			string strQuery = String.Format("select RGTID from VW_ReportGenHeader where RGHID = {0}", RGHID);
            return GlobalFunctions.GetSqlQueryInt(_SqlConn, strQuery);
		}

        protected int? GetEQListId()
		{
			string strQuery = String.Format("select EQListId from VW_ReportGenHeader where RGHID = {0} and EQListId is not null",
				RGHID);
            return GlobalFunctions.GetSqlQueryInt(_SqlConn, strQuery);
		}

		abstract protected string GetSelectedItemQuery(); 
		abstract protected string GetDeleteQuery();
		abstract protected string GetInsertQuery(ReportGenDataItem data, int nIdx);
		
		protected virtual void Delete()
		{
            ExecuteNonQuerySql(GetDeleteQuery());
		}

        protected virtual void Insert(ReportGenDataItem data, int nIdx)
		{
            ExecuteNonQuerySql(GetInsertQuery(data, nIdx));
		}

		protected void ExecuteNonQuerySql(string strSql)
		{
            SqlCommand cmdSql = new SqlCommand(strSql, _SqlConn);
            cmdSql.ExecuteNonQuery();
		}
		
		protected int ToTinyInt(bool bVal)
		{
			if (!bVal) return 0;
			return 1;
		}

		/// <summary>
		/// A header without a template gives -1, so the query still runs, and it fills the map only
		/// with rows whose RGTID equals -1.
		/// </summary>
		protected void FillDescDictionary()
		{
            int nRGTID = GetTemplateId() ?? -1;

            SqlDataReader reader = null;

            try
            {
                StringBuilder query = new StringBuilder();
                query.Append("select d.Field, rd.Description from ReportGenColumnDetail d ")
                    .Append("inner join ReportGenColumnDescription rd on d.RGDID = rd.RGDID ")
                    .AppendFormat("where d.RGTID = {0}", nRGTID);

                SqlCommand cmdSql = new SqlCommand(query.ToString(), _SqlConn);
                reader = cmdSql.ExecuteReader();
                while (reader.Read())
                {
                    // HybridDictionary.Add throws if a Field is already present, comparing
                    // case-insensitively, so each field may carry only one description per
                    // template.
                    _DescDict.Add(reader["Field"].ToString(), reader["Description"].ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The reader is closed even when a read or Add throws, which frees the shared
                // connection for later commands.
                if (reader != null) reader.Close();
            }
		}

		/// <summary>
		/// Fills Description from the template map when the field has one; otherwise the item keeps
		/// its existing Description.
		/// </summary>
		protected void AddToList(ReportGenDataItem data, List<ReportGenDataItem> listData)
		{
			if (_DescDict.Contains(data.Field))
			{
				data.Description = _DescDict[data.Field].ToString();
			}
			listData.Add(data);
		}

		abstract public void AddToList(DataRow row, List<ReportGenDataItem> listData);

		/// <summary>
		/// Each row goes through the subclass overload, so the item type depends on which subclass
		/// this is.
		/// </summary>
		public void AddToList(DataTable dtItems, List<ReportGenDataItem> listData)
		{
			foreach (DataRow row in dtItems.Rows)
			{
				AddToList(row, listData);
			}
		}
	}

	class ReportGenDataQuery : ReportGenData
	{
		public override void AddToList(DataRow row, List<ReportGenDataItem> listData)
		{
			ReportGenDataItemQuery data = new ReportGenDataItemQuery();
			data.Copy(row);
			AddToList(data, listData);
		}

		protected override string GetSelectedItemQuery()
		{
			// fValue holds the QueryType number and is read back into QType by
			// ReportGenDataItemQuery.Copy.
			return String.Format("select Field, fLeftParen, fRightParen, fValue, Operator, Value, fAnd from ReportGenQuery where RGHID = {0} order by FieldOrder", RGHID);
		}

		protected override string GetDeleteQuery()
		{
			return String.Format("delete from ReportGenQuery where RGHID = {0}", RGHID);
		}

		/// <summary>
		/// Builds literal SQL. Field and Value have single quotes doubled, e.g. O'Brien is written
		/// as 'O''Brien'. The flags are written as 0 or 1, and QType is written as its integer.
		/// </summary>
		protected override string GetInsertQuery(ReportGenDataItem data, int nIdx)
		{
			ReportGenDataItemQuery tData = data as ReportGenDataItemQuery;
			StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into ReportGenQuery (RGHID, FieldOrder, Field, fLeftParen, fRightParen, fValue, Operator, Value, fAnd) ")
                .Append("values(")
                .AppendFormat("{0}, {1}, '{2}', {3}, ", RGHID, nIdx, ReportGenDataItem.SqlSafeString(tData.Field ?? String.Empty), ToTinyInt(tData.LeftParen))
                .AppendFormat("{0}, {1}, ", ToTinyInt(tData.RightParen), (int)(tData.QType))
                .AppendFormat("{0}, '{1}', {2}", tData.Operator, tData.SqlSaveValue(), ToTinyInt(tData.And))
                .Append(")");

			return strSql.ToString();
		}

		/// <summary>
		/// Checks that parentheses balance before anything is deleted. For example, items with
		/// LeftParen, none, then RightParen push once and pop once, leaving the count at 0. An item
		/// with both flags pushes and pops itself. A right paren with an empty stack, or leftovers
		/// at the end, throws.
		/// </summary>
		public override void Save(List<ReportGenDataItem> listData)
		{
			Stack<Int32> stack = new Stack<Int32>();
			foreach (ReportGenDataItemQuery data in listData)
			{
				if (data.LeftParen)
				{
					stack.Push(1);
				}
				if (data.RightParen)
				{
					if (stack.Count == 0)
					{
						throw new Exception("Unable to Save.  There are more right parentheses than left.");
					}
					stack.Pop();
				}
			}
			if (stack.Count != 0)
			{
				throw new Exception("Unable to Save.  There are more left parentheses than right.");
			}

			base.Save(listData);
            // The user list query is saved only after the condition rows are stored.
            SaveUserListQuery();
		}
	}

	public class ReportGenDataItem : ICloneable
	{
		public string		Field			{ get; set; }
		public string		Description		{ get; set; }
		public string		Display			{ set { }  get { return ToString(); } }

		/// <summary>
		/// Creates the same runtime type and copies each public property by position in
		/// GetProperties. Values are assigned directly, so reference-type properties are shared
		/// with the source. Display's empty setter makes its copy a no-op.
		/// </summary>
		public object Clone()
		{
			object clone = Activator.CreateInstance(GetType());
			PropertyInfo[] Items = clone.GetType().GetProperties();
			
			int i = 0;
			foreach (PropertyInfo pinfo in this.GetType().GetProperties())
			{
				Items[i].SetValue(clone, pinfo.GetValue(this, null), null);
				i++;
			}
			return clone;
		}
		
		/// <summary>
		/// Keeps the text before the first '#', e.g. Amount#0.00 becomes Amount; text without '#'
		/// is returned unchanged.
		/// </summary>
		public static string RemoveFormat(string strVal)
		{
			int nIdx = strVal.IndexOf("#");
			if (nIdx != -1) return strVal.Substring(0, nIdx);

			return strVal;
		}

		public override string ToString()
		{
			return RemoveFormat(Field);
		}

		public virtual void Copy(DataRow row)
		{
			// ToString turns a DBNull Field into an empty string.
			Field = row["Field"].ToString();
		}

		public static string SqlSafeString(string str)
		{
			return str.Replace("'", "''");
		}

		/// <summary>
		/// Any nonzero value counts as true, so 2 or -1 read as true just like 1.
		/// </summary>
		protected static bool ConvertToBool(object obj)
		{
			if (Convert.ToInt32(obj) == 0) return false;
			return true;
		}
	}

	class ReportGenDataItemQuery : ReportGenDataItem
	{
		public enum QueryType
		{
			Value = 0,
			Field = 1,
			Predefined = 2
		}
		
		public int			Operator		{ get; set; }
		public string		Value			{ get; set; }
		public QueryType	QType			{ get; set; }
		public bool			LeftParen		{ get; set; }
		public bool			RightParen		{ get; set; }
		public string		DataType		{ get; set; }
		public bool			And				{ get; set; }

		public bool IsTypeValue()
		{
			return QType == QueryType.Value;
		}
		
		public bool IsTypePredefined()
		{
			return QType == QueryType.Predefined;
		}

		public bool IsTypeField()
		{
			return QType == QueryType.Field;
		}

		public string SqlSaveValue()
		{
			return SqlSafeString(Value);
		}
		
		public override void Copy(DataRow row)
		{
			base.Copy(row);
			Operator = Convert.ToInt32(row["Operator"]);
			// The stored integer is cast straight to QueryType, with no check that it is 0, 1 or
			// 2.
			QType = (QueryType)Convert.ToInt32(row["fValue"]);
			LeftParen = ConvertToBool(row["fLeftParen"]);
			RightParen = ConvertToBool(row["fRightParen"]);
			Value = row["Value"].ToString();
			And = ConvertToBool(row["fAnd"]);
		}
	}

	class ReportGenDataGroup : ReportGenData
	{
		public override void AddToList(DataRow row, List<ReportGenDataItem> listData)
		{
			ReportGenDataItemGroup data = new ReportGenDataItemGroup();
            data.Copy(row);
			AddToList(data, listData);
		}

		protected override string GetSelectedItemQuery()
		{
			StringBuilder query = new StringBuilder();
            query.Append("select g.Field, ")
                .Append("s.Operation, s.fAddToGroup ")
                .Append("from ReportGenGroup g ")
                .Append("left outer join ReportGenGroupSummary s on g.RGGID = s.RGGID ")
                .AppendFormat("where RGHID = {0} order by FieldOrder", RGHID);
            return query.ToString();
		}

		/// <summary>
		/// These strings are never run, because this class overrides Delete and Insert to call
		/// stored procedures.
		/// </summary>
		protected override string GetDeleteQuery()
		{
			return "";
		}
		protected override string GetInsertQuery(ReportGenDataItem data, int nIdx)
		{
			return "";
		}
		
		protected override void Delete()
		{
			SqlCommand cmdDelete = new SqlCommand("P_ReportGenGroupDelete", _SqlConn)
			{
				CommandType = CommandType.StoredProcedure,
				Parameters = { new SqlParameter("@RGHID", RGHID) }
			};
			// Passes RGHID as a parameter to the delete procedure instead of building SQL text.
			cmdDelete.ExecuteNonQuery();

		}

		protected override void Insert(ReportGenDataItem data, int nIdx)
		{
			// The list must hold ReportGenDataItemGroup items; any other type makes tData null and
			// the parameter reads throw.
			ReportGenDataItemGroup tData = data as ReportGenDataItemGroup;
            SqlCommand cmdInsert = new SqlCommand("P_ReportGenGroupInsert", _SqlConn)
			{
				CommandType = CommandType.StoredProcedure,
				Parameters = 
				{
					new SqlParameter("@RGHID", RGHID),
					new SqlParameter("@Field", tData.Field),
					new SqlParameter("@FieldOrder", nIdx),
					new SqlParameter("@Summary", tData.Summary),
					new SqlParameter("@Operation", tData.Operation),
					new SqlParameter("@AddToGroup", tData.AddToGroup)
				}
			};
			cmdInsert.ExecuteNonQuery();
		}
	}

	class ReportGenDataItemGroup : ReportGenDataItem
	{
		public bool Summary					{ get; set; }
		public int Operation				{ get; set; }
		public bool AddToGroup				{ get; set; }

		/// <summary>
		/// These defaults remain for rows without summary data, because Copy changes Operation and
		/// AddToGroup only when Summary is true.
		/// </summary>
		public ReportGenDataItemGroup()
		{
			Summary = false;
			Operation = 6;
			AddToGroup = false;
		}

		public override void Copy(DataRow row)
		{
            base.Copy(row);
            // Summary is true only when the result has an Operation column and its value is not
            // null. With the left outer join in the group select, a group without a summary row
            // gives null, so Summary is false.
            int nIdx = row.Table.Columns.IndexOf("Operation");
            if (nIdx == -1)
            {
                Summary = false;
            }
            else
            {
                Summary = !row.IsNull("Operation");
            }
            if (Summary)
            {
                AddToGroup = ConvertToBool(row["fAddToGroup"]);
                Operation = Convert.ToInt32(row["Operation"]);
            }
		}
	}

    class ReportGenDataItemSort : ReportGenDataItem
    {
		public bool Ascending				{ get; set; }

		public override void Copy(DataRow row)
		{
			base.Copy(row);
			// fAsc is written as 1 or 0 by ReportGenDataSort and read back here, where any nonzero
			// means ascending.
			Ascending = ConvertToBool(row["fAsc"]);
		}
    }

    class ReportGenDataSort : ReportGenData
    {
		public override void AddToList(DataRow row, List<ReportGenDataItem> listData)
		{
			ReportGenDataItemSort data = new ReportGenDataItemSort();
            data.Copy(row);
			AddToList(data, listData);
		}

		protected override string GetSelectedItemQuery()
		{
			return String.Format("select Field, fAsc from ReportGenSort where RGHID = {0} order by FieldOrder", RGHID);
		}
		protected override string GetDeleteQuery()
		{
			return String.Format("delete from ReportGenSort where RGHID = {0}", RGHID);
		}
		protected override string GetInsertQuery(ReportGenDataItem data, int nIdx)
		{
			ReportGenDataItemSort tData = data as ReportGenDataItemSort;

			StringBuilder strSql = new StringBuilder();
            // The same full-replace rule as the query table applies: rows are deleted by RGHID
            // first, then inserted with FieldOrder from the list position.
            strSql.Append("insert into ReportGenSort (RGHID, FieldOrder, Field, fAsc) ")
                .Append("values(")
                .AppendFormat("{0}, {1}, '{2}', {3}", RGHID, nIdx, ReportGenDataItem.SqlSafeString(tData.Field ?? String.Empty), tData.Ascending ? 1 : 0)
                .Append(")");
			return strSql.ToString();
		}
    }
}
