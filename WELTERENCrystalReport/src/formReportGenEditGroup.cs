/*
 * Set Connection and RGHID before the form is shown. Load binds the operation list, fills both
 * field lists and shows the first selection. OnSelectionChange copies the Summary, Operation and
 * Add to Groups controls into the item last edited before it loads the next one. OK does that once
 * more and saves the chosen list in its order. Failures keep the dialog open.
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
    /// Add and edits Report Groups and Summaries
    /// </summary>
    public class formReportGenEditGroup : Form
    {
        /// <summary>
        /// A summary's operation; ReportGenerator hands the value to the report engine as its summary
        /// operation. Count is 6, the operation of a new summary (ReportGenDataItemGroup); the others
        /// take the values before it in this order.
        /// </summary>
        public enum eOperations
        {
            Sum = 0,
            Average = 1,
            Variance = 2,
            [EnumDesc("Standard Deviation")]
            StandardDeviation = 3,
            Maximum = 4,
            Minimum = 5,
            Count = 6
        }

        #region Private Data
        private ReportGenDataGroup _data = new ReportGenDataGroup();
        /// <summary>
        /// The item shown in the settings box. Its settings are written back to it only on the next
        /// selection change or on OK.
        /// </summary>
        ReportGenDataItemGroup _CurrentData;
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
        public formReportGenEditGroup()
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
                // The combo is bound before AddViewItems and OnSelectionChange run, so a stored
                // operation can be selected through the Key member of each item that
                // EnumDesc.ToList returns.
                cbOperation.DataSource = EnumDesc.ToList(typeof(eOperations));
                cbOperation.DisplayMember = "Value";
                cbOperation.ValueMember = "Key";
                AddViewItems();
                // _CurrentData is null at this point, so nothing is written back and the first
                // selection is simply shown.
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
                // Stores the controls into the item still selected, or its last changes would not
                // be saved.
                OnSelectionChange();

                _data.Save(FieldList.GetSelectedList());
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
                // Resetting DialogResult to None cancels btnOK's OK result, so the dialog stays
                // open after a failed save.
                DialogResult = DialogResult.None;
            }
        }

        protected void ShowMessage(Exception e)
        {
            ReportErrorHandler.HandleError(e.Message, "Report Generator", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void cbSummary_CheckedChanged(object sender, EventArgs e)
        {
            // Operation and Add to Groups matter only for a summary, so both follow the Summary
            // box.
            cbOperation.Enabled = cbAddToGroup.Enabled = cbSummary.Checked;
        }
        #endregion
        #region Selection Interactivity functionality
        protected void FieldList_SelectionChangeEventProc(object sender, EventArgs e)
        {
            OnSelectionChange();
        }

        /// <summary>
        /// Stores the settings in the previously selected item before showing the new one. An item is
        /// either a group or, with Summary checked, a summary of its field.
        /// </summary>
        protected void OnSelectionChange()
        {
            if (_CurrentData != null)
            {
                _CurrentData.Summary = cbSummary.Checked;
                // With no entry chosen, SelectedValue is null and Convert.ToInt32 gives 0, which
                // is the Sum value.
                _CurrentData.Operation = Convert.ToInt32(cbOperation.SelectedValue);
                _CurrentData.AddToGroup = cbAddToGroup.Checked;
            }

            _CurrentData = FieldList.Selected as ReportGenDataItemGroup;

            groupBox1.Enabled = _CurrentData != null;
            // With nothing selected, the box is disabled and keeps showing its last values.
            if (_CurrentData == null)
                return;
            cbSummary.Checked = _CurrentData.Summary;
            // The stored int is cast to eOperations before it is selected, so 6 selects Count.
            cbOperation.SelectedValue = (eOperations)_CurrentData.Operation;
            cbAddToGroup.Checked = _CurrentData.AddToGroup;
            // Setting Checked raises CheckedChanged only when the value changes, so the handler is
            // called here to match the enabled state in every case.
            cbSummary_CheckedChanged(this, EventArgs.Empty);
        }
        #endregion
        #region read and initialize data
        protected void AddViewItems()
        {
            _data.InitializeData();

            DataSet dsAllItems = _data.GetViewItems();
            DataSet dsSelectedItems = _data.GetSelectedItems();

            DataTable defTable = new DataTable("DefaultData");
            defTable.Columns.Add("Field");
            DataRow defRow = defTable.NewRow();
            List<ReportGenDataItem> listAllData = new List<ReportGenDataItem>();
            // One reused template row with only a Field column, set to each caption in sorted
            // order. The defaults of a new item come from AddToList.
            foreach (DataColumn col in dsAllItems.Tables[0].Columns.Cast<DataColumn>().OrderBy(c => c.Caption))
            {
                defRow["Field"] = col.Caption;
                _data.AddToList(defRow, listAllData);
            }

            List<ReportGenDataItem> listSelectedData = new List<ReportGenDataItem>();
            // The stored groups and summaries are loaded from the saved rows.
            _data.AddToList(dsSelectedItems.Tables[0], listSelectedData);

            // The left list is filled first. With RemoveFromAllList false here, it is left
            // complete.
            FieldList.AddToAllItemsList(listAllData);
            FieldList.AddToSelectedItemsList(listSelectedData);
        }
        #endregion

        #region Windows Form Designer generated code
        private IContainer components = null;
        private ReportGenFieldList FieldList;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox groupBox1;
        private CheckBox cbSummary;
        private ComboBox cbOperation;
        private CheckBox cbAddToGroup;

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
        /// FieldList.RemoveFromAllList is false, so a field stays on the left after it is chosen
        /// and can be added again. Each addition is a separate clone with its own settings, for
        /// example one group and one summary on the same field.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox1 = new GroupBox();
            this.cbSummary = new CheckBox();
            this.cbOperation = new ComboBox();
            this.cbAddToGroup = new CheckBox();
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
            this.groupBox1.Controls.Add(this.cbSummary);
            this.groupBox1.Controls.Add(this.cbOperation);
            this.groupBox1.Controls.Add(this.cbAddToGroup);
            this.groupBox1.Location = new Point(418, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(240, 210);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Group Settings";
            // 
            // cbSummary
            // 
            this.cbSummary.AutoSize = true;
            this.cbSummary.Location = new Point(6, 19);
            this.cbSummary.Name = "cbSummary";
            this.cbSummary.TabIndex = 0;
            this.cbSummary.Text = "Summary";
            this.cbSummary.UseVisualStyleBackColor = true;
            this.cbSummary.CheckedChanged += new EventHandler(this.cbSummary_CheckedChanged);
            // 
            // cbOperation
            // 
            this.cbOperation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOperation.Location = new Point(6, 42);
            this.cbOperation.Name = "cbOperation";
            this.cbOperation.Size = new Size(150, 21);
            this.cbOperation.TabIndex = 1;
            // 
            // cbAddToGroup
            // 
            this.cbAddToGroup.AutoSize = true;
            this.cbAddToGroup.Location = new Point(6, 69);
            this.cbAddToGroup.Name = "cbAddToGroup";
            this.cbAddToGroup.TabIndex = 2;
            this.cbAddToGroup.Text = "Add to Groups";
            this.cbAddToGroup.UseVisualStyleBackColor = true;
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
            // formReportGenEditGroup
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
            this.Name = "formReportGenEditGroup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Report Generator Group";
            this.Load += new EventHandler(this.formReportGenColumn_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
