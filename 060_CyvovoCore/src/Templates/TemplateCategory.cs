using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace Cyvovo.Core.Templates
{
    /// <summary>
    /// A named group of templates and folders, kept sorted by the collection.
    /// </summary>
    public class TemplateCategory
    {
        /// <summary>
        /// Changes to the items do not raise Changed. Only renaming the category does.
        /// </summary>
        public TemplateCollection TemplateItems { get; } = new TemplateCollection();

        private string m_Name = "";

        public TemplateCategory()
        {
        }

        public TemplateCategory(string name) : this()
        {
            m_Name = name;
        }


        public event EventHandler Changed;



        public string Name
        {
            get => m_Name;
            set
            {
                if (value != m_Name)
                {
                    m_Name = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Gets an <see cref="IEnumerable{Template}"/> of all templates (doesn't include folders).
        /// </summary>
        public IEnumerable<Template> Templates => TemplateItems.AllTemplates;

        /// <summary>
        /// Tries to find a template with the specified name. The search is case sensitive.
        /// Returns the template if found and <c>null</c> if not.
        /// </summary>
        public Template FindTemplateByName(string name)
        {
            // Searches folders recursively, and the first match in sort order wins when names
            // repeat.
            return Templates.FirstOrDefault(tempate => string.Equals(name, tempate.Name));
        }

        private void NotifyChanged()
        {
            Changed?.Invoke(this, new EventArgs());
        }

       
    }
}
