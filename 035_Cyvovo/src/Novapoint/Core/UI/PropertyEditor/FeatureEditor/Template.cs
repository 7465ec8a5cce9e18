/*
 * Keeps named column layouts for a feature grid and persists them as XML. Each layout also holds a
 * map from feature type id to attribute type ids. Template serializes itself into one XML element,
 * can be rebuilt from a grid view's visible columns, and turns its map into a QuadriSelection or
 * rebuilds it from a query. TemplateManager is a singleton. On creation it builds a Default
 * template, then reads the application's default and country config files as predefined templates,
 * and then the user's own file. It writes only non-predefined templates back to the user's file
 * whenever templates or the current template change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
	public class Template
	{
		public string m_name;
		private bool m_isPredefined;
		/// <summary>
		/// Stays null until Load, UpdateColumns or ResetToDefault runs, so Columns can return null;
		/// Save then writes no Column elements.
		/// </summary>
		protected List<ColumnInfoSerializer> m_columns = null;
		// Feature Types and attribute types the Extended Property window:
		// Key: Feature Type Id
		// Value and AttributeType Ids:
		// not Empty  => custom list
		// empty      => show all
		private Dictionary<int, HashSet<int>> m_extendedPropertyFTypes = new Dictionary<int, HashSet<int>>();
		/// <summary>
		/// isPredefined marks templates read from the application's config folders.
		/// TemplateManager.Save does not write them back, and the form neither renames nor deletes
		/// them.
		/// </summary>
		public Template(string name = null, bool isPredefined = false)
		{
			m_name = name;
			m_isPredefined = isPredefined;
		}
		public bool IsPredefined
		{
			get { return m_isPredefined; }
		}
		public string Name
		{
			get { return m_name; }
			// Re-keys this template in the manager's case-insensitive dictionary and saves at
			// once. The grid's name column writes through this setter. Dictionary.Add throws on a
			// name already present, which is why the form validates names before they reach here.
			set
			{
				TemplateManager.Ins.Templates.Remove(m_name);
				m_name = value;
				TemplateManager.Ins.Templates.Add(m_name, this);
				TemplateManager.Ins.Save();
			}
		}
		public Dictionary<int, HashSet<int>> ExtendedPropertyFTypes
		{
			get { return m_extendedPropertyFTypes; }
		}

		public IReadOnlyList<ColumnInfoSerializer> Columns
        {
			get { return m_columns; }
        }

		/// <summary>
		/// Rebuilds the map from a query. Feature types selected in All mode are left out. Every
		/// other type maps to the attribute ids found anywhere in its filter tree. A filter with no
		/// comparisons yields an empty set, which the rest of the class reads as "all attributes".
		/// </summary>
		public void SetExtendedPropertyFTypes(QuadriFeatureQuery fQuery)
		{
			var lstFTypes = fQuery.SelectedFeatureTypes;
			m_extendedPropertyFTypes.Clear();
			foreach (var item in lstFTypes)
			{
				if (item.SelectionMode == FeatureTypeSelectionMode.All) continue;

				var filter = item.FeatureFilter;
				var ats = new HashSet<int>();
				LoadLogicalFilter(ats, filter);

				m_extendedPropertyFTypes.Add(item.FeatureTypeId, ats);
			}
		}
		/// <summary>
		/// Recurses into nested logical entries first, then collects comparisons at this level.
		/// Logical operators are ignored, so only the set of attribute ids survives.
		/// </summary>
		private void LoadLogicalFilter(HashSet<int> ats, QuadriFeatureFilter filter)
		{
			if (filter.LogicalEntries.Count > 0)
			{
				foreach (QuadriFeatureFilter item in filter.LogicalEntries)
					LoadLogicalFilter(ats, item);
			}
			// Load filter items in current logical section
			for (int i = 0; i < filter.Count; i++)
			{
				FilterElementTypes filterElement = filter.getFilterElementType(i);
				if (filterElement == FilterElementTypes.feQuadriFeatureComparison)
				{
					var fComparision = filter.getFeatureComparison(i) as QuadriFeatureComparison;
					if (fComparision != null) ats.Add(fComparision.AttributeTypeId);
				}
			}
		}

		/// <summary>
		/// The reverse of SetExtendedPropertyFTypes. Example: {12:{5,7}, 20:{}} gives type 12 in
		/// SelectionFilter mode, whose OR filter holds one OR sub-filter per attribute (5 and 7),
		/// each with a comparison carrying only that attribute id. Type 20 gets AllWithChildren.
		/// </summary>
		public QuadriSelection CreateSelectionFromExtendPropertyFType()
		{
			var selection = new QuadriSelection();
			var featureTypes = Binder.Current?.ActiveModel?.Project.FeatureTypes;
			var fQuery = selection.FeatureQuery;
			var selectedFTypes = fQuery.SelectedFeatureTypes;
			foreach (var item in this.m_extendedPropertyFTypes)
			{
				var selFType = selectedFTypes.Add(item.Key);
				if (item.Value.Count > 0)
				{
					selFType.SelectionMode = FeatureTypeSelectionMode.SelectionFilter;
					var filter = selFType.FeatureFilter.Create(FilterElementTypes.feQuadriFeatureFilter) as QuadriFeatureFilter;
					filter.QuadriLogicalOperator = QuadriLogicalOperators.loOR;
					foreach (var at in item.Value)
					{
						var subFilter = filter.Create(FilterElementTypes.feQuadriFeatureFilter) as QuadriFeatureFilter;
						subFilter.QuadriLogicalOperator = QuadriLogicalOperators.loOR;
						var comparision = new QuadriFeatureComparison();
						comparision.AttributeTypeId = at;
						subFilter.Create(comparision);
					}
				}
				else selFType.SelectionMode = FeatureTypeSelectionMode.AllWithChildren;
			}
			return selection;
		}

		/// <summary>
		/// Meant for a freshly constructed template, since the map is merged into rather than
		/// cleared. The "extendedFTypes" comma list adds feature types with empty sets. Column and
		/// ExtendedFType child elements are read afterwards, and other children are ignored.
		/// </summary>
		public void Load(XmlElement element)
		{
			m_name = element.GetAttribute("name");
			// Load extended property feature types
			if (element.HasAttribute("extendedFTypes"))
			{
				string extendeds = element.GetAttribute("extendedFTypes");
				if (!string.IsNullOrWhiteSpace(extendeds))
				{
					var splitter = new[] { ',' };
					var eids = extendeds.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
					foreach (var s in eids)
					{
						int fTypeId;
						if (int.TryParse(s, out fTypeId))
						{
							if (!m_extendedPropertyFTypes.ContainsKey(fTypeId))
								m_extendedPropertyFTypes.Add(fTypeId, new HashSet<int>());
						}
					}
				}
			}

			m_columns = new List<ColumnInfoSerializer>();
			foreach (XmlNode item in element.ChildNodes)
			{
				if (!(item is XmlElement eChild)) continue;
				if (eChild.Name == "Column")
				{
					string sColType = eChild.GetAttribute("type");
					ColumnInfo.TypeEnum colType;
					// Column elements whose type does not parse as a TypeEnum name are dropped.
					// AttributeType columns also need a nonzero atId, parsed with the invariant
					// culture. All other column types are stored with id 0.
					if (Enum.TryParse(sColType, out colType))
					{
						if (colType == ColumnInfo.TypeEnum.AttributeType)
						{
							int atId;
							if (int.TryParse(eChild.GetAttribute("atId"), NumberStyles.Any, CultureInfo.InvariantCulture, out atId))
							{
								if (atId != 0)
								{
									var fromPset = false;
									if (eChild.HasAttribute("fromPset"))
									{
										// Case-insensitive, so "True" also counts; an absent
										// attribute means false.
										fromPset = string.Compare(eChild.GetAttribute("fromPset"), "true", true) == 0;
									}
									// Attribute of pset:
									m_columns.Add(new ColumnInfoSerializer(colType, atId, fromPset));
								}
							}
						}
						else m_columns.Add(new ColumnInfoSerializer(colType, 0, false));
					}
				}
				else if (eChild.Name == "ExtendedFType")
				{
					// A feature type already added, from the attribute list or an earlier element,
					// gets its set extended, not replaced. If attrTypeIds is missing, GetAttribute
					// yields an empty string, so the set stays empty and means all attributes.
					int fTypeId = 0;
					if (int.TryParse(eChild.GetAttribute("fTypeId"), out fTypeId))
					{
						if (fTypeId != 0)
						{
							HashSet<int> ats = null;
							if (!m_extendedPropertyFTypes.TryGetValue(fTypeId, out ats))
							{
								ats = new HashSet<int>();
								m_extendedPropertyFTypes.Add(fTypeId, ats);
							}

							string attrTypeIds = eChild.GetAttribute("attrTypeIds");
							var splitter = new[] { ',' };
							var ids = attrTypeIds.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
							foreach (var s in ids)
							{
								if (int.TryParse(s, out fTypeId)) ats.Add(fTypeId);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Mirrors Load. There is one ExtendedFType element per map entry, and attrTypeIds is
		/// omitted for empty sets so they reload as empty. Only AttributeType columns carry atId
		/// and fromPset. Load still accepts the "extendedFTypes" attribute, but it is never written
		/// here.
		/// </summary>
		public void Save(XmlElement templateNode)
		{
			var document = templateNode.OwnerDocument;
			templateNode.SetAttribute("name", m_name);
			// Save extended property feature types
			if (m_extendedPropertyFTypes != null && m_extendedPropertyFTypes.Count > 0)
			{
				foreach (var item in m_extendedPropertyFTypes)
				{
					var eFType = document.CreateElement("ExtendedFType");
					templateNode.AppendChild(eFType);
					eFType.SetAttribute("fTypeId", item.Key.ToString());
					if (item.Value.Count > 0)
						eFType.SetAttribute("attrTypeIds", string.Join(",", item.Value));
				}
			}
			if (m_columns == null) return;
			foreach (var item in m_columns)
			{
				var eCol = document.CreateElement("Column");
				templateNode.AppendChild(eCol);
				eCol.SetAttribute("type", item.Type.ToString());
				switch (item.Type)
				{
					// Attribute of pset:
					case ColumnInfo.TypeEnum.AttributeType:
						eCol.SetAttribute("atId", item.Id.ToString(CultureInfo.InvariantCulture));
						eCol.SetAttribute("fromPset", item.FromPset ? "true" : "false");
						break;

					default:
						break;
				}
			}
		}
		public void Update(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			var visiableCOls = view.VisibleColumns;
			// With no visible columns, the existing column list is kept unchanged rather than
			// emptied.
			if (visiableCOls.Count == 0) return;
			UpdateColumns(visiableCOls);
		}
        /// <summary>
        /// Keeps the order of VisibleColumns. Columns whose Tag is not a ColumnInfo are skipped.
        /// </summary>
        private void UpdateColumns(DevExpress.XtraGrid.Columns.GridColumnReadOnlyCollection visiableCOls)
        {
			if (m_columns == null) m_columns = new List<ColumnInfoSerializer>();
			else m_columns.Clear();
			foreach (DevExpress.XtraGrid.Columns.GridColumn column in visiableCOls)
			{
				var colInfo = column.Tag as ColumnInfo;
				if (colInfo == null) continue;
				m_columns.Add(new ColumnInfoSerializer(colInfo));
			}
		}
		public override string ToString()
		{
			return m_name;
		}
		/// <summary>
		/// Replaces only the columns with four fixed ones; the extended feature type map is left as
		/// it is.
		/// </summary>
		public void ResetToDefault()
		{
			if (m_columns == null) m_columns = new List<ColumnInfoSerializer>();
			else m_columns.Clear();
			m_columns.Add(new ColumnInfoSerializer(ColumnInfo.TypeEnum.FeatureTypeName, 0, false));
			m_columns.Add(new ColumnInfoSerializer(ColumnInfo.TypeEnum.FeatureName, 0, false));
			m_columns.Add(new ColumnInfoSerializer(ColumnInfo.TypeEnum.SLRS_StartStation, 0, false));
			m_columns.Add(new ColumnInfoSerializer(ColumnInfo.TypeEnum.SLRS_EndStation, 0, false));
		}
		/// <summary>
		/// Returns null when no column is visible. The base template's sets are copied into new
		/// HashSets, so editing one template's map never changes the other's. The result is not
		/// registered with the manager here.
		/// </summary>
		public static Template CreateTemplate(string name, DevExpress.XtraGrid.Views.Grid.GridView view, Template baseTemplate)
		{
			var visiableCOls = view.VisibleColumns;
			if (visiableCOls.Count == 0) return null;
			var template = new Template(name);

			template.UpdateColumns(visiableCOls);
			if (baseTemplate != null)
			{
				foreach (var item in baseTemplate.m_extendedPropertyFTypes)
				{
					if (!template.m_extendedPropertyFTypes.ContainsKey(item.Key))
						template.m_extendedPropertyFTypes.Add(item.Key, new HashSet<int>(item.Value));
				}
			}
			return template;
		}

		/// <summary>
		/// A feature type absent from the map gives false. An empty set lets every attribute
		/// through; otherwise the attribute id must be listed.
		/// </summary>
		public bool PsetHasAttributeType(int fTypeId, QuadriAttributeType at)
		{
			if (this.m_extendedPropertyFTypes != null)
			{
				if (m_extendedPropertyFTypes.TryGetValue(fTypeId, out var ats))
				{
					if (ats.Count == 0) return true;
					return ats.Contains(at.Id);
				}
			}
			return false;
		}
		/// <summary>
		/// True if any entry lists atId. It is also true if an entry with an empty set names a
		/// feature type in the model's project that owns that attribute type. Feature type ids the
		/// project lacks are skipped, and a null model gives false.
		/// </summary>
		public bool PsetHasAttributeType(QuadriModel model, int atId)
		{
			if (this.m_extendedPropertyFTypes != null && model != null)
			{
				var featureTypes = model.Project.FeatureTypes;
				foreach (var item in m_extendedPropertyFTypes)
				{
					if (item.Value.Count != 0)
					{
						//not empty means: use the feature type and attribute type list in the option
						if (item.Value.Contains(atId)) return true;
					}
					else
					{
						// it's empty, use all fType in the key.
						if (featureTypes.TryGetValue(item.Key, out var fType))
						{
							if (fType.AttributeTypes.Find(atId) != null)
								return true;
						}
					}
				}
			}
			return false;
		}
		protected static char[] IDSpliter = new[] { ',' };
		/// <summary>
		/// Flat, serializable form of a grid column. Id and FromPset carry meaning only for
		/// AttributeType columns and are 0/false otherwise.
		/// </summary>
		public class ColumnInfoSerializer
        {
			public ColumnInfo.TypeEnum Type;
			public int Id;
			public bool FromPset;
			public ColumnInfoSerializer(ColumnInfo.TypeEnum type, int id, bool fromPset)
            {
				Type = type;
				Id = id;
				FromPset = fromPset;
            }
			public ColumnInfoSerializer(ColumnInfo colInfo)
            {
				Type = colInfo.Type;
				if(colInfo.Type == ColumnInfo.TypeEnum.AttributeType)
                {
					// Relies on every AttributeType column info being an AttributeTypeColumnInfo;
					// the cast throws otherwise.
					Id = ((AttributeTypeColumnInfo)colInfo).Id;
					FromPset = ((AttributeTypeColumnInfo)colInfo).IsFromPSet;
				}
				else
                {
					Id = 0;
					FromPset = false;
				}
			}
		}
	}

	public class TemplateManager
	{
		/// <summary>
		/// Created when the type is first used, so the first access reads the config files from
		/// disk.
		/// </summary>
		public static TemplateManager Ins = new TemplateManager();

		/// <summary>
		/// Keys ignore case, so "Roads" and "roads" collide; IsValidTemplateName and the form's
		/// validator rely on this.
		/// </summary>
		protected Dictionary<string, Template> m_templates = new Dictionary<string, Template>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// Default template.
		/// </summary>
		public Template Default;
		private Template m_current;
		/// <summary>
		/// Default is built before Load, so it can become current when no file supplies a template.
		/// It is never put into m_templates.
		/// </summary>
		private TemplateManager()
		{
			Default = new Template(null, true);
			Default.ResetToDefault();
			Load();
		}
		public Dictionary<string, Template> Templates
		{
			get { return m_templates; }
		}
		/// <summary>
		/// CurrentTemplate will be the base template of all new templates.
		/// </summary>
		public Template CurrentTemplate
		{
			get { return m_current; }
			set
			{
				m_current = value;
				Save();
			}
		}

		public bool IsValidTemplateName(string name)
        {
			if (string.IsNullOrWhiteSpace(name)) return false;
			if (m_templates.ContainsKey(name)) return false;
			return true;
		}
		/// <summary>
		/// The new template inherits the current template's extended feature types, is added under
		/// the given name and becomes current.
		/// </summary>
		public Template SaveAsNewTemplate(string name, DevExpress.XtraGrid.Views.Grid.GridView view)
        {
			if (!IsValidTemplateName(name)) return null;
			if (view.Columns.Count == 0) return null;
			var template = Template.CreateTemplate(name, view, CurrentTemplate);
			m_templates.Add(name, template);
			CurrentTemplate = template;
			Save();
			return template;
		}
		public Template AddTemplate(string name)
        {
			if (!IsValidTemplateName(name)) return null;
			var template = new Template(name);
			m_templates.Add(name, template);
			Save();
			return template;
		}
		public bool IsCurrent(Template template)
		{
			// Matches by reference or by name. The name test is case-sensitive, unlike the
			// dictionary keys.
			return template == m_current || m_current != null && m_current.m_name == template.m_name;
		}
		public bool IsPredefined(Template template)
		{
			return template.IsPredefined;
		}
		/// <summary>
		/// Builds a fresh document on every call and overwrites the user file. The directory is
		/// created if needed, and this is the same path Load reads last. The currentTemplate
		/// attribute is written only when a current template is set.
		/// </summary>
		public void Save()
        {

			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf - 8\"?><FeatureEditor>"+
				"</FeatureEditor>");
			var root = doc.DocumentElement;
			var templates = doc.CreateElement("Templates"); root.AppendChild(templates);
            if (m_current != null)
            {
				
				templates.SetAttribute("currentTemplate", m_current.m_name);
			}

			foreach (var item in m_templates)
			{
				if (this.IsPredefined(item.Value)) continue;
				var template = doc.CreateElement("Template");
				templates.AppendChild(template);
				item.Value.Save(template);
			}

			var assembly = System.Reflection.Assembly.GetEntryAssembly();
			var appName = assembly.GetName().Name;
			string appDataPath = System.IO.Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.Personal),
				appName, "PropertyEditor");
			if (!System.IO.Directory.Exists(appDataPath)) System.IO.Directory.CreateDirectory(appDataPath);

			appDataPath = System.IO.Path.Combine(appDataPath, "FeatureEditorConfig.xml");
			string dst = appDataPath;

			var settings = new XmlWriterSettings();
			settings.Indent = true;
			using (XmlWriter writer = System.Xml.XmlWriter.Create(dst, settings))
			{
				doc.Save(writer);
			}
		}
		/// <summary>
		/// Reads the default, then the country, then the user file. Because LoadSetting skips names
		/// already present, an earlier file wins on a name clash. currentSetting ends as the
		/// currentTemplate value of the last file read that has a Templates element. If no template
		/// has that name, the first one the dictionary enumerates becomes current, and Default is
		/// used when none exist.
		/// </summary>
		private void Load()
        {
			var assembly = System.Reflection.Assembly.GetEntryAssembly();
			var appName = assembly.GetName().Name;
			string currentSetting = string.Empty;
			string cfgFile = System.IO.Path.Combine(Cyvovo.Core.Application.EnvironmentBase.AppPath,
				"Configuration", "Default", "PropertyEditor",
				"FeatureEditorConfig.xml");
			if (System.IO.File.Exists(cfgFile)) Load(cfgFile, true, ref currentSetting);
			cfgFile = System.IO.Path.Combine(Cyvovo.Core.Application.EnvironmentBase.AppPath, 
				"Configuration",
				Cyvovo.Core.Application.ApplicationBase.Instance.Environment.CountryCode, "PropertyEditor",
				"FeatureEditorConfig.xml");
			if (System.IO.File.Exists(cfgFile)) Load(cfgFile, true, ref currentSetting);

			// Load user's config settings
			cfgFile = System.IO.Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.Personal),
				appName, "PropertyEditor", "FeatureEditorConfig.xml");
			if (System.IO.File.Exists(cfgFile)) Load(cfgFile, false, ref currentSetting);

            if (this.m_current == null)
            {
				if (m_templates.Count > 0)
                {
					if (!m_templates.TryGetValue(currentSetting, out m_current))
						m_current = m_templates.First().Value;
				
                }
				else m_current = Default;
            }
		}
		/// <summary>
		/// Any error in reading a file is logged and swallowed. Templates already added stay, and
		/// loading goes on with the next file. The name is only changed when a Templates element is
		/// found.
		/// </summary>
		private void Load(string cfgFile, bool isPredefined, ref string currentSettingName)
		{
			try
			{
				var doc = new System.Xml.XmlDocument();
				doc.Load(cfgFile);
				if (doc.DocumentElement == null) return;
				foreach (System.Xml.XmlNode item in doc.DocumentElement.ChildNodes)
				{
					if (!(item is XmlElement eChild)) continue;
					if (item.LocalName == "Templates")
						LoadSetting(eChild, isPredefined, out currentSettingName);
				}
			}
			catch (Exception ex)
			{
				log4net.ILog log = log4net.LogManager.GetLogger(
					System.Reflection.MethodBase.GetCurrentMethod().Name);
				log.Error(ex.Message, ex);
			}
		}
		private void LoadSetting(XmlElement settingsNode, bool isPredefined, out string currentSettingName)
		{
			// GetAttribute returns an empty string when the attribute is absent, which overwrites
			// a name read from an earlier file.
			currentSettingName = settingsNode.GetAttribute("currentTemplate");

			foreach (XmlNode item in settingsNode.ChildNodes)
			{
				// Every child element is read as a template, whatever its tag name.
				if (!(item is XmlElement eChild)) continue;
				var template = new Template(null, isPredefined);
				template.Load(eChild);
				if (m_templates.ContainsKey(template.m_name)) continue;
				m_templates.Add(template.m_name, template);
			}
		}
	}
}
