// Stands in for Divelements SandRibbon: a tooltip with a title, a description and an image.
using System.Collections.Generic;
using System.Drawing;

namespace Divelements.SandRibbon
{
    /// <summary>A rich tooltip: title, description, more lines, image, and a help hint.</summary>
    public class SuperToolTip
    {
        public SuperToolTip()
        {
        }

        public SuperToolTip(string title)
        {
            Title = title;
        }

        public SuperToolTip(string title, string description, Image image, bool showHelp)
        {
            Title = title;
            Description = description;
            Image = image;
            ShowHelp = showHelp;
        }

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>The name of the feature, shown before the title.</summary>
        public string FeatureName { get; set; }

        public Image Image { get; set; }

        /// <summary>True to tell the user that F1 gives more help.</summary>
        public bool ShowHelp { get; set; }

        /// <summary>More lines shown under the description.</summary>
        public List<string> Items { get; } = new List<string>();

        /// <summary>The whole tooltip as plain text.</summary>
        public override string ToString()
        {
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(FeatureName) && FeatureName != Title) parts.Add(FeatureName);
            if (!string.IsNullOrEmpty(Title)) parts.Add(Title);
            if (!string.IsNullOrEmpty(Description)) parts.Add(Description);
            parts.AddRange(Items);
            if (ShowHelp) parts.Add(SandRibbonLanguage.F1Directive);
            return string.Join("\n", parts);
        }
    }
}
