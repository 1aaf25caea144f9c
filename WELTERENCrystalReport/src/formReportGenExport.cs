using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace WELTEREN.CrystalReport
{
    public partial class formReportGenExport : Form
    {
        /// <summary>
        /// Set only after OK passes validation; the browse button also uses it to seed the save
        /// dialog.
        /// </summary>
        public string FileName
        {
            get;
            set;
        }

        public eFormat ExportFormat
        {
            // Assumes the selected item is a KeyValuePair<Enum, string>, as the load handler's
            // binding supplies.
            get { return (eFormat) ((KeyValuePair<Enum, string>) cbFormat.SelectedItem).Key;}
        }

        public formReportGenExport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each item shows the Value text and reports the Key as its value.
        /// </summary>
        private void formReportGenExport_Load(object sender, EventArgs e)
        {
            cbFormat.DataSource = EnumDesc.ToList(typeof (eFormat));
            cbFormat.DisplayMember = "Value";
            cbFormat.ValueMember = "Key";
        }

        private void btnFileSearch_Click(object sender, EventArgs e)
        {
            var curValue = cbFormat.SelectedValue;
            var curText = cbFormat.SelectedText;

            // FilterIndex is 1-based into the designer's filter string (1 CSV, 2 DOC, 3 TXT, 4
            // PDF, 5 RPT, 6 RTF, 7 XLS). Text and Tab share TXT, both RTF formats share 6, and
            // both XLS formats share 7; any other format keeps the previous index.
            switch (ExportFormat)
            {
                case eFormat.FormatCSV:
                    saveFileDialog1.FilterIndex = 1;
                    break;
                case eFormat.FormatText:
                case eFormat.FormatTab:
                    saveFileDialog1.FilterIndex = 3;
                    break;
                case eFormat.FormatPDF:
                    saveFileDialog1.FilterIndex = 4;
                    break;
                case eFormat.FormatRpt:
                    saveFileDialog1.FilterIndex = 5;
                    break;
                case eFormat.FormatRTF:
                    saveFileDialog1.FilterIndex = 6;
                    break;
                case eFormat.FormatRTF2:
                    saveFileDialog1.FilterIndex = 6;
                    break;
                case eFormat.FormatWord:
                    saveFileDialog1.FilterIndex = 2;
                    break;
                case eFormat.FormatXLS:
                    saveFileDialog1.FilterIndex = 7;
                    break;
                case eFormat.FormatXLSRec:
                    saveFileDialog1.FilterIndex = 7;
                    break;
            }



            // The dialog is seeded from FileName, not from the text box, so text typed but not yet
            // accepted with OK is not carried over.
            saveFileDialog1.FileName = FileName;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txFileName.Text = saveFileDialog1.FileName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The trimmed text is written back, so the following checks and the stored
                // FileName use it.
                txFileName.Text = txFileName.Text.Trim();

                if (txFileName.Text == String.Empty)
                {
                    throw new Exception("Please Enter a Filename.");
                }

                // A path that ends in a separator, such as "C:\Exports\", has an empty file name
                // and is rejected.
                string strTemp = Path.GetFileName(txFileName.Text);

                if (String.IsNullOrEmpty(strTemp))
                {
                    throw new Exception("Please Enter a Valid Filename.");
                }

                // A bare name such as "report.pdf" has an empty directory part and is rejected, so
                // a full path is required.
                strTemp = Path.GetDirectoryName(txFileName.Text);

                if (String.IsNullOrEmpty(strTemp))
                {
                    throw new Exception("Please Enter a Valid Filename.");
                }

                if (!Directory.Exists(strTemp))
                {
                    string strMsg = String.Format("The directory ({0}) does not exist.  Would you like to create it?",
                                                  strTemp);

                    // Anything but Yes (including the automatic No in silent mode) leaves the
                    // directory uncreated and keeps the dialog open.
                    if (ReportErrorHandler.HandlePrompt(strMsg, "Report Export", 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        // Overrides btnOk's OK result so the form does not close.
                        DialogResult = DialogResult.None;
                        return;
                    }
                    Directory.CreateDirectory(strTemp);
                }

                // Reached only after every check passes, so FileName never holds a rejected path.
                FileName = txFileName.Text;
            }
            catch (Exception ex)
            {
                // Handles both the validation messages and any IO error from CreateDirectory, and
                // keeps the form open.
                ReportErrorHandler.HandleError(ex.Message, "Report Export", 
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                DialogResult = DialogResult.None;
            }
        }

        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
    }
}
