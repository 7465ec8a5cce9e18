using System;
using System.Drawing;

using Divelements.SandGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Container class for some column options that could be of use as a configuration to the column declaration.
    /// </summary>
    internal class QueryGridColumnAttributes
    {
        /// <summary>
        /// All constructors reject a null name. Visibility defaults to WhenNotGrouped and the image
        /// defaults to null.
        /// </summary>
        public QueryGridColumnAttributes(string name)
        {
            // Setting default column image to null.
            ColumnImage = null;

            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            m_Name = name;
        }

        public QueryGridColumnAttributes(string name, ColumnVisibility visibility)
        {
            // Setting default column image to null.
            ColumnImage = null;

            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            m_Name = name;
            m_Visibility = visibility;
        }
        /// <summary>
        /// Passing a null image gives the same result as the shorter constructors.
        /// </summary>
        public QueryGridColumnAttributes(string name, ColumnVisibility visibility, Image image)
        {
            // Setting default column image to null.
            ColumnImage = null;

            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            m_Name = name;
            m_Visibility = visibility;
            ColumnImage = image;
        }

        // Defaults.
        private ColumnVisibility m_Visibility = ColumnVisibility.WhenNotGrouped;
        /// <summary>
        /// The name is fixed at construction, while visibility and image can be changed afterwards.
        /// </summary>
        private readonly string m_Name;
        
        // Settable attributes.
        public ColumnVisibility Visibility { get { return m_Visibility; } set { m_Visibility = value; } }

        public Image ColumnImage { get; set; }

        // Properties.
        public string Name { get { return m_Name; } }
    }
}
