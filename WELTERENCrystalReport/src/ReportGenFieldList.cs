/*
 * The host fills the left list with AddToAllItemsList before the chosen list with
 * AddToSelectedItemsList, which is the step that removes already-chosen fields from the left. It
 * reads the chosen items back in order with GetSelectedList. Each change of selection in the right
 * list raises SelectionChangeEventProc, so the host can store and load per-item settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// The view's fields on the left and the chosen ones on the right, in order. Choosing a field adds
    /// a copy of it; with RemoveFromAllList it also leaves the left list until it is removed again.
    /// </summary>
    public class ReportGenFieldList : UserControl
    {
        public delegate void SelectedListboxSelectionChangeEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised when the selection in the chosen list changes.
        /// </summary>
        public event SelectedListboxSelectionChangeEventHandler SelectionChangeEventProc = null;

        /// <summary>
        /// This must be set before AddToSelectedItemsList is called, because that method reads it.
        /// </summary>
        public bool RemoveFromAllList { get; set; }

        /// <summary>
        /// Null when nothing is selected in the right list.
        /// </summary>
        public ReportGenDataItem Selected
        {
            get { return lbSelected.SelectedItem as ReportGenDataItem; }
        }

        public int SelectedListIndex
        {
            get { return lbSelected.SelectedIndex; }
        }

        public int SelectedListCount
        {
            get { return lbSelected.Items.Count; }
        }

        public ReportGenFieldList()
        {
            InitializeComponent();
        }

        public void AddToAllItemsList(List<ReportGenDataItem> list)
        {
            lbAll.Items.AddRange(list.ToArray());
        }

        public void AddToSelectedItemsList(List<ReportGenDataItem> list)
        {
            lbSelected.Items.AddRange(list.ToArray());
            if (!RemoveFromAllList)
                return;
            // Items are matched by Field, not by reference, because the chosen items are separate
            // objects. ToList takes a copy first, so removing items does not change the collection
            // being enumerated.
            foreach (ReportGenDataItem item in lbAll.Items.Cast<ReportGenDataItem>().Where(a => list.Any(s => s.Field == a.Field)).ToList())
                lbAll.Items.Remove(item);
        }

        public List<ReportGenDataItem> GetSelectedList()
        {
            return lbSelected.Items.Cast<ReportGenDataItem>().ToList();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // This handler also runs on a double-click in the left list.
            ReportGenDataItem item = lbAll.SelectedItem as ReportGenDataItem;
            if (item == null)
                return;
            if (RemoveFromAllList)
                lbAll.Items.Remove(item);
            // A clone is added, so settings edited on the right never change the left item. Add
            // returns the new index, and selecting it raises the selection event.
            lbSelected.SelectedIndex = lbSelected.Items.Add(item.Clone());
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            ReportGenDataItem item = Selected;
            if (item == null)
                return;
            // The removed copy, with any edits, is appended to the end of the left list. The
            // original object and its old position are not restored.
            lbSelected.Items.Remove(item);
            if (RemoveFromAllList)
                lbAll.Items.Add(item);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        private void MoveSelected(int nBy)
        {
            int nIdx = lbSelected.SelectedIndex;
            // Moving the first item up or the last item down does nothing, as does having no
            // selection.
            if (nIdx < 0 || nIdx + nBy < 0 || nIdx + nBy >= lbSelected.Items.Count)
                return;
            object item = lbSelected.Items[nIdx];
            lbSelected.Items.RemoveAt(nIdx);
            lbSelected.Items.Insert(nIdx + nBy, item);
            // The item is removed and reinserted at the shifted index, then selected again so it
            // stays selected after the move.
            lbSelected.SelectedIndex = nIdx + nBy;
        }

        private void lbSelected_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event is forwarded only when a handler is attached.
            if (SelectionChangeEventProc != null)
                SelectionChangeEventProc(this, e);
        }

        #region Component Designer generated code
        private IContainer components = null;
        private ListBox lbAll;
        private ListBox lbSelected;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnUp;
        private Button btnDown;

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

        private void InitializeComponent()
        {
            this.lbAll = new ListBox();
            this.lbSelected = new ListBox();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.SuspendLayout();
            // 
            // lbAll
            // 
            this.lbAll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbAll.Location = new Point(0, 0);
            this.lbAll.Name = "lbAll";
            this.lbAll.Size = new Size(170, 251);
            this.lbAll.TabIndex = 0;
            this.lbAll.DoubleClick += new EventHandler(this.btnAdd_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(176, 40);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(48, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = ">";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new Point(176, 69);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(48, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "<";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new Point(176, 120);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(48, 23);
            this.btnUp.TabIndex = 3;
            this.btnUp.Text = "Up";
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new Point(176, 149);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(48, 23);
            this.btnDown.TabIndex = 4;
            this.btnDown.Text = "Down";
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // lbSelected
            // 
            this.lbSelected.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbSelected.Location = new Point(230, 0);
            this.lbSelected.Name = "lbSelected";
            this.lbSelected.Size = new Size(170, 251);
            this.lbSelected.TabIndex = 5;
            this.lbSelected.SelectedIndexChanged += new EventHandler(this.lbSelected_SelectedIndexChanged);
            // 
            // ReportGenFieldList
            // 
            this.Controls.Add(this.lbAll);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.lbSelected);
            this.Name = "ReportGenFieldList";
            this.Size = new Size(400, 255);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
