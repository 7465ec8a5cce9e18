using System;
using System.Collections.Generic;
using Cyvovo.Beldalio.Forms.ObjectSizeWindow;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Forms.ObjectSizeWindow;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    internal class SpecialSizeItem : IObjectSizeItem
    {
        Forms.ObjectSizeWindow.MemorySize m_Size;

        public SpecialSizeItem()
        {
            // Gives special rows a non-null Id, so code that reads Id never needs a null check.
            Id = new SpecialInteger("");
        }

        public string CategoryName { get; set; }

        public SpecialInteger Id { get; set; }

        public string Name { get; set; }

        public Forms.ObjectSizeWindow.MemorySize Size
        {
            get
            {
                return m_Size;
            }
        }

        public void SetSize(ulong size)
        {
            // MemorySize is assigned through its field rather than the property, so the change
            // also holds if MemorySize is a struct.
            m_Size.Value = size;
        }

        public string TypeName { get; set; }

        /// <summary>
        /// A special row (e.g. the overhead of the file) stands for no object of the model.
        /// </summary>
        public IObjectBase Object
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Whether every word is in the name or the category, in any case.
        /// </summary>
        public bool ContainsWords(IEnumerable<string> words)
        {
            foreach (string word in words)
            {
                if ((Name ?? string.Empty).IndexOf(word, StringComparison.InvariantCultureIgnoreCase) == -1 && (CategoryName ?? string.Empty).IndexOf(word, StringComparison.InvariantCultureIgnoreCase) == -1)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Special rows always have an empty status, so they never count as new or changed.
        /// </summary>
        public string Status
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
