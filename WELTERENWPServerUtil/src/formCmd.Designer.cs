namespace WELTEREN.WPServerUtil
{     
	partial class formCmd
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
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.TabPage tabPage1;
			System.Windows.Forms.TabPage reBookPage;
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
			"$(Path)",
			"Interface Path"}, -1);
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
			"$(File)",
			"Interface File Name"}, -1);
			System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
			"$(FTPSrv)",
			"FTP Server"}, -1);
			System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
			"$(FTPUser)",
			"FTP User"}, -1);
			System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
			"$(FTPPass)",
			"FTP Password"}, -1);
			System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] {
			"$(FTPDir)",
			"FTP Directory"}, -1);
			this.txtCmd = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnMacro = new System.Windows.Forms.Button();
			this.tabCmd = new System.Windows.Forms.TabControl();
			this.lvMacro = new System.Windows.Forms.ListView();
			this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			tabPage1 = new System.Windows.Forms.TabPage();
			reBookPage = new System.Windows.Forms.TabPage();
			tabPage1.SuspendLayout();
			this.tabCmd.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPage1
			// 
			tabPage1.Controls.Add(this.txtCmd);
			tabPage1.Location = new System.Drawing.Point(4, 22);
			tabPage1.Name = "tabPageCmdLine";
			tabPage1.Padding = new System.Windows.Forms.Padding(3);
			tabPage1.Size = new System.Drawing.Size(260, 154);
			tabPage1.TabIndex = 0;
			tabPage1.Text = "Cmd Line";
			tabPage1.UseVisualStyleBackColor = true;
			// 
			// txtCmd
			// 
			this.txtCmd.AcceptsReturn = true;
			this.txtCmd.Location = new System.Drawing.Point(6, 6);
			this.txtCmd.Multiline = true;
			this.txtCmd.Name = "txtCmd";
			this.txtCmd.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtCmd.Size = new System.Drawing.Size(248, 142);
			this.txtCmd.TabIndex = 0;
			this.txtCmd.TextChanged += new System.EventHandler(this.txtCmd_TextChanged);
			this.txtCmd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCmd_KeyDown);
			// 
			// reBookPage
			// 
			reBookPage.Location = new System.Drawing.Point(4, 22);
			reBookPage.Name = "tabPageCmdFile";
			reBookPage.Size = new System.Drawing.Size(260, 154);
			reBookPage.TabIndex = 1;
			reBookPage.Text = "Cmd File $(F1)";
			reBookPage.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(124, 353);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(205, 353);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnMacro
			// 
			this.btnMacro.Location = new System.Drawing.Point(205, 198);
			this.btnMacro.Name = "btnMacro";
			this.btnMacro.Size = new System.Drawing.Size(75, 23);
			this.btnMacro.TabIndex = 1;
			this.btnMacro.Text = "Macro >>";
			this.btnMacro.UseVisualStyleBackColor = true;
			this.btnMacro.Click += new System.EventHandler(this.btnMacro_Click);
			// 
			// tabCmd
			// 
			this.tabCmd.Controls.Add(tabPage1);
			this.tabCmd.Controls.Add(reBookPage);
			this.tabCmd.Location = new System.Drawing.Point(12, 12);
			this.tabCmd.Name = "tabCmd";
			this.tabCmd.SelectedIndex = 0;
			this.tabCmd.Size = new System.Drawing.Size(268, 180);
			this.tabCmd.TabIndex = 0;
			this.tabCmd.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCmd_Selecting);
			this.tabCmd.Deselected += new System.Windows.Forms.TabControlEventHandler(this.tabCmd_Deselected);
			// 
			// lvMacro
			// 
			this.lvMacro.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2});
			this.lvMacro.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
			listViewItem1,
			listViewItem2,
			listViewItem3,
			listViewItem4,
			listViewItem5,
			listViewItem6});
			this.lvMacro.Location = new System.Drawing.Point(12, 227);
			this.lvMacro.Name = "lvMacro";
			this.lvMacro.Size = new System.Drawing.Size(268, 108);
			this.lvMacro.TabIndex = 2;
			this.lvMacro.UseCompatibleStateImageBehavior = false;
			this.lvMacro.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 70;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Description";
			this.columnHeader2.Width = 192;
			// 
			// formCmd
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 388);
			this.Controls.Add(this.lvMacro);
			this.Controls.Add(this.tabCmd);
			this.Controls.Add(this.btnMacro);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "formCmd";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Command Line";
			this.Load += new System.EventHandler(this.formCmd_Load);
			tabPage1.ResumeLayout(false);
			tabPage1.PerformLayout();
			this.tabCmd.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListView lvMacro;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.TabControl tabCmd;
		private System.Windows.Forms.TextBox txtCmd;
		private System.Windows.Forms.Button btnMacro;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
	}
}
