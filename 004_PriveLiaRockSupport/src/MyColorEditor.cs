using System.Drawing.Design;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Picks the colour a registration is drawn in from the property grid.
    /// </summary>
    public class MyColorEditor : ColorEditor
    {
    }
}
