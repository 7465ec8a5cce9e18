using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.IO;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Core
{

	/// <summary>
	/// Definition of a task type. 
	/// </summary>
	/// <remarks>
	/// Every task type holds two built-in property definitions: "_version", which holds the
	/// version of the task type, and "_taskInfoAttachmentList", which holds a list of
	/// attachment blobs.
	/// </remarks>
	public sealed class TaskTypeDefinition
	{

		private string m_Tag;
		private string m_Name;
		private string m_Description;
		private Image m_Icon;
		private byte[] m_SvgIcon;
		private Dictionary<string, TaskPropertyDefinition> m_Properties;
		private bool m_IncludeSubTasksInTemplate;
		private List<ChildPermissionRule> m_ChildPermissions;
		private Version m_CurrentVersion;

		private static TaskPropertyDefinition m_VersionPropertyDefinition;
		private static TaskPropertyDefinition m_taskInfoAttachmentListPropertyDefinition;
		
		private const string XML_TAG_TASKTYPETAG = "TaskTypeTag";
		private const string XML_TAG_NAME = "Name";
		private const string XML_TAG_DESCRIPTION = "Description";
		private const string XML_TAG_ICON = "Icon";
		private const string XML_TAG_INCLUDE_SUB_TASKS_IN_TEMPLATE = "IncludeSubTasksInTemplate";
		private const string XML_TAG_PROPERTIES = "Properties";
		private const string XML_TAG_PROPERTY = "Property";
		private const string XML_TAG_CHILD_PERMISSIONS = "ChildPermissions";
		private const string XML_TAG_CHILD_PERMISSION = "ChildPermission";
		private const string XML_TAG_CURRENT_VERSION = "CurrentVersion";
		
		/// <summary>
		/// Creates a new task type definition.
		/// </summary>
		/// <param name="tag">Unique tag identifying the task type.</param>
		/// <param name="name">The name of the task type.</param>
		/// <param name="description">A human readable description of the task type.</param>
		/// <param name="icon">An icon image.</param>
		/// <param name="properties">A list of property definitions. May be null or empty.</param>
		/// <param name="childpermissions">A list of globally defined child permission rules that should be
		///     enforced when a task is created contained by this task. Will simply be ignored if
		///     is empty or null.</param>
		/// <param name="includeSubTasksInTemplate">Whether a template of this task should include
		///     subtasks of the task (<c>true</c>) or not (<c>false</c>).</param>
		/// <param name="currentVersion">The current version of this task type. If the version is null, 1.0 is assumed.</param>
		/// <exception cref="System.ArgumentNullException">One of the parameters: tag, name or description is null.</exception>
		/// <exception cref="System.ArgumentException">One of the parameters: tag, name is blank, or properties contains duplicate
		/// or empty names.</exception>
		public TaskTypeDefinition(string tag, string name, string description, Image icon, IEnumerable<TaskPropertyDefinition> properties, IEnumerable<ChildPermissionRule> childpermissions, [MarshalAs(UnmanagedType.U1)] bool includeSubTasksInTemplate, Version currentVersion)
		{
			// Fields are assigned before the argument checks, so a throwing constructor never
			// leaves a half-built instance visible; the built-in "_version" and
			// "_taskInfoAttachmentList" entries are already in the dictionary at this point.
			m_Tag = tag;
			m_Name = name;
			m_Description = description;
			m_Icon = icon;
			// Because the built-ins are preloaded, a caller property named "_version" or
			// "_taskInfoAttachmentList" counts as a duplicate and makes the constructor throw.
			m_Properties = InitPropertyDictionary();
			m_IncludeSubTasksInTemplate = includeSubTasksInTemplate;
			m_ChildPermissions = new List<ChildPermissionRule>();
			m_CurrentVersion = InitCurrentVersion(currentVersion);

			// Null and blank are told apart so callers get ArgumentNullException for null and
			// ArgumentException for empty or whitespace-only values; description may be empty.
			if (null == tag)
				throw new ArgumentNullException("tag");
			if (string.IsNullOrWhiteSpace(tag))
				throw new ArgumentException("tag parameter is blank");
			if (null == name)
				throw new ArgumentNullException("name"); 
			if (string.IsNullOrWhiteSpace(name))
				throw new ArgumentException("name parameter is blank");
			if (null == description)
				throw new ArgumentNullException("description");

			if (null != properties)
			{
				foreach (TaskPropertyDefinition property in properties)
				{
					// Null entries in the properties sequence are skipped silently, while a
					// non-null entry with a null or empty name throws.
					if (null != property)
					{
						string propertyName = property.Name;
						if (!string.IsNullOrEmpty(propertyName))
						{
							// Duplicate names throw rather than overwrite, so the first definition
							// of a name can never be replaced by a later one.
							if (!m_Properties.ContainsKey(propertyName))
								m_Properties.Add(property.Name, property); 
							else
								throw new ArgumentException("Properties must have unique names.", "properties");
						}
						else
						{
							throw new ArgumentException("Property must have a name.", "properties");
						}
					}
				}
			}

			// Child permission rules are copied in their given order, which matters because
			// GetChildPermissionRule returns the first match; null entries are not filtered out
			// here.
			if (null != childpermissions)
			{
				foreach (ChildPermissionRule cpr in childpermissions)
				{
					m_ChildPermissions.Add(cpr);
				}
			}
		}

		/// <summary>
		/// Creates a new task type definition in default task (current version<c>1.0</c>).
		/// </summary>
		/// <param name="tag">Unique tag identifying the task type.</param>
		/// <param name="name">The name of the task type.</param>
		/// <param name="description">A human readable description of the task type.</param>
		/// <param name="icon">An icon image.</param>
		/// <param name="properties">A list of property definitions. May be null or empty.</param>
		/// <exception cref="System.ArgumentNullException">One of the parameters: tag, name or description is null.</exception>
		/// <exception cref="System.ArgumentException">One of the parameters: tag, name is blank, or properties contains duplicate
		/// or empty names.</exception>
		/// <summary>
		/// A task type with its icon also as an SVG image (the bytes of the SVG file).
		/// </summary>
		public TaskTypeDefinition(string tag, string name, string description, Image icon, byte[] svgIcon, IEnumerable<TaskPropertyDefinition> properties,
			IEnumerable<ChildPermissionRule> childpermissions = null, [MarshalAs(UnmanagedType.U1)] bool includeSubTasksInTemplate = false, Version version = null)
			: this(tag, name, description, icon, properties, childpermissions, includeSubTasksInTemplate, version)
		{
			m_SvgIcon = svgIcon;
		}

		/// <summary>
		/// A task type of the given version and child permission rules, its sub-tasks not in its templates.
		/// </summary>
		public TaskTypeDefinition(string tag, string name, string description, Image icon, IEnumerable<TaskPropertyDefinition> properties,
			IEnumerable<ChildPermissionRule> childpermissions = null, Version version = null)
			: this(tag, name, description, icon, properties, childpermissions, false, version)
		{
		}

		public TaskTypeDefinition(string tag, string name, string description, Image icon, IEnumerable<TaskPropertyDefinition> properties = null)
		{
			// Same checks as the full constructor, but no child permission rules are kept,
			// sub-tasks are not included in templates and the version is 1.0.
			m_Tag = tag;
			m_Name = name;
			m_Description = description;
			m_Icon = icon;
			m_Properties = InitPropertyDictionary();
			m_IncludeSubTasksInTemplate = false;
			m_ChildPermissions = new List<ChildPermissionRule>();
			m_CurrentVersion = InitCurrentVersion(null);

			if (null == tag)
				throw new ArgumentNullException("tag");
			if (string.IsNullOrWhiteSpace(tag))
				throw new ArgumentException("tag parameter is blank");
			if (null == name)
				throw new ArgumentNullException("name"); 
			if (string.IsNullOrWhiteSpace(name))
				throw new ArgumentException("name parameter is blank");
			if (null == description)
				throw new ArgumentNullException("description");

			if (null != properties)
			{
				foreach (TaskPropertyDefinition property in properties)
				{
					if (null != property)
					{
						string propertyName = property.Name;
						if (!string.IsNullOrEmpty(propertyName))
						{
							if (!m_Properties.ContainsKey(propertyName))
								m_Properties.Add(property.Name, property); 
							else
								throw new ArgumentException("Properties must have unique names.", "properties");
						}
						else
						{
							throw new ArgumentException("Property must have a name.", "properties");
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a new task type definition with no icon in default task (current version<c>1.0</c>).
		/// </summary>
		/// <param name="tag">Unique tag identifying the task type.</param>
		/// <param name="name">The name of the task type.</param>
		/// <param name="description">A human readable description of the task type.</param>
		/// <param name="properties">A list of property definitions. May be null or empty.</param>
		/// <exception cref="System.ArgumentNullException">One of the parameters: tag, name or description is null.</exception>
		/// <exception cref="System.ArgumentException">One of the parameters: tag, name is blank, or properties contains duplicate
		/// or empty names.</exception>
		public TaskTypeDefinition(string tag, string name, string description, IEnumerable<TaskPropertyDefinition> properties)
		{
			// Same as the constructor above with no icon, so Icon returns null and WriteToXml
			// emits no Icon element.
			m_Tag = tag;
			m_Name = name;
			m_Description = description;
			m_Icon = null;
			m_Properties = InitPropertyDictionary();
			m_IncludeSubTasksInTemplate = false;
			m_ChildPermissions = new List<ChildPermissionRule>();
			m_CurrentVersion = InitCurrentVersion(null);

			if (null == tag)
				throw new ArgumentNullException("tag");
			if (string.IsNullOrWhiteSpace(tag))
				throw new ArgumentException("tag parameter is blank");
			if (null == name)
				throw new ArgumentNullException("name"); 
			if (string.IsNullOrWhiteSpace(name))
				throw new ArgumentException("name parameter is blank");
			if (null == description)
				throw new ArgumentNullException("description");

			if (null != properties)
			{
				foreach (TaskPropertyDefinition property in properties)
				{
					if (null != property)
					{
						string propertyName = property.Name;
						if (!string.IsNullOrEmpty(propertyName))
						{
							if (!m_Properties.ContainsKey(propertyName))
								m_Properties.Add(property.Name, property); 
							else
								throw new ArgumentException("Properties must have unique names.", "properties");
						}
						else
						{
							throw new ArgumentException("Property must have a name.", "properties");
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the task type tag.
		/// </summary>
		public string Tag
		{
			get { return m_Tag; }
		}

		/// <summary>
		/// Gets the name of the task type.
		/// </summary>
		public string Name
		{
			get { return m_Name;  }
		}

		/// <summary>
		/// Gets a human readable description of the task type.
		/// </summary>
		public string Description
		{
			get { return m_Description; }
		}

		/// <summary>
		/// Gets an icon for the task type. This may be <c>null</c> if the icon has not been set.
		/// </summary>
		public Image Icon
		{
			get { return m_Icon; }
		}

		/// <summary>
		/// Gets the icon of the task type as an SVG image (the bytes of the SVG file), or <c>null</c>.
		/// </summary>
		public byte[] SvgIcon
		{
			get { return m_SvgIcon; }
		}

		/// <summary>
		/// Gets a collection of the task property definitions for the task type.
		/// </summary>
		public ICollection<TaskPropertyDefinition> Properties
		{
			// Includes the two built-in property definitions; use SpecificProperties for only the
			// ones given by the caller.
			get { return m_Properties.Values; }
		}

		/// <summary>
		/// Gets the enumerable collection of task property definitions that excludes the built-in
		/// property definitions _version and _taskInfoAttachmentList.
		/// </summary>
		public IEnumerable<TaskPropertyDefinition> SpecificProperties
		{
			get
			{
				// The filter uses reference identity against the static built-in instances, so
				// only those exact objects are left out, not other definitions that share their
				// names.
				return m_Properties.Values.Where<TaskPropertyDefinition>(SpecificPropertyPredicate);
			}
		}

		/// <summary>
		/// Gets the child permission rule associated to the specified tag.
		/// </summary>
		/// <param name="tag">A task type tag.</param>
		/// <returns>The first rule that applies to any task type or to <c>tag</c>, or <c>null</c>
		///    if there is no such rule.</returns>
		public ChildPermissionRule GetChildPermissionRule(string tag)
		{
			if (null != m_ChildPermissions)
			{
				foreach (ChildPermissionRule cpr in m_ChildPermissions)
				{
					// An Any rule placed before a tag-specific rule hides it, since the first rule
					// matching either condition wins.
					if (cpr.Any || (cpr.Tag == tag))
						return cpr;
				}
			}
			return null;

		}

		/// <summary>
		/// Gets a collection of the default child permissions associated with the type.
		/// </summary>
		public IReadOnlyCollection<ChildPermissionRule> ChildPermissionRules
		{
			get {
				// Returns a read-only view over the live list, so it reflects later changes rather
				// than being a snapshot.
				if (null != m_ChildPermissions)
					return m_ChildPermissions.AsReadOnly();
				else
					return Array.AsReadOnly(new ChildPermissionRule[]{ });
			}
		}

		/// <summary>
		/// Gets whether folder templates made using this task type should include subtasks of
		/// a task with this task type.
		/// </summary>
		public bool IncludeSubTasksInTemplate
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_IncludeSubTasksInTemplate; }
		}

		/// <summary>
		/// Gets the current version of this task type.
		/// </summary>
		public Version CurrentVersion
		{
			get { return m_CurrentVersion; }
		}

		/// <summary>
		/// A property definition for a built-in property of Task Types holding a list of
		/// attachment blobs, named "_taskInfoAttachmentList".
		/// </summary>
		public static TaskPropertyDefinition TaskInfoAttachmentListPropertyDefinition
		{
			get { return m_taskInfoAttachmentListPropertyDefinition; }
		}

		/// <summary>
		/// A property definition for a built-in property of Task Types, specifically the hidden
		/// version property, named "_version".
		/// </summary>
		public static TaskPropertyDefinition VersionPropertyDefinition
		{
			get { return m_VersionPropertyDefinition; }
		}

		/// <summary>
		/// Comparison to determine if two sets of TaskTypeDefinitions are equal.
		/// </summary>
		/// <param name="obj">Other object</param>
		/// <returns>True if the two sets are equal, false if not</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override sealed bool Equals(object obj)
		{
			if (obj == null) { return false; }
			// Exact type comparison; the class is sealed, so this only guards against objects of
			// other types.
			if (this.GetType() != obj.GetType()) { return false; }
			TaskTypeDefinition def = obj as TaskTypeDefinition;
			// Icon, child permissions, version and the include-sub-tasks flag do not take part in
			// equality; GetHashCode is not overridden alongside this.
			if (Tag.Equals(def.Tag) && Name.Equals(def.Name) && Description.Equals(def.Description) && CompareProperties(Properties, def.Properties))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds a task property definition to the task type definition.
		/// </summary>
		/// <param name="propertyDefinition">The property definition to add.</param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public void AddProperty(TaskPropertyDefinition propertyDefinition)
		{
			if (null == propertyDefinition)
				throw new ArgumentNullException("propertyDefinition");

			// A property whose name already exists is ignored without error, unlike the
			// constructors, which throw on duplicates.
			if (!m_Properties.ContainsKey(propertyDefinition.Name))
				m_Properties.Add(propertyDefinition.Name, propertyDefinition);
		}

		/// <summary>
		/// Writes task type definition to XML.
		/// </summary>
		/// <param name="xmlWriter">XmlWriter to write to.</param>
		/// <exception cref="System.ArgumentNullException">The parameter xmlWriter is null.</exception>
		public void WriteToXml(XmlWriter xmlWriter)
		{
			if (null == xmlWriter)
				throw new ArgumentNullException("xmlWriter");

			xmlWriter.WriteStartElement(XML_TAG_TASKTYPETAG);
			xmlWriter.WriteString(m_Tag);
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement(XML_TAG_NAME);
			xmlWriter.WriteString(m_Name);
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement(XML_TAG_DESCRIPTION);
			xmlWriter.WriteString(m_Description);
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement(XML_TAG_PROPERTIES);
			// Only specific properties are written; the built-ins are restored by the constructor
			// when reading back, so writing them would make CreateFromXml throw on duplicate
			// names.
			foreach (TaskPropertyDefinition tpd in SpecificProperties)
			{
				xmlWriter.WriteStartElement(XML_TAG_PROPERTY);
				tpd.WriteToXml(xmlWriter);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement(XML_TAG_INCLUDE_SUB_TASKS_IN_TEMPLATE);
			// WriteValue writes the XML boolean form ("true"/"false"), which bool.Parse in
			// CreateFromXml accepts.
			xmlWriter.WriteValue(m_IncludeSubTasksInTemplate);
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement(XML_TAG_CURRENT_VERSION);
			xmlWriter.WriteString(m_CurrentVersion.ToString());
			xmlWriter.WriteEndElement();

			// The ChildPermissions element is left out entirely when there are no rules; reading
			// treats a missing element the same as an empty list.
			if (null != m_ChildPermissions && m_ChildPermissions.Count > 0)
			{
				xmlWriter.WriteStartElement(XML_TAG_CHILD_PERMISSIONS);
				foreach (ChildPermissionRule cpr in m_ChildPermissions)
				{
					xmlWriter.WriteStartElement(XML_TAG_CHILD_PERMISSION);
					xmlWriter.WriteString(cpr.ToString());
					xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement();
			}

			if (null != m_Icon)
			{
				xmlWriter.WriteStartElement(XML_TAG_ICON);
				using (MemoryStream ms = new MemoryStream())
				{
					// PNG preserves alpha channels.
					m_Icon.Save(ms, ImageFormat.Png);
					byte[] imageData = ms.ToArray();
					xmlWriter.WriteBase64(imageData, 0, imageData.Length);
				}
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Deserializes a task type definition from an XML element.
		/// </summary>
		/// <param name="xmlElement">The source XML element.</param>
		/// <returns>A task type definition instance.</returns>
		/// <exception cref="System.ArgumentNullException">The parameter xmlElement is null.</exception>
		public static TaskTypeDefinition CreateFromXml(XmlElement xmlElement)
		{
			if (null == xmlElement)
				throw new ArgumentNullException("xmlElement");

			// Tag and name are required; a missing Description element is read as an empty string
			// so the constructor's null check does not throw.
			string tag = xmlElement.GetTextOfRequiredChildElement(XML_TAG_TASKTYPETAG);
			string name = xmlElement.GetTextOfRequiredChildElement(XML_TAG_NAME);
			string description = xmlElement.GetTextOfChildElement(XML_TAG_DESCRIPTION);
			if (null == description)
				description = string.Empty;
			List<TaskPropertyDefinition> properties = null;
			XmlElement propertiesElement = xmlElement.SelectSingleChildElement(XML_TAG_PROPERTIES, true);
			if (null != propertiesElement)
			{
				properties = new List<TaskPropertyDefinition>();
				foreach (XmlElement propertyElement in propertiesElement.SelectChildElements(XML_TAG_PROPERTY))
				{
					TaskPropertyDefinition tpd = TaskPropertyDefinition.CreateFromXml(propertyElement);
					properties.Add(tpd);
				}
			}

			string includesubElementsintemplate = xmlElement.GetTextOfChildElement(XML_TAG_INCLUDE_SUB_TASKS_IN_TEMPLATE);
			bool includeSubTasksInTemplate;
			if (null != includesubElementsintemplate)
			{
				// bool.Parse throws on anything other than "true" or "false" (case-insensitive,
				// surrounding whitespace allowed); a missing element means false.
				includeSubTasksInTemplate = bool.Parse(includesubElementsintemplate);
			}
			else
			{
				includeSubTasksInTemplate = false;
			}

			Version currentVersion = null;
			string currentVersionString = xmlElement.GetTextOfChildElement(XML_TAG_CURRENT_VERSION);
			if (null != currentVersionString)
			{
				// A missing CurrentVersion element leaves null, which the constructor turns into
				// 1.0; a malformed value makes Version.Parse throw.
				currentVersion = Version.Parse(currentVersionString);
			}
			
			List<ChildPermissionRule> childPermissions = null;
			XmlElement childPermissionsElement = xmlElement.SelectSingleChildElement(XML_TAG_CHILD_PERMISSIONS, true);
			if (null != childPermissionsElement)
			{
				childPermissions = new List<ChildPermissionRule>();
				foreach (XmlElement childPermissionElement in childPermissionsElement.SelectChildElements(XML_TAG_CHILD_PERMISSION))
				{
					ChildPermissionRule cpr = ChildPermissionRule.Parse(childPermissionElement.InnerText);
					childPermissions.Add(cpr);
				}
			}

			Image icon = null;
			string iconString = xmlElement.GetTextOfChildElement(XML_TAG_ICON);
			if (null != iconString)
			{
				// The bitmap is built from a stream that is disposed right after; GDI+ generally
				// expects the source stream to stay open for the image's lifetime.
				using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(iconString), false))
				{
					icon = Image.FromStream(ms);
				}
			}
			
			// Going through the public constructor re-runs all validation, so XML with blank tag
			// or duplicate property names is rejected here.
			return new TaskTypeDefinition(tag, name, description, icon, properties, childPermissions, includeSubTasksInTemplate, currentVersion);
		}

		/// <summary>
		/// A convenience method for comparing two collections of task property definitions.
		/// </summary>
		/// <param name="def1">The first collection of task property definition.</param>
		/// <param name="def2">The second collection of task property definition.</param>
		/// <returns><c>true</c> if all the element pairs in the collections are equal.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CompareProperties(ICollection<TaskPropertyDefinition> def1, ICollection<TaskPropertyDefinition> def2)
		{
			// Pairs are compared by position in dictionary value order, so two definitions whose
			// properties were added in different orders can compare unequal.
			if (def1.Count != def2.Count) { return false; }
			List<TaskPropertyDefinition> first = new List<TaskPropertyDefinition>(def1);
			List<TaskPropertyDefinition> second = new List<TaskPropertyDefinition>(def2);
			for (int i = 0; i < def1.Count; i++)
			{
				TaskPropertyDefinition tpd1 = first[i];
				TaskPropertyDefinition tpd2 = second[i];
				if (!tpd1.Equals(tpd2))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Initializes the property dictionary to ensure that the dictionary always contains
		/// the built-in properties.
		/// </summary>
		/// <returns>A dictionary holding the built-in property definitions.</returns>
		private static Dictionary<string, TaskPropertyDefinition> InitPropertyDictionary()
		{
			Dictionary<string, TaskPropertyDefinition> result = new Dictionary<string, TaskPropertyDefinition>();
			// Depends on the static constructor having set both built-ins first; instance
			// construction always follows it.
			result.Add(m_VersionPropertyDefinition.Name, m_VersionPropertyDefinition);
			result.Add(m_taskInfoAttachmentListPropertyDefinition.Name, m_taskInfoAttachmentListPropertyDefinition);
			return result;
		}

		private static Version InitCurrentVersion(Version currentVersion)
		{
			Version result;
			if (null != currentVersion)
			{
				result = currentVersion;
			}
			else
			{
				// default to the current 1.0 version.
				result = new Version(1, 0);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool SpecificPropertyPredicate(TaskPropertyDefinition tpd)
		{
			if (null == tpd)
				return false;
			// Reference checks are enough because every dictionary holds the same static built-in
			// instances.
			if (object.ReferenceEquals(tpd, VersionPropertyDefinition))
				return false;
			return (!object.ReferenceEquals(tpd,TaskInfoAttachmentListPropertyDefinition));
		}


		static TaskTypeDefinition()
		{
			ResourceManager rm;

			Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			rm = new ResourceManager("Cyvovo.Novapoint.Core.Resources.Strings", executingAssembly);
			// Captions and descriptions come from the Strings resources in this assembly;
			// GetString returns null for a missing key.
			m_VersionPropertyDefinition = new TaskPropertyDefinition(
				"_version",
				rm.GetString("TaskPropertyVersion_Caption"),
				rm.GetString("TaskPropertyVersion_Description"),
				TaskPropertyType.Version,
				false,
				true);
			m_taskInfoAttachmentListPropertyDefinition = new TaskPropertyDefinition(
				"_taskInfoAttachmentList",
				rm.GetString("TaskInfoAttachmentList_Caption"),
				rm.GetString("TaskInfoAttachmentList_Description"),
				TaskPropertyType.AttachmentBlobList,
				false,
				false);
		}
	}
}
