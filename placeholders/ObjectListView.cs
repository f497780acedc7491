// PLACEHOLDER (compile-only skeleton, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace BrightIdeasSoftware
{
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);
    public delegate void SortDelegate(OLVColumn column, SortOrder sortOrder);
    public delegate object GroupKeyGetterDelegate(object rowObject);
    public delegate string GroupKeyToTitleConverterDelegate(object groupKey);
    public delegate object ImageGetterDelegate(object rowObject);
    public interface IModelFilter { }
    public class TextMatchFilter : IModelFilter { public static TextMatchFilter Contains(ObjectListView olv, params string[] texts) { return new TextMatchFilter(); } }
    public class OLVListItem : ListViewItem { public object RowObject { get; set; } }
    public class OLVListSubItem : ListViewItem.ListViewSubItem { }
    public class IntUpDown : NumericUpDown { public new int Value { get; set; } }
    public class CellEditEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
        public Rectangle CellBounds { get; }
        public OLVColumn Column { get; }
        public Control Control { get; set; }
        public OLVListItem ListViewItem { get; }
        public object NewValue { get; set; }
        public object RowObject { get; }
    }
    public class FilterEventArgs : EventArgs { }
    public class BeforeSortingEventArgs : EventArgs { }
    public class AfterSortingEventArgs : EventArgs { }
    public class FormatRowEventArgs : EventArgs { public OLVListItem Item { get; } public object Model { get; } public bool UseCellFormatEvents { get; set; } }
    public class FormatCellEventArgs : FormatRowEventArgs { public OLVColumn Column { get; } public OLVListSubItem SubItem { get; } }
    public class OlvDropEventArgs : EventArgs { public DragDropEffects Effect { get; set; } }
    public class ModelDropEventArgs : OlvDropEventArgs { public IList SourceModels { get; } public object TargetModel { get; } }
    public class OLVColumn : ColumnHeader
    {
        public OLVColumn() { }
        public OLVColumn(string title, string aspect) { }
        public string AspectName { get; set; }
        public string AspectToStringFormat { get; set; }
        public bool CellEditUseWholeCell { get; set; }
        public bool FillsFreeSpace { get; set; }
        public GroupKeyGetterDelegate GroupKeyGetter { get; set; }
        public GroupKeyToTitleConverterDelegate GroupKeyToTitleConverter { get; set; }
        public bool Groupable { get; set; }
        public bool Hideable { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
        public bool IsEditable { get; set; }
        public bool IsVisible { get; set; }
        public int LastDisplayIndex { get; set; }
        public bool Sortable { get; set; }
        public bool UseFiltering { get; set; }
        public IList ValuesChosenForFiltering { get; set; }
    }
    public class ObjectListView : ListView
    {
        public enum CellEditActivateMode { None = 0, DoubleClick = 2, SingleClickAlways = 4 }
        public enum ColumnSelectBehaviour { None = 0, ModelDialog = 3 }
        public virtual IEnumerable Objects { get; set; }
        public virtual IEnumerable FilteredObjects { get; }
        public List<OLVColumn> AllColumns { get; set; }
        public OLVColumn AlwaysGroupByColumn { get; set; }
        public virtual CellEditActivateMode CellEditActivation { get; set; }
        public virtual bool CellEditUseWholeCell { get; set; }
        public virtual SortDelegate CustomSorter { get; set; }
        public virtual object FocusedObject { get; set; }
        public bool HeaderWordWrap { get; set; }
        public bool IsSimpleDragSource { get; set; }
        public bool IsSimpleDropSink { get; set; }
        public virtual IModelFilter ModelFilter { get; set; }
        public OLVColumn PrimarySortColumn { get; set; }
        public SortOrder PrimarySortOrder { get; set; }
        public virtual int RowHeight { get; set; }
        public virtual bool SelectColumnsOnRightClick { get; set; }
        public virtual ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public virtual int SelectedIndex { get; set; }
        public virtual OLVListItem SelectedItem { get; set; }
        public virtual object SelectedObject { get; set; }
        public virtual IList SelectedObjects { get; set; }
        public virtual bool ShowSortIndicators { get; set; }
        public virtual bool UseFilterIndicator { get; set; }
        public virtual bool UseFiltering { get; set; }
        public event EventHandler<BeforeSortingEventArgs> BeforeSorting;
        public event EventHandler<AfterSortingEventArgs> AfterSorting;
        public event CellEditEventHandler CellEditStarting;
        public event CellEditEventHandler CellEditValidating;
        public event CellEditEventHandler CellEditFinishing;
        public event CellEditEventHandler CellEditFinished;
        public event EventHandler<FilterEventArgs> Filter;
        public event EventHandler<ModelDropEventArgs> ModelCanDrop;
        public event EventHandler<ModelDropEventArgs> ModelDropped;
        public event EventHandler SelectionChanged;
        public event EventHandler<FormatRowEventArgs> FormatRow;
        public event EventHandler<FormatCellEventArgs> FormatCell;
        public virtual void AddObjects(ICollection modelObjects) { }
        public virtual void FinishCellEdit() { }
        public virtual OLVColumn GetColumn(int index) { return null; }
        public virtual int IndexOf(object modelObject) { return -1; }
        public virtual void RebuildColumns() { }
        public virtual void RefreshObject(object modelObject) { }
        public virtual void RefreshObjects(IList modelObjects) { }
        public virtual void RemoveObject(object modelObject) { }
        public virtual void RemoveObjects(ICollection modelObjects) { }
        public virtual void SelectObject(object modelObject) { }
        public new void Sort() { }
        public virtual void Sort(OLVColumn columnToSort, SortOrder order) { }
        public virtual void UpdateColumnFiltering() { }
        public virtual void UpdateObjects(ICollection modelObjects) { }
    }
}
