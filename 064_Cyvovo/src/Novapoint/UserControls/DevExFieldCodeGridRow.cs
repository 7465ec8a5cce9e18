using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;

namespace Cyvovo.Novapoint.UserControls
{
    /// <summary>
    /// One row of the field code grid: a field code element, or a separator between two codes
    /// (an element without a value). The ID and the preview are shown only on the first row of
    /// a code.
    /// </summary>
    public class DevExFieldCodeGridRow
    {
        private string m_Id;

        public DevExFieldCodeGridRow(FieldCodeElement element)
        {
            Element = element;
        }

        public DevExFieldCodeGridRow(FieldCodeSeperator seperator)
            : this(new FieldCodeElement(string.Empty, string.Empty, null))
        {
        }

        /// <summary>
        /// Raised when the ID, the value, the prefix or the postfix changes; not for the preview,
        /// which is written from those.
        /// </summary>
        public event EventHandler Changed;

        public string ID
        {
            get { return m_Id; }
            set
            {
                if (value == m_Id)
                    return;
                m_Id = value;
                OnChanged();
            }
        }

        public string Code
        {
            get { return Element.ToString(); }
        }

        public string Prefix
        {
            get { return Element.Prefix; }
            set
            {
                if (value == Element.Prefix)
                    return;
                Element.Prefix = value;
                OnChanged();
            }
        }

        public string Postfix
        {
            get { return Element.Postfix; }
            set
            {
                if (value == Element.Postfix)
                    return;
                Element.Postfix = value;
                OnChanged();
            }
        }

        public string Preview { get; set; }

        [Browsable(false)]
        public FieldCodeElement Element { get; }

        [Browsable(false)]
        public bool IsDelimiter
        {
            get { return Element.FieldCodeValue == null; }
        }

        /// <summary>
        /// The value picked in the code column; null makes the row a separator.
        /// </summary>
        [Browsable(false)]
        public FieldCodeValue EditorValue
        {
            get { return Element.FieldCodeValue; }
            set
            {
                Element.FieldCodeValue = value;
                OnChanged();
            }
        }

        public string GetCellValue(GridColumn column)
        {
            switch (column.FieldName)
            {
                case nameof(ID): return ID;
                case nameof(Code): return Code;
                case nameof(Prefix): return Prefix;
                case nameof(Postfix): return Postfix;
                case nameof(Preview): return Preview;
            }
            return null;
        }

        public void SetCellValue(GridColumn column, object value)
        {
            string text = value?.ToString();
            switch (column.FieldName)
            {
                case nameof(ID): ID = text; break;
                case nameof(Prefix): Prefix = text; break;
                case nameof(Postfix): Postfix = text; break;
                case nameof(Preview): Preview = text; break;
                case nameof(Code):
                    if (value is FieldCodeValue)
                        EditorValue = (FieldCodeValue)value;
                    break;
            }
        }

        /// <summary>
        /// The element as the preview shows it, e.g. "K-Road codes.Code/"; empty for a separator.
        /// </summary>
        public string GetCodeString()
        {
            if (IsDelimiter)
                return string.Empty;
            return Prefix + Element.FieldCodeValue + Postfix;
        }

        public override string ToString()
        {
            return IsDelimiter ? Code : GetCodeString();
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
