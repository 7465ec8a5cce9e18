// Stands in for DevExpress: the settings of a combo editor whose choices have images.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox()
        {
            Items = new ImageComboBoxItemCollection();
        }

        public new ImageComboBoxItemCollection Items { get; private set; }

        public HorzAlignment GlyphAlignment { get; set; }

        /// <summary>The images of the choices (an ImageCollection or ImageList).</summary>
        public object SmallImages { get; set; }

        /// <summary>A value is shown with the text of the choice that holds it.</summary>
        public override string GetDisplayText(object value)
        {
            var item = Items.FirstOrDefault(i => Equals(i.Value, value));
            return item != null ? item.Description : base.GetDisplayText(value);
        }

        public override BaseEdit CreateEditor()
        {
            var editor = new ComboBoxEdit(this);
            foreach (var item in Items) base.Items.Add(item);
            return editor;
        }
    }
}
