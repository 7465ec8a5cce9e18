// Stands in for Divelements SandRibbon: the editing contexts of a ribbon.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Divelements.SandRibbon
{
    /// <summary>The editing contexts a ribbon knows.</summary>
    public class EditingContextCollection : Collection<EditingContext>
    {
        /// <summary>The context with the given reference (case ignored), or null.</summary>
        public EditingContext this[string reference]
        {
            get { return this.FirstOrDefault(c => string.Equals(c.Reference, reference, StringComparison.OrdinalIgnoreCase)); }
        }
    }
}
