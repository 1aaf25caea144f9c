/*
 * A dialog for building the conditions of a report generator query. On load it reads the view's
 * fields and the saved conditions through _data and fills both lists of FieldList. It also records
 * each field's data type and the predefined values offered for that type. Picking a condition
 * loads its operator, query type, value, parentheses and And/Or into the settings panel. Switching
 * away writes those controls back into the item, and a read-only preview is rebuilt with
 * ReportGenQueryVisual. OK writes back the last item and passes the selected list to _data.Save.
 * Connection and RGHID go straight into _data, so they need to be set before Load runs.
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
    /// Add and edits Report Query
    /// </summary>
    public class formReportGenEditQuery : Form
    {
        #region Private Data
        /// <summary>
        /// Every view field as a query item with its DataType filled in. It is built once in
        /// AddViewItems and then searched by GetColumnDataType and SetFieldComboDataSource.
        /// </summary>
        private ReportGenDataItemQuery[] _AllListArr;
        /// <summary>
        /// Holds the RGHID and connection that the properties forward to it, and does all reading
        /// and saving for the dialog.
        /// </summary>
        private ReportGenDataQuery _data = new ReportGenDataQuery();
        /// <summary>
        /// The condition the settings panel currently edits, or null when nothing usable is
        /// selected.
        /// </summary>
        private ReportGenDataItemQuery _CurrentData;
        /// <summary>
        /// Maps a data type name such as "DateTime" to its predefine list. A type appears here only
        /// when it has at least one predefine.
        /// </summary>
        private Dictionary<string, List<Predefines>> _defineMap = new Dictionary<string, List<Predefines>>();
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
        public formReportGenEditQuery()
        {
            InitializeComponent();

            // Set in the constructor, before Load makes the first call into _data.
            _data.FillSchema = true;
        }
        #endregion
        #region UI Interactivity
        private void formReportGenColumn_Load(object sender, EventArgs e)
        {
            try
            {
                // Settings stay disabled until an item in the selected list is picked.
                EnableControls(false);
                // Fills the lists before ShowQuery, which builds the preview from the selected
                // list.
                AddViewItems();
                InitControls();
                ShowQuery();
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
                // The dialog cannot be used without its field lists, so it closes after the error
                // is shown.
                Close();
            }
        }

        private void InitControls()
        {
            // Items are key/value pairs of eOperator where Key holds the enum value. The item's
            // Operator is therefore read back with Convert.ToInt32 and set with an eOperator cast.
            cbOperator.DataSource = EnumDesc.ToList(typeof(ReportGenQuery.eOperator));
            cbOperator.DisplayMember = "Value";
            cbOperator.ValueMember = "Key";

            // cbFields sits exactly over txValue, and the query type decides which of the two is
            // visible.
            cbFields.Location = txValue.Location;
            cbFields.Size = txValue.Size;            
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Without this write-back, changes to the item still selected would be lost on
                // save.
                OnSelectionChange();

                List<ReportGenDataItem> listData = FieldList.GetSelectedList();

                // If Save throws, the catch below keeps the dialog open so the user can correct
                // the input.
                _data.Save(listData);
            }
            catch (Exception ex)
            {
                ShowMessage(ex);
                // btnOK closes the dialog with OK by default, so None keeps it open after a failed
                // save.
                DialogResult = DialogResult.None;
            }
        }

        private void ShowMessage(Exception e)
        {
            // Load and save errors both go through here with the same caption and an error icon.
            ReportErrorHandler.HandleError(e.Message, "Report Generator", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion
        #region Selection Interactivity functionality
        /// <summary>
        /// FieldList raises this when the selection in its selected-items list changes.
        /// </summary>
        private void FieldList_SelectionChangeEventProc(object sender, EventArgs e)
        {
            OnSelectionChange();
        }

        /// <summary>
        /// Writes the controls back into the previously selected item before switching to the new
        /// one. The order matters because _CurrentData is replaced right after. btnOK calls this
        /// too, so edits to the last selected item are kept.
        /// </summary>
        private void OnSelectionChange()
        {
            // On the first selection _CurrentData is still null, so there is nothing to write
            // back.
            if (_CurrentData != null)
            {
                _CurrentData.Operator = Convert.ToInt32(cbOperator.SelectedValue);
                _CurrentData.And = btnAnd.Checked;
                _CurrentData.LeftParen = btnLeftParen.Checked;
                _CurrentData.RightParen = btnRightParen.Checked;

                // The items are QueryType values added by FillQueryTypeCombo, so the cast reads
                // back the enum itself.
                _CurrentData.QType = (ReportGenDataItemQuery.QueryType)cbQueryType.SelectedItem;

                if (_CurrentData.QType == ReportGenDataItemQuery.QueryType.Value)
                {
                    _CurrentData.Value = txValue.Text;
                }
                else if (_CurrentData.QType == ReportGenDataItemQuery.QueryType.Predefined)
                {
                    // Predefined stores the item's position in the predefine list as text, not the
                    // predefined value itself. The load branch below parses it back as an index,
                    // so the list order for a data type must stay the same between saving and
                    // loading.
                    _CurrentData.Value = cbFields.SelectedIndex.ToString();
                }
                else
                {
                    // A field comparison stores the other field's name, because ValueMember is
                    // "Field".
                    // With no same-type field to pick, the stored field name is kept.
                    if (cbFields.SelectedValue != null)
                    {
                        _CurrentData.Value = cbFields.SelectedValue.ToString();
                    }
                }
            }

            // The as cast yields null both when nothing is selected and when the selection is not
            // a query item.
            _CurrentData = FieldList.Selected as ReportGenDataItemQuery;

            if (_CurrentData == null)
            {
                EnableControls(false);
            }
            else
            {
                EnableControls(true);
                // Rebuilds the query type list for this item's data type before its type is
                // selected, because Predefined is offered only when that type has predefines.
                // Setting SelectedItem raises cbQueryType_SelectedIndexChanged, which swaps and
                // binds cbFields.
                FillQueryTypeCombo();

                // Cast back to eOperator so the value matches the enum keys bound in InitControls,
                // not a plain int.
                cbOperator.SelectedValue = (ReportGenQuery.eOperator)_CurrentData.Operator;
                cbQueryType.SelectedItem = _CurrentData.QType;
                btnAnd.Checked = _CurrentData.And;
                // Both radio buttons are set so the pair always matches the stored And flag.
                btnOr.Checked = !_CurrentData.And;
                btnLeftParen.Checked = _CurrentData.LeftParen;
                btnRightParen.Checked = _CurrentData.RightParen;

                if (_CurrentData.QType == ReportGenDataItemQuery.QueryType.Value)
                {
                    
                    // txValue was made visible by the SelectedIndexChanged handler raised by the
                    // line above.
                    txValue.Text = _CurrentData.Value;
                }
                else if (_CurrentData.QType == ReportGenDataItemQuery.QueryType.Predefined)
                {
                    SetPreDefinedComboDataSource();
                    // Restores the index saved as text. For example, a Value of "1" selects the
                    // second predefine of this data type.
                    cbFields.SelectedIndex = Convert.ToInt32( _CurrentData.Value);
                }
                else
                {

                    SetFieldComboDataSource();
                    // Selects by field name, since ValueMember is "Field".
                    cbFields.SelectedValue = _CurrentData.Value;
                }
            }

            // Runs after the write-back, so the preview includes the edit just made.
            ShowQuery();
        }

        private void EnableControls(bool bEnable)
        {
            // Disabling the panel also disables every control inside it.
            panelControls.Enabled = bEnable;

            // The And/Or choice is shown for every selected item except the last one.
            panelAnd.Visible = (FieldList.SelectedListIndex != FieldList.SelectedListCount - 1);
        }
        #endregion
        #region read and initialize data

        private void AddViewItems()
        {
            // Runs before the two Get calls that read the view and the saved conditions.
            _data.InitializeData();

            DataSet dsAllItems = _data.GetViewItems();
            DataSet dsSelectedItems = _data.GetSelectedItems();

            List<ReportGenDataItem> listAllData = new List<ReportGenDataItem>();
            FillAllList(dsAllItems, listAllData);

            // Must be filled before FillSelectedList, which looks up each selected field's data
            // type in this array.
            _AllListArr = new ReportGenDataItemQuery[listAllData.Count];
            // The copy into the typed array works only if every item that AddToList created is a
            // ReportGenDataItemQuery.
            listAllData.CopyTo(_AllListArr);            

            List<ReportGenDataItem> listSelectedData = new List<ReportGenDataItem>();
            FillSelectedList(dsSelectedItems, listSelectedData);

            // Handed to the control only after data types are set, so selection handling can rely
            // on DataType.
            FieldList.AddToAllItemsList(listAllData);
            FieldList.AddToSelectedItemsList(listSelectedData);
        }

        private void FillAllList(DataSet dsItems, List<ReportGenDataItem> listData)
        {
            // Predefines must be loaded before AddDataTypeToMap reads them.
            ReportGenPredefinesList.Load();

            // Copied into an array because DataColumnCollection is not a generic sequence that
            // LINQ can sort.
            DataColumn[] dsCols = new DataColumn[dsItems.Tables[0].Columns.Count];
            dsItems.Tables[0].Columns.CopyTo(dsCols, 0);
            // Fields are listed by caption.
            var listCols = from d in dsCols
                           orderby d.Caption
                           select d;
            
            DataTable defTable = CreateDefaultDataTable();
            // One row of defaults is reused for every column, and only Field changes between
            // items.
            DataRow defRow = defTable.NewRow();

            foreach (var item in listCols)
            {
                // Only Field changes per column, so every new item starts from the defaults set in
                // CreateDefaultDataTable.
                defRow["Field"] = item.Caption;

                _data.AddToList(defRow, listData);
                // The new item is read back as the last element of the list.
                ReportGenDataItemQuery query = listData.Last() as ReportGenDataItemQuery;

                // This is the type name without namespace, e.g. "Int32" for System.Int32. It keys
                // the predefine map and the same-type field list.
                query.DataType = item.DataType.Name;

                // Must run after DataType is set, because the map is keyed by it.
                AddDataTypeToMap(query);
            }
        }

        private void AddDataTypeToMap(ReportGenDataItemQuery query)
        {
            // May return null or an empty list. Both cases leave the map unchanged.
            List<Predefines> value = ReportGenPredefinesList.GetList(query.DataType);
            if ((value != null) && (value.Count > 0))
            {
                // Only types with at least one predefine are added, so a map entry always means a
                // non-empty list.
                _defineMap[query.DataType] = value;
            }
        }

        private DataTable CreateDefaultDataTable()
        {
            DataTable defTable = new DataTable("DefaultData");
            DataColumn col = new DataColumn();

            // No DataType is set, so the column takes the DataColumn default of string.
            col.ColumnName = "Field";
            defTable.Columns.Add(col);

            col = new DataColumn();
            col.ColumnName = "fLeftParen";
            col.DataType = Type.GetType("System.Boolean");
            col.DefaultValue = false;
            defTable.Columns.Add(col);

            col = new DataColumn();
            col.ColumnName = "fRightParen";
            col.DataType = Type.GetType("System.Boolean");
            col.DefaultValue = false;
            defTable.Columns.Add(col);

            // fValue holds the query type, so a new condition starts as Equal to a typed value,
            // joined with And.
            col = new DataColumn();
            col.ColumnName = "fValue";
            col.DataType = Type.GetType("System.Int16");
            col.DefaultValue = ReportGenDataItemQuery.QueryType.Value;
            defTable.Columns.Add(col);

            col = new DataColumn();
            col.ColumnName = "Operator";
            col.DataType = Type.GetType("System.Int32");
            col.DefaultValue = ReportGenQuery.eOperator.Equal;
            defTable.Columns.Add(col);

            col = new DataColumn();
            col.ColumnName = "Value";
            col.DataType = Type.GetType("System.String");
            col.DefaultValue = "";
            defTable.Columns.Add(col);

            col = new DataColumn();
            col.ColumnName = "fAnd";
            col.DataType = Type.GetType("System.Boolean");
            col.DefaultValue = true;
            defTable.Columns.Add(col);

            return defTable;
        }

        private void FillSelectedList(DataSet dsItems, List<ReportGenDataItem> listData)
        {
            // The saved conditions come from the first table of the set, in the order AddToList
            // adds them.
            _data.AddToList(dsItems.Tables[0], listData);

            foreach (ReportGenDataItemQuery item in listData)
            {
                // Looks the type up by field name in _AllListArr, so that array has to be filled
                // first.
                item.DataType = GetColumnDataType(item.Field);
            }
        }

        private string GetColumnDataType(string strField)
        {
            var dataColumns = from q in _AllListArr
                              where q.Field == strField
                              select q.DataType;

            // A saved field that is no longer in the view gets an empty data type, which has no
            // predefines.
            if (dataColumns.Count() == 0)
            {
                return "";
            }

            // If two view columns share a caption, the first one's type is used.
            return dataColumns.First();
        }
        #endregion

        private void FillQueryTypeCombo()
        {
            // Clearing removes the previous item's types, so Predefined cannot linger for a type
            // without predefines.
            cbQueryType.Items.Clear();
            // Types are added in enum value order. For a type missing from _defineMap only Field
            // and Value are offered.
            foreach (ReportGenDataItemQuery.QueryType type in Enum.GetValues(typeof(ReportGenDataItemQuery.QueryType)))
            {
                if (type == ReportGenDataItemQuery.QueryType.Predefined)
                {
                    if (_defineMap.ContainsKey(_CurrentData.DataType))
                    {
                        cbQueryType.Items.Add(type);
                    }
                }
                else
                {
                    cbQueryType.Items.Add(type);
                }
            }
        }

        private void SetFieldComboDataSource()
        {
            // Only fields of the same data type can be compared, and the list includes the current
            // field itself.
            var dataColumns = from q in _AllListArr
                              where q.DataType == _CurrentData.DataType
                              select q;

            // ToList takes a snapshot, so the combo holds its own list for this data type.
            cbFields.DataSource = dataColumns.ToList();
            // Shows each field's Display text while SelectedValue returns its Field name.
            cbFields.DisplayMember = "Display";
            cbFields.ValueMember = "Field";
        }

        private void SetPreDefinedComboDataSource()
        {
            List<Predefines> list;
            if (!_defineMap.TryGetValue(_CurrentData.DataType, out list))
            {
                // With no predefines for this type, the combo is left empty.
                cbFields.DataSource = null;
                return;
            }

            cbFields.DataSource = list;
            // No ValueMember is set, so the choice is read and restored by SelectedIndex rather
            // than SelectedValue.
            cbFields.DisplayMember = "Define";            
        }

        private void ShowQuery()
        {
            // The visual generator shows field names without their format suffix and predefines by
            // enum name, unlike the run-time SQL.
            ReportGenQueryVisual gen = new ReportGenQueryVisual();
            // Built from the whole selected list, so it reflects the edits just written back.
            txQuery.Text = gen.GenerateQuery(FieldList.GetSelectedList());
        }

        private void cbQueryType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs both on a user pick and when OnSelectionChange sets SelectedItem.
            ReportGenDataItemQuery.QueryType type = (ReportGenDataItemQuery.QueryType)cbQueryType.SelectedItem;
            switch (type)
            {
                case ReportGenDataItemQuery.QueryType.Field:
                {
                    cbFields.Show();
                    txValue.Hide();

                    SetFieldComboDataSource();
                    break;
                }

                case ReportGenDataItemQuery.QueryType.Predefined:
                {
                    cbFields.Show();
                    txValue.Hide();

                    // Leaves cbFields empty when the current type has no predefines.
                    SetPreDefinedComboDataSource();
                    break;
                }

                case ReportGenDataItemQuery.QueryType.Value:
                {
                    // For Value, cbFields keeps its last data source and is only hidden.
                    cbFields.Hide();
                    txValue.Show();
                    break;
                }
            }            
        }

        #region Windows Form Designer generated code
        private IContainer components = null;
        private ReportGenFieldList FieldList;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox groupBox1;
        private ComboBox cbOperator;
        private Label label1;
        private TextBox txValue;
        private ComboBox cbFields;
        private RadioButton btnOr;
        private RadioButton btnAnd;
        private Panel panelAnd;
        private CheckBox btnRightParen;
        private CheckBox btnLeftParen;
        private TextBox txQuery;
        private Panel panelControls;
        private ComboBox cbQueryType;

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
        /// cbFields and panelAnd start hidden, btnAnd starts checked, and btnOK and btnCancel close
        /// the dialog with OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox1 = new GroupBox();
            this.txQuery = new TextBox();
            this.panelControls = new Panel();
            this.cbQueryType = new ComboBox();
            this.btnLeftParen = new CheckBox();
            this.cbOperator = new ComboBox();
            this.cbFields = new ComboBox();
            this.btnRightParen = new CheckBox();
            this.panelAnd = new Panel();
            this.btnOr = new RadioButton();
            this.btnAnd = new RadioButton();
            this.txValue = new TextBox();
            this.label1 = new Label();
            this.FieldList = new ReportGenFieldList();
            this.groupBox1.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.panelAnd.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(281, 287);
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
            this.btnCancel.Location = new Point(362, 287);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.txQuery);
            this.groupBox1.Controls.Add(this.panelControls);
            this.groupBox1.Location = new Point(418, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(290, 210);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Query Settings";
            // 
            // txQuery
            // 
            this.txQuery.Location = new Point(6, 111);
            this.txQuery.Multiline = true;
            this.txQuery.Name = "txQuery";
            this.txQuery.ReadOnly = true;
            this.txQuery.ScrollBars = ScrollBars.Vertical;
            this.txQuery.Size = new Size(277, 92);
            this.txQuery.TabIndex = 8;
            this.txQuery.TabStop = false;
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.cbQueryType);
            this.panelControls.Controls.Add(this.btnLeftParen);
            this.panelControls.Controls.Add(this.cbOperator);
            this.panelControls.Controls.Add(this.cbFields);
            this.panelControls.Controls.Add(this.btnRightParen);
            this.panelControls.Controls.Add(this.panelAnd);
            this.panelControls.Controls.Add(this.txValue);
            this.panelControls.Controls.Add(this.label1);
            this.panelControls.Location = new Point(6, 19);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new Size(277, 86);
            this.panelControls.TabIndex = 4;
            // 
            // cbQueryType
            // 
            this.cbQueryType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbQueryType.FormattingEnabled = true;
            this.cbQueryType.Location = new Point(6, 28);
            this.cbQueryType.Name = "cbQueryType";
            this.cbQueryType.Size = new Size(89, 21);
            this.cbQueryType.TabIndex = 4;
            this.cbQueryType.SelectedIndexChanged += new EventHandler(this.cbQueryType_SelectedIndexChanged);
            // 
            // btnLeftParen
            // 
            this.btnLeftParen.AutoSize = true;
            this.btnLeftParen.Location = new Point(3, 3);
            this.btnLeftParen.Name = "btnLeftParen";
            this.btnLeftParen.Size = new Size(29, 17);
            this.btnLeftParen.TabIndex = 6;
            this.btnLeftParen.Text = "(";
            this.btnLeftParen.UseVisualStyleBackColor = true;
            // 
            // cbOperator
            // 
            this.cbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOperator.FormattingEnabled = true;
            this.cbOperator.Location = new Point(92, 1);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Size = new Size(73, 21);
            this.cbOperator.TabIndex = 3;
            // 
            // cbFields
            // 
            this.cbFields.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFields.FormattingEnabled = true;
            this.cbFields.Location = new Point(171, 4);
            this.cbFields.Name = "cbFields";
            this.cbFields.Size = new Size(47, 21);
            this.cbFields.TabIndex = 4;
            this.cbFields.Visible = false;
            // 
            // btnRightParen
            // 
            this.btnRightParen.AutoSize = true;
            this.btnRightParen.Location = new Point(3, 55);
            this.btnRightParen.Name = "btnRightParen";
            this.btnRightParen.Size = new Size(29, 17);
            this.btnRightParen.TabIndex = 7;
            this.btnRightParen.Text = ")";
            this.btnRightParen.UseVisualStyleBackColor = true;
            // 
            // panelAnd
            // 
            this.panelAnd.Controls.Add(this.btnOr);
            this.panelAnd.Controls.Add(this.btnAnd);
            this.panelAnd.Location = new Point(38, 55);
            this.panelAnd.Name = "panelAnd";
            this.panelAnd.Size = new Size(85, 23);
            this.panelAnd.TabIndex = 4;
            this.panelAnd.Visible = false;
            // 
            // btnOr
            // 
            this.btnOr.AutoSize = true;
            this.btnOr.Location = new Point(50, 0);
            this.btnOr.Name = "btnOr";
            this.btnOr.Size = new Size(36, 17);
            this.btnOr.TabIndex = 7;
            this.btnOr.Text = "Or";
            this.btnOr.UseVisualStyleBackColor = true;
            // 
            // btnAnd
            // 
            this.btnAnd.AutoSize = true;
            this.btnAnd.Checked = true;
            this.btnAnd.Location = new Point(0, 0);
            this.btnAnd.Name = "btnAnd";
            this.btnAnd.Size = new Size(44, 17);
            this.btnAnd.TabIndex = 6;
            this.btnAnd.TabStop = true;
            this.btnAnd.Text = "And";
            this.btnAnd.UseVisualStyleBackColor = true;
            // 
            // txValue
            // 
            this.txValue.Location = new Point(101, 29);
            this.txValue.Name = "txValue";
            this.txValue.Size = new Size(176, 20);
            this.txValue.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(38, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Operator";
            // 
            // FieldList
            // 
            this.FieldList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.FieldList.Location = new Point(12, 12);
            this.FieldList.Name = "FieldList";
            this.FieldList.RemoveFromAllList = false;
            this.FieldList.Size = new Size(400, 255);
            this.FieldList.TabIndex = 0;
            this.FieldList.SelectionChangeEventProc += new ReportGenFieldList.SelectedListboxSelectionChangeEventHandler(this.FieldList_SelectionChangeEventProc);
            // 
            // formReportGenEditQuery
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(719, 322);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.FieldList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(735, 315);
            this.Name = "formReportGenEditQuery";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Report Generator Query";
            this.Load += new EventHandler(this.formReportGenColumn_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelControls.ResumeLayout(false);
            this.panelControls.PerformLayout();
            this.panelAnd.ResumeLayout(false);
            this.panelAnd.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
