namespace WELTEREN.WPServerUtil
{
  partial class FormGuid
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Windows.Forms.GroupBox gbFile;
      System.Windows.Forms.Button btnCancel;
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      this.btnSearch = new System.Windows.Forms.Button();
      this.txFileName = new System.Windows.Forms.TextBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.gbGuid = new System.Windows.Forms.GroupBox();
      this.GuidList = new System.Windows.Forms.DataGridView();
      this.ErrorLabel = new System.Windows.Forms.Label();
      this.openFile = new System.Windows.Forms.OpenFileDialog();
      gbFile = new System.Windows.Forms.GroupBox();
      btnCancel = new System.Windows.Forms.Button();
      gbFile.SuspendLayout();
      this.gbGuid.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.GuidList)).BeginInit();
      this.SuspendLayout();
      // 
      // gbFile
      // 
      gbFile.Controls.Add(this.btnSearch);
      gbFile.Controls.Add(this.txFileName);
      gbFile.Location = new System.Drawing.Point(12, 12);
      gbFile.Name = "groupBox1";
      gbFile.Size = new System.Drawing.Size(467, 50);
      gbFile.TabIndex = 0;
      gbFile.TabStop = false;
      gbFile.Text = "Select the DLL File that Contains the GUID";
      // 
      // btnSearch
      // 
      this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnSearch.Location = new System.Drawing.Point(432, 18);
      this.btnSearch.Name = "btnSearch";
      this.btnSearch.Size = new System.Drawing.Size(29, 23);
      this.btnSearch.TabIndex = 1;
      this.btnSearch.Text = "...";
      this.btnSearch.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnSearch.UseVisualStyleBackColor = true;
      this.btnSearch.Click += new System.EventHandler(this.BtnSearchClick);
      // 
      // txFileName
      // 
      this.txFileName.Location = new System.Drawing.Point(6, 19);
      this.txFileName.Name = "txFileName";
      this.txFileName.Size = new System.Drawing.Size(420, 20);
      this.txFileName.TabIndex = 0;
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Location = new System.Drawing.Point(323, 297);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 2;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
      // 
      // btnCancel
      // 
      btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      btnCancel.Location = new System.Drawing.Point(404, 297);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new System.Drawing.Size(75, 23);
      btnCancel.TabIndex = 3;
      btnCancel.Text = "Cancel";
      btnCancel.UseVisualStyleBackColor = true;
      // 
      // gbGuid
      // 
      this.gbGuid.Controls.Add(this.GuidList);
      this.gbGuid.Location = new System.Drawing.Point(12, 68);
      this.gbGuid.Name = "gbGuid";
      this.gbGuid.Size = new System.Drawing.Size(467, 223);
      this.gbGuid.TabIndex = 1;
      this.gbGuid.TabStop = false;
      this.gbGuid.Text = "The GUIDs from the File:";
      // 
      // GuidList
      // 
      this.GuidList.AllowUserToAddRows = false;
      this.GuidList.AllowUserToDeleteRows = false;
      this.GuidList.AllowUserToResizeRows = false;
      this.GuidList.BackgroundColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.GuidList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.GuidList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.GuidList.Location = new System.Drawing.Point(9, 19);
      this.GuidList.MultiSelect = false;
      this.GuidList.Name = "GuidList";
      this.GuidList.ReadOnly = true;
      this.GuidList.RowHeadersVisible = false;
      this.GuidList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.GuidList.Size = new System.Drawing.Size(452, 198);
      this.GuidList.TabIndex = 4;
      this.GuidList.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GuidListCellMouseDoubleClick);
      // 
      // ErrorLabel
      // 
      this.ErrorLabel.AutoSize = true;
      this.ErrorLabel.Location = new System.Drawing.Point(15, 297);
      this.ErrorLabel.Name = "ErrorLabel";
      this.ErrorLabel.Size = new System.Drawing.Size(29, 13);
      this.ErrorLabel.TabIndex = 0;
      this.ErrorLabel.Text = "Error";
      // 
      // openFile
      // 
      this.openFile.Filter = "Service Objects (*.dll)|*.dll|All Files|*.*";
      this.openFile.ReadOnlyChecked = true;
      // 
      // FormGuid
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = btnCancel;
      this.ClientSize = new System.Drawing.Size(491, 332);
      this.Controls.Add(this.ErrorLabel);
      this.Controls.Add(this.gbGuid);
      this.Controls.Add(btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(gbFile);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormGuid";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Select GUID";
      this.Load += new System.EventHandler(this.FormGuidLoad);
      gbFile.ResumeLayout(false);
      gbFile.PerformLayout();
      this.gbGuid.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.GuidList)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button btnSearch;
    private System.Windows.Forms.TextBox txFileName;
    private System.Windows.Forms.GroupBox gbGuid;
    private System.Windows.Forms.Label ErrorLabel;
    private System.Windows.Forms.OpenFileDialog openFile;
    private System.Windows.Forms.DataGridView GuidList;
    private System.Windows.Forms.Button btnOk;
  }
}
