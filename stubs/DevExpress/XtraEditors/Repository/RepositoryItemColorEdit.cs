// Stands in for DevExpress: the settings of a colour editor.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public ColorText ColorText { get; set; }

        public HorzAlignment ColorAlignment { get; set; }

        public override string GetDisplayText(object value)
        {
            if (value is System.Drawing.Color c)
                return ColorText == ColorText.Integer ? c.ToArgb().ToString() : c.Name;
            return base.GetDisplayText(value);
        }

        public override BaseEdit CreateEditor()
        {
            return new ColorEdit(this);
        }
    }
}
