// Stands in for Divelements SandRibbon: a contextual group of ribbon tabs.
using System.ComponentModel;
using System.Drawing;

namespace Divelements.SandRibbon
{
    /// <summary>A named, colored context; the tabs that name its reference show only while it is set.</summary>
    public class EditingContext : Component
    {
        public string Text { get; set; } = string.Empty;

        public Color Color { get; set; }

        /// <summary>The key tabs use to belong to this context.</summary>
        public string Reference { get; set; } = string.Empty;

        public object Tag { get; set; }
    }
}
