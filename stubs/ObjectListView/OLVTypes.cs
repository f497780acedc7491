// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which cannot be had here.
// Only the types and members the program calls, written from its call sites: columns, list items,
// the int cell editor, the text filter, delegates and event argument classes. The list itself is in
// ObjectListView.cs.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);
    public delegate void SortDelegate(OLVColumn column, SortOrder sortOrder);
    public delegate object GroupKeyGetterDelegate(object rowObject);
    public delegate string GroupKeyToTitleConverterDelegate(object groupKey);
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>
    /// Decides whether a row object is shown.
    /// </summary>
    public interface IModelFilter
    {
        bool Filter(object modelObject);
    }

    /// <summary>
    /// Shows the rows where any of the texts occurs, ignoring case, in the text of any shown column.
    /// Empty texts match every row.
    /// </summary>
    public class TextMatchFilter : IModelFilter
    {
        private ObjectListView listView;
        private string[] texts;

        public static TextMatchFilter Contains(ObjectListView olv, params string[] texts)
        {
            TextMatchFilter filter = new TextMatchFilter();
            filter.listView = olv;
            filter.texts = Array.FindAll(texts ?? new string[0], t => !string.IsNullOrEmpty(t));
            return filter;
        }

        public bool Filter(object modelObject)
        {
            if (texts.Length == 0)
            {
                return true;
            }
            foreach (ColumnHeader header in listView.Columns)
            {
                OLVColumn column = header as OLVColumn;
                if (column == null)
                {
                    continue;
                }
                string cellText = column.GetText(modelObject);
                foreach (string text in texts)
                {
                    if (cellText.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// A column that shows one aspect of the row objects: a property or a parameterless method named
    /// by AspectName. Hidden columns (IsVisible false) stay in the list's AllColumns.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        public OLVColumn()
        {
            IsVisible = true;
            IsEditable = true;
            Sortable = true;
            Groupable = true;
            Hideable = true;
            UseFiltering = true;
            LastDisplayIndex = -1;
            ValuesChosenForFiltering = new ArrayList();
        }

        public OLVColumn(string title, string aspect) : this()
        {
            Text = title;
            AspectName = aspect;
        }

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

        private Type aspectOwner;
        private string aspectOwnerName;
        private System.Reflection.MemberInfo aspectMember;

        /// <summary>
        /// The property or method named by AspectName on the row's type, or null. The last lookup is
        /// kept, since a list's rows are normally all of one type.
        /// </summary>
        internal System.Reflection.MemberInfo GetAspectMember(object rowObject)
        {
            if (rowObject == null || string.IsNullOrEmpty(AspectName))
            {
                return null;
            }
            Type type = rowObject.GetType();
            if (type == aspectOwner && AspectName == aspectOwnerName)
            {
                return aspectMember;
            }
            aspectOwner = type;
            aspectOwnerName = AspectName;
            aspectMember = null;
            foreach (System.Reflection.PropertyInfo property in type.GetProperties())
            {
                if (property.Name == AspectName && property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    aspectMember = property;
                    return aspectMember;
                }
            }
            foreach (System.Reflection.MethodInfo method in type.GetMethods())
            {
                if (method.Name == AspectName && !method.IsStatic && method.GetParameters().Length == 0 && method.ReturnType != typeof(void))
                {
                    aspectMember = method;
                    return aspectMember;
                }
            }
            return null;
        }

        internal Type GetAspectType(object rowObject)
        {
            System.Reflection.MemberInfo member = GetAspectMember(rowObject);
            if (member is System.Reflection.PropertyInfo)
            {
                return ((System.Reflection.PropertyInfo)member).PropertyType;
            }
            if (member is System.Reflection.MethodInfo)
            {
                return ((System.Reflection.MethodInfo)member).ReturnType;
            }
            return null;
        }

        internal object GetValue(object rowObject)
        {
            System.Reflection.MemberInfo member = GetAspectMember(rowObject);
            if (member is System.Reflection.PropertyInfo)
            {
                return ((System.Reflection.PropertyInfo)member).GetValue(rowObject, null);
            }
            if (member is System.Reflection.MethodInfo)
            {
                return ((System.Reflection.MethodInfo)member).Invoke(rowObject, null);
            }
            return null;
        }

        /// <summary>
        /// Writes a value back to the aspect when it is a settable property and the value fits its
        /// type. Method aspects and values that do not convert are left alone.
        /// </summary>
        internal void PutValue(object rowObject, object value)
        {
            System.Reflection.PropertyInfo property = GetAspectMember(rowObject) as System.Reflection.PropertyInfo;
            if (property == null || !property.CanWrite)
            {
                return;
            }
            Type type = property.PropertyType;
            try
            {
                if (value == null)
                {
                    if (!type.IsValueType)
                    {
                        property.SetValue(rowObject, null, null);
                    }
                }
                else if (type.IsInstanceOfType(value))
                {
                    property.SetValue(rowObject, value, null);
                }
                else if (!type.IsEnum && value is IConvertible)
                {
                    property.SetValue(rowObject, Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type), null);
                }
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }
        }

        internal string GetText(object rowObject)
        {
            object value = GetValue(rowObject);
            if (value == null)
            {
                return "";
            }
            if (!string.IsNullOrEmpty(AspectToStringFormat))
            {
                return string.Format(AspectToStringFormat, value);
            }
            return value.ToString();
        }
    }

    /// <summary>
    /// One row of the list; RowObject is the model object it shows.
    /// </summary>
    public class OLVListItem : ListViewItem
    {
        internal OLVListItem(object rowObject, OLVListSubItem[] subItems) : base(subItems, -1)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }
    }

    public class OLVListSubItem : ListViewItem.ListViewSubItem
    {
    }

    /// <summary>
    /// The editor for int cells; Value is an int.
    /// </summary>
    public class IntUpDown : NumericUpDown
    {
        public IntUpDown()
        {
            DecimalPlaces = 0;
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public new int Value
        {
            get { return decimal.ToInt32(base.Value); }
            set { base.Value = value; }
        }

        /// <summary>
        /// Takes in the number typed so far, so Value holds it.
        /// </summary>
        internal void Commit()
        {
            ValidateEditText();
        }
    }

    public class CellEditEventArgs : EventArgs
    {
        internal CellEditEventArgs(OLVColumn column, Control control, Rectangle cellBounds, OLVListItem item, object value)
        {
            Column = column;
            Control = control;
            CellBounds = cellBounds;
            ListViewItem = item;
            Value = value;
            NewValue = value;
        }

        public bool Cancel { get; set; }
        public Rectangle CellBounds { get; private set; }
        public OLVColumn Column { get; private set; }
        public Control Control { get; set; }
        public OLVListItem ListViewItem { get; private set; }
        public object NewValue { get; set; }
        public object RowObject { get { return ListViewItem.RowObject; } }
        /// <summary>The aspect's value before the edit.</summary>
        internal object Value { get; private set; }
    }

    public class FilterEventArgs : EventArgs
    {
    }

    public class BeforeSortingEventArgs : EventArgs
    {
    }

    public class AfterSortingEventArgs : EventArgs
    {
    }

    public class FormatRowEventArgs : EventArgs
    {
        internal FormatRowEventArgs(OLVListItem item)
        {
            Item = item;
        }

        public OLVListItem Item { get; private set; }
        public object Model { get { return Item.RowObject; } }
        public bool UseCellFormatEvents { get; set; }
    }

    public class FormatCellEventArgs : FormatRowEventArgs
    {
        internal FormatCellEventArgs(OLVListItem item, OLVColumn column, OLVListSubItem subItem) : base(item)
        {
            Column = column;
            SubItem = subItem;
        }

        public OLVColumn Column { get; private set; }
        public OLVListSubItem SubItem { get; private set; }
    }

    public class OlvDropEventArgs : EventArgs
    {
        public DragDropEffects Effect { get; set; }
    }

    public class ModelDropEventArgs : OlvDropEventArgs
    {
        internal ModelDropEventArgs(IList sourceModels, object targetModel)
        {
            SourceModels = sourceModels;
            TargetModel = targetModel;
        }

        public IList SourceModels { get; private set; }
        public object TargetModel { get; private set; }
    }
}
