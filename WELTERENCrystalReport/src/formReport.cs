/*
 * The form hosts one viewer docked over its whole area. ReportSource and ShowPrintButton pass
 * straight through to that viewer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// Shows one report in a WelterenReportViewer; FormCleanupProc is raised once the form has closed.
    /// </summary>
    public class formReport : Form
    {
        public delegate void FormCleanup();

        public event FormCleanup FormCleanupProc = null;

        public object ReportSource
        {
            get { return viewer.ReportSource; }
            // The getter reads the viewer's ReportSource property, but the setter goes through
            // SetReportSource.
            set { viewer.SetReportSource(value); }
        }

        public bool ShowPrintButton
        {
            get { return viewer.ShowPrintButton; }
            set { viewer.ShowPrintButton = value; }
        }

        public formReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is hooked to FormClosed, so subscribers run only after the form has closed.
        /// </summary>
        private void formReport_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (FormCleanupProc != null)
                FormCleanupProc();
        }

        #region Windows Form Designer generated code
        private WelterenReportViewer viewer;

        private void InitializeComponent()
        {
            this.viewer = new WelterenReportViewer();
            this.SuspendLayout();
            // 
            // viewer
            // 
            this.viewer.Dock = DockStyle.Fill;
            this.viewer.Name = "viewer";
            this.viewer.TabIndex = 0;
            // 
            // formReport
            // 
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.viewer);
            this.Name = "formReport";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.formReport_FormClosed);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
