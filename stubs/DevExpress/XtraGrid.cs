// Stand-in for the DevExpress grid (DevExpress.XtraGrid), built on a System.Windows.Forms
// DataGridView. Not DevExpress: the grid shows the rows of its DataSource in the visible columns of
// its GridView, and the view tracks the focused row; only the members that the project's forms call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        private readonly DataGridView table = new DataGridView();
        private object dataSource;

        public GridControl()
        {
            table.Dock = DockStyle.Fill;
            table.AutoGenerateColumns = false;
            // Every cell is read-only in this stub, whatever each column's OptionsColumn says; in
            // DevExpress, cells can be edited unless those options forbid it.
            table.ReadOnly = true;
            table.AllowUserToAddRows = false;
            table.AllowUserToDeleteRows = false;
            table.RowHeadersVisible = false;
            table.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            table.CurrentCellChanged += (s, e) => { if (table.CurrentCell != null) MainGridView.FocusedRowHandle = table.CurrentCell.RowIndex; };
            Controls.Add(table);
        }

        public BaseView MainView { get; set; }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        internal DataGridView Table
        {
            get { return table; }
        }

        private GridView MainGridView
        {
            get { return (GridView)MainView; }
        }

        /// <summary>Setting it shows its rows, and the first row becomes the focused one.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                table.MultiSelect = MainGridView.OptionsSelection.MultiSelect;
                table.Columns.Clear();
                foreach (GridColumn column in MainGridView.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                    table.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = column.FieldName, HeaderText = column.Caption, Name = column.Name });
                table.DataSource = value;
                MainGridView.Focus(RowCount > 0 ? 0 : GridControl.InvalidRowHandle, true);
            }
        }

        internal int RowCount
        {
            // Only an IList source gives rows here, so a DataTable or other IListSource counts as
            // empty and GetRow gives null, unlike DevExpress, which reads them too.
            get { return dataSource is IList list ? list.Count : 0; }
        }

        internal object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < RowCount ? ((IList)dataSource)[rowHandle] : null;
        }

        public const int InvalidRowHandle = int.MinValue + 1;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; }

        public bool ReadOnly { get; set; }
    }

    public class GridColumn
    {
        public string Caption { get; set; }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// These args carry nothing in this stub; DevExpress's give the previous and the new focused
    /// row handle.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class OptionsBehavior
    {
        /// <summary>
        /// Both are only stored in this stub; the table never allows adding or deleting rows,
        /// whereas DevExpress applies them.
        /// </summary>
        public DefaultBoolean AllowAddRows { get; set; }

        public DefaultBoolean AllowDeleteRows { get; set; }
    }

    public class OptionsCustomization
    {
        public bool AllowColumnMoving { get; set; }

        public bool AllowColumnResizing { get; set; }

        public bool AllowFilter { get; set; }

        public bool AllowGroup { get; set; }

        public bool AllowQuickHideColumns { get; set; }

        public bool AllowSort { get; set; }
    }

    public class OptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; }

        public bool UseIndicatorForSelection { get; set; }

        public bool MultiSelect { get; set; }
    }

    public class OptionsView
    {
        public bool ShowGroupPanel { get; set; }

        public DefaultBoolean ShowHorizontalLines { get; set; }

        public bool ShowIndicator { get; set; }
    }

    public class GridView : BaseView
    {
        private int focusedRowHandle = GridControl.InvalidRowHandle;

        public List<GridColumn> Columns { get; } = new List<GridColumn>();

        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();

        public OptionsCustomization OptionsCustomization { get; } = new OptionsCustomization();

        public OptionsSelection OptionsSelection { get; } = new OptionsSelection();

        public OptionsView OptionsView { get; } = new OptionsView();

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        /// <summary>Moving to another row raises FocusedRowChanged.</summary>
        internal int FocusedRowHandle
        {
            get { return focusedRowHandle; }
            set { Focus(value, false); }
        }

        /// <summary>New rows raise FocusedRowChanged even when the focused handle stays the same.</summary>
        internal void Focus(int rowHandle, bool rowsChanged)
        {
            int previous = focusedRowHandle;
            focusedRowHandle = rowHandle;
            if (rowHandle >= 0 && rowHandle < GridControl.Table.Rows.Count && !GridControl.Table.Rows[rowHandle].Selected)
            {
                GridControl.Table.ClearSelection();
                GridControl.Table.Rows[rowHandle].Selected = true;
            }
            if (rowsChanged || previous != rowHandle)
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
        }

        public object GetFocusedRow()
        {
            return GridControl.GetRow(focusedRowHandle);
        }

        public object GetRow(int rowHandle)
        {
            return GridControl.GetRow(rowHandle);
        }

        /// <summary>The handles of the selected rows, or the focused row's when none is selected.</summary>
        public int[] GetSelectedRows()
        {
            int[] selected = GridControl.Table.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
            return selected.Length > 0 || focusedRowHandle < 0 ? selected : new[] { focusedRowHandle };
        }
    }
}
