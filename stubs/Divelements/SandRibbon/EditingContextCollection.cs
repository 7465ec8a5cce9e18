// Stands in for Divelements SandRibbon: the editing contexts of a ribbon.
using System.Collections.ObjectModel;

namespace Divelements.SandRibbon
{
    /// <summary>The editing contexts a ribbon knows.</summary>
    public class EditingContextCollection : Collection<EditingContext>
    {
    }
}
