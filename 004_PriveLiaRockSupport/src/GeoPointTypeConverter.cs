using System.ComponentModel;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Shows a geology point in the property grid as its one-line text ("Chainage=... Angle=..."),
    /// opening into its chainage and angle.
    /// </summary>
    public class GeoPointTypeConverter : ExpandableObjectConverter
    {
    }
}
