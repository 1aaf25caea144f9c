/*
 * Moves report generator definitions between the database and an XML file. Export opens a
 * connection and loads a version row, the chosen headers and their column, query, sort and group
 * rows into one DataSet. It then asks the user for a file name and writes the set as XML. Import
 * asks for a file, opens a connection, reads the XML into the same DataSet and hands it to
 * ReportGenImport according to the version row. Both report failures through ReportErrorHandler
 * and close the connection on every path. Connection must be set first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// Handles exporting and importing of Report Generator Data.  It 
    /// exports XML file from a the DataSet and imports XML file into
    /// a SQL Database.
    /// </summary>
    class ReportGenImportExport
    {
        #region Instance Variables
        private DataSet _Data = new DataSet();
        /// <summary>
        /// Written into the Version table on export and read back on import to choose the importer.
        /// </summary>
        private const int VERSION = 1;
        private string _FileName;
        private SqlConnection _SqlConn;
        private ReportGenImport _Import;
        #endregion

        #region Properties
        public string Connection { get; set; }
        #endregion

        #region Public Methods
        public bool Export(int[] RGHID)
        {
            try
            {
                Connect();
                FillDataSet(RGHID);
                // The dialog comes after filling because its default file name is taken from the
                // first header row's Name.
                if (!GetExportFileName())
                    return false;

                _Data.WriteXml(_FileName);
            }
            catch (Exception ex)
            {
                ReportErrorHandler.HandleError(ex.Message, "Report Generator Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Failures are shown to the user and turned into a false result instead of being
                // rethrown.
                return false;
            }
            finally
            {
                if (_SqlConn != null)
                    _SqlConn.Close();
            }
            return true;
        }
        public int Import()
        {
            int nRGHID = -1;
            try
            {
                // Cancelling the dialog returns -1 without opening a connection.
                if (!GetImportFileName())
                    return nRGHID;

                Connect();
                XmlReaderSettings settings = new XmlReaderSettings();
                // The reader refuses DTDs and has no resolver, so the file cannot pull in external
                // content while it is read.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(_FileName, settings))
                    _Data.ReadXml(reader);
                nRGHID = AddNewRecord();
            }
            catch (Exception ex)
            {
                ReportErrorHandler.HandleError(ex.Message, "Report Generator Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_SqlConn != null)
                    _SqlConn.Close();
            }
            return nRGHID;
        }
        #endregion

        #region Private Methods
        private bool GetImportFileName()
        {
            using (OpenFileDialog fileDlg = new OpenFileDialog())
            {
                fileDlg.Multiselect = false;
                return ShowDialog(fileDlg);
            }
        }
        private bool GetExportFileName()
        {
            using (SaveFileDialog fileDlg = new SaveFileDialog())
            {
                fileDlg.FileName = GetDefaultSaveName();
                return ShowDialog(fileDlg);
            }
        }
        private bool ShowDialog(FileDialog fileDlg)
        {
            fileDlg.Filter = "XML Files (*.XML)|*.XML|All Files (*.*)|*.*";
            fileDlg.FilterIndex = 0;
            fileDlg.RestoreDirectory = true;
            if (fileDlg.ShowDialog() != DialogResult.OK)
                return false;

            _FileName = fileDlg.FileName;
            return true;
        }
        private string GetDefaultSaveName()
        {
            // Throws if no header rows were loaded; Export catches this and reports the error.
            return _Data.Tables[GetTableName(eTables.Header)].Rows[0]["Name"].ToString() + ".XML";
        }
        private string ConvertToString(int nVal)
        {
            return nVal.ToString();
        }
        private string GetRghIdString(int[] RGHID)
        {
            StringBuilder strRghId = new StringBuilder();
            foreach (int id in RGHID)
                strRghId.AppendFormat("{0},",id);
            // Drops the trailing comma: ids {3, 8} build "3,8," and end as "3,8". An empty array
            // leaves the builder empty, and Remove with a start of -1 throws.
            strRghId.Remove(strRghId.Length - 1, 1);
            return strRghId.ToString();
        }
        private void FillDataSet(int[] RGHID)
        {
            _Data.DataSetName = "ReportGenerator";
            string strRghId = GetRghIdString(RGHID);

            // Fill in the Heading 
            string strSql = string.Format("select {0} as RGV", VERSION);
            FillDataSet(strSql, eTables.Version);
            
            StringBuilder sql = new StringBuilder();
            sql.Append("select h.*, t.Name as TemplateName, t.ViewName from ReportGenHeader h ")
               .Append("inner join ReportGenTemplate t on h.RGTID = t.RGTID ")
               .AppendFormat("where RGHID in ({0})", strRghId);
            // The template name and view name are joined into each header row so the importing
            // side can find the matching template by view name.
            FillDataSet(sql.ToString(), eTables.Header);

            // Get the Columns
            strSql = string.Format("select * from ReportGenColumn where RGHID in ({0})", strRghId);
            FillDataSet(strSql, eTables.Column);

            // Get the Queries
            strSql = string.Format("select * from ReportGenQuery where RGHID in ({0})", strRghId);
            FillDataSet(strSql, eTables.Query);

            // Get the Sorts
            strSql = string.Format("select * from ReportGenSort where RGHID in ({0})", strRghId);
            FillDataSet(strSql, eTables.Sort);

            // Get the Group/Summary
            sql.Length = 0;
            sql.Append("select * from ReportGenGroup g ")
                .Append("left outer join ReportGenGroupSummary s on g.RGGID = s.RGGID ")
                .AppendFormat("where RGHID in ({0})", strRghId);
            FillDataSet(sql.ToString(), eTables.Group);
        }

        private void FillDataSet(string strSql, eTables val)
        {
            string strTblName = GetTableName(val);
            // Skips loading when the table is already present, which happens on a second call with
            // the same instance, because _Data is never cleared.
            if (_Data.Tables.Contains(strTblName, ""))
                return;

            SqlCommand cmd = new SqlCommand(strSql, _SqlConn);
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            // Maps the adapter's default table name onto the enum name, so the tables are named
            // Version, Header, Column and so on.
            da.TableMappings.Add("Table", strTblName);
            da.Fill(_Data);
            // Each child table gets a nested relation to Header on RGHID, which makes WriteXml
            // place its rows inside their header element. Header must therefore be filled before
            // any child table.
            if (val != eTables.Header && val != eTables.Version)
            {
                DataRelation rel = new DataRelation(strTblName, _Data.Tables["Header"].Columns["RGHID"], _Data.Tables[strTblName].Columns["RGHID"]);
                rel.Nested = true;
                _Data.Relations.Add(rel);
            }
        }
        protected void Connect()
        {
            if (string.IsNullOrEmpty(Connection))
                throw new Exception("Connection string not set");
            _SqlConn = new SqlConnection(Connection);
            _SqlConn.Open();
        }
        private string GetTableName(eTables val)
        {
            return Enum.GetName(typeof(eTables), val);
        }
        private int AddNewRecord()
        {
            int nVersion = System.Convert.ToInt32(_Data.Tables[GetTableName(eTables.Version)].Rows[0]["RGV"]);
            // Only version 1 files select ReportGenImport; the version is read from the first row
            // of the file's Version table.
            if (nVersion == 1)
                _Import = new ReportGenImport(_SqlConn);

            return _Import.Add(_Data);
        }
        #endregion
    }
}
