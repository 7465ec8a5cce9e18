/*
 * Maps a user-properties task onto typed accessors. InitializeDefinition creates six property
 * definitions, keeps them in instance fields and returns a TaskTypeDefinition that lists them.
 * Each accessor then reads or writes through the base helpers, keyed by one of those fields. The
 * integer ids read as 0 when nothing is stored. Because the accessors dereference the fields, they
 * hold null until InitializeDefinition has run.
 */
using System.Collections.Generic;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	public class UserPropertiesTaskSerializer : TaskSerializerBase
	{
		#region Private Fields

		/// <summary>
		/// Read from resources when the instance is created and used as the display name and
		/// description of the type definition.
		/// </summary>
		private readonly string NAME = Resources.UserPropertiesTaskSerializer_NAME;
		private readonly string DESCRIPTION = Resources.UserPropertiesTaskSerializer_DESCRIPTION;

		private const string TAG = "UserProperties";
		/// <summary>
		/// Assigned only in InitializeDefinition; every accessor below depends on one of these.
		/// </summary>
		private TaskPropertyDefinition m_SelectionPropertyDefinition;
		private TaskPropertyDefinition m_UserPropertiesPropertyDefinition;
		private TaskPropertyDefinition m_UserPropertiesAttributeDescId;
		private TaskPropertyDefinition m_UserPropertiesAttributeNameId;
		private TaskPropertyDefinition m_UserPropertiesAttributeValueId;
		private TaskPropertyDefinition m_UserPropertiesAttribListId;
		private const string SELECTION_PROPERTY = "SELECTION";
		private const string USERPROPERTIES_PROPERTY = "PROPERTIES";
		private const string USERPROPERTIES_ATTRIBUTEDESCID_PROPERTY = "ATTRIBUTEDESCID";
		private const string USERPROPERTIES_ATTRIBUTENAMEID_PROPERTY = "ATTRIBUTENAMEID";
		private const string USERPROPERTIES_ATTRIBUTEVALUEID_PROPERTY = "ATTRIBUTEVALUEID";
		private const string USERPROPERTIES_ATTRIBUTELISTID_PROPERTY = "ATTRIBUTELISTID";

		#endregion

		protected override TaskTypeDefinition InitializeDefinition()
		{
			// The selection is an input query and the property list a string list; these two use
			// resource captions.
			m_SelectionPropertyDefinition = new TaskPropertyDefinition(SELECTION_PROPERTY, Resources.SELECTION_PROPERTY_CAPTION, Resources.SELECTION_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
			m_UserPropertiesPropertyDefinition = new TaskPropertyDefinition(USERPROPERTIES_PROPERTY, Resources.USERPROPERTIES_PROPERTY_CAPTION, Resources.USERPROPERTIES_PROPERTY_DESCRIPTION, TaskPropertyType.StringList, false);
			// The four integer ids use literal key strings as caption and description instead of
			// resource lookups.
			m_UserPropertiesAttributeDescId = new TaskPropertyDefinition(USERPROPERTIES_ATTRIBUTEDESCID_PROPERTY, "USERPROPERTIES_ATTRIBUTEDESCID_CAPTION", "USERPROPERTIES_ATTRIBUTEDESCID_DESCRIPTION", TaskPropertyType.Integer, false);
			m_UserPropertiesAttributeNameId = new TaskPropertyDefinition(USERPROPERTIES_ATTRIBUTENAMEID_PROPERTY, "USERPROPERTIES_ATTRIBUTENAMEID_CAPTION", "USERPROPERTIES_ATTRIBUTENAMEID_DESCRIPTION", TaskPropertyType.Integer, false);
			m_UserPropertiesAttributeValueId = new TaskPropertyDefinition(USERPROPERTIES_ATTRIBUTEVALUEID_PROPERTY, "USERPROPERTIES_ATTRIBUTEVALUEID_CAPTION", "USERPROPERTIES_ATTRIBUTEVALUEID_DESCRIPTION", TaskPropertyType.Integer, false);
			m_UserPropertiesAttribListId = new TaskPropertyDefinition(USERPROPERTIES_ATTRIBUTELISTID_PROPERTY, "USERPROPERTIES_ATTRIBUTELISTID_CAPTION", "USERPROPERTIES_ATTRIBUTELISTID_DESCRIPTION", TaskPropertyType.Integer, false);
		
			// The array order is the order in which the properties appear in the type definition.
			return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, ConfigurationResources.TaskType_UserProperties_16, new[] { m_SelectionPropertyDefinition, m_UserPropertiesPropertyDefinition, m_UserPropertiesAttributeDescId, m_UserPropertiesAttributeNameId, m_UserPropertiesAttributeValueId, m_UserPropertiesAttribListId });
		}

		#region Public Properties

		public QuadriSelection Selection
		{
			get => GetSelection(m_SelectionPropertyDefinition);
			set => SetSelection(m_SelectionPropertyDefinition, value);
		}

		/// <summary>
		/// Gets or sets the selected user properties
		/// </summary>
		public List<string> UserProperties
		{
			get => GetStringListProperty(m_UserPropertiesPropertyDefinition);
			set => SetStringListProperty(m_UserPropertiesPropertyDefinition, value);
		}

		public int AttributeDescId
		{
			// A missing value reads as 0, so callers cannot tell an unset id from an explicit 0;
			// the same holds for the three ids below.
			get => GetIntegerProperty(m_UserPropertiesAttributeDescId) ?? 0;
			set => SetIntegerProperty(m_UserPropertiesAttributeDescId, value);
		}
		
		public int AttributeNameId
		{
			get => GetIntegerProperty(m_UserPropertiesAttributeNameId) ?? 0;
			set => SetIntegerProperty(m_UserPropertiesAttributeNameId, value);
		}
		
		public int AttributeValueId
		{
			get => GetIntegerProperty(m_UserPropertiesAttributeValueId) ?? 0;
			set => SetIntegerProperty(m_UserPropertiesAttributeValueId, value);
		}

		public int AttribListId
		{
			get => GetIntegerProperty(m_UserPropertiesAttribListId) ?? 0;
			set => SetIntegerProperty(m_UserPropertiesAttribListId, value);
		}

		#endregion
	}
}
