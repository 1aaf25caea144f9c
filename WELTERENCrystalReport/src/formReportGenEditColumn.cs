/*
 * Set Connection and RGHID before the form is shown. Load initializes _data, fills both lists and
 * shows the first selection. OnSelectionChange writes the heading and width boxes back into the
 * item that was being edited before it shows the next one. OK does that a final time and then
 * saves the chosen list in its order, and any error keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// Add and edits Report Columns
    /// </summary>
    public class formReportGenEditColumn : Form
    {
        #region Private Data
        private ReportGenDataColumn _data = new ReportGenDataColumn();
        /// <summary>
        /// The item shown in the editor. Its edits are written back to it only on the next
        /// OnSelectionChange.
        /// </summary>
        ReportGenDataItemColumn _CurrentData;
        #endregion
        #region Properties
        /// <summary>
        /// For Add Current RGH ID
        /// </summary>
        public int RGHID { set { _data.RGHID = value; } }
        /// <summary>
        /// For Edit Connection string
        /// </summary>
        public string Connection { get { return _data.Connection; } set { _data.Connection = value; } }
        #endregion
        #region Ctor
        /// <summary>
        /// Ctor
        /// </summary>
        public formReportGenEditColumn()
        {
            InitializeComponent();

            _data.FillSchema = true;
        }
        #endregion
        #region UI Interactivity
        protected void formReportGenColumn_Load(object sender, EventArgs e)
        {
            try
            {
                // At load _CurrentData is still null, so OnSelectionChange writes nothing back and
                // only shows the current selection.
                AddViewItems();
                OnSelectionChange();
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
                // When loading fails, the message is shown and the form closes.
                Close();
            }
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Without this step, edits to the item still selected would be lost, because they
                // are written only when the selection changes.
                OnSelectionChange();

                _data.Save(FieldList.GetSelectedList());
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
                // btnOK has DialogResult OK, so resetting it to None keeps the dialog open after a
                // failed save.
                DialogResult = DialogResult.None;
            }
        }

        protected void ShowMessage(Exception e)
        {
            ReportErrorHandler.HandleError(e.Message, "Report Generator", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
        #region Selection Interactivity functionality
        protected void FieldList_SelectionChangeEventProc(object sender, EventArgs e)
        {
            OnSelectionChange();
        }

        /// <summary>
        /// Stores the heading and width in the previously selected column before showing the new one.
        /// </summary>
        protected void OnSelectionChange()
        {
            if (_CurrentData != null)
            {
                _CurrentData.HeaderText = txHeader.Text;
                _CurrentData.Length = (int)numLength.Value;
            }

            _CurrentData = FieldList.Selected as ReportGenDataItemColumn;

            groupBox1.Enabled = _CurrentData != null;
            txHeader.Text = _CurrentData == null ? "" : _CurrentData.HeaderText;
            // The width is clamped because setting Value outside 0..Maximum throws. A stored 150
            // shows as 100, and -5 shows as 0.
            numLength.Value = _CurrentData == null ? 0 : Math.Max(0, Math.Min(_CurrentData.Length, (int)numLength.Maximum));
        }
        #endregion
        #region read and initialize data
        protected void AddViewItems()
        {
            // InitializeData runs before both Get calls, which read through _data.
            _data.InitializeData();

            DataSet dsAllItems = _data.GetViewItems();
            DataSet dsSelectedItems = _data.GetSelectedItems();

            List<ReportGenDataItem> listAllData = new List<ReportGenDataItem>();
            FillAllList(dsAllItems, listAllData);

            List<ReportGenDataItem> listSelectedData = new List<ReportGenDataItem>();
            // The chosen items come from the stored rows. Since RemoveFromAllList is true here,
            // adding them next also takes their fields out of the left list.
            _data.AddToList(dsSelectedItems.Tables[0], listSelectedData);

            // The left list must be filled first, so that AddToSelectedItemsList has items to
            // remove.
            FieldList.AddToAllItemsList(listAllData);
            FieldList.AddToSelectedItemsList(listSelectedData);
        }

        /// <summary>
        /// A new column is headed by its field's description, where the template has one.
        /// </summary>
        private void FillAllList(DataSet dsItems, List<ReportGenDataItem> listData)
        {
            // The view's columns are offered sorted by caption.
            var listCols = from DataColumn d in dsItems.Tables[0].Columns
                           orderby d.Caption
                           select d;

            DataTable defTable = new DataTable("DefaultData");
            defTable.Columns.Add("Field");
            defTable.Columns.Add("HeaderText").DefaultValue = "";
            defTable.Columns.Add("Length", typeof(Int32)).DefaultValue = 0;
            // One template row is reused for every column. Only Field changes, while HeaderText
            // keeps its default "" and Length keeps its default 0.
            DataRow defRow = defTable.NewRow();

            foreach (var item in listCols)
            {
                defRow["Field"] = item.Caption;
                _data.AddToList(defRow, listData);
                // The cast requires AddToList to have just appended a ReportGenDataItemColumn to
                // the end of the list, and it throws otherwise.
                ReportGenDataItemColumn column = (ReportGenDataItemColumn)listData.Last();
                // A field with no description starts with an empty heading.
                column.HeaderText = column.Description ?? "";
            }
        }
        #endregion

        #region Windows Form Designer generated code
        private IContainer components = null;
        private ReportGenFieldList FieldList;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox txHeader;
        private Label label2;
        private NumericUpDown numLength;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// FieldList.RemoveFromAllList is true, so each field can be chosen once. numLength.Maximum
        /// of 100 sets the clamp used in OnSelectionChange.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.txHeader = new TextBox();
            this.label2 = new Label();
            this.numLength = new NumericUpDown();
            this.FieldList = new ReportGenFieldList();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(257, 287);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(338, 287);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txHeader);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numLength);
            this.groupBox1.Location = new Point(418, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(240, 210);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Column Settings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Text = "Heading";
            // 
            // txHeader
            // 
            this.txHeader.Location = new Point(60, 19);
            this.txHeader.Name = "txHeader";
            this.txHeader.Size = new Size(174, 20);
            this.txHeader.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Text = "Width";
            // 
            // numLength
            // 
            this.numLength.Location = new Point(60, 45);
            this.numLength.Maximum = 100;
            this.numLength.Name = "numLength";
            this.numLength.Size = new Size(60, 20);
            this.numLength.TabIndex = 1;
            // 
            // FieldList
            // 
            this.FieldList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.FieldList.Location = new Point(12, 12);
            this.FieldList.Name = "FieldList";
            this.FieldList.RemoveFromAllList = true;
            this.FieldList.Size = new Size(400, 260);
            this.FieldList.TabIndex = 0;
            this.FieldList.SelectionChangeEventProc += new ReportGenFieldList.SelectedListboxSelectionChangeEventHandler(this.FieldList_SelectionChangeEventProc);
            // 
            // formReportGenEditColumn
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(670, 322);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.FieldList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(686, 310);
            this.Name = "formReportGenEditColumn";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Report Generator Columns";
            this.Load += new EventHandler(this.formReportGenColumn_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
