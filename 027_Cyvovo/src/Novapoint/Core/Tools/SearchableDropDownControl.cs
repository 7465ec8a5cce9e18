using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using DevExpress.XtraEditors;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// The drop down of a searchable choice of an attribute type of feature catalogues: a search box over the list of
    /// their attribute types (name and id); the attribute type chosen is <see cref="AttributeTypeList"/>.
    /// </summary>
    public class SearchableDropDownControl : PopupContainerControl
    {
        private readonly TextBox m_search = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox m_list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly List<QuadriAttributeType> m_attributeTypes = new List<QuadriAttributeType>();

        /// <summary>
        /// Lists the attribute types of the feature catalogues.
        /// </summary>
        public SearchableDropDownControl(IEnumerable<FeatureCatalogueInfo> featureCatalogues, QuadriSelectionType selectionType)
        {
            SelectionType = selectionType;
            foreach (FeatureCatalogueInfo featureCatalogue in featureCatalogues.Where(fc => fc != null))
            {
                QuadriAttributeTypeSet types = FeatureCatalogueHelper.GetMetaModelForFeatureCatalogue(featureCatalogue).AttributeTypes;
                for (int i = 0; i < types.Count; i++)
                {
                    if (m_attributeTypes.All(t => t.Id != types[i].Id))
                        m_attributeTypes.Add(types[i]);
                }
            }
            Size = new System.Drawing.Size(300, 240);
            Controls.Add(m_list);
            Controls.Add(m_search);
            m_search.TextChanged += (sender, e) => Fill();
            m_list.DoubleClick += (sender, e) => ItemChosen?.Invoke(this, EventArgs.Empty);
            Fill();
        }

        /// <summary>
        /// Raised when an attribute type is chosen by a double click.
        /// </summary>
        public event EventHandler ItemChosen;

        public QuadriSelectionType SelectionType { get; }

        /// <summary>
        /// Gets or sets the attribute type chosen (null when none is).
        /// </summary>
        public List<QuadriAttributeType> AttributeTypeList
        {
            get
            {
                var chosen = m_list.SelectedItem as AttributeTypeEntry;
                return chosen == null ? null : new List<QuadriAttributeType> { chosen.Type };
            }
            set
            {
                QuadriAttributeType type = value?.LastOrDefault();
                m_list.SelectedItem = m_list.Items.Cast<AttributeTypeEntry>().FirstOrDefault(e => type != null && e.Type.Id == type.Id);
            }
        }

        private void Fill()
        {
            string text = m_search.Text.Trim();
            m_list.BeginUpdate();
            m_list.Items.Clear();
            foreach (QuadriAttributeType type in m_attributeTypes.Where(t => text.Length == 0 || (t.Name ?? string.Empty).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0))
                m_list.Items.Add(new AttributeTypeEntry(type));
            m_list.EndUpdate();
        }

        private class AttributeTypeEntry
        {
            public AttributeTypeEntry(QuadriAttributeType type)
            {
                Type = type;
            }

            public QuadriAttributeType Type { get; }

            public override string ToString()
            {
                return Type.Name + " (" + Type.Id + ")";
            }
        }
    }
}
