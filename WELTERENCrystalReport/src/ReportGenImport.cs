/*
 * Writes report definitions read from an imported DataSet into the database. Add walks every
 * Header row. AddHeader creates a new header through a stored procedure and records two ids: the
 * new database RGHID and the RGHID the row carried in the XML. The column, query, sort and group
 * steps then pick their rows by the XML id and save them under the new one. Both ids are shared
 * instance state, so each header's child steps must run right after that header's AddHeader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SelvaNix;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// Reads a DataSet from an XML file.  Header is save to database when calling Save method.
    /// </summary>
    class ReportGenImport
    {
        #region Instance Variables

        private SqlConnection _SqlConn;
        private DataSet _Data;
        /// <summary>
        /// _RGHID holds the id the database returned for the header being imported; _RGHIDXML holds
        /// that header's id as stored in the file and is used only to find its child rows.
        /// </summary>
        private int _RGHID = -1;
        private int _RGHIDXML = -1;
        #endregion

        #region Constructor
        public ReportGenImport(SqlConnection SqlConn)
        {
            _SqlConn = SqlConn;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds the data from the DataSet.  An XML file can contain more that one Header table record
        /// so when calling to add more than one record you only need to call this method and pass the 
        /// new DataSet.  The new RGHID is preserved so when you call Save it maps to the Column, Query,
        /// Sort, and Group records.
        /// </summary>
        /// <param name="ds"></param>
        public int Add(DataSet ds)
        {
            _Data = ds;
            foreach (DataRow row in _Data.Tables[GetTableName(eTables.Header)].Rows)
            {
                AddHeader(row);
                AddColumns();
                AddQuery();
                AddSort();
                AddGroup();
            }
            // Returns the new id of the last header imported, or -1 when the Header table has no
            // rows.
            return _RGHID;
        }
        #endregion

        #region Protected Methods
        protected virtual void AddHeader(DataRow row)
        {
            int RGTID = GetRGTID(row);  //  Get Template ID to be save.
            SqlCommand cmd = new SqlCommand("P_ReportGenAdd", _SqlConn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@Name", row["Name"].ToString()));
            cmd.Parameters.Add(new SqlParameter("@RGTID", RGTID));
            cmd.Parameters.Add(new SqlParameter("@fLayout", row["fLayout"]));
            cmd.Parameters.Add(new SqlParameter("@fShowDetails", row["fShowDetails"]));
            cmd.Parameters.Add(new SqlParameter("@fColumnHeader", row["fColumnHeader"]));
            // Description is passed only when the file's Header table has that column, so files
            // without it still import.
            if (_Data.Tables[GetTableName(eTables.Header)].Columns.Contains("Description"))
                cmd.Parameters.Add(new SqlParameter("@Description", row["Description"]));

            _RGHID = SelvaNix.GlobalFunctions.GetSqlQueryInt(cmd);
            // Read after the insert so the child steps can match rows in the XML tables, whose
            // RGHID values still refer to the exporting database.
            _RGHIDXML = System.Convert.ToInt32(row["RGHID"]);
        }
        protected virtual void AddColumns()
        {
            ReportGenData data = new ReportGenDataColumn();
            List<ReportGenDataItem> list = AddToList(data, eTables.Column);
            Save(data, list);
        }
        protected virtual void AddQuery()
        {
            ReportGenData data = new ReportGenDataQuery();
            List<ReportGenDataItem> list = AddToList(data, eTables.Query);
            Save(data, list);
        }
        protected virtual void AddSort()
        {
            ReportGenData data = new ReportGenDataSort();
            List<ReportGenDataItem> list = AddToList(data, eTables.Sort);
            Save(data, list);
        }
        protected virtual void AddGroup()
        {
            ReportGenData data = new ReportGenDataGroup();
            List<ReportGenDataItem> list = AddToList(data, eTables.Group);
            Save(data, list);
        }

        protected virtual List<ReportGenDataItem> AddToList(ReportGenData data, eTables table)
        {
            List<ReportGenDataItem> list = new List<ReportGenDataItem>();
            data.SqlConn = _SqlConn;

            // A file without this child table yields an empty list, and Save still runs with it.
            if (_Data.Tables[GetTableName(table)] == null)
                return list;

            string strSelect = string.Format("RGHID = {0}", _RGHIDXML);
            // Example: with _RGHIDXML = 7 the filter is "RGHID = 7", and the matching rows come
            // back sorted by FieldOrder, so the saved order follows the file.
            DataRow[] rows = _Data.Tables[GetTableName(table)].Select(strSelect, "FieldOrder");
            foreach (DataRow row in rows)
                AddItem(data, row, list);

            return list;
        }
        protected virtual void AddItem(ReportGenData data, DataRow row, List<ReportGenDataItem> list)
        {
            data.AddToList(row, list);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The new header id is set before saving so the data object's queries use the database id,
        /// not the one from the file.
        /// </summary>
        private void Save(ReportGenData data, List<ReportGenDataItem> list)
        {
            data.RGHID = _RGHID;
            data.Save(list);
        }
        private string GetTableName(eTables val)
        {
            return Enum.GetName(typeof(eTables), val);
        }
        private int GetRGTID(DataRow row)
        {
            string strView = row["ViewName"].ToString();
            // Looks the template up by the exported view name, with single quotes doubled for the
            // SQL literal; like also treats % and _ in the name as wildcards.
            string strSql = string.Format("select RGTID from ReportGenTemplate where ViewName like '{0}'", strView.Replace("'", "''"));
            int? val = GlobalFunctions.GetSqlQueryInt(_SqlConn, strSql);
            // No match means the target database has no such template, so the import stops with
            // the template name from the file rather than saving a header without a template.
            if (!val.HasValue)
            {
                strView = row["TemplateName"].ToString();
                string msg = string.Format("The Template ({0}) is Invalid.  It does not exist in the database.", strView);
                throw new Exception(msg);
            }
            return val.Value;
        }
        #endregion
    }
}
