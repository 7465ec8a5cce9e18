// Stand-in for the Syncfusion Windows Forms grid: GridStyleInfo (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The look and content of a cell. Only the values set on a style are kept, so styles can be laid
    /// on top of each other: base styles first, then the cell's own style, then what the QueryCellInfo
    /// handler sets.
    /// </summary>
    public class GridStyleInfo
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private readonly GridModel m_Model;

        public GridStyleInfo()
        {
        }

        internal GridStyleInfo(GridModel model)
        {
            m_Model = model;
        }

        /// <summary>
        /// The grid model whose cell this style is; null for a style of no cell.
        /// </summary>
        public GridModel GetGridModel()
        {
            return m_Model;
        }

        private T Get<T>(string name, T fallback)
        {
            object value;
            return m_Values.TryGetValue(name, out value) ? (T)value : fallback;
        }

        private void Set(string name, object value)
        {
            // A read-only cell's value stays unless its grid model ignores read-only for the moment.
            if (name == "CellValue" && m_Model != null && ReadOnly && !m_Model.IgnoreReadOnly)
                return;
            m_Values[name] = value;
        }

        internal bool HasValue(string name)
        {
            return m_Values.ContainsKey(name);
        }

        /// <summary>
        /// Lays the values set on <paramref name="other"/> over this style.
        /// </summary>
        public void ModifyStyle(GridStyleInfo other)
        {
            foreach (KeyValuePair<string, object> pair in other.m_Values)
            {
                if (pair.Value is GridFontInfo)
                    Font.MergeFrom((GridFontInfo)pair.Value);
                else if (pair.Value is GridBordersInfo)
                    Borders.MergeFrom((GridBordersInfo)pair.Value);
                else
                    m_Values[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// The value of the cell; an edit stores the text converted to <see cref="CellValueType"/>.
        /// </summary>
        public object CellValue { get { return Get<object>("CellValue", null); } set { Set("CellValue", value); } }

        public Type CellValueType { get { return Get<Type>("CellValueType", null); } set { Set("CellValueType", value); } }

        /// <summary>
        /// The cell value as shown (through <see cref="Format"/> where set). Setting it stores the
        /// value, converted to <see cref="CellValueType"/> where that is set and the text converts.
        /// </summary>
        public string Text
        {
            get
            {
                object value = CellValue;
                if (value == null || value == DBNull.Value)
                    return string.Empty;
                IFormattable formattable = value as IFormattable;
                if (formattable != null && !string.IsNullOrEmpty(Format))
                    return formattable.ToString(Format, CultureInfo.CurrentCulture);
                return value.ToString();
            }
            set
            {
                Type type = CellValueType;
                if (type == null || type == typeof(string) || type == typeof(object))
                {
                    CellValue = value;
                    return;
                }
                if (string.IsNullOrEmpty(value))
                {
                    CellValue = DBNull.Value;
                    return;
                }
                try
                {
                    CellValue = Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {
                    CellValue = value;
                }
                catch (InvalidCastException)
                {
                    CellValue = value;
                }
                catch (OverflowException)
                {
                    CellValue = value;
                }
            }
        }

        public string Format { get { return Get<string>("Format", null); } set { Set("Format", value); } }

        /// <summary>
        /// The name of the cell model that shows and edits the cell (see <see cref="GridCellTypeName"/>).
        /// </summary>
        public string CellType { get { return Get("CellType", GridCellTypeName.TextBox); } set { Set("CellType", value); } }

        public object Tag { get { return Get<object>("Tag", null); } set { Set("Tag", value); } }

        public string BaseStyle { get { return Get<string>("BaseStyle", null); } set { Set("BaseStyle", value); } }

        public string Description { get { return Get<string>("Description", null); } set { Set("Description", value); } }

        public string CellTipText { get { return Get<string>("CellTipText", null); } set { Set("CellTipText", value); } }

        public BrushInfo Interior { get { return Get<BrushInfo>("Interior", null); } set { Set("Interior", value); } }

        /// <summary>
        /// The back colour of the cell: the colour of <see cref="Interior"/>.
        /// </summary>
        public Color BackColor
        {
            get { BrushInfo interior = Interior; return interior == null ? Color.Empty : interior.BackColor; }
            set { Interior = new BrushInfo(value); }
        }

        public Color TextColor { get { return Get("TextColor", Color.Empty); } set { Set("TextColor", value); } }

        public GridFontInfo Font
        {
            get
            {
                GridFontInfo font = Get<GridFontInfo>("Font", null);
                if (font == null)
                    Set("Font", font = new GridFontInfo());
                return font;
            }
        }

        public GridBordersInfo Borders
        {
            get
            {
                GridBordersInfo borders = Get<GridBordersInfo>("Borders", null);
                if (borders == null)
                    Set("Borders", borders = new GridBordersInfo());
                return borders;
            }
        }

        public GridMaskEditInfo MaskEdit
        {
            get
            {
                GridMaskEditInfo mask = Get<GridMaskEditInfo>("MaskEdit", null);
                if (mask == null)
                    Set("MaskEdit", mask = new GridMaskEditInfo());
                return mask;
            }
        }

        public GridHorizontalAlignment HorizontalAlignment { get { return Get("HorizontalAlignment", GridHorizontalAlignment.Left); } set { Set("HorizontalAlignment", value); } }

        public GridVerticalAlignment VerticalAlignment { get { return Get("VerticalAlignment", GridVerticalAlignment.Top); } set { Set("VerticalAlignment", value); } }

        public GridTextAlign TextAlign { get { return Get("TextAlign", GridTextAlign.Default); } set { Set("TextAlign", value); } }

        public StringTrimming Trimming { get { return Get("Trimming", StringTrimming.None); } set { Set("Trimming", value); } }

        public bool WrapText { get { return Get("WrapText", true); } set { Set("WrapText", value); } }

        public GridShowButtons ShowButtons { get { return Get("ShowButtons", GridShowButtons.Show); } set { Set("ShowButtons", value); } }

        public bool Clickable { get { return Get("Clickable", true); } set { Set("Clickable", value); } }

        public bool Enabled { get { return Get("Enabled", true); } set { Set("Enabled", value); } }

        public bool ReadOnly { get { return Get("ReadOnly", false); } set { Set("ReadOnly", value); } }

        public GridCellAppearance CellAppearance { get { return Get("CellAppearance", GridCellAppearance.Flat); } set { Set("CellAppearance", value); } }

        /// <summary>
        /// The choices of a combo box cell.
        /// </summary>
        public StringCollection ChoiceList { get { return Get<StringCollection>("ChoiceList", null); } set { Set("ChoiceList", value); } }

        public GridDropDownStyle DropDownStyle { get { return Get("DropDownStyle", GridDropDownStyle.Editable); } set { Set("DropDownStyle", value); } }
    }
}
