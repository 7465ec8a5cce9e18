// Stands in for DevExpress: where and how a view opens an in-place editor.
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Container
{
    public class UpdateEditorInfoArgs
    {
        public UpdateEditorInfoArgs(bool makeReadOnly, Rectangle bounds, AppearanceObject appearance, object editValue, UserLookAndFeel lookAndFeel, string errorIconText, Image errorIcon)
        {
            MakeReadOnly = makeReadOnly;
            Bounds = bounds;
            Appearance = appearance;
            EditValue = editValue;
            LookAndFeel = lookAndFeel;
            ErrorIconText = errorIconText;
            ErrorIcon = errorIcon;
        }

        public bool MakeReadOnly { get; private set; }

        public Rectangle Bounds { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public object EditValue { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public string ErrorIconText { get; private set; }

        public Image ErrorIcon { get; private set; }
    }
}
