/*
 * A drop-down UITypeEditor: EditValue shows the nine text positions in a borderless list and
 * returns the one clicked, or else the value it was given.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Picks where a registration's text stands beside it (top left to bottom right) from a list
    /// dropped down under the property.
    /// </summary>
    public class AligmenentPicker : UITypeEditor
    {
        /// <summary>
        /// Three rows of three, top to bottom and left to right, in the order the list shows them.
        /// </summary>
        private static readonly structure.TextPosition[] s_positions =
        {
            structure.TextPosition.TopLeft, structure.TextPosition.TopCenter, structure.TextPosition.TopRight,
            structure.TextPosition.CenterLeft, structure.TextPosition.Center, structure.TextPosition.CenterRight,
            structure.TextPosition.BottomLeft, structure.TextPosition.BottomCenter, structure.TextPosition.BottomRight
        };

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a provider or editor service there is nowhere to drop the list, so the value
            // comes back unchanged.
            IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service == null)
                return value;
            ListBox list = new ListBox();
            list.BorderStyle = BorderStyle.None;
            // The list is tall enough for all nine items, so it needs no scroll bar.
            list.Height = list.ItemHeight * s_positions.Length;
            foreach (structure.TextPosition position in s_positions)
                list.Items.Add(position);
            if (value is structure.TextPosition)
                list.SelectedItem = value;
            list.Click += delegate { service.CloseDropDown(); };
            service.DropDownControl(list);
            // DropDownControl returns once the drop-down closes, and the original value is kept
            // when nothing is selected.
            return list.SelectedItem ?? value;
        }
    }
}
