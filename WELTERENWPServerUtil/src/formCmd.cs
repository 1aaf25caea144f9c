/*
 * Edits the command lines stored in Web_CommandLine for one routing id, with one tab per Type
 * value and a single text box that moves between tabs. On load, the rows are read in Type order
 * and placeholder rows for Types 0 and 1 are added where missing, so that row i of _Data lines up
 * with tab i; a tab is created for each other Type. Tab events and TextChanged copy the text into
 * the rows and mark their state. On OK, SaveCmd turns each row's state into an insert, update or
 * delete, and UpdateSystemparams copies row 0's text into SystemParameters.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;


namespace WELTEREN.WPServerUtil
{
  /// <summary>
  /// Summary description for formCmd.
  /// </summary>
  public partial class formCmd : Form
  {
    /// <summary>
    /// Column names as returned by the select in AddTabs.
    /// </summary>
    private const string COL_WCLID = "WCLID";
    private const string COL_Type = "Type";
    private const string COL_routing_id = "routing_id";
    private const string COL_CommandLine = "CommandLine";
    private SqlConnection _SqlConn;
    private int _nRoutingId;
    /// <summary>
    /// Loaded rows indexed like tabCmd's pages; tab handlers use e.TabPageIndex or SelectedIndex
    /// directly as a row index.
    /// </summary>
    private DataTable _Data;
    private int _nSysParamId;
    /// <summary>
    /// Set only by UpdateSystemparams and returned by Command.
    /// </summary>
    private string _strCommand; 

    public formCmd(SqlConnection SqlConn, int nRoutingId, int nSysParamId)
    {
      InitializeComponent();

      // Save Inputs
      this._SqlConn = SqlConn;
      this._nRoutingId = nRoutingId;
      this._nSysParamId = nSysParamId;
    }

    public string Command
    {
      get 
      { 
        return this._strCommand;
      }
    }

    private void ExceptionMessage( Exception e )
    {
      MessageBox.Show( e.Message,   e.Source, MessageBoxButtons.OK,   MessageBoxIcon.Stop ); 
    }
  
    private void formCmd_Load(object sender, System.EventArgs e)
    {
      ResizeForm();
      // Fill Data Set with Table Records
      if (!AddTabs())
      {
        this.DialogResult = DialogResult.Cancel;
      }

    }

    private void btnMacro_Click(object sender, System.EventArgs e)
    {
      ResizeForm();
    }

    /// <summary>
    /// Toggles the macro list and sets the form height so its bottom sits 32 pixels plus one button
    /// height below the button or the list. For example, with the form top at 100, the button
    /// bottom at 350 and a button height of 23, the height is 350 - 100 + 23 + 32 = 305.
    /// </summary>
    private void ResizeForm()
    {
      Rectangle lvRect = this.Bounds;
      Rectangle lvListView = this.RectangleToScreen(this.lvMacro.Bounds);
      Rectangle lvButton = this.RectangleToScreen(this.btnMacro.Bounds);
      int nBottom = 0;
      if (this.lvMacro.Visible == true)
      {
        this.lvMacro.Visible = false;
        nBottom = lvButton.Bottom;
      }
      else
      {
        this.lvMacro.Visible = true;
        nBottom = lvListView.Bottom;
      }

      this.Height = nBottom - lvRect.Top + lvButton.Height + 32;

      MoveBtn(btnOK);
      MoveBtn(btnCancel);
    }

    /// <summary>
    /// Converts the form's outer bounds to client coordinates and places the button 12 pixels above
    /// that bottom edge.
    /// </summary>
    private void MoveBtn(Button btn)
    {
      Rectangle rectFormClient = this.RectangleToClient(this.Bounds);
      btn.Top = rectFormClient.Bottom - btn.Height - 12;
    }

    private bool AddTabs()
    {
      try
      {
        // Load System Commands table
        SetDefaultPageNames();
        string strSql = "select WCLID, Type, routing_id, CommandLine from Web_CommandLine where routing_id = @routing_id order by Type";
        DataSet ds = new DataSet();
        SqlDataAdapter dataAdapter = new SqlDataAdapter();
        dataAdapter.SelectCommand = new SqlCommand(strSql, _SqlConn);
        dataAdapter.SelectCommand.Parameters.AddWithValue("@routing_id", _nRoutingId);
        dataAdapter.Fill(ds); 
        // In this case _Data stays unassigned.
        if (ds.Tables.Count == 0)
          return true;

        // Add Missing Tabs
        DataRow[] rowArray = new DataRow[2];
        _Data = ds.Tables[0];
        int nTabPos = 0;
        foreach (DataRow row in _Data.Rows)
        {
          int nTab = Convert.ToInt32(row[COL_Type]);
          // Padding happens before the row's own tab is added. For example, with Types [2],
          // placeholders for 0 and 1 go into rowArray and tab "2" is added, so later the rows
          // become [0 new, 1 new, 2].
          AddAnyMissingTabs(rowArray, nTab, ref nTabPos);
          AddNewTab(nTab);
          nTabPos++;
        }
        // Add one in case there are less that two.
        if (rowArray[0] == null)
        {
          // A missing Type 0 placeholder is only needed when nothing was loaded; with one loaded
          // row, the Type 1 branch below pads the second position instead.
          if (_Data.Rows.Count == 0)
          {
            rowArray[0] = GetNewRow(0, this._nRoutingId);
            AddNewTab(0);
            _Data.Rows.InsertAt(rowArray[0], 0);
          }
        }
        else
        {
          _Data.Rows.InsertAt(rowArray[0], 0);
        }
        if (rowArray[1] == null)
        {
          if (_Data.Rows.Count < 2)
          {
            rowArray[1] = GetNewRow(1, this._nRoutingId);
            AddNewTab(1);
            _Data.Rows.InsertAt(rowArray[1], 1);
          }
        }
        else
        {
          _Data.Rows.InsertAt(rowArray[1], 1);
        }

        // Setting Text can raise TextChanged, which marks a loaded row 0 as Modified;
        // RejectChanges below puts it back to Unchanged so that an untouched row is not rewritten.
        txtCmd.Text = _Data.Rows[0][COL_CommandLine].ToString();

        // Clean-up data set
        if (_Data.Rows[0].RowState != DataRowState.Added)
        {
          _Data.Rows[0].RejectChanges();
        }
      }
      catch (Exception e)
      {
        ExceptionMessage( e );
        return false;
      }
      return true; 
    }

    /// <summary>
    /// Fills rowArray with new rows for Types 0 and 1 when the current row's Type skips past them.
    /// The recursion lets one call fill both slots, and nTabPos advances by one for each
    /// placeholder.
    /// </summary>
    private void AddAnyMissingTabs(DataRow[] rowArray, int nTab, ref int nTabPos)
    {
      if (nTab > nTabPos)
      {
        if (nTabPos == 0 || nTabPos == 1)
        {
          rowArray[nTabPos] = GetNewRow(nTabPos, this._nRoutingId);
          AddNewTab(nTabPos++);
          if (nTabPos == 1)
          {
            AddAnyMissingTabs(rowArray, nTab, ref nTabPos);
          }
        }
      }
    }

    /// <summary>
    /// Returns a detached row; CommandLine stays DBNull, and ToString reads that as an empty
    /// string.
    /// </summary>
    private DataRow GetNewRow(int nTab, int nRoutingId)
    {
      DataRow row = _Data.NewRow();
      row[COL_Type] = nTab;
      row[COL_routing_id] = nRoutingId;
      return row;
    }

    private void SetDefaultPageNames()
    {
      int nIndex = 0;
      foreach (TabPage page in tabCmd.TabPages)
      {
        page.Name = nIndex.ToString();
        nIndex++;
      }
    }

    private void AddNewTab( int nTab )
    {
      string strTabName = nTab.ToString(); 
      if (tabCmd.TabPages[strTabName] == null)
      {
        // For example, Type 3 gives the title "Cmd File $(F3)" under the key "3".
        string strTitle = string.Format("Cmd File $(F{0})", nTab); 
        tabCmd.TabPages.Add(strTabName, strTitle);
      }
    }

    /// <summary>
    /// Loads the target row's text into the shared box and moves the box onto the newly selected
    /// page. TabControl raises Deselected before Selecting, so the previous page's text is stored
    /// first.
    /// </summary>
    private void tabCmd_Selecting(object sender, TabControlCancelEventArgs e)
    {
      txtCmd.Text = _Data.Rows[e.TabPageIndex][COL_CommandLine ].ToString();
      e.TabPage.Controls.Add(txtCmd);
    }

    private void tabCmd_Deselected(object sender, TabControlEventArgs e)
    {
      // Only rows flagged by TextChanged or new rows are written back, so viewing a tab leaves its
      // row Unchanged.
      if (_Data.Rows[e.TabPageIndex].RowState == DataRowState.Modified || 
        _Data.Rows[e.TabPageIndex].RowState == DataRowState.Added)
      {
        _Data.Rows[e.TabPageIndex][COL_CommandLine] = txtCmd.Text; 
      }
    }

    private void txtCmd_TextChanged(object sender, EventArgs e)
    {
      if (_Data.Rows[tabCmd.SelectedIndex].RowState == DataRowState.Unchanged)
      {
        _Data.Rows[tabCmd.SelectedIndex].SetModified();
      }
    }

    /// <summary>
    /// The current tab has not been deselected yet, so its text is copied into its row by hand
    /// here.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      _Data.Rows[tabCmd.SelectedIndex][COL_CommandLine] = txtCmd.Text;
      if (!SaveCmd() )
      {
        // Keeps the dialog open after a failed save. UpdateSystemparams still runs either way.
        this.DialogResult = DialogResult.None;
      }

      UpdateSystemparams();
    }


    private bool UpdateSystemparams()
    {
      DataRow r = _Data.Rows[0];
      _strCommand = r[COL_CommandLine].ToString();

      // CR and LF each become one space, so "a\r\nb" becomes "a  b" with two spaces.
      _strCommand = _strCommand.Replace('\n', ' ');
      _strCommand = _strCommand.Replace('\r', ' ');
      

      try
      {
        string strUpdate = "update SystemParameters set ParamValue = @ParamValue where SysParamId = @SysParamId";
        SqlCommand sqlCommand = new SqlCommand(strUpdate, _SqlConn);
        sqlCommand.Parameters.AddWithValue("@ParamValue", _strCommand);
        sqlCommand.Parameters.AddWithValue("@SysParamId", _nSysParamId);
        sqlCommand.ExecuteNonQuery();

      }
      catch (Exception e)
      {
         // Failures are logged instead of shown, and false is returned.
         WriteEventLog.Write(e.Message);           
         return false;
      } 
      return true;
    }

    private bool SaveCmd()
    {
      bool bSuccess = true;

      foreach (DataRow row in _Data.Rows)
      {
        string strCmd = row[COL_CommandLine].ToString(); 
        if (row.RowState == DataRowState.Added)
        {
          // A new row left empty is skipped, not inserted.
          if (strCmd.Length > 0)
          {
            bSuccess = AddRecord(row);
            if (bSuccess)
            {
              // With its new WCLID, a later edit of the saved row updates it.
              row[COL_WCLID] = new SqlCommand("select @@identity", _SqlConn).ExecuteScalar();
              // The row becomes Unchanged, so a later OK inserts nothing more for it and a further
              // edit turns it into an update.
              row.AcceptChanges();
            }
          }
        }
        else if (row.RowState == DataRowState.Modified)
        { 
          // Clearing a stored command deletes its record instead of saving an empty string.
          if (strCmd.Length == 0)
          {
            bSuccess = DeleteRecord(row);
          }
          else
          {
            bSuccess = ModifyRecord(row);
          }
        }
        // Stops at the first failed statement; earlier rows in the loop remain written.
        if (!bSuccess)
          return bSuccess; 
      }
      return bSuccess; 
    }

    private bool AddRecord(DataRow row)
    {
      StringBuilder strSqlAdd = new StringBuilder("");

      strSqlAdd.Append("insert into Web_CommandLine (Type, routing_id, CommandLine) ")
        .Append("values(@Type, @routing_id, @CommandLine)");
      SqlCommand sqlcmd = new SqlCommand(strSqlAdd.ToString(), _SqlConn);
      sqlcmd.Parameters.AddWithValue("@Type", row[COL_Type]);
      sqlcmd.Parameters.AddWithValue("@routing_id", row[COL_routing_id]);
      sqlcmd.Parameters.AddWithValue("@CommandLine", row[COL_CommandLine]);
      return RunQuery(sqlcmd);
    }

    private bool DeleteRecord(DataRow row)
    {
      string strSqlDelete = "delete from Web_CommandLine where WCLID = @WCLID";
      SqlCommand sqlcmd = new SqlCommand(strSqlDelete, _SqlConn);
      sqlcmd.Parameters.AddWithValue("@WCLID", row[COL_WCLID]);
      return RunQuery(sqlcmd);
    }

    private bool ModifyRecord(DataRow row)
    {
      string strSqlMod = "update Web_CommandLine set CommandLine = @CommandLine where WCLID = @WCLID";
      SqlCommand sqlcmd = new SqlCommand(strSqlMod, _SqlConn);
      sqlcmd.Parameters.AddWithValue("@CommandLine", row[COL_CommandLine]);
      sqlcmd.Parameters.AddWithValue("@WCLID", row[COL_WCLID]);
      return RunQuery(sqlcmd);
    }

    /// <summary>
    /// Runs one statement and shows any exception in a message box, turning it into a false result.
    /// </summary>
    private bool RunQuery(SqlCommand sqlcmd)
    {
      try
      {
        sqlcmd.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        ExceptionMessage(e);
        return false;
      }
      return true;

    }

    /// <summary>
    /// Ctrl+A selects all of the text; marking the key handled stops further processing of it.
    /// </summary>
    private void txtCmd_KeyDown(object sender, KeyEventArgs e)
    {
      Keys keyCode =  e.KeyCode; 
      switch (keyCode)
      {
        case Keys.A:
          if (e.Control == true)
          {
            txtCmd.SelectAll(); 
            e.Handled = true;
          }
          break;
        default:
          break;
      }
    }

  }
}
