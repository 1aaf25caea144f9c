using System;
using System.Windows.Forms;

namespace WELTEREN.WPServerUtil
{
  /// <summary>
  /// View of the GUIDs.
  /// </summary>
  public partial class FormGuid : Form
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="FormGuid"/> class.
    /// </summary>
    public FormGuid()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Gets the Component Unique Number (GUID).
    /// </summary>
    public string Guid { get; private set; }

    /// <summary>
    /// Event of the button .... : search.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void BtnSearchClick(object sender, EventArgs e)
    {
      try
      {
        if (openFile.ShowDialog() == DialogResult.OK)
        {
          this.txFileName.Text = this.openFile.FileName;
          this.GuidList.DataSource = ReadFileGuid.GetGuid(this.txFileName.Text);
          this.GuidList.AutoResizeColumns();
          // The last column fills the remaining grid width.
          this.GuidList.Columns[this.GuidList.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        // Clearing the name makes the next browse open with an empty name field.
        this.openFile.FileName = "";
      }
      catch (Exception ex)
      {
        // Errors go to the label rather than a message box, and the dialog stays open.
        this.ErrorLabel.Text = ex.Message;
      }
    }

    /// <summary>
    /// Event that occurs when the form is loaded.
    /// </summary>
    /// <param name="sender">The control that raised the event.</param>
    /// <param name="e">The event data.</param>
    private void FormGuidLoad(object sender, EventArgs e)
    {
      // Clears the designer placeholder text.
      this.ErrorLabel.Text = "";
    }

    /// <summary>
    /// Event of the button ... OK
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void BtnOkClick(object sender, EventArgs e)
    {
      // MultiSelect is off, so at most one row applies. With no selection, Guid keeps its previous
      // value, or null.
      foreach (DataGridViewRow dgv in GuidList.SelectedRows)
        this.Guid = dgv.Cells[0].Value.ToString();
    }

    /// <summary>
    /// Event that occurs when the cell is double-clicked with the mouse.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellMouseEventArgs"/> instance containing the event data.</param>
    private void GuidListCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left)
        return;
      
      // btnOk has DialogResult OK, so this also closes the dialog.
      this.btnOk.PerformClick();
    }
  }
}
