/*
 * Gathers everything needed to run one saved report. GetSqlCommandQuery opens a connection and
 * reads the header row for RGHID to get the view, name and suppress flags. It then collects the
 * view's column names, loads the column, group, sort and query lists, and composes a select
 * against the view. Fill runs that select into ReportDataSet. RGHID and Connection must be set
 * before either call, and the list, flag and name getters only hold data after one of them.
 * Dispose closes the connection opened here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.Data;

namespace WELTEREN.CrystalReport
{
    class ReportGeneratorData : IDisposable
    {
        #region Instance variables
        private SqlConnection _SqlConn;
        /// <summary>
        /// Write-only from outside and used in every lookup; it must be set before
        /// GetSqlCommandQuery.
        /// </summary>
        private int _RGHID;
        private string _ReportView;
        private bool _SuppressDetail;
        private bool _SuppressColumnHeader;
        private bool _SuppressHeaderFooter;
        private string _Description;
        private string _ReportName;
        /// <summary>
        /// Names of the view's columns, used to tell whether a stored field still exists in the
        /// view.
        /// </summary>
        HashSet<string> _ViewColumn = new HashSet<string>();
        List<ReportGenDataItem> _ColumnList = new List<ReportGenDataItem>();
        List<ReportGenDataItem> _GroupList = new List<ReportGenDataItem>();
        List<ReportGenDataItem> _SortList = new List<ReportGenDataItem>();
        List<ReportGenDataItem> _QueryList = new List<ReportGenDataItem>();
        #endregion

        #region Properties
        public DataSet ReportDataSet { get; set; }
        public string Connection { get; set; }
        public string ReportName
        {
            get { return _ReportName; }
        }
        public bool HeaderColumns { get; set; }
        public int RGHID
        {
            set { _RGHID = value; }
        }
        public bool SuppressDetail
        {
            get { return _SuppressDetail; }
        }
        public bool SuppressColumnHeader
        {
            get { return _SuppressColumnHeader; }
        }
        public bool SuppressHeaderFooter
        {
            get { return _SuppressHeaderFooter; }
        }
        public string Description
        {
            get { return _Description; }
        }
        #endregion

        #region Constructor
        public ReportGeneratorData()
        {
            HeaderColumns = true;
        }
        #endregion

        #region IDisposable Member

        /// <summary>
        /// Closes only the connection most recently opened by GetSqlCommandQuery.
        /// </summary>
        public void Dispose()
        {
            if (_SqlConn != null)
                _SqlConn.Close();
        }

        #endregion


        #region Public methods
        public void Fill()
        {
            try
            {
                string strSql = GetSqlCommandQuery();
                if (string.IsNullOrEmpty(strSql))
                    return;

                SqlCommand cmd = new SqlCommand(strSql, _SqlConn);
                // A timeout of zero lets the report query run without a time limit.
                cmd.CommandTimeout = 0;
                cmd.CommandType = CommandType.Text;
                SqlDataAdapter adap = new SqlDataAdapter();
                adap.TableMappings.Add("Table", "Location");
                adap.SelectCommand = cmd;
                ReportDataSet = new DataSet("View");
                adap.Fill(ReportDataSet);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public string GetSqlCommandQuery()
        {
            try
            {
                // Order matters: GetColumnNames reads the header that supplies the view name, and
                // the view's column set must be known before GetSqlCommand checks fields against
                // it. The lists are appended to on each call, not cleared.
                CreateConnection();
                GetColumnNames();
                FillLists();
                return GetSqlCommand();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int GetFieldWidth(int nIdx)
        {
            var field = _ColumnList[nIdx] as ReportGenDataItemColumn;
            // nIdx indexes the column list in its FieldOrder sequence; an index out of range
            // throws.
            return field.Length;
        }
        public bool IsColumn(string strField)
        {
            // True when strField contains any column's Field as a substring, so "OrderDate" counts
            // as a column if "Date" is one.
            return _ColumnList.Where(c => strField.Contains(c.Field)).Count() == 0 ? false : true;
        }

        public List<ReportGenDataItem> GetColumnList()
        {
            // Returns the internal list itself, not a copy.
            return _ColumnList;
        }
        public List<ReportGenDataItem> GetSortList()
        {
            return _SortList;
        }
        public List<ReportGenDataItemGroup> GetGroupList()
        {
            return GetGroupList(false);
        }
        public List<ReportGenDataItemGroup> GetSummaryList()
        {
            return GetGroupList(true);
        }
        #endregion

        #region Private methods
        private List<ReportGenDataItemGroup> GetGroupList(bool bGroup)
        {
            // The copy relies on array covariance, so every group-list item must be a
            // ReportGenDataItemGroup. The Summary flag then splits the list: true for summaries,
            // false for plain groups.
            ReportGenDataItemGroup[] list = new ReportGenDataItemGroup[_GroupList.Count];
            _GroupList.CopyTo(list, 0);
            return list.Where(g => g.Summary == bGroup).ToList();
        }
        private void FillLists()
        {
            FillColumnList();
            FillGroupList();
            FillSortList();
            FillQueryList();
        }
        private string GetSqlCommand()
        {
            string sqlWhere = GetWhereClause();
            if (!string.IsNullOrEmpty(sqlWhere))
                sqlWhere = "where " + sqlWhere;
            string selectStrings = GetSelectClause();
            // An empty where clause leaves only the select part; with(NOLOCK) reads the view
            // without taking shared locks.
            return string.Format("select {0} from {1} with(NOLOCK) {2}", selectStrings, _ReportView, sqlWhere);
        }

        private string GetSelectClause()
        {
            StringBuilder sb = new StringBuilder();
            StringCollection coll = CreateSelectCollection();
            foreach (string field in coll)
                sb.Append(field).Append(", ");
            
            // With no fields at all the select list is empty, and the query has nothing between
            // select and from.
            if (sb.Length == 0)
                return "";

            // Strips the final ", " so the list ends as "A, B, C".
            sb.Remove(sb.Length - 2, 2);
            return sb.ToString();
        }
        private StringCollection CreateSelectCollection()
        {
            StringCollection coll = new StringCollection();
            // All four lists feed the select list, so sort, group and query fields are returned
            // even when they are not shown as columns; a field already present is added only once.
            AddToSelectionCollection(coll, _ColumnList);
            AddToSelectionCollection(coll, _SortList);
            AddToSelectionCollection(coll, _GroupList);
            AddToSelectionCollection(coll, _QueryList);
            return coll;
        }
        private void AddToSelectionCollection(StringCollection coll, List<ReportGenDataItem> list)
        {
            string strField;
            foreach (ReportGenDataItem item in list)
            {
                // A field no longer in the view is selected as the literal '**Error**' under its
                // bracketed name, so the report still runs and that column shows the marker.
                if (_ViewColumn.Contains(item.Field))
                    strField = item.Field;
                else
                    strField = string.Format("'**Error**' as {0}", QuoteIdentifier(item.Field));
                if (!coll.Contains(strField))
                    coll.Add(strField);
            }
        }
        private static string QuoteIdentifier(string name)
        {
            // Example: a]b becomes [a]]b], and null becomes [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
        private string GetWhereClause()
        {
            ReportGenQueryRun queryRun = new ReportGenQueryRun();
            // An empty query list makes GenerateQuery return an empty string, so no where clause
            // is added.
            return queryRun.GenerateQuery(_QueryList);
        }

        private void CreateConnection()
        {
            _SqlConn = new SqlConnection(Connection);
            _SqlConn.Open();
        }
        private void GetColumnNames()
        {
            GetReportNameAndView();
            // The condition 0=1 returns no rows, so the fill brings back only the view's column
            // schema.
            string strSql = string.Format("select * from {0} where 0=1", _ReportView);
            SqlCommand cmd = new SqlCommand(strSql, _SqlConn);
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            da.Fill(ds);
            foreach (DataColumn dc in ds.Tables[0].Columns)
            {
                //  Put this in a SET so we can do field exists.
                _ViewColumn.Add(dc.ToString());
            }
        }
        private void GetReportNameAndView()
        {
            SqlDataReader rdr = null;
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("select Name, ViewName, fShowDetails, fColumnHeader, Description, fHeaderFooter ")
                   .Append("from VW_ReportGenHeader ")
                   .AppendFormat("where RGHID = {0}", _RGHID);
                SqlCommand cmd = new SqlCommand(sql.ToString(), _SqlConn);
                cmd.CommandType = CommandType.Text;
                rdr = cmd.ExecuteReader();

                // If no header exists for RGHID, the whole build ends with an exception naming the
                // id.
                if (!rdr.Read())
                    throw new Exception(string.Format("Record Does not Exist.  RGHID = {0}", _RGHID));

                _ReportView = rdr["ViewName"].ToString();
                _ReportName = rdr["Name"].ToString();
                _Description = rdr["Description"].ToString();
                // The stored flags say what to show, so each is negated into a suppress flag:
                // fShowDetails = 1 gives SuppressDetail = false.
                _SuppressDetail = !System.Convert.ToBoolean(rdr["fShowDetails"]);
                _SuppressColumnHeader = !System.Convert.ToBoolean(rdr["fColumnHeader"]);
                _SuppressHeaderFooter = !System.Convert.ToBoolean(rdr["fHeaderFooter"]);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }
        }
        #endregion

        #region Columns
        private void FillColumnList()
        {
            ReportGenDataColumn column = new ReportGenDataColumn();
            column.RGHID = _RGHID;
            column.SqlConn = _SqlConn;

            DataSet ds = column.GetSelectedItems();
            FillList(ds, AddFieldColumnItem);
        }
        private void FillSortList()
        {
            ReportGenDataSort sort = new ReportGenDataSort();
            sort.RGHID = _RGHID;
            sort.SqlConn = _SqlConn;

            DataSet ds = sort.GetSelectedItems();
            FillList(ds, AddFieldSortItem);
        }
        private void FillGroupList()
        {
            ReportGenDataGroup group = new ReportGenDataGroup();
            group.RGHID = _RGHID;
            group.SqlConn = _SqlConn;
            DataSet ds = group.GetSelectedItems();
            FillList(ds, AddFieldGroupItem);
        }
        private void FillQueryList()
        {
            ReportGenDataQuery query = new ReportGenDataQuery();
            query.RGHID = _RGHID;
            query.SqlConn = _SqlConn;
            DataSet ds = query.GetSelectedItems();
            FillList(ds, AddFieldQueryItem);
        }
        private delegate void AddItem(DataRow row);
        private void FillList(DataSet ds, AddItem addItem)
        {
            try
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                    addItem(row);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private void AddFieldColumnItem(DataRow row)
        {
            var item = new ReportGenDataItemColumn();
            item.Copy(row);
            _ColumnList.Add(item);
        }
        private void AddFieldSortItem(DataRow row)
        {
            var item = new ReportGenDataItemSort();
            item.Copy(row);

            // A sort on a field that is already a non-summary group is dropped. The check only
            // sees groups loaded so far, which is why FillLists fills groups before sorts.
            if (GetGroupList().Where(a => a.Field == item.Field && !a.Summary).Count() == 0)
                _SortList.Add(item);
        }
        private void AddFieldGroupItem(DataRow row)
        {
            var item = new ReportGenDataItemGroup();
            item.Copy(row);
            _GroupList.Add(item);
        }
        private void AddFieldQueryItem(DataRow row)
        {
            var item = new ReportGenDataItemQuery();
            item.Copy(row);
            _QueryList.Add(item);
        }
        #endregion
    }
}
