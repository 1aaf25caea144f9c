/*
 * Shows a report document in a modal viewer form on its own STA thread. The calling thread polls
 * for a window with the report's title, then returns. When the form is closed, its cleanup
 * callback raises ViewerCleanupProc, which runs the Cleanup methods subscribed from COMReportData
 * instances. The disable-printing flag is read when the form is built, so it must be set before
 * ShowReport.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Contexts;
using System.Threading;

using CrystalDecisions.CrystalReports.Engine;

namespace WELTEREN.CrystalReport
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("96A58EE6-C49B-4a73-91E4-673D9CD8E3E2")]
    [ProgId("WELTEREN.CrystalReport.ReportForm")]
	
	public class COMReportViewer : IReportForm
	{
		
		public event ViewerCleanup ViewerCleanupProc = null;

        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
        public delegate void ViewerCleanup();

        bool _bDisablePrinting=false;

        #region IReportView Members

        public IntPtr ShowReport(COMReportData reportData)
        {
            if (reportData == null)
            {
                return IntPtr.Zero;
            }

            // Each call adds another handler and none are removed, so a later form close also runs
            // cleanups subscribed by earlier calls.
            ViewerCleanupProc += new ViewerCleanup(reportData.Cleanup);

            return ShowReport(reportData.ReportDoc, reportData.Title);
        }

        public void DisablePrinting(bool bVal)
        {
            _bDisablePrinting = bVal;
        }

        public IntPtr ShowReport(COMReportGenerator reportGenData)
        {
            if (reportGenData == null)
            {
                return IntPtr.Zero;
            }

            return ShowReport(reportGenData.ReportDoc, reportGenData.Title);
        }

        [STAThread]
        IntPtr ShowReport(object reportSource, string title)
        {
            Thread thread = new Thread(() => { DisplayDialogInternal(reportSource, title); });

            // must use new thread because the crystal form is created with its own message loop
            // (otherwise the dlg would not be modal)
            thread.SetApartmentState(ApartmentState.STA);

            thread.Start();
                
            // wait for the viewer window to display 
            int nCtr=0;
            // Polls at most 3 times, 500 ms apart, so the caller waits about 1.5 s when no window
            // appears, or about 0.6 s when it is found at once; the result is IntPtr.Zero either
            // way.
            do
            {
                Thread.Sleep(500);
                // Matches any top-level window whose caption equals the title; a positive handle
                // counts as found.
                int nFoundWindowInt = FindWindow(null, title);
                if (nFoundWindowInt > 0)
                {
                    Thread.Sleep(100);  // give the dlg time to update/refresh
                    break;
                }
                nCtr++;
            } while (nCtr<3);

            return IntPtr.Zero;
        }

		public void DisplayDialogInternal(object reportSource, string title)
		{
			// Runs on the viewer thread, so _bDisablePrinting is read here at form creation and
			// later changes do not affect an open form.
			formReport reportForm = new formReport 
				{ 
					ReportSource = reportSource, 
					Text = title, 
					ShowPrintButton = !_bDisablePrinting
				};
				
			reportForm.FormCleanupProc += new formReport.FormCleanup(Report_formCleanupProc);
			reportForm.ShowDialog();
		}

        private void Report_formCleanupProc()
        {
            if (ViewerCleanupProc != null)
            {
                ViewerCleanupProc();
            }
        }

        #endregion
    }
}
