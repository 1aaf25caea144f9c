/*
 * Declares the dispatch-only COM interfaces through which late-bound clients drive the report
 * library. IReportData and IReportGenerator hold a report's path, connection and settings.
 * IReportExport and IReportForm take one of those objects and print, export or display it.
 * IReportInfo reads table, subreport and summary details from a report file. Each member has a
 * fixed DispId, so clients that bind by number keep working only while these numbers stay
 * unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTEREN.CrystalReport
{
	/// <summary>
	/// IReportData is the interface for the COMReportData class.
	/// </summary>
	[Guid("F6A87EC1-DC88-43bf-81A0-94C88C1F9B22")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
    public interface IReportData
	{
		[DispId(1)]
		bool InitReport(string strReportPath, string strTitle);

		[DispId(2)]
		void SetConnection(string strServer,string strDatabase,bool bIntegratedSecurity, string strUser, string strPassword);
		
		[DispId(3)]
		void SetParameterValue(string strParamName, object paramVal);

        /// <summary>
        /// IDispatch cannot carry two members with one name, so COM interop exports this overload
        /// under a decorated name (SetParameterValue_2) with its own DispId 4, and clients pick
        /// name or index through it.
        /// </summary>
        [DispId(4)]
		void SetParameterValue(int nParamIdx, object paramVal);

        [DispId(5)]
		void RemoveAllSortOrders();

        [DispId(6)]
		void SetSortOrder(string strColumnName, bool bAsc);

        [DispId(7)]
        string GetSelectionFormula();

        [DispId(8)]
        void SetSelectionFormula(string strFormula);

        [DispId(9)]        
        int  GetParameterCount();

        [DispId(10)]        
        string GetParameterName(int nIdx);

        /// <summary>
        /// The type arrives as a CleanupType number counted from 0 in declaration order, so a
        /// client passing 3 selects Generic and 0 selects Dcc.
        /// </summary>
        [DispId(11)]
        void SetCleanupId(CleanupType type, int nId);

        [DispId(12)]
        void SetQuietMode(bool quietMode);

    }

	/// <summary>
	/// IReportExport is the interface from the COMReportExport.
	/// </summary>
	[Guid("98FD651C-B753-42e2-A7E7-95EA8D5EE1E4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
	public interface IReportExport
    {
		[DispId(1)]
		void SetReportData(COMReportData ReportData);
		
		/// <summary>
		/// Like the parameter overloads, this second SetReportData is exported under a decorated
		/// name with DispId 2 and accepts a generator object instead of plain report data.
		/// </summary>
		[DispId(2)]
		void SetReportData(COMReportGenerator reportGenData);

		[DispId(3)]
		void Print(string strPrinter, int nCopy, string strPaperSource);

		[DispId(4)]
		void SetPrinterRaw(bool bPrintRaw);

        [DispId(5)]
        bool ShowExportDlg(string defaultFileName);

		[DispId(6)]
		void Export();

        /// <summary>
        /// The format is an eFormat number, and those numbers skip 6 and 7, so a client passes 5
        /// for PDF and 8 for the data-only Excel format.
        /// </summary>
        [DispId(7)]
        void Export(eFormat format, string strFileName);

        [DispId(8)]
        void SetQuietMode(bool quietMode);

        [DispId(9)]
        void SchedulerExportPdf(string defaultFileName);
	}

	/// <summary>
	/// IReportForm is the interface from the COMReportForm.
	/// </summary>
	[Guid("ABBBF42A-006B-4326-A970-D4E773B6A17E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
	public interface IReportForm
    {
		[DispId(1)]
		IntPtr ShowReport(COMReportData reportData);

		[DispId(2)]
		void DisablePrinting(bool bVal);

		[DispId(3)]
		IntPtr ShowReport(COMReportGenerator reportGenData);
	}

	/// <summary>
	/// IReportGenerator is the interface which builds and executes query at runtime
	/// </summary>
	[Guid("38B73C1C-504D-4d44-A81B-183A3BE2F3DD")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
	public interface IReportGenerator
    {
		[DispId(1)]
		void InitReport(string strReportPath, string strTitle);

		[DispId(2)]
		void SetConnection(string strServer,string strDatabase,bool bIntegratedSecurity,string strUser,string strPassword);

		[DispId(3)]
		bool CreateReport(int rghid);
		
		/// <summary>
		/// The type is an EditTypes number counted from 0 in declaration order, so 1 edits the
		/// query part of the definition and 3 the group part.
		/// </summary>
		[DispId(4)]
		bool EditData(int rghid, EditTypes type);

		[DispId(5)]
		string GetGroupOperationText(int operation);

		[DispId(6)]
		string GetQueryOperatorText(int Operator);

		[DispId(7)]
		bool CopyDetails(int toRghid, int fromRghid);

		[DispId(8)]
		int Import();

		/// <summary>
		/// From COM the rghid values arrive as one integer array, so several definitions go through
		/// a single call.
		/// </summary>
		[DispId(9)]
		bool Export(int []rghid);

		[DispId(10)]
		string GetQueryTypeText(int type);

        [DispId(11)]
        string GetQueryPredefineText(int type);

        [DispId(12)]
        void SaveUserListQuery(int rghid,int eqListId);

        [DispId(13)]
        int AddUserListQuery(int rghid);

        [DispId(14)]
        void SetDsnConnection(string dsnName, string strUser, string strPassword);

	}

	/// <summary>
	/// IReportInfo is interface for the COMReportInfo.
	/// </summary>
	[Guid("A3D62B6E-705E-4bb6-B645-48F390AF39A2")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
	public interface IReportInfo
	{
		[DispId(1)]
		void InitReport(string strReportPath);

		[DispId(2)]
		int GetTableCount();

		[DispId(3)]
		string GetTableName(int nPos);

		[DispId(4)]
		int GetSubReportCount();

		[DispId(5)]
		int GetSubReportTableCount(int nSubReport);

		[DispId(6)]
		string GetSubReportTableName(int nSubReport,int nPos);

		[DispId(7)]
		string GetSummaryInfoComments();

		[DispId(8)]
		string GetSummaryInfoSubject();
	}
}
