using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.Templates
{
    /// <summary>
    /// Base of the items of a template category (templates and folders): the name and description
    /// shown, the place among the others (sort index, then name), the file it was read from, its
    /// icon and the models it is meant for. Changing the name or description tells
    /// <see cref="Changed"/>.
    /// </summary>
    public abstract class TemplateItemBase
    {
        private string m_Name;
        private string m_Description;

        protected TemplateItemBase()
            : this(null, null)
        {
        }

        protected TemplateItemBase(string name, string description)
        {
            m_Name = name ?? string.Empty;
            m_Description = description ?? string.Empty;
            ModelInfos = new List<ModelInfo>();
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                value = value ?? string.Empty;
                if (value != m_Name)
                {
                    m_Name = value;
                    NotifyChanged();
                }
            }
        }

        public string Description
        {
            get { return m_Description; }
            set
            {
                value = value ?? string.Empty;
                if (value != m_Description)
                {
                    m_Description = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Items are ordered by this index first (10000 when the definition gives none), then by name.
        /// </summary>
        public int SortIndex { get; set; } = 10000;

        /// <summary>
        /// The file the item was read from; null for an item made in code.
        /// </summary>
        public string SourceFile { get; set; }

        public Image Icon { get; set; }

        /// <summary>
        /// The icon as an SVG document; null when the item has a bitmap icon or none.
        /// </summary>
        public byte[] IconSvg { get; set; }

        /// <summary>
        /// The models (standards and versions) the item is meant for.
        /// </summary>
        public List<ModelInfo> ModelInfos { get; set; }

        public event EventHandler Changed;

        protected void NotifyChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The name with the characters a file name may not hold removed, and the white space too
        /// unless it is to be kept; null gives an empty name.
        /// </summary>
        protected static string WashName(string name, bool preserveSpaces)
        {
            if (name == null)
            {
                return string.Empty;
            }
            char[] invalid = Path.GetInvalidFileNameChars();
            return new string(name.Where(c => !invalid.Contains(c) && (preserveSpaces || !char.IsWhiteSpace(c))).ToArray()).Trim();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
