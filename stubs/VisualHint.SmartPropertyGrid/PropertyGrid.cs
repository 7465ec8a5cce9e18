// Stand-in for VisualHint Smart PropertyGrid: PropertyGrid (VisualHint.SmartPropertyGrid), written from what our callers use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid.PropertyGridView;

namespace VisualHint.SmartPropertyGrid
{
    /// <summary>
    /// A property grid over an object's properties, by category, on the Windows Forms property grid.
    /// Each property of the selected object is handed to <see cref="OnPropertyCreated"/> first, so a
    /// subclass can change the name and comment it is shown with.
    /// </summary>
    public class PropertyGrid : System.Windows.Forms.PropertyGrid
    {
        /// <summary>
        /// How the grid is drawn.
        /// </summary>
        public enum DrawManagers
        {
            Default,
            NETFriendly
        }

        /// <summary>
        /// Whether the user may hide the categories (the toolbar's alphabetical view).
        /// </summary>
        public enum HideCategoriesModes
        {
            Disabled,
            Enabled
        }

        private object m_SelectedObject;
        private HideCategoriesModes m_HideCategoriesMode = HideCategoriesModes.Enabled;

        public DrawManagers DrawingManager { get; set; }

        public HideCategoriesModes HideCategoriesMode
        {
            get { return m_HideCategoriesMode; }
            set
            {
                m_HideCategoriesMode = value;
                ToolbarVisible = value == HideCategoriesModes.Enabled;
                if (value == HideCategoriesModes.Disabled)
                    PropertySort = PropertySort.Categorized;
            }
        }

        public Color GridBackColor { get { return ViewBackColor; } set { ViewBackColor = value; } }

        public Color GridColor { get { return LineColor; } set { LineColor = value; } }

        /// <summary>
        /// The object whose properties are shown and edited.
        /// </summary>
        public new object SelectedObject
        {
            get { return m_SelectedObject; }
            set
            {
                m_SelectedObject = value;
                base.SelectedObject = value == null ? null : new PropertyView(value, CreateProperties(value));
            }
        }

        private List<Property> CreateProperties(object target)
        {
            List<Property> properties = new List<Property>();
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(target, new Attribute[] { BrowsableAttribute.Yes }))
            {
                Property property = new Property(descriptor);
                OnPropertyCreated(new PropertyCreatedEventArgs(new PropertyEnumerator(property)));
                properties.Add(property);
            }
            return properties;
        }

        /// <summary>
        /// Called for each property as the grid takes it in.
        /// </summary>
        protected virtual void OnPropertyCreated(PropertyCreatedEventArgs e)
        {
        }
    }
}
