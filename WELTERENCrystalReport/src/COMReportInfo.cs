/*
 * Loads a report file and answers questions about its tables, subreports and summary fields for
 * COM callers. Each accessor checks that a document is loaded and that indexes are in range,
 * returning 0 or an empty string instead of throwing. Table names are lowercased and stripped of
 * procedure markup before they are returned.
 */
using System;
using System.Runtime.InteropServices;
using CrystalDecisions.Shared;


using CrystalDecisions.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;


namespace WELTEREN.CrystalReport
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("8B72C038-DD15-4ee1-BB89-7D84E5E815F6")]
    [ProgId("WELTEREN.CrystalReport.ReportInfo")]

    public class COMReportInfo : IReportInfo
    {
        private ReportDocument _ReportDoc = null;
                    
        /// <summary>
        /// Replaces any earlier document; if Load fails, the exception reaches the caller and the
        /// new, unloaded document stays in place.
        /// </summary>
        public void InitReport(string strReportPath)
        {
			
            _ReportDoc = new ReportDocument();
            _ReportDoc.Load(strReportPath);
        }


        public int GetTableCount()
        {
            if (_ReportDoc == null)
            {
                return 0;
            }

            return _ReportDoc.Database.Tables.Count;
        }

        public string GetTableName(int nPos)
        {
            if (_ReportDoc == null)
            {
                return "";
            }

            return GetTableName(_ReportDoc.Database, nPos);
        }

        public int GetSubReportCount()
        {
            if (_ReportDoc == null)
            {
                return 0;
            }
            return _ReportDoc.Subreports.Count;

        }

        public int GetSubReportTableCount(int nSubReport)
        {
            ReportDocument reportDoc = GetSubReportDoc(nSubReport);
            return (reportDoc == null) ? 0 : reportDoc.Database.Tables.Count;
        }

        public string GetSubReportTableName(int nSubReport, int nPos)
        {
            ReportDocument reportDoc = GetSubReportDoc(nSubReport);
            return (reportDoc == null) ? "" : GetTableName(reportDoc.Database, nPos);
        }

        public string GetSummaryInfoComments()
        {
            return _ReportDoc == null ? "" : _ReportDoc.SummaryInfo.ReportComments;
        }

        public string GetSummaryInfoSubject()
        {
            return _ReportDoc == null ? "" : _ReportDoc.SummaryInfo.ReportSubject;
        }

        /// <summary>
        /// Valid positions are 0 to Count-1; with 3 tables, nPos 3 or -1 gives an empty string.
        /// </summary>
        private string GetTableName(CrystalDecisions.CrystalReports.Engine.Database db, int nPos)
        {
            int iCount = db.Tables.Count - 1;
            if (nPos < 0 || nPos > iCount)
            {
                return "";
            }

            Table table = db.Tables[nPos];

            return CleanUpLocation(table.Location);
        }

        /// <summary>
        /// Lowercasing first lets the "proc(" match work on any case. For example,
        /// "Proc(GetOrders;1)" becomes "proc(getorders;1)", then "proc(getorders)", then
        /// "getorders)", and finally "getorders".
        /// </summary>
        private string CleanUpLocation(string strLocation)
        {
            strLocation = strLocation.ToLower();
            strLocation = strLocation.Replace(";1", "");
            strLocation = strLocation.Replace("proc(", "");
            strLocation = strLocation.Replace(")", "");

            return strLocation;
        }

        /// <summary>
        /// Returns null for no document or an out-of-range index, which the callers turn into 0 or
        /// an empty string.
        /// </summary>
        private CrystalDecisions.CrystalReports.Engine.ReportDocument GetSubReportDoc(int nSubReport)
        {
            if (_ReportDoc == null)
            {
                return null;
            }

            int iCount = GetSubReportCount() - 1;
            if (nSubReport < 0 || nSubReport > iCount)
            {
                return null;
            }

            return _ReportDoc.Subreports[nSubReport];
        }
    }
}
