// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which cannot be had here.
// A list of model objects built on System.Windows.Forms.ListView with only the members the program
// calls, written from its call sites: objects, columns showing aspects, filtering, sorting, grouping,
// cell editing, format events and drag/drop of rows. Right-clicking the header offers the column
// filter values and the columns to show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Keeps the model objects in one list. Adding objects or changing the filters, the columns or,
    /// without a CustomSorter, the sort clears and rebuilds all rows in BuildList: it filters by
    /// the model filter and the values chosen per column, sorts by the primary column, groups, then
    /// reselects the objects that were selected before. Rows are found from their objects through a
    /// reference-keyed dictionary, which BuildList and RemoveObjects keep in step with Items.
    /// Selection changes from clicks and from rebuilds are merged into one SelectionChanged, raised
    /// on the next Application.Idle. Cell editing lays a control over the cell, and Enter, Escape
    /// or loss of focus finishes or cancels the edit. The header menu is built again on each
    /// WM_CONTEXTMENU that lands above the first row.
    /// </summary>
    public class ObjectListView : ListView, System.ComponentModel.ISupportInitialize
    {
        public enum CellEditActivateMode { None, DoubleClick, SingleClickAlways }
        public enum ColumnSelectBehaviour { None, ModelDialog }

        private const int WM_CONTEXTMENU = 0x007B;

        private ArrayList objects = new ArrayList();
        private Dictionary<object, OLVListItem> itemsByModel = new Dictionary<object, OLVListItem>(new SameObject());
        private IModelFilter modelFilter;
        private bool isSimpleDropSink;
        // Rebuilding the items raises the ListView's own selection events; they are held back while
        // this is above zero and replaced by one SelectionChanged when the selection really changed.
        private int selectionEventsHeld;
        private bool selectionChangedPending;
        private CellEditEventArgs cellEdit;
        private bool clickPending;
        private ContextMenuStrip headerMenu;
        private bool fillingFreeSpace;

        public ObjectListView()
        {
            View = View.Details;
            AllColumns = new List<OLVColumn>();
            SelectColumnsOnRightClick = true;
            SelectColumnsOnRightClickBehaviour = ColumnSelectBehaviour.ModelDialog;
        }

        // Designer files bracket their property settings with these; nothing waits for them here.
        public void BeginInit() { }
        public void EndInit() { }

        public virtual IEnumerable Objects
        {
            get { return new ArrayList(objects); }
            set
            {
                objects = new ArrayList();
                if (value != null)
                {
                    foreach (object model in value)
                    {
                        objects.Add(model);
                    }
                }
                BuildList(false);
            }
        }

        /// <summary>
        /// The objects that pass the filters, in the order shown.
        /// </summary>
        public virtual IEnumerable FilteredObjects
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (OLVListItem item in Items)
                {
                    list.Add(item.RowObject);
                }
                return list;
            }
        }

        public List<OLVColumn> AllColumns { get; set; }
        public OLVColumn AlwaysGroupByColumn { get; set; }
        public virtual CellEditActivateMode CellEditActivation { get; set; }
        public virtual bool CellEditUseWholeCell { get; set; }
        public virtual SortDelegate CustomSorter { get; set; }
        /// <summary>
        /// This is only stored: header text never wraps in this stub, while ObjectListView wraps
        /// long header text when it is set.
        /// </summary>
        public bool HeaderWordWrap { get; set; }
        public bool IsSimpleDragSource { get; set; }
        public OLVColumn PrimarySortColumn { get; set; }
        public SortOrder PrimarySortOrder { get; set; }
        /// <summary>
        /// This is only stored: rows keep the ListView's own height here, while ObjectListView
        /// gives its rows this height.
        /// </summary>
        public virtual int RowHeight { get; set; }
        public virtual bool SelectColumnsOnRightClick { get; set; }
        public virtual ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        /// <summary>
        /// This is only stored: no sort arrow is drawn in any header here, unlike ObjectListView.
        /// </summary>
        public virtual bool ShowSortIndicators { get; set; }
        /// <summary>
        /// This is only stored: no filter image is shown in a filtered column's header here, unlike
        /// ObjectListView.
        /// </summary>
        public virtual bool UseFilterIndicator { get; set; }
        /// <summary>Offers the column filter values in the header menu.</summary>
        public virtual bool UseFiltering { get; set; }

        public bool IsSimpleDropSink
        {
            get { return isSimpleDropSink; }
            set
            {
                isSimpleDropSink = value;
                AllowDrop = value;
            }
        }

        public virtual IModelFilter ModelFilter
        {
            get { return modelFilter; }
            set
            {
                modelFilter = value;
                BuildList(true);
            }
        }

        public virtual object FocusedObject
        {
            get
            {
                OLVListItem item = FocusedItem as OLVListItem;
                return item == null ? null : item.RowObject;
            }
            set
            {
                OLVListItem item = ItemFor(value);
                if (item != null)
                {
                    item.Focused = true;
                }
            }
        }

        public virtual IList SelectedObjects
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (OLVListItem item in SelectedItems)
                {
                    list.Add(item.RowObject);
                }
                return list;
            }
            set
            {
                HashSet<object> wanted = new HashSet<object>(new SameObject());
                if (value != null)
                {
                    foreach (object model in value)
                    {
                        wanted.Add(model);
                    }
                }
                foreach (OLVListItem item in SelectedItems.Cast<OLVListItem>().ToList())
                {
                    if (!wanted.Contains(item.RowObject))
                    {
                        item.Selected = false;
                    }
                }
                foreach (object model in wanted)
                {
                    OLVListItem item = ItemFor(model);
                    if (item != null && !item.Selected)
                    {
                        item.Selected = true;
                    }
                }
                // ObjectListView clears the selection and selects the objects again, so setting
                // the selection raises SelectionChanged even when it stays the same; the program's
                // handlers skip that one event with their ignore flags.
                if (selectionEventsHeld == 0)
                {
                    QueueSelectionChanged();
                }
            }
        }

        /// <summary>
        /// The selected object when exactly one row is selected, otherwise null.
        /// </summary>
        public virtual object SelectedObject
        {
            get { return SelectedItems.Count == 1 ? ((OLVListItem)SelectedItems[0]).RowObject : null; }
            set { SelectedObjects = value == null ? null : new object[] { value }; }
        }

        public virtual OLVListItem SelectedItem
        {
            get { return SelectedItems.Count == 1 ? (OLVListItem)SelectedItems[0] : null; }
            set { SelectedObject = value == null ? null : value.RowObject; }
        }

        public virtual int SelectedIndex
        {
            get { return SelectedIndices.Count == 1 ? SelectedIndices[0] : -1; }
            set { SelectedObject = value >= 0 && value < Items.Count ? ((OLVListItem)Items[value]).RowObject : null; }
        }

        public event EventHandler<BeforeSortingEventArgs> BeforeSorting;
        public event EventHandler<AfterSortingEventArgs> AfterSorting;
        public event CellEditEventHandler CellEditStarting;
        public event CellEditEventHandler CellEditValidating;
        public event CellEditEventHandler CellEditFinishing;
        public event CellEditEventHandler CellEditFinished;
        public event EventHandler<FilterEventArgs> Filter;
        public event EventHandler<ModelDropEventArgs> ModelCanDrop;
        public event EventHandler<ModelDropEventArgs> ModelDropped;
        /// <summary>Raised once, when the program is next idle, after the selection changed.</summary>
        public event EventHandler SelectionChanged;
        public event EventHandler<FormatRowEventArgs> FormatRow;
        public event EventHandler<FormatCellEventArgs> FormatCell;

        public virtual void AddObjects(ICollection modelObjects)
        {
            objects.AddRange(modelObjects);
            BuildList(false);
        }

        /// <summary>
        /// Adds the objects not yet in the list and shows them all again, filtered and sorted.
        /// </summary>
        public virtual void UpdateObjects(ICollection modelObjects)
        {
            foreach (object model in modelObjects)
            {
                if (!objects.Contains(model))
                {
                    objects.Add(model);
                }
            }
            BuildList(false);
        }

        public virtual void RemoveObject(object modelObject)
        {
            RemoveObjects(new object[] { modelObject });
        }

        public virtual void RemoveObjects(ICollection modelObjects)
        {
            foreach (object model in modelObjects)
            {
                objects.Remove(model);
                OLVListItem item = ItemFor(model);
                if (item != null)
                {
                    itemsByModel.Remove(model);
                    Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// Shows the object's current values in its row again.
        /// </summary>
        public virtual void RefreshObject(object modelObject)
        {
            OLVListItem item = ItemFor(modelObject);
            if (item == null)
            {
                return;
            }
            item.BackColor = BackColor;
            item.ForeColor = ForeColor;
            for (int i = 0; i < item.SubItems.Count; i++)
            {
                OLVColumn column = i < Columns.Count ? Columns[i] as OLVColumn : null;
                item.SubItems[i].Text = column == null ? "" : column.GetText(modelObject);
                item.SubItems[i].BackColor = BackColor;
                item.SubItems[i].ForeColor = ForeColor;
            }
            SetImage(item);
            FormatItem(item);
        }

        public virtual void RefreshObjects(IList modelObjects)
        {
            foreach (object model in modelObjects)
            {
                RefreshObject(model);
            }
        }

        public virtual int IndexOf(object modelObject)
        {
            OLVListItem item = ItemFor(modelObject);
            return item == null ? -1 : item.Index;
        }

        /// <summary>
        /// Adds the object's row to the selection.
        /// </summary>
        public virtual void SelectObject(object modelObject)
        {
            OLVListItem item = ItemFor(modelObject);
            if (item != null)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// The shown column at the index; the index is the one ColumnHeader.Index gives.
        /// </summary>
        public virtual OLVColumn GetColumn(int index)
        {
            // An index out of range gives null in this stub, where ObjectListView's cast of
            // Columns[index] throws.
            return index >= 0 && index < Columns.Count ? Columns[index] as OLVColumn : null;
        }

        /// <summary>
        /// Shows the columns of AllColumns whose IsVisible is set, ordered by LastDisplayIndex.
        /// </summary>
        public virtual void RebuildColumns()
        {
            List<OLVColumn> all = ColumnsKnown();
            List<OLVColumn> shown = all.Where(c => c.IsVisible).ToList();
            Columns.Clear();
            Columns.AddRange(shown.ToArray());
            List<OLVColumn> order = shown.OrderBy(c => c.LastDisplayIndex >= 0 ? c.LastDisplayIndex : all.IndexOf(c)).ToList();
            for (int i = 0; i < order.Count; i++)
            {
                order[i].DisplayIndex = i;
            }
            BuildList(false);
        }

        public virtual void UpdateColumnFiltering()
        {
            BuildList(true);
        }

        /// <summary>
        /// Sorts again by PrimarySortColumn and PrimarySortOrder. With a CustomSorter, that is called
        /// instead and the rows are then ordered by the ListViewItemSorter it sets.
        /// </summary>
        public new void Sort()
        {
            BeforeSorting?.Invoke(this, new BeforeSortingEventArgs());
            if (CustomSorter != null)
            {
                CustomSorter(PrimarySortColumn, PrimarySortOrder);
                if (ListViewItemSorter != null)
                {
                    base.Sort();
                }
            }
            else
            {
                BuildList(false);
            }
            AfterSorting?.Invoke(this, new AfterSortingEventArgs());
        }

        public virtual void Sort(OLVColumn columnToSort, SortOrder order)
        {
            PrimarySortColumn = columnToSort;
            PrimarySortOrder = order;
            Sort();
        }

        /// <summary>
        /// Ends the cell edit in progress, if any, keeping the edited value.
        /// </summary>
        public virtual void FinishCellEdit()
        {
            CellEditEventArgs e = cellEdit;
            if (e == null)
            {
                return;
            }
            e.NewValue = EditorValue(e.Control);
            CellEditValidating?.Invoke(this, e);
            if (e.Cancel)
            {
                // Not valid yet: the editor stays open.
                e.Cancel = false;
                return;
            }
            e.NewValue = EditorValue(e.Control);
            cellEdit = null;
            // The value is in the row object before CellEditFinishing, whose handlers save the row.
            e.Column.PutValue(e.RowObject, e.NewValue);
            CellEditFinishing?.Invoke(this, e);
            if (e.Cancel)
            {
                e.Column.PutValue(e.RowObject, e.Value);
            }
            RemoveEditor(e.Control);
            RefreshObject(e.RowObject);
            CellEditFinished?.Invoke(this, e);
            e.Control.Dispose();
        }

        /// <summary>
        /// Shows the objects that pass the filters, sorted and grouped, keeping the selected objects
        /// selected. Raises Filter, and SelectionChanged when the selection changed or a filter was
        /// changed.
        /// </summary>
        private void BuildList(bool filterChanged)
        {
            IList selectedBefore = SelectedObjects;

            List<OLVColumn> filtering = ColumnsKnown().Where(c => c.ValuesChosenForFiltering != null && c.ValuesChosenForFiltering.Count > 0).ToList();
            List<object> shown = new List<object>();
            foreach (object model in objects)
            {
                if ((modelFilter == null || modelFilter.Filter(model)) && filtering.All(c => ContainsText(c.ValuesChosenForFiltering, c.GetText(model))))
                {
                    shown.Add(model);
                }
            }
            if (CustomSorter == null && PrimarySortColumn != null && PrimarySortOrder != SortOrder.None)
            {
                OLVColumn column = PrimarySortColumn;
                Comparer<object> comparer = Comparer<object>.Create(CompareValues);
                shown = PrimarySortOrder == SortOrder.Ascending
                    ? shown.OrderBy(m => column.GetValue(m), comparer).ToList()
                    : shown.OrderByDescending(m => column.GetValue(m), comparer).ToList();
            }

            selectionEventsHeld++;
            try
            {
                Items.Clear();
                Groups.Clear();
                itemsByModel.Clear();
                OLVListItem[] items = new OLVListItem[shown.Count];
                for (int i = 0; i < shown.Count; i++)
                {
                    items[i] = MakeItem(shown[i]);
                }
                // Rows are grouped only by AlwaysGroupByColumn here. ObjectListView, with
                // ShowGroups on, also groups by the primary sort column when AlwaysGroupByColumn
                // is not set.
                if (ShowGroups && AlwaysGroupByColumn != null)
                {
                    MakeGroups(items, AlwaysGroupByColumn);
                }
                Items.AddRange(items);
                foreach (object model in selectedBefore)
                {
                    SelectObject(model);
                }
                if (CustomSorter != null && ListViewItemSorter != null)
                {
                    base.Sort();
                }
            }
            finally
            {
                selectionEventsHeld--;
            }
            FillFreeSpace();

            Filter?.Invoke(this, new FilterEventArgs());
            IList selectedAfter = SelectedObjects;
            if (filterChanged || selectedAfter.Count != selectedBefore.Count || selectedAfter.Cast<object>().Any(m => !selectedBefore.Contains(m)))
            {
                QueueSelectionChanged();
            }
        }

        private OLVListItem MakeItem(object model)
        {
            OLVListSubItem[] subItems = new OLVListSubItem[Math.Max(1, Columns.Count)];
            for (int i = 0; i < subItems.Length; i++)
            {
                OLVColumn column = i < Columns.Count ? Columns[i] as OLVColumn : null;
                subItems[i] = new OLVListSubItem();
                subItems[i].Text = column == null ? "" : column.GetText(model);
            }
            OLVListItem item = new OLVListItem(model, subItems);
            itemsByModel[model] = item;
            SetImage(item);
            FormatItem(item);
            return item;
        }

        private void SetImage(OLVListItem item)
        {
            OLVColumn column = ColumnsKnown().FirstOrDefault(c => c.ImageGetter != null);
            if (column == null)
            {
                return;
            }
            object image = column.ImageGetter(item.RowObject);
            if (image is string)
            {
                item.ImageKey = (string)image;
            }
            else if (image is int)
            {
                item.ImageIndex = (int)image;
            }
        }

        private void FormatItem(OLVListItem item)
        {
            item.UseItemStyleForSubItems = true;
            if (FormatRow == null)
            {
                return;
            }
            FormatRowEventArgs rowArgs = new FormatRowEventArgs(item);
            FormatRow(this, rowArgs);
            if (!rowArgs.UseCellFormatEvents || FormatCell == null)
            {
                return;
            }
            item.UseItemStyleForSubItems = false;
            for (int i = 0; i < item.SubItems.Count && i < Columns.Count; i++)
            {
                OLVListSubItem subItem = (OLVListSubItem)item.SubItems[i];
                subItem.BackColor = item.BackColor;
                subItem.ForeColor = item.ForeColor;
                FormatCell(this, new FormatCellEventArgs(item, Columns[i] as OLVColumn, subItem));
            }
        }

        /// <summary>
        /// One group per group key, in key order, titled by the column's converter.
        /// </summary>
        private void MakeGroups(OLVListItem[] items, OLVColumn column)
        {
            List<object> keys = new List<object>();
            foreach (OLVListItem item in items)
            {
                object key = column.GroupKeyGetter != null ? column.GroupKeyGetter(item.RowObject) : column.GetValue(item.RowObject);
                keys.Add(key);
            }
            Dictionary<object, ListViewGroup> groups = new Dictionary<object, ListViewGroup>();
            object nullKey = new object();
            foreach (object key in keys.Distinct().OrderBy(k => k, Comparer<object>.Create(CompareValues)))
            {
                string title = column.GroupKeyToTitleConverter != null ? column.GroupKeyToTitleConverter(key) : (key == null ? "" : key.ToString());
                ListViewGroup group = new ListViewGroup(title);
                Groups.Add(group);
                groups[key ?? nullKey] = group;
            }
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Group = groups[keys[i] ?? nullKey];
            }
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
            {
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            }
            if (a.GetType() == b.GetType() && a is IComparable)
            {
                return ((IComparable)a).CompareTo(b);
            }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        private static bool ContainsText(IList values, string text)
        {
            foreach (object value in values)
            {
                if (value != null && value.ToString() == text)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// AllColumns, then any shown column that was added to Columns only.
        /// </summary>
        private List<OLVColumn> ColumnsKnown()
        {
            List<OLVColumn> all = new List<OLVColumn>(AllColumns);
            foreach (ColumnHeader header in Columns)
            {
                OLVColumn column = header as OLVColumn;
                if (column != null && !all.Contains(column))
                {
                    all.Add(column);
                }
            }
            return all;
        }

        private OLVListItem ItemFor(object model)
        {
            OLVListItem item;
            return model != null && itemsByModel.TryGetValue(model, out item) ? item : null;
        }

        #region Selection
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (selectionEventsHeld == 0)
            {
                QueueSelectionChanged();
            }
        }

        private void QueueSelectionChanged()
        {
            if (!selectionChangedPending)
            {
                selectionChangedPending = true;
                Application.Idle += RaiseSelectionChanged;
            }
        }

        private void RaiseSelectionChanged(object sender, EventArgs e)
        {
            Application.Idle -= RaiseSelectionChanged;
            selectionChangedPending = false;
            if (!IsDisposed)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Column widths, sorting by header, header menu
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FillFreeSpace();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            FillFreeSpace();
        }

        /// <summary>
        /// Columns with FillsFreeSpace share the width the other columns leave.
        /// </summary>
        private void FillFreeSpace()
        {
            List<OLVColumn> filling = Columns.OfType<OLVColumn>().Where(c => c.FillsFreeSpace).ToList();
            if (fillingFreeSpace || filling.Count == 0)
            {
                return;
            }
            int used = Columns.Cast<ColumnHeader>().Where(c => !filling.Contains(c)).Sum(c => c.Width);
            int free = ClientSize.Width - SystemInformation.VerticalScrollBarWidth - used;
            fillingFreeSpace = true;
            foreach (OLVColumn column in filling)
            {
                column.Width = Math.Max(30, free / filling.Count);
            }
            fillingFreeSpace = false;
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            // Mono also reports a right click on the header as a column click.
            if ((headerMenu != null && headerMenu.Visible) || (ContextMenuStrip != null && ContextMenuStrip.Visible))
            {
                return;
            }
            OLVColumn column = Columns[e.Column] as OLVColumn;
            if (column != null && column.Sortable)
            {
                Sort(column, column == PrimarySortColumn && PrimarySortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CONTEXTMENU && View == View.Details)
            {
                Point point = PointToClient(Cursor.Position);
                int headerBottom = TopItem != null && Groups.Count == 0 ? TopItem.Bounds.Top : Font.Height + 5;
                if (point.Y >= 0 && point.Y < headerBottom && ShowHeaderMenu(point))
                {
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// The header menu: the clicked column's filter values (UseFiltering) and the columns to
        /// show (SelectColumnsOnRightClick). False when it has nothing to offer.
        /// </summary>
        private bool ShowHeaderMenu(Point point)
        {
            if (headerMenu != null)
            {
                headerMenu.Dispose();
            }
            headerMenu = new ContextMenuStrip();
            OLVColumn clicked = ColumnAt(point.X);
            if (UseFiltering && clicked != null && clicked.UseFiltering)
            {
                ToolStripMenuItem filterItem = new ToolStripMenuItem("Filter '" + clicked.Text + "'");
                // One item for each shown text; choosing it adds the column's value (a number for a number column).
                foreach (IGrouping<string, object> rows in objects.Cast<object>().GroupBy(m => clicked.GetText(m)).OrderBy(g => g.Key))
                {
                    string text = rows.Key;
                    object value = clicked.GetValue(rows.First());
                    ToolStripMenuItem valueItem = new ToolStripMenuItem(text.Length == 0 ? "(blank)" : text);
                    valueItem.Checked = ContainsText(clicked.ValuesChosenForFiltering, text);
                    valueItem.Click += (s, e) => ToggleFilterValue(clicked, value, text);
                    filterItem.DropDownItems.Add(valueItem);
                }
                ToolStripMenuItem clearItem = new ToolStripMenuItem("Show all");
                clearItem.Enabled = clicked.ValuesChosenForFiltering.Count > 0;
                clearItem.Click += (s, e) =>
                {
                    clicked.ValuesChosenForFiltering = new ArrayList();
                    UpdateColumnFiltering();
                };
                filterItem.DropDownItems.Insert(0, clearItem);
                filterItem.DropDownItems.Insert(1, new ToolStripSeparator());
                headerMenu.Items.Add(filterItem);
            }
            // Any behaviour other than None lists the columns directly in this menu.
            // ObjectListView's ModelDialog instead offers a dialog for choosing the columns.
            if (SelectColumnsOnRightClick && SelectColumnsOnRightClickBehaviour != ColumnSelectBehaviour.None)
            {
                if (headerMenu.Items.Count > 0)
                {
                    headerMenu.Items.Add(new ToolStripSeparator());
                }
                foreach (OLVColumn column in ColumnsKnown())
                {
                    ToolStripMenuItem columnItem = new ToolStripMenuItem(column.Text);
                    columnItem.Checked = column.IsVisible;
                    columnItem.Enabled = column.Hideable && !(column.IsVisible && Columns.Count == 1);
                    columnItem.Click += (s, e) =>
                    {
                        column.IsVisible = !column.IsVisible;
                        column.LastDisplayIndex = column.IsVisible ? Columns.Count : -1;
                        foreach (OLVColumn shownColumn in Columns)
                        {
                            shownColumn.LastDisplayIndex = shownColumn.DisplayIndex;
                        }
                        RebuildColumns();
                    };
                    headerMenu.Items.Add(columnItem);
                }
            }
            if (headerMenu.Items.Count == 0)
            {
                return false;
            }
            headerMenu.Show(this, point);
            return true;
        }

        private void ToggleFilterValue(OLVColumn column, object value, string text)
        {
            ArrayList values = new ArrayList();
            foreach (object chosen in column.ValuesChosenForFiltering)
            {
                if (chosen == null || chosen.ToString() != text)
                {
                    values.Add(chosen);
                }
            }
            if (values.Count == column.ValuesChosenForFiltering.Count)
            {
                values.Add(value ?? text);
            }
            column.ValuesChosenForFiltering = values;
            UpdateColumnFiltering();
        }

        /// <summary>
        /// The shown column under x, going through the columns in display order.
        /// </summary>
        private OLVColumn ColumnAt(int x)
        {
            int left = TopItem != null ? TopItem.Bounds.Left : 0;
            foreach (ColumnHeader header in Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex))
            {
                if (x >= left && x < left + header.Width)
                {
                    return header as OLVColumn;
                }
                left += header.Width;
            }
            return null;
        }
        #endregion

        #region Cell editing
        protected override void OnMouseDown(MouseEventArgs e)
        {
            FinishCellEdit();
            clickPending = e.Button == MouseButtons.Left;
            base.OnMouseDown(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            clickPending = false;
            if (e.Button == MouseButtons.Left && CellEditActivation == CellEditActivateMode.SingleClickAlways)
            {
                StartCellEdit(e.Location);
            }
        }

        /// <summary>
        /// Mono's ListView raises no MouseClick when FullRowSelect is off (the grid mode of the main
        /// window's lists): the release starts the edit then.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (clickPending && e.Button == MouseButtons.Left && CellEditActivation == CellEditActivateMode.SingleClickAlways)
            {
                StartCellEdit(e.Location);
            }
            clickPending = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Left && CellEditActivation == CellEditActivateMode.DoubleClick)
            {
                StartCellEdit(e.Location);
            }
        }

        /// <summary>
        /// Puts an editor over the clicked cell: an IntUpDown for int aspects, otherwise a TextBox
        /// with the cell's text. CellEditStarting may cancel or put its own control in e.Control.
        /// </summary>
        private void StartCellEdit(Point point)
        {
            ListViewHitTestInfo hit = HitTest(point);
            OLVListItem item = hit.Item as OLVListItem;
            if (item == null || hit.SubItem == null)
            {
                return;
            }
            int index = item.SubItems.IndexOf(hit.SubItem);
            OLVColumn column = index >= 0 && index < Columns.Count ? Columns[index] as OLVColumn : null;
            if (column == null || !column.IsEditable)
            {
                return;
            }
            FinishCellEdit();
            if (cellEdit != null)
            {
                return;
            }

            object model = item.RowObject;
            object value = column.GetValue(model);
            Control editor;
            if (column.GetAspectType(model) == typeof(int))
            {
                IntUpDown upDown = new IntUpDown();
                upDown.Value = value is int ? (int)value : 0;
                editor = upDown;
            }
            else
            {
                editor = new TextBox();
                editor.Text = column.GetText(model);
            }
            // The cell: the row's height, from the left edge of the row plus the widths of the
            // columns shown before this one.
            Rectangle row = item.Bounds;
            int left = row.Left + Columns.Cast<ColumnHeader>().Where(c => c.DisplayIndex < column.DisplayIndex).Sum(c => c.Width);
            Rectangle bounds = new Rectangle(left, row.Top, column.Width, row.Height);

            CellEditEventArgs e = new CellEditEventArgs(column, editor, bounds, item, value);
            CellEditStarting?.Invoke(this, e);
            if (e.Control != editor)
            {
                editor.Dispose();
            }
            if (e.Cancel || e.Control == null)
            {
                if (e.Control != null)
                {
                    e.Control.Dispose();
                }
                return;
            }
            cellEdit = e;
            e.Control.Bounds = bounds;
            e.Control.KeyDown += EditorKeyDown;
            e.Control.Leave += EditorLeave;
            Controls.Add(e.Control);
            e.Control.BringToFront();
            e.Control.Focus();
            if (e.Control is TextBox)
            {
                ((TextBox)e.Control).SelectAll();
            }
        }

        private static object EditorValue(Control editor)
        {
            if (editor is IntUpDown)
            {
                ((IntUpDown)editor).Commit();
                return ((IntUpDown)editor).Value;
            }
            if (editor is ComboBox && ((ComboBox)editor).SelectedItem != null)
            {
                return ((ComboBox)editor).SelectedItem;
            }
            return editor.Text;
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                FinishCellEdit();
            }
            else if (e.KeyCode == Keys.Escape && cellEdit != null)
            {
                // Cancelling drops the typed value without the finishing events.
                e.Handled = true;
                e.SuppressKeyPress = true;
                Control editor = cellEdit.Control;
                cellEdit = null;
                RemoveEditor(editor);
                editor.Dispose();
            }
        }

        private void EditorLeave(object sender, EventArgs e)
        {
            if (cellEdit != null && sender == cellEdit.Control)
            {
                FinishCellEdit();
            }
        }

        private void RemoveEditor(Control editor)
        {
            bool hadFocus = editor.ContainsFocus;
            editor.KeyDown -= EditorKeyDown;
            editor.Leave -= EditorLeave;
            Controls.Remove(editor);
            if (hadFocus)
            {
                Focus();
            }
        }
        #endregion

        #region Dragging rows
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (IsSimpleDragSource && SelectedItems.Count > 0)
            {
                clickPending = false;
                FinishCellEdit();
                DoDragDrop(new DataObject(new DraggedModels(SelectedObjects)), DragDropEffects.All);
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (IsSimpleDropSink)
            {
                e.Effect = ModelDrop(e, false);
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (IsSimpleDropSink)
            {
                e.Effect = ModelDrop(e, false);
            }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (IsSimpleDropSink)
            {
                ModelDrop(e, true);
            }
        }

        /// <summary>
        /// Asks ModelCanDrop for the effect of dropping the dragged rows on the row under the mouse
        /// (TargetModel null below the last row); on a drop it allows, raises ModelDropped.
        /// </summary>
        private DragDropEffects ModelDrop(DragEventArgs e, bool drop)
        {
            DraggedModels dragged = e.Data.GetData(typeof(DraggedModels)) as DraggedModels;
            if (dragged == null)
            {
                return DragDropEffects.None;
            }
            OLVListItem target = HitTest(PointToClient(new Point(e.X, e.Y))).Item as OLVListItem;
            ModelDropEventArgs args = new ModelDropEventArgs(dragged.Models, target == null ? null : target.RowObject);
            args.Effect = DragDropEffects.None;
            ModelCanDrop?.Invoke(this, args);
            args.Effect &= e.AllowedEffect;
            if (drop && args.Effect != DragDropEffects.None)
            {
                ModelDropped?.Invoke(this, args);
            }
            return args.Effect;
        }

        private class DraggedModels
        {
            public DraggedModels(IList models)
            {
                Models = models;
            }

            public IList Models { get; private set; }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Application.Idle -= RaiseSelectionChanged;
                if (headerMenu != null)
                {
                    headerMenu.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows are matched to their objects by reference.
        /// </summary>
        private class SameObject : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b)
            {
                return ReferenceEquals(a, b);
            }

            public int GetHashCode(object o)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
            }
        }
    }
}
