/*
 * Lets the user pick a property set (attribute type group) and, within it, a list-valued attribute
 * to serve as the classification tag, then writes that pair back into the tool options. The
 * constructor fills the group combo box from the current model's project. Choosing a group refills
 * the tag combo box and raises CoClassPropertySetChanged. UpdateToTask replaces the stored mapping
 * with the chosen pair.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools.ClassifyObjects
{
	public partial class ClassificationMappingControl : UserControl
	{	
		private ClassifyObjectsToolOptions m_options;

		public event EventHandler CoClassPropertySetChanged;

		public ClassificationMappingControl(ClassifyObjectsToolOptions options)
		{
			m_options = options;
			InitializeComponent();
			LoadAttributeTypeGroup();
		}
		private void LoadAttributeTypeGroup()
		{
			// Used as the preselected group ID when the options hold no mapping yet; otherwise
			// only the first stored mapping counts.
			int selectedPropertySet = 181301;
			if (m_options.CoClassTag2AtId.Count > 0)
			{
				selectedPropertySet = m_options.CoClassTag2AtId[0].Key;
			}

			QuadriAttributeTypeGroupCollection list = m_options.CurrentModel.Project.AttributeTypeGroups;
			QuadriAttributeTypeGroup selectedGroup = null;
			for (int i = 0; i < list.Count; i++)
			{
				QuadriAttributeTypeGroup newGroup = list[i];
				QuadriAttributeTypeSet newTypes = newGroup.AttributeTypes;
				bool hasString = false;
				bool hasList = false;
				for (int j = 0; j < newTypes.Count; j++)
				{
					QuadriAttributeType at = newTypes[j];
					if (at.ValueType == QuadriAttributeValueType.List)
					{
						hasList = true;
					}
					else if (at.ValueType == QuadriAttributeValueType.String)
					{
						hasString = true;
					}
					// A group is listed only once it has shown at least one list attribute and one
					// string attribute, and scanning stops as soon as both are seen.
					if (hasList && hasString)
					{
						m_cbCoClassGrp.Items.Add(newGroup);
						if (newGroup.ID == selectedPropertySet)
						{
							selectedGroup = newGroup;
						}
						break;
				   	}
				}
			}
			
			m_cbCoClassGrp.Sorted = true;
			// When this changes the selection, the SelectedIndexChanged handler runs and fills the
			// tag list for the chosen group.
			m_cbCoClassGrp.SelectedItem = selectedGroup;
		}

		public QuadriAttributeTypeGroup CoClassGroup
		{
			get
			{
				return (m_cbCoClassGrp.SelectedItem as QuadriAttributeTypeGroup);
			}
		}

		private void m_cbCoClassGrp_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_cbTag.Items.Clear();
			QuadriAttributeTypeGroup group = CoClassGroup;
			if (group == null) return;

			int selectedTagId =0;
		
			if ( m_options.CoClassTag2AtId.Count>0)
			{
				selectedTagId= m_options.CoClassTag2AtId[0].Value.Id;
			}
			QuadriAttributeTypeSet types = group.AttributeTypes;

			QuadriAttributeType selectedType = null;
			m_cbTag.Sorted = false;
			for (int i = 0; i < types.Count; i++)
			{
				QuadriAttributeType type = types[i];
                if (type.ValueType != QuadriAttributeValueType.List) continue;
                m_cbTag.Items.Add(type);
                if (type.Id == selectedTagId)
                {
                    selectedType = type;
                }
				
			}
			m_cbTag.Sorted = true;

			m_cbTag.SelectedItem = selectedType;
			if (selectedType == null)
			{
				// Clears leftover text so no stale tag shows when the stored tag is not in this
				// group.
				m_cbTag.Text = string.Empty;
			}
			if (CoClassPropertySetChanged != null)
			{
				CoClassPropertySetChanged(this, EventArgs.Empty);
			}
		}

		public bool UpdateToTask()
		{
			QuadriAttributeType attType = m_cbTag.SelectedItem as QuadriAttributeType;
			// With no tag chosen, the options stay untouched and the caller gets false.
			if (attType == null) return false;

			QuadriAttributeTypeGroup group = m_cbCoClassGrp.SelectedItem as QuadriAttributeTypeGroup;

			int groupId = group == null ? 0 : group.ID;
			
			// Clearing first leaves exactly one mapping, the entry both loaders read at index 0.
			m_options.CoClassTag2AtId.Clear();
			m_options.CoClassTag2AtId.Add(new KeyValuePair<int,AttributeId>(groupId, new AttributeId(){Id=attType.Id}));

			return true;
		}
	}
}
