// Stands in for DevExpress: the buttons of an editor.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(IEnumerable<EditorButton> buttons)
        {
            foreach (var b in buttons) Add(b);
        }
    }
}
