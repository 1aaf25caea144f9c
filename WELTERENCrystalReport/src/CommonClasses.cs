using System;
using System.Runtime.InteropServices;

namespace WELTEREN.CrystalReport
{
	/// <summary>
	/// Explicit values keep the table numbering stable if members are reordered.
	/// </summary>
	public enum eTables
	{
		Version = 0,
		Header=1,
		Column=2,
		Query=3,
		Sort=4,
		Group=5
	};


	/// <summary>
	/// Specifies the format needed for exporting the report.
	/// </summary>
	[ComVisible(true)]
	public enum eFormat
	{
		/// <summary>
		/// Values skip 6 and 7, so the numbers are fixed codes rather than a running index and must
		/// not be renumbered.
		/// </summary>
		[EnumDesc("Crystal Report File")]
		FormatRpt = 1,
		[EnumDesc("Rich Text File")]
		FormatRTF2 = 2,
		[EnumDesc("Word File")]
		FormatWord = 3,
		[EnumDesc("Excel File")]
		FormatXLS = 4,
		[EnumDesc("PDF File")]
		FormatPDF = 5,
		[EnumDesc("Excel Data Only File")]
		FormatXLSRec = 8,
		[EnumDesc("Text File")]
		FormatText = 9,
		[EnumDesc("Comma Separated File")]
		FormatCSV = 10,
		[EnumDesc("Tab Separated File")]
		FormatTab = 11,
		[EnumDesc("Editable RTF File")]
		FormatRTF = 12,
	};

	/// <summary>
	/// The selection rows a report's cleanup deletes (ReportDataCleanup.Create). Nothing fixes the
	/// numbers, so they run from 0 in this order.
	/// </summary>
	[ComVisible(true)]
	public enum CleanupType
	{
		Dcc,
		Course,
		Location,
		Generic
	};

	/// <summary>
	/// The part of a generator definition that COMReportGenerator.EditData edits. Nothing fixes the
	/// numbers, so they run from 0 in this order.
	/// </summary>
	[ComVisible(true)]
	public enum EditTypes
	{
		Column,
		Query,
		Sort,
		Group
	};
}
