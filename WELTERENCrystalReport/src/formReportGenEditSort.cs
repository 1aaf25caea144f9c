/*
 * Dialog for choosing the fields a report sorts by and whether each sorts ascending, storing the
 * result through a ReportGenDataSort object. On load it fills a two-list field picker with every
 * column of the view, ordered by caption, and with the sort rows already stored. The Ascending
 * checkbox edits only the item selected in the picker. Its value is written back to that item when
 * the selection moves or when OK is pressed, and then the selected list is saved. A failed save
 * keeps the dialog open.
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
    /// Add and edits Report Sort
    /// </summary>
    public class formReportGenEditSort : Form
    {
        #region Private Data
        private ReportGenDataSort _data = new ReportGenDataSort();
        /// <summary>
        /// Item whose Ascending flag the checkbox is showing, or null when nothing usable is
        /// selected. The checkbox value reaches this item only in OnSelectionChange, so the two
        /// must stay in step.
        /// </summary>
        ReportGenDataItemSort _CurrentData;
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
        public formReportGenEditSort()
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
                AddViewItems();
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
                // A failed load closes the dialog, so the user never edits a half-filled picker.
                Close();
            }
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits the latest checkbox state to the current item before saving; without it
                // the last Ascending toggle would be lost.
                OnSelectionChange();

                List<ReportGenDataItem> listData = FieldList.GetSelectedList();

                _data.Save(listData);
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
                // Clearing DialogResult cancels the close that the OK button's DialogResult would
                // trigger, so the user can correct the input and retry.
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

        protected void OnSelectionChange()
        {
            // Stores the checkbox value on the item that was selected before, then moves on to the
            // newly selected item.
            if (_CurrentData != null)
            {
                _CurrentData.Ascending = cbAscending.Checked;
            }

            // The as-cast gives null when nothing is selected or the selection is not a sort item,
            // which disables the checkbox below.
            _CurrentData = FieldList.Selected as ReportGenDataItemSort;

            if (_CurrentData == null)
            {
                cbAscending.Checked = false;
                cbAscending.Enabled = false;
            }
            else
            {
                cbAscending.Enabled = true;
                cbAscending.Checked = _CurrentData.Ascending;
            }
        }
        #endregion
        #region read and initialize data
        protected void AddViewItems()
        {
            _data.InitializeData();

            DataSet dsAllItems = _data.GetViewItems();
            DataSet dsSelectedItems = _data.GetSelectedItems();

            List<ReportGenDataItem> listAllData = new List<ReportGenDataItem>();
            FillAllList(dsAllItems, listAllData);

            List<ReportGenDataItem> listSelectedData = new List<ReportGenDataItem>();
            FillSelectedList(dsSelectedItems, listSelectedData);

            FieldList.AddToAllItemsList(listAllData);
            FieldList.AddToSelectedItemsList(listSelectedData);
        }

        private void FillAllList(DataSet dsItems, List<ReportGenDataItem> listData)
        {
            // Columns are copied to an array so LINQ can order them by caption for the all-items
            // list.
            DataColumn[] dsCols = new DataColumn[dsItems.Tables[0].Columns.Count];
            dsItems.Tables[0].Columns.CopyTo(dsCols, 0);
            var listCols = from d in dsCols
                           orderby d.Caption
                           select d;
            
            // A single row is reused for every column. Only Field is overwritten, so fAsc keeps
            // its default of true. For example, columns captioned "Name" and "Date" give two
            // AddToList calls, with Field set to "Date" and then to "Name".
            DataTable defTable = CreateDefaultDataTable();
            DataRow defRow = defTable.NewRow();

            foreach (var item in listCols)
            {
                defRow["Field"] = item.Caption;
                _data.AddToList(defRow, listData);
            }
        }

        private DataTable CreateDefaultDataTable()
        {
            DataTable defTable = new DataTable("DefaultData");
            DataColumn col = new DataColumn();

            col.ColumnName = "Field";
            defTable.Columns.Add(col);

            col = new DataColumn();
            col.ColumnName = "fAsc";
            col.DataType = Type.GetType("System.Boolean");
            // Fields offered from the view therefore start as ascending.
            col.DefaultValue = true;
            defTable.Columns.Add(col);

            return defTable;
        }

        private void FillSelectedList(DataSet dsItems, List<ReportGenDataItem> listData)
        {
            // Stored sort rows are passed as a whole table rather than row by row.
            _data.AddToList(dsItems.Tables[0], listData);
        }
        #endregion

        #region Windows Form Designer generated code
        private IContainer components = null;
        private ReportGenFieldList FieldList;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox groupBox1;
        private CheckBox cbAscending;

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
        /// cbAscending starts disabled and is enabled only once a sort item is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox1 = new GroupBox();
            this.cbAscending = new CheckBox();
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
            this.groupBox1.Controls.Add(this.cbAscending);
            this.groupBox1.Location = new Point(418, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(240, 210);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sort Settings";
            // 
            // cbAscending
            // 
            this.cbAscending.AutoSize = true;
            this.cbAscending.Enabled = false;
            this.cbAscending.Location = new Point(6, 19);
            this.cbAscending.Name = "cbAscending";
            this.cbAscending.Size = new Size(76, 17);
            this.cbAscending.TabIndex = 0;
            this.cbAscending.Text = "Ascending";
            this.cbAscending.UseVisualStyleBackColor = true;
            // 
            // FieldList
            // 
            this.FieldList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.FieldList.Location = new Point(12, 12);
            this.FieldList.Name = "FieldList";
            this.FieldList.RemoveFromAllList = false;
            this.FieldList.Size = new Size(400, 260);
            this.FieldList.TabIndex = 0;
            this.FieldList.SelectionChangeEventProc += new ReportGenFieldList.SelectedListboxSelectionChangeEventHandler(this.FieldList_SelectionChangeEventProc);
            // 
            // formReportGenEditSort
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
            this.Name = "formReportGenEditSort";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Report Generator Sort";
            this.Load += new EventHandler(this.formReportGenColumn_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
