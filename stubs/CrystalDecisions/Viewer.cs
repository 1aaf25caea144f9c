// Stand-in for the Crystal Reports viewer (CrystalDecisions.Windows.Forms): a plain control that
// shows the report's text rendering (Engine.cs) and, when asked, a button that prints it.
using System;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : Control
    {
        private readonly TextBox _page = new TextBox
        {
            Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill,
            Font = new System.Drawing.Font(FontFamily.GenericMonospace, 9)
        };
        private readonly Button _print = new Button { Text = "Print", Dock = DockStyle.Top };
        private object _reportSource;
        private bool _showPrintButton = true;

        public CrystalReportViewer()
        {
            Controls.Add(_page);
            Controls.Add(_print);
            _print.Click += (s, e) =>
            {
                try { ((ReportDocument)_reportSource).PrintToPrinter(1, false, 0, 0); }
                catch (Exception ex) { MessageBox.Show(ex.Message, Text); }
            };
        }

        public object ReportSource
        {
            get { return _reportSource; }
            set
            {
                _reportSource = value;
                var report = value as ReportDocument;
                // Any source that is not a ReportDocument leaves the page blank here. This
                // includes a report file path, which the real viewer loads and shows.
                _page.Lines = report == null ? new string[0] : report.TextLines().ToArray();
            }
        }

        public bool ShowPrintButton
        {
            get { return _showPrintButton; }
            set { _print.Visible = _showPrintButton = value; }
        }
    }
}
