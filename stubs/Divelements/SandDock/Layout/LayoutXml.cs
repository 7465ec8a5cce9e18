// Stands in for Divelements SandDock: writes and reads the saved layout of the dock controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;
using TD.SandDock;

namespace Divelements.SandDock
{
    /// <summary>
    /// The layout of the dock controls as XML: for each control (by its Guid), where it is, its
    /// side, whether its side is collapsed and its floating bounds.
    /// </summary>
    internal static class LayoutXml
    {
        public static string Write(IEnumerable<DockControl> controls)
        {
            var root = new XElement("Layout");
            foreach (var control in controls)
            {
                var b = control.FloatingBounds;
                root.Add(new XElement("Control",
                    new XAttribute("Guid", control.Guid),
                    new XAttribute("Situation", control.DockSituation),
                    new XAttribute("Side", control.DockSide),
                    new XAttribute("Collapsed", control.Collapsed),
                    new XAttribute("Bounds", string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", b.X, b.Y, b.Width, b.Height))));
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>One saved control.</summary>
        public class Entry
        {
            public Guid Guid;
            public DockSituation Situation;
            public DockSide Side;
            public bool Collapsed;
            public Rectangle Bounds;
        }

        public static List<Entry> Read(string xml)
        {
            var entries = new List<Entry>();
            foreach (var element in XElement.Parse(xml).Elements("Control"))
            {
                var parts = ((string)element.Attribute("Bounds") ?? "200,200,300,400").Split(',');
                entries.Add(new Entry
                {
                    Guid = Guid.Parse((string)element.Attribute("Guid")),
                    Situation = (DockSituation)Enum.Parse(typeof(DockSituation), (string)element.Attribute("Situation")),
                    Side = (DockSide)Enum.Parse(typeof(DockSide), (string)element.Attribute("Side")),
                    Collapsed = (bool)element.Attribute("Collapsed"),
                    Bounds = new Rectangle(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture), int.Parse(parts[2], CultureInfo.InvariantCulture), int.Parse(parts[3], CultureInfo.InvariantCulture))
                });
            }
            return entries;
        }
    }
}
