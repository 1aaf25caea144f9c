/*
 * Holds a Crystal ReportDocument plus database connection settings for COM callers, and runs
 * report creation, editing dialogs, user-list queries, detail copying and import/export against
 * that database. InitReport must come before CreateReport, because it creates both the document
 * and the ReportGenerator that fills it. SetConnection or SetDsnConnection stores the credentials.
 * Each database call then builds a fresh connection string through GetConnection, so the latest
 * settings apply. Other objects read ReportDoc, Title and ServerName afterwards: COMReportExport
 * takes the document and server for printing or export, and COMReportViewer shows the document
 * under Title.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Contexts;
using System.Windows.Forms;

using CrystalDecisions.CrystalReports.Engine;


namespace WELTEREN.CrystalReport
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B6CBDB78-6E5C-45bd-83B3-68DE3846D1CD")]
    [ProgId("WELTEREN.CrystalReport.ReportGenerator")]
    [ComVisible(true)]
	
	public class COMReportGenerator : IReportGenerator
	{
        /// <summary>
        /// Stays null until InitReport runs; CreateReport checks for null and throws, so it cannot
        /// run without a document.
        /// </summary>
        private ReportGenerator _reportGenerator = null;

        private string _strServer;
        private string _strDatabase;
        private bool _bIntegratedSecurity;
        /// <summary>
        /// When this is not blank, GetConnection builds the connection from this DSN and ignores
        /// the server, database and integrated-security fields.
        /// </summary>
        private string _dsnName;

        // may also be used for dsn connections
        private string _dbUser;
        private string _dBPassword;
        
        /// <summary>
        /// The same instance is handed to the ReportGenerator in InitReport, so whatever Create
        /// builds is what ReportDoc returns.
        /// </summary>
        private ReportDocument _reportDoc = null; 

        public string Title { get; set; }

        public ReportDocument ReportDoc
        {
            get { return _reportDoc; }
        }

        /// <summary>
        /// Holds only the server given to SetConnection; after a DSN-only setup it stays null.
        /// </summary>
        public string ServerName
        {
            get { return _strServer; }
        }

        /// <summary>
        /// Each call replaces both the document and the generator, so a report created earlier is
        /// no longer reachable through ReportDoc.
        /// </summary>
        public void InitReport(string strReportPath, string strTitle)
        {
            _reportDoc = new ReportDocument();
            _reportGenerator = new ReportGenerator{ ReportDoc = _reportDoc, Path = strReportPath };
            Title = strTitle;
        }

        public void SetConnection(string strServer, string strDatabase, bool bIntegratedSecurity, string strUser, string strPassword)
        {
            _strServer = strServer;
            _strDatabase = strDatabase;
            _bIntegratedSecurity = bIntegratedSecurity;
            _dbUser = strUser;
            _dBPassword = strPassword;
        }

        /// <summary>
        /// Server fields from an earlier SetConnection are kept. GetConnection still prefers the
        /// DSN, and EditData's check still sees them. The credentials are also handed to
        /// ReportErrorHandler.
        /// </summary>
        public void SetDsnConnection(string dsnName, string strUser, string strPassword)
        {
            _dsnName = dsnName;
            _dbUser = strUser;
            _dBPassword = strPassword;

            ReportErrorHandler.SetDBCredentials(_dbUser, _dBPassword);
        }

        public bool CreateReport(int rghid)
        {
            if (_reportGenerator == null)
            {
                throw new Exception("InitReport was not called");
            }

			// The connection string is built at call time, so a SetConnection or SetDsnConnection
			// made after InitReport still takes effect.
			_reportGenerator.Connection = GetConnection();
				
             return _reportGenerator.Create(rghid);
        }

        public bool EditData(int rghid, EditTypes type)
        {
            // Only the SetConnection fields are checked, so after SetDsnConnection alone this
            // throws even though GetConnection could use the DSN.
            if (string.IsNullOrEmpty(_strServer) || string.IsNullOrEmpty(_strDatabase))
            {
                throw new ApplicationException("WELTEREN:  SetConnection was not called");
            }

            switch (type)
            {
                case EditTypes.Column:
                    return EditColumns(rghid);
                case EditTypes.Query:
                    return EditQuery(rghid);
                case EditTypes.Sort:
                    return EditSort(rghid);
                case EditTypes.Group:
                    return EditGroup(rghid);
                // Any type without a case counts as a successful edit and opens no dialog.
                default:
                    return true;
            }



        }

        /// <summary>
        /// Returns the member name for a defined value and an empty string otherwise; see
        /// GetEnumText.
        /// </summary>
        public string GetGroupOperationText(int operation)
        {
            return GetEnumText(typeof(formReportGenEditGroup.eOperations), operation);
        }

        public string GetQueryTypeText(int type)
        {
            return GetEnumText(typeof(ReportGenDataItemQuery.QueryType), type);
        }

        public string GetQueryPredefineText(int type)
        {
            return GetEnumText(typeof(Predefines.eDefine), type);
        }
        /// <summary>
        /// Like the other database helpers below, this builds a new connection string per call
        /// rather than keeping one.
        /// </summary>
        public void SaveUserListQuery(int rghid, int eqListId)
        {
            ReportGenUserList UserList = new ReportGenUserList();
			string strConnection = GetConnection();
			
            UserList.SaveQuery(rghid, eqListId, strConnection);

            return;
        }

        public int AddUserListQuery(int rghid)
        {
            ReportGenUserList UserList = new ReportGenUserList();
			string strConnection = GetConnection();
			
            return UserList.AddQuery(rghid, strConnection);
        }

        public string GetQueryOperatorText(int Operator)
        {
            return GetEnumText(typeof(ReportGenQuery.eOperator), Operator);
        }



        public bool CopyDetails(int nToRghid, int nFromRghid)
        {
            ReportGenCopyDetail copy = new ReportGenCopyDetail { Connection = GetConnection() };
            return copy.Copy(nToRghid, nFromRghid);
        }

        public int Import()
        {
            ReportGenImportExport import = new ReportGenImportExport { Connection = GetConnection() };
            return import.Import();
        }

        public bool Export(int[] rghid)
        {
            ReportGenImportExport export = new ReportGenImportExport { Connection = GetConnection() };
            return export.Export(rghid);
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK; the using block disposes the form on
        /// every path.
        /// </summary>
        bool EditColumns(int rghid)
        {
            using (formReportGenEditColumn edit = new formReportGenEditColumn())
            {
				edit.Connection = GetConnection();
				

                edit.RGHID = rghid;
                return (edit.ShowDialog() == DialogResult.OK);
            }
        }

        bool EditQuery(int rghid)
        {
            using (formReportGenEditQuery edit = new formReportGenEditQuery())
            {
				edit.Connection = GetConnection();

                edit.RGHID = rghid;
                return (edit.ShowDialog() == DialogResult.OK);
            }
        }

        bool EditSort(int rghid)
        {
            using (formReportGenEditSort edit = new formReportGenEditSort())
            {
				edit.Connection = GetConnection();

                edit.RGHID = rghid;
                return (edit.ShowDialog() == DialogResult.OK);
            }
        }

        bool EditGroup(int rghid)
        {
            using (formReportGenEditGroup edit = new formReportGenEditGroup())
            {
				edit.Connection = GetConnection();
				
                edit.RGHID = rghid;
                return (edit.ShowDialog() == DialogResult.OK);
            }
        }


        /// <summary>
        /// For example, a value that matches no member returns an empty string rather than the
        /// plain number that Enum.Format would produce; a matching value returns its member name.
        /// </summary>
        string GetEnumText(Type type, int val)
        {
            if (!Enum.IsDefined(type, val))
                return "";

            return Enum.Format(type, val, "G");
        }

        // choose active db connection
        private string GetConnection()
        {
            // A whitespace-only DSN name counts as none. If the DSN's registry key is missing,
            // CreateConnectionFromDSN yields an empty string, which is passed on unchanged.
            return string.IsNullOrWhiteSpace(_dsnName)
                   ? SelvaNix.GlobalFunctions.GetConnectionString(_strServer, _strDatabase, _bIntegratedSecurity, _dbUser, _dBPassword)
                   : SelvaNix.GlobalFunctions.CreateConnectionFromDSN(_dsnName, _dbUser, _dBPassword);
        }


	}
}
