/*
 * Grid column that shows a drop-down of the data source's process codes for its property when any
 * exist, otherwise a plain text box, and stores edits as strings.
 */
using Syncfusion.Windows.Forms.Grid;
using System;
using System.Collections.Specialized;

namespace PriveLiaClassLibrary.RockSupport
{
    class ProcessCodeColumn : AbstractColumn
    {
        public ProcessCodeColumn(string title, string propertyName) : base(title, propertyName)
        {
        }
        /// <summary>
        /// The choice list is rebuilt on every style query, so it follows the data source's current
        /// codes.
        /// </summary>
        protected override void DoQueryStyle(GridStyleInfo styleInfo, GridDataSource dataSrc, GridEntry entry)
        {
            var choices = dataSrc.GetProcessCodes(PropertyName);
            if (choices.Count > 0)
            {
                styleInfo.CellType = GridCellTypeName.ComboBox;
                StringCollection collection = new StringCollection();
                foreach (var text in choices)
                {
                    collection.Add(text);
                }
                styleInfo.ChoiceList = collection;

                // Exclusive limits entry to the listed codes.
                styleInfo.DropDownStyle = GridDropDownStyle.Exclusive;
            }
            else
            {
                styleInfo.CellType = GridCellTypeName.TextBox;
            }
            styleInfo.CellValueType = typeof(string);
        }
        public override bool SetValue(GridEntry entry, object value)
        {
            // Commas become periods before storing, so "1,5" is saved as "1.5".
            return base.SetValue(entry, ((string)value).Replace(',', '.'));
        }
    }
}
