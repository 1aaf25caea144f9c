using CrystalDecisions.Shared;
using System;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Data.SqlTypes;
using System.Windows.Forms;

using CrystalDecisions.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// COM-visible export/print entry point; the Guid and ProgId identify the class to COM callers
    /// and must stay fixed once registered.
    /// </summary>
    [Guid("079CEB7E-4CEE-4694-BF57-9F8FAD9BBC5D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.CrystalReport.ReportExport")]
    [ComVisible(true)]

    public class COMReportExport : IReportExport
    {
        private bool _PrintRaw = false;

        // report doc container
        public ReportDocument _ReportDoc = null;
                    
        // for raw printing
        private string _ServerName;

        // for exporting
        private string _FileName;
        private eFormat _Format;

        /// <summary>
        /// Must be called before Print or Export, which fail when no report document is set.
        /// </summary>
        public void SetReportData(COMReportData ReportData)
        {
            _ReportDoc = ReportData.ReportDoc;
            _ServerName = ReportData.ServerName;
        }

        public void SetReportData(COMReportGenerator reportGenData)
        {
            _ReportDoc = reportGenData.ReportDoc;
            _ServerName = reportGenData.ServerName;
        }

        /// <summary>
        /// All errors, including a missing document, go to ReportErrorHandler instead of
        /// propagating to the COM caller.
        /// </summary>
        public void Print(string strPrinter, int nCopy, string strPaperSource)
        {
            try
            {
                if (_ReportDoc == null)
                {
                    ReportErrorHandler.HandleError("Report Doc not set");
                    throw new Exception("Report Doc not set");  // dont depend on report error hndlr having nec exception handling, just in case
                }

                if (_PrintRaw)
                    PrintRaw(strPrinter);
                else
                    PrintViaCrystal(strPrinter, nCopy, strPaperSource);

                // The document is closed only after a successful print, so a later print needs the
                // data set again.
                _ReportDoc.Close();
            }
            catch (Exception ex)
            {
                ReportErrorHandler.HandleError(ex.Message);
            }

        }

        public void SetPrinterRaw(bool bPrintRaw)
        {
            _PrintRaw = bPrintRaw;
        }

        /// <summary>
        /// Sets format and file name for a later Export() call without showing the dialog.
        /// </summary>
        public void SchedulerExportPdf(string defaultFileName)
        {
            _Format = eFormat.FormatPDF;
            _FileName = defaultFileName;
        }

        /// <summary>
        /// Returns false on cancel and leaves the previous file name and format unchanged.
        /// </summary>
        public bool ShowExportDlg(string defaultFileName)
        {
            using (formReportGenExport exportDlg = new formReportGenExport())
            {
                exportDlg.FileName = defaultFileName;
                if (exportDlg.ShowDialog() != DialogResult.OK)
                    return false;

                _FileName = exportDlg.FileName;
                _Format = exportDlg.ExportFormat;
            }

            return true;
        }

        /// <summary>
        /// Uses the format and file name stored by ShowExportDlg or SchedulerExportPdf; errors are
        /// reported, not thrown.
        /// </summary>
        public void Export()
        {
            try
            {
                Export(_Format, _FileName);
            }
            catch (Exception ex)
            {
                ReportErrorHandler.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// Throws directly on error, unlike the parameterless overload.
        /// </summary>
        public void Export(eFormat format, string strFileName)
        {
            if (_ReportDoc == null)
            {
                throw new Exception("Report Doc not set in Export");    // don't depend on err hndlr exception mechanism
            }

            ExportOptions CrExportOptions = new ExportOptions();
            // Uses the document's own ExportOptions object, so the settings below persist on the
            // report.
            CrExportOptions = _ReportDoc.ExportOptions;
            //Next we set the export format oittions of the ExportOptions ojbect
            CrystalDecisions.Shared.TextFormatOptions OptionsCrTextFormatOptions = CrystalDecisions.Shared.ExportOptions.CreateTextFormatOptions();

            CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = CrystalDecisions.Shared.ExportOptions.CreateDiskFileDestinationOptions();

            CrDiskFileDestinationOptions.DiskFileName = strFileName;

            CrExportOptions.ExportDestinationOptions = CrDiskFileDestinationOptions;
            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
            CrExportOptions.ExportFormatType = (ExportFormatType)format;

            _ReportDoc.Export(CrExportOptions);
        }

        private void PrintViaCrystal(string strPrinter, int nCopy, string strPaperSource)
        {
            // if no printer specified, use the default printer
            if (strPrinter.Length == 0)
            {
                PrintDocument printDoc = new PrintDocument();
                strPrinter = printDoc.PrinterSettings.PrinterName;
            }

            // dont go with printdocument class to print because crystal printing is so much better
            _ReportDoc.PrintOptions.PrinterName = strPrinter;   // cant throw any exceptions here
            // set form/tray if specified
            if (!String.IsNullOrEmpty(strPaperSource))
            {
                PaperSource ps = new PaperSource();
                // The paper source string must be a numeric RawKind; anything else throws
                // FormatException.
                ps.RawKind = Convert.ToInt32(strPaperSource);
                _ReportDoc.PrintOptions.CustomPaperSource = ps;
            }
            // Collation off and page range 0..0, which Crystal treats as all pages.
            _ReportDoc.PrintToPrinter(nCopy, false, 0, 0);// will raise crystal exceptions that need to be processed
        }

        #region Raw Printing

        private void PrintRaw(string strPrinter)
        {
            // assume 1 sproc/table only as per existing functionality
            Table reportTable = _ReportDoc.Database.Tables[0];
            if (reportTable == null)
                return;

            RawPrinterData rawPrinterData = new RawPrinterData();
            rawPrinterData.StoredProc = reportTable.Location;
            rawPrinterData.Database = reportTable.LogOnInfo.ConnectionInfo.DatabaseName;
            rawPrinterData.Server = _ServerName;
            rawPrinterData.IntegratedSecurity = reportTable.LogOnInfo.ConnectionInfo.IntegratedSecurity;

            if (!rawPrinterData.IntegratedSecurity)
            {
                rawPrinterData.UserName = reportTable.LogOnInfo.ConnectionInfo.UserID;

                // there seems to be no way to get this back via the crystal interface --- 
                // these were obtained from the app env and passed into ReportGenerator 
                // (ie it doesnt seem possible to go in the opposite direction)
                rawPrinterData.Password = reportTable.LogOnInfo.ConnectionInfo.Password;	// this has been setup as passwordInfoType
            }

            // get parameters
            foreach (ParameterFieldDefinition parameterFieldDef in
                _ReportDoc.DataDefinition.ParameterFields)
            {
                // Only the first current value of each parameter is taken, and non-discrete
                // (range) values are skipped.
                ParameterDiscreteValue parValue =
                        parameterFieldDef.CurrentValues[0] as ParameterDiscreteValue;
                if (parValue != null)
                {
                    rawPrinterData.AddParam(parameterFieldDef.ParameterFieldName, parValue.Value);
                }
            }

            RawPrinterHelper.SendStringToPrinter(strPrinter, rawPrinterData.GetData());
        }

        #endregion

        public void SetQuietMode(bool quietMode)
        {
            ReportErrorHandler.SetSilentMode(quietMode);
        }

    }
}
