/*
 * Crystal viewer that can briefly refuse new report sources. WndProc watches WM_PARENTNOTIFY and,
 * when wParam is 0x0201, sets a block with _holdTime at MaxValue. The next SetReportSource call
 * starts a two-second window from the current time and is dropped, as are later calls inside that
 * window. The first call after the window clears the block and sets the source. When ReportSource
 * is null, the block is ignored.
 */
using System;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using SelvaNix;

namespace WELTEREN.CrystalReport
{
    public class WelterenReportViewer : CrystalReportViewer
    {
        private const int WM_PARENTNOTIFY = 0x0210;
        private bool _allowNewReportSource = true;
        private DateTime _holdTime = DateTime.MinValue;

        public void SetReportSource(Object reportDoc)
        {
            if (!_allowNewReportSource && ReportSource != null 
                && _holdTime != DateTime.MinValue)
            {
                //if we got the first check, return and don't do anything
                if (_holdTime == DateTime.MaxValue)
                    _holdTime = DateTime.Now;

                if ((DateTime.Now - _holdTime).TotalSeconds < 2)
                    return;

                _holdTime = DateTime.MinValue;
                _allowNewReportSource = true;
            }


            ReportSource = reportDoc;
        }

        protected override void WndProc(ref Message msg)
        {
            int iMessage = msg.Msg;

            if (iMessage == WM_PARENTNOTIFY)
            {
                OnParentNotify(msg.WParam, msg.LParam);
            }

            base.WndProc(ref msg);
        }

        private void OnParentNotify(IntPtr wParam, IntPtr lParam)
        {
            if ((int)wParam != 0x0201)
                return;

            _allowNewReportSource = false;
            _holdTime = DateTime.MaxValue;
        }


    }
}
