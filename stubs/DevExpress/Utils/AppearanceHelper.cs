// Stands in for DevExpress: joins appearances: each setting comes from the first appearance that sets it.
using System.Drawing;

namespace DevExpress.Utils
{
    public static class AppearanceHelper
    {
        public static void Combine(AppearanceObject destination, AppearanceObject[] sources)
        {
            // Settings are chosen by whether they are empty, not by the Use flags of each source's
            // Options as in DevExpress.
            for (int i = sources.Length - 1; i >= 0; i--)
            {
                var source = sources[i];
                if (source == null) continue;
                if (!source.BackColor.IsEmpty) destination.BackColor = source.BackColor;
                if (!source.ForeColor.IsEmpty) destination.ForeColor = source.ForeColor;
                if (!source.BorderColor.IsEmpty) destination.BorderColor = source.BorderColor;
                if (source.HasFont) destination.Font = source.Font;
                if (source.TextOptions.HAlignment != HorzAlignment.Default) destination.TextOptions.HAlignment = source.TextOptions.HAlignment;
                if (source.TextOptions.VAlignment != VertAlignment.Default) destination.TextOptions.VAlignment = source.TextOptions.VAlignment;
            }
        }
    }
}
