// Stands in for DevExpress: part of BarLocalizer.
using System.Collections.Generic;

namespace DevExpress.XtraBars.Localization
{
    public enum BarString
    {
        CustomizeButton,
        AddOrRemove
    }
}
