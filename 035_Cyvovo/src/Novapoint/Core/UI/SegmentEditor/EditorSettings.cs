/*
 * Holds the rules a segment editor uses to decide which feature types, attribute types and link
 * columns it shows, and in what order. The settings are filled from an XML element or from a
 * QuadriSelection, and written back out as XML or as a new QuadriSelection. Both Load methods
 * clear the per-feature dictionary and reset DefaultFeatureInclude and IncludeLink before reading,
 * so a load replaces the feature rules instead of merging them. The query methods IsIncluded,
 * IsAtypeIncluded, ValidateAndSort and Sort all read that dictionary. A feature type with no entry
 * falls back to DefaultFeatureInclude, and its attributes are then filtered only by value type.
 */
using System;
using System.IO;
using System.Xml;
using Cyvovo.Novapoint.Core;
using System.Collections;
using Cyvovo.Core;
using Cyvovo.Core.Model;
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public class EditorSettings
    {
        /// <summary>
        /// Filled only by LoadFeatureDisplaySettings from the typeId of each FeatureSetting child.
        /// Save does not write it, and neither Load method clears it.
        /// </summary>
        public List<int> FeatureNotInAssociationMode = new List<int>();
        public bool IsPredefinedSetting = false;

        #region fields
        /// <summary>
        /// Per-feature-type rules. IsIncluded overrides DefaultFeatureInclude for this type. Order
        /// is the sort key used by Sort, where lower comes first. DefaultAttributeInclude decides
        /// whether attributes are shown unless excluded (true) or hidden unless listed as included
        /// (false).
        /// </summary>
        public class FeatureSettings
        {
            public bool IsIncluded = true;
            public int Order = 0;
            public bool DefaultAttributeInclude = true;
            /// <summary>
            /// Maps attribute type id to its display order. When DefaultAttributeInclude is false
            /// it acts as the allow-list. In every case it supplies the sort key in
            /// ValidateAndSort.
            /// </summary>
            public Dictionary<int, int> IncludedAttributeTypes = new Dictionary<int, int>();
            /// <summary>
            /// Used as a set of attribute type ids. Only the keys are read, and Load stores each id
            /// as both key and value.
            /// </summary>
            public Dictionary<int, int> ExcludedAttributeTypes = new Dictionary<int, int>();
        }
        /// <summary>
        /// Keyed by feature type id. Having an entry makes that entry's IsIncluded win over
        /// DefaultFeatureInclude.
        /// </summary>
        private Dictionary<int, FeatureSettings> m_featureSettings =
            new Dictionary<int, FeatureSettings>();
        /// <summary>
        /// Returns the live dictionary itself, so changes made through it affect every later query,
        /// Save and CreateSelection.
        /// </summary>
        public Dictionary<int, FeatureSettings> FeatureSettingList { get { return m_featureSettings; } }
        /// <summary>
        /// Used by IsIncluded only for feature types without an entry in m_featureSettings. The
        /// initializer makes it true, and Default() turns it off.
        /// </summary>
        public bool DefaultFeatureInclude = true;
        /// <summary>
        /// Master switch for link columns. Each IncludeLink* getter ANDs it with its own field, and
        /// Save writes the individual fields separately.
        /// </summary>
        public bool IncludeLink = true;
        private bool m_includeFeatureLocationalAttribute = false;
        public string Name = String.Empty;
        public string TaskTagInfo = String.Empty;
        public string ModelInfoStandard = String.Empty;
        public ModelInfo SettingModelInfo;
        public bool HideHistoricalFeature = true;
        private bool m_includeLinkFrom = true;
        private bool m_includeLinkTo = true;
        private bool m_includeLinkLength = true;
        private bool m_includeLinkLane = true;
        private bool m_includeLinkMea = true;
        private bool m_includeLinkMeaDate = true;
        private bool m_includeLinkStartDate = true;
        private bool m_includeLinkEndDate = true;
        /// <summary>
        /// Has three states that the rest of the class relies on: null means every link attribute
        /// is included, an empty set means none are, and a non-empty set means only the listed ids
        /// are.
        /// </summary>
        private System.Collections.Generic.HashSet<int> m_includeLinkAttrs = null;
        #endregion

        /// <summary>
        /// Unlike the plain constructor, turns DefaultFeatureInclude off. Feature types with no
        /// entry in m_featureSettings are then excluded until settings are added or loaded.
        /// </summary>
        public static EditorSettings Default()
        {
            var retVal = new EditorSettings();
            retVal.DefaultFeatureInclude = false;
            retVal.m_includeFeatureLocationalAttribute = false;
            return retVal;
        }

        #region includeLink properties
        /// <summary>
        /// Every link flag below follows the same pattern. The getter returns false whenever
        /// IncludeLink is false, while the setter stores only the individual choice. Turning
        /// IncludeLink back on therefore restores the earlier per-column values.
        /// </summary>
        public bool IncludeLinkFrom
        {
            get { return IncludeLink && m_includeLinkFrom; }
            set { m_includeLinkFrom = value; }
        }

        public bool IncludeLinkTo
        {
            get { return IncludeLink && m_includeLinkTo; }
            set { m_includeLinkTo = value; }
        }

        public bool IncludeLinkLength
        {
            get { return IncludeLink && m_includeLinkLength; }
            set { m_includeLinkLength = value; }
        }

        public bool IncludeLinkLane
        {
            get { return IncludeLink && m_includeLinkLane; }
            set { m_includeLinkLane = value; }
        }

        public bool IncludeLinkMea
        {
            get { return IncludeLink && m_includeLinkMea; }
            set { m_includeLinkMea = value; }
        }

        public bool IncludeLinkMeaDate
        {
            get { return IncludeLink && m_includeLinkMeaDate; }
            set { m_includeLinkMeaDate = value; }
        }

        public bool IncludeLinkStartDate
        {
            get { return IncludeLink && m_includeLinkStartDate; }
            set { m_includeLinkStartDate = value; }
        }

        public bool IncludeLinkEndDate
        {
            get { return IncludeLink && m_includeLinkEndDate; }
            set { m_includeLinkEndDate = value; }
        }

        /// <summary>
        /// Reads the three states of m_includeLinkAttrs. For example, null gives true for any id,
        /// an empty set gives false for any id, and {3,5} gives true for 5 and false for 4.
        /// IncludeLink is not consulted here.
        /// </summary>
        public bool IsLinkAttributeIncluded(int attrTypeId)
        {
            if (m_includeLinkAttrs == null)
                return true;
            else if (m_includeLinkAttrs.Count == 0)
                return false;
            else
                return m_includeLinkAttrs.Contains(attrTypeId);
        }

        /// <summary>
        /// May be null. Callers must treat null as "all included" and an empty collection as "none
        /// included", as IsLinkAttributeIncluded does.
        /// </summary>
        public System.Collections.Generic.IReadOnlyCollection<int> IncludeLinkAttrs { get { return m_includeLinkAttrs; } }

        /// <summary>
        /// A null argument returns to the "all included" state. Any other collection, even an empty
        /// one, becomes the exact allow-list with duplicates dropped. An empty argument therefore
        /// hides every link attribute.
        /// </summary>
        public void ReplaceLinkAttr(System.Collections.Generic.ICollection<int> attrIds)
        {
            if (attrIds == null)
            {
                m_includeLinkAttrs = null;
            }
            else
            {
                // Reuses the existing set when there is one. A collection obtained earlier from
                // IncludeLinkAttrs is the same object and so shows the new contents.
                if (m_includeLinkAttrs != null)
                    m_includeLinkAttrs.Clear();
                else
                    m_includeLinkAttrs = new System.Collections.Generic.HashSet<int>();

                foreach(var attrId in attrIds)
                    if (!m_includeLinkAttrs.Contains(attrId)) m_includeLinkAttrs.Add(attrId);
            }
        }
        #endregion

        #region includeFeatureLocationalAttribute
        [Obsolete("Use SegmentEditorSettings.ShowSLRS instead")]
        public bool IncludeFeatureLocationalAttribute
        {
            // Returns false while SLRSManager.IsSLRSEnabled is false, whatever was stored. The
            // setter always stores the value, so it reappears once SLRS is enabled.
            get
            {
                if (SLRSManager.IsSLRSEnabled)
                    return m_includeFeatureLocationalAttribute;
                else
                    return false;
            }
            set { m_includeFeatureLocationalAttribute = value; }
        }
        #endregion

        #region Load/save from/to xml strings
        /// <summary>
        /// Reads the layout that Save writes. Feature settings, DefaultFeatureInclude and
        /// IncludeLink are reset before reading. Other fields such as Name, the link flags and
        /// TaskTagInfo keep their old values when container is null.
        /// </summary>
        public void Load(System.Xml.XmlElement container)
        {
            m_featureSettings.Clear();
            DefaultFeatureInclude = true;
            IncludeLink = true;
            // With a null container the result includes every feature type, because the dictionary
            // is empty and DefaultFeatureInclude is true.
            if (container == null) return;
            Name = container.GetAttribute("name");
            // Boolean attributes follow one rule: a missing attribute means true, and a present
            // one is true only if it equals "true" ignoring case. So "True" from Save reads as
            // true, while "1" or "yes" read as false.
            DefaultFeatureInclude = !container.HasAttribute("defaultFeatureInclude")
                || String.Compare(container.GetAttribute("defaultFeatureInclude"), "true", true) == 0;
            IncludeLink = !container.HasAttribute("includeLink")
                || String.Compare(container.GetAttribute("includeLink"), "true", true) == 0;
            HideHistoricalFeature = !container.HasAttribute("hideHistoricalFeature")
                || String.Compare(container.GetAttribute("hideHistoricalFeature"), "true", true) == 0;

            m_includeLinkFrom = !container.HasAttribute("includeLinkFrom")
                || String.Compare(container.GetAttribute("includeLinkFrom"), "true", true) == 0;
            m_includeLinkTo = !container.HasAttribute("includeLinkTo")
                || String.Compare(container.GetAttribute("includeLinkTo"), "true", true) == 0;
            m_includeLinkLength = !container.HasAttribute("includeLinkLength")
                || String.Compare(container.GetAttribute("includeLinkLength"), "true", true) == 0;
            m_includeLinkLane = !container.HasAttribute("includeLinkLane")
                || String.Compare(container.GetAttribute("includeLinkLane"), "true", true) == 0;
            m_includeLinkMea = !container.HasAttribute("includeLinkMea")
                || String.Compare(container.GetAttribute("includeLinkMea"), "true", true) == 0;
            m_includeLinkMeaDate = !container.HasAttribute("includeLinkMeaDate")
                || String.Compare(container.GetAttribute("includeLinkMeaDate"), "true", true) == 0;
            m_includeLinkStartDate = !container.HasAttribute("includeLinkStartDate")
                || String.Compare(container.GetAttribute("includeLinkStartDate"), "true", true) == 0;
            m_includeLinkEndDate = !container.HasAttribute("includeLinkEndDate")
                || String.Compare(container.GetAttribute("includeLinkEndDate"), "true", true) == 0;
            // A missing attribute gives null (all included). A present attribute is split on
            // commas with empty pieces dropped and unparsable pieces skipped. For example,
            // "3,,x,5" gives {3,5}, and "" gives an empty set, which means none are included.
            if (container.HasAttribute("includeLinkAttrs"))
            {
                string[] strArr = container.GetAttribute("includeLinkAttrs").Split(new [] {','}, StringSplitOptions.RemoveEmptyEntries);
                List<int> ints = new List<int>(strArr.Length);
                foreach (var s in strArr)
                {
                    int attrType;
                    if (Int32.TryParse(s, out attrType))
                        ints.Add(attrType);
                }
                ReplaceLinkAttr(ints);
            }
            else
                m_includeLinkAttrs = null;

            // Only direct child elements are examined: ModelInfo, TaskTagInfo and FeatureSetting.
            // Text, comments and other element names are skipped.
            foreach (System.Xml.XmlNode node in container.ChildNodes)
            {
                var element = node as System.Xml.XmlElement;
                if (element == null) continue;
                // Only the Standard child's text is kept. Version is not read here, and
                // CreateModelInfoFromXml is the method that builds a full ModelInfo.
                if (element.LocalName == "ModelInfo")
                {
                    if (element != null)
                    {
                        ModelInfoStandard = element.SelectSingleNode("Standard").InnerText;
                    }
                }
                if (element.LocalName == "TaskTagInfo")
                {
                    if (element != null)
                    {
                        TaskTagInfo = element.InnerText;
                    }
                }
                // A FeatureSetting without a parsable typeId is ignored.
                if (element.LocalName == "FeatureSetting")
                {
                    int featureTypeId = 0;
                    if (element.HasAttribute("typeId") &&
                        Int32.TryParse(element.GetAttribute("typeId"), out featureTypeId))
                    {
                        // When the same typeId appears more than once, the first element wins and
                        // later ones are skipped entirely, including their AttributeSetting
                        // children.
                        if (!m_featureSettings.ContainsKey(featureTypeId))
                        {
                            var featureSetting = new FeatureSettings();
                            m_featureSettings.Add(featureTypeId, featureSetting);
                            featureSetting.IsIncluded = !element.HasAttribute("include") ||
                                String.Compare(element.GetAttribute("include"), "true", true) == 0;
                            int tempInt;
                            // A missing or unparsable order becomes Int32.MaxValue, so that type
                            // sorts after every type with an explicit order.
                            if (!element.HasAttribute("order") || !Int32.TryParse(element.GetAttribute("order"), out tempInt))
                                tempInt = Int32.MaxValue;
                            featureSetting.Order = tempInt;
                            featureSetting.DefaultAttributeInclude = !element.HasAttribute("defaultAttrInclude") ||
                                String.Compare(element.GetAttribute("defaultAttrInclude"), "true", true) == 0;
                            foreach (System.Xml.XmlNode child in element.ChildNodes)
                            {
                                var childElement = child as System.Xml.XmlElement;
                                if (childElement == null || childElement.LocalName != "AttributeSetting") continue;
                                int attrTypeId = 0;
                                if (childElement.HasAttribute("typeId") &&
                                    Int32.TryParse(childElement.GetAttribute("typeId"), out attrTypeId))
                                {
                                    // A missing include attribute means included. Included
                                    // attributes go to IncludedAttributeTypes with their order,
                                    // and others go to ExcludedAttributeTypes. The same id can end
                                    // up in both maps if one element includes it and another
                                    // excludes it.
                                    var included = !childElement.HasAttribute("include") ||
                                                   String.Compare(childElement.GetAttribute("include"), "true", true) == 0;
                                    if (included)
                                    {
                                        if (!featureSetting.IncludedAttributeTypes.ContainsKey(attrTypeId))
                                        {
                                            // Reuses tempInt from the feature order. It is
                                            // overwritten here either by the parse or by
                                            // Int32.MaxValue, so the feature's value does not leak
                                            // into the attribute.
                                            if (!childElement.HasAttribute("order") || !Int32.TryParse(childElement.GetAttribute("order"), out tempInt))
                                                tempInt = Int32.MaxValue;
                                            featureSetting.IncludedAttributeTypes.Add(attrTypeId, tempInt);
                                        }
                                    }
                                    else if (!featureSetting.ExcludedAttributeTypes.ContainsKey(attrTypeId))
                                        featureSetting.ExcludedAttributeTypes.Add(attrTypeId, attrTypeId);
                                }
                            }
                        }
                    }
                }
            }
        }
        public static ModelInfo CreateModelInfoFromXml(System.Xml.XmlElement modelInfoElement)
        {
            if (modelInfoElement == null)
                throw new ArgumentNullException("modelInfoElement");
            string standard = modelInfoElement.SelectSingleNode("Standard").InnerText;
            string versionAsString = modelInfoElement.SelectSingleNode("Version").InnerText;
            System.Version version;
            if (!System.Version.TryParse(versionAsString, out version))
            {
                throw new ArgumentException(string.Format("Invalid version info in XML attribute 'version' ({0})", versionAsString));
            }
            return new ModelInfo(standard, version);
        }

        /// <summary>
        /// A feature passes only if its type passes IsIncluded. When HideHistoricalFeature is true,
        /// it must also not be historical according to Historical.IsHistorical.
        /// </summary>
        public bool IsIncluded(QuadriFeatureItem feature)
        {
            return IsIncluded(feature.FeatureType) &&
                (!HideHistoricalFeature || !Historical.IsHistorical(feature));
        }

        /// <summary>
        /// First takes the explicit IsIncluded from the feature type's entry, or
        /// DefaultFeatureInclude when there is none. An included type is then dropped if
        /// ValidateAndSort leaves it no attributes. For example, a type whose only attribute is a
        /// list type is never included.
        /// </summary>
        public bool IsIncluded(QuadriFeatureTypeItem fType)
        {
            var included = false;
            FeatureSettings settings = null;
            if (m_featureSettings.TryGetValue(fType.FeatureTypeId, out settings))
                included = settings.IsIncluded;
            else
                included = DefaultFeatureInclude;
            if (included)
            {
                included = ValidateAndSort(fType).Count > 0;
            }
            return included;
        }

        /// <summary>
        /// Value-type filter shared by the attribute checks. List types are excluded, and compound
        /// types are included only when their first sub-attribute is locational, which assumes at
        /// least one sub-attribute. Every other value type passes.
        /// </summary>
        public static bool IsAtypeIncludedByValueType(QuadriAttributeType aType)
        {
            var valueType = aType.ValueType;
            if (valueType == QuadriAttributeValueType.attrCompoundType)
                return aType.SubAttributeTypes[0].ValueType == QuadriAttributeValueType.attrLocationalType;
            return valueType != QuadriAttributeValueType.attrListType;
        }

        /// <summary>
        /// After the value-type filter, a feature type without settings accepts every attribute.
        /// With settings, only ExcludedAttributeTypes is checked. Unlike ValidateAndSort,
        /// DefaultAttributeInclude and IncludedAttributeTypes are not consulted here.
        /// </summary>
        public bool IsAtypeIncluded(QuadriFeatureTypeItem fType, QuadriAttributeType aType)
        {
            if (IsAtypeIncludedByValueType(aType))
            {
                FeatureSettings settings;
                if (m_featureSettings.TryGetValue(fType.FeatureTypeId, out settings))
                {
                    if (!settings.ExcludedAttributeTypes.ContainsKey(aType.Id))
                        return true;
                }
                else
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sorts the caller's list in place. When a model is given and settings exist, it first
        /// appends feature types that have settings but are missing from the list and that exist in
        /// the project, whatever their IsIncluded value.
        /// </summary>
        public void Sort(System.Collections.Generic.List<QuadriFeatureTypeItem> featureTypes, QuadriModel model)
        {
            if (model != null && m_featureSettings.Count > 0)
            {
                var allTypes = model.Project.FeatureTypes;
                var dic = new Dictionary<int, int>();
                // The input list must not hold the same FeatureTypeId twice on this path, or
                // Dictionary.Add throws.
                foreach(var item in featureTypes)
                    dic.Add(item.FeatureTypeId, 0);
                foreach(var addOn in m_featureSettings)
                    if (!dic.ContainsKey(addOn.Key) && allTypes.ContainsKey(addOn.Key))
                        featureTypes.Add(allTypes[addOn.Key]);
            }
            // Sorts by FeatureSettings.Order, and types without settings get int.MaxValue. For
            // example, A with order 2, B with order 0 and C without settings sort as B, A, C.
            // List.Sort is not stable, so types with equal keys may change their relative order.
            featureTypes.Sort((left, right) => {
                var leftIndex = int.MaxValue;
                var rightIndex = int.MaxValue;
                FeatureSettings settings;
                if (m_featureSettings.TryGetValue(left.FeatureTypeId, out settings))
                    leftIndex = settings.Order;
                if (m_featureSettings.TryGetValue(right.FeatureTypeId, out settings))
                    rightIndex = settings.Order;
                return Comparer<int>.Default.Compare(leftIndex, rightIndex);
            });
        }

        /// <summary>
        /// Returns the attribute types to show for fType, in display order. Every result has passed
        /// IsAtypeIncludedByValueType. Without settings for the type, the result keeps the model's
        /// attribute order and is not sorted.
        /// </summary>
        public System.Collections.Generic.List<QuadriAttributeType> ValidateAndSort(QuadriFeatureTypeItem fType)
        {
            FeatureSettings settings;
            var retVal = new System.Collections.Generic.List<QuadriAttributeType>();
            var attrTypes = fType.AttributeTypes;
            if (m_featureSettings.TryGetValue(fType.FeatureTypeId, out settings))
            {
                for (int acount = 0; acount < attrTypes.Count; acount++)
                {
                    var item = attrTypes[acount];
                    if (!IsAtypeIncludedByValueType(item))
                        continue;
                    // Equivalent to: when DefaultAttributeInclude is true, keep the attribute
                    // unless it is excluded; when it is false, keep only attributes in
                    // IncludedAttributeTypes and ignore ExcludedAttributeTypes. For example, with
                    // the default false, Included {7:1, 4:0} and attributes [4,5,7], the result is
                    // [4,7].
                    if (settings.DefaultAttributeInclude ||
                        (!settings.DefaultAttributeInclude && settings.IncludedAttributeTypes.ContainsKey(item.Id)))
                    {
                        if (!settings.DefaultAttributeInclude || !settings.ExcludedAttributeTypes.ContainsKey(item.Id))
                            retVal.Add(item);
                    }
                }
                // Listed attributes sort by their stored order, and unlisted ones get
                // Int32.MaxValue and go last. With the default true, attributes that are neither
                // included nor excluded therefore follow all listed ones.
                retVal.Sort((left, right) => {
                    int leftOrder = Int32.MaxValue;
                    int rightOrder = Int32.MaxValue;
                    if (!settings.IncludedAttributeTypes.TryGetValue(left.Id, out leftOrder))
                        leftOrder = Int32.MaxValue;
                    if (!settings.IncludedAttributeTypes.TryGetValue(right.Id, out rightOrder))
                        rightOrder = Int32.MaxValue;
                    return Comparer<int>.Default.Compare(leftOrder, rightOrder);
                });
            }
            else
            {
                for (int acount = 0; acount < attrTypes.Count; acount++)
                {
                    var item = attrTypes[acount];
                    if (!IsAtypeIncludedByValueType(item))
                        continue;
                    retVal.Add(item);
                }
            }
            return retVal;
        }

		/// <summary>
		/// Walks the filter tree depth first. Nested logical entries are handled before this
		/// filter's own comparisons, and order is shared by ref, so numbering runs on across
		/// levels. Each attribute may appear only once in the tree, or Dictionary.Add throws.
		/// </summary>
		private void LoadLogicalFilter(FeatureSettings settings, QuadriFeatureFilter filter, ref int order)
		{
			if (filter.LogicalEntries.Count > 0)
			{
				foreach (QuadriFeatureFilter f in filter.LogicalEntries)
				{
					LoadLogicalFilter(settings, f, ref order);
				}
			}
			for (int count = 0; count < filter.Count; count++)
			{
                FilterElementTypes elType = filter.getFilterElementType(count);	
				if (elType == FilterElementTypes.felFilter)
				{
					QuadriFeatureComparison attrComp = filter.getFeatureComparison(count) as QuadriFeatureComparison;
					if (attrComp != null)
					{
                        settings.IncludedAttributeTypes.Add(attrComp.AttributeTypeId, order++);
					}
				}
			}
		}

		/// <summary>
		/// Builds one entry per selected feature type, with Order equal to its position in the
		/// selection and IsIncluded set to true. Name, HideHistoricalFeature and the individual
		/// link flags are left as they were.
		/// </summary>
		public void Load(QuadriSelection selection)
		{
            m_featureSettings.Clear();
            DefaultFeatureInclude = true;
            IncludeLink = true;
			QuadriFeatureQuery featureQuery = selection.FeatureQuery;
			SelectedFeatureTypeCollection featureTypes = featureQuery.SelectedFeatureTypes;
			int indexForOrder = 0;
			foreach (SelectedFeatureType featureType in featureTypes)
			{
				FeatureSettings settings = new FeatureSettings();
                // The selection must not list the same feature type twice, or Dictionary.Add
                // throws.
                m_featureSettings.Add(featureType.FeatureTypeId, settings);
				QuadriFeatureFilter filter = featureType.FeatureFilter;
                settings.Order = indexForOrder++;
                settings.IsIncluded = true;
                // Attribute order restarts at 0 for each feature type.
                int order = 0;
				LoadLogicalFilter(settings, filter, ref order);
                // A feature type with no attribute comparisons shows all its attributes. One with
                // comparisons shows only the compared attributes, in the order they were found.
                settings.DefaultAttributeInclude = settings.IncludedAttributeTypes.Count == 0;
            }
            // Any selected type makes every unselected type excluded. An empty selection includes
            // every type.
            DefaultFeatureInclude = m_featureSettings.Count == 0;
        }

        /// <summary>
        /// Create QuadriSelection object based on current settings
        /// </summary>
		public QuadriSelection CreateSelection(bool includeAttributeFilter = true)
		{
			QuadriSelection selection = new QuadriSelection();
            // The active model's feature types are used when available, so that comparisons can be
            // built from full attribute types. Otherwise each comparison carries only its
            // attribute type id.
            var featureTypes = Cyvovo.Novapoint.Core.Binder.Current?.ActiveModel?.Project.FeatureTypes;
			QuadriFeatureQuery featureQuery = selection.FeatureQuery;
			SelectedFeatureTypeCollection featureTypeCollection = featureQuery.SelectedFeatureTypes;
            // Every entry becomes a selected feature type, whether or not it is included.
            // ExcludedAttributeTypes and the feature Order are not carried over into the
            // selection.
            foreach (KeyValuePair<int, FeatureSettings> item in m_featureSettings)
			{
                var featureType = featureTypeCollection.Add(item.Key);
                // A feature type with no included attributes, or any feature type when
                // includeAttributeFilter is false, is selected as a whole type without an
                // attribute filter.
                if (includeAttributeFilter && item.Value.IncludedAttributeTypes.Count > 0)
                {
                    featureType.SelectionMode = FeatureTypeSelectionMode.fsmAttributeFilter;
                    var filter = featureType.FeatureFilter.Create(FilterElementTypes.felLogical) as QuadriFeatureFilter;
                    filter.QuadriLogicalOperator = QuadriLogicalOperators.qloAnd;
                    // Copies the included attributes into a list so they can be ordered by their
                    // stored order value before filters are created.
                    var ordered = new System.Collections.Generic.List<KeyValuePair<int, int>>(item.Value.IncludedAttributeTypes.Count);
                    foreach (var kvp in item.Value.IncludedAttributeTypes)
                        ordered.Add(kvp);
                    QuadriFeatureTypeItem ftype = null;
                    QuadriAttributeTypeSet atypes = null;
                    if (featureTypes != null)
                    {
                        featureTypes.TryGetValue(item.Key, out ftype);
                        if (ftype != null)
                            atypes = ftype.AttributeTypes;
                    }
                    ordered.Sort((l, r) => l.Value.CompareTo(r.Value));
                    foreach (var attrSetting in ordered)
                    {
                        // Each attribute gets its own AND child under the AND root, in ascending
                        // order. Load(QuadriSelection) numbers these in the same sequence when
                        // reading them back.
                        QuadriFeatureFilter child = filter.Create(FilterElementTypes.felLogical) as QuadriFeatureFilter;
                        child.QuadriLogicalOperator = QuadriLogicalOperators.qloAnd;
                        QuadriAttributeType atype = null;
                        if (atypes != null)
                            atype = atypes.Find(attrSetting.Key);
                        QuadriFeatureComparison comparison = null;
                        if (atype != null)
                            comparison = new QuadriFeatureComparison(atype);
                        else
                        {
                            comparison = new QuadriFeatureComparison();
                            comparison.AttributeTypeId = attrSetting.Key;
                        }
                        child.Create(comparison);
                    }
				}
                else
                    featureType.SelectionMode = FeatureTypeSelectionMode.fsmFeatureType;
			}
            return selection;
		}

        /// <summary>
        /// Writes attributes and appends child elements to container without removing existing
        /// children. Booleans are written via bool.ToString as "True" or "False", which Load reads
        /// case-insensitively. FeatureNotInAssociationMode, SettingModelInfo and the
        /// locational-attribute flag are not written.
        /// </summary>
        public void Save(XmlElement container, XmlDocument doc)
		{
			container.SetAttribute("name", Name);
            container.SetAttribute("defaultFeatureInclude", DefaultFeatureInclude.ToString());
            container.SetAttribute("includeLink", IncludeLink.ToString());
            container.SetAttribute("hideHistoricalFeature", HideHistoricalFeature.ToString());
            // Writes the raw fields instead of the getters, so a false IncludeLink does not
            // overwrite the individual link choices.
            container.SetAttribute("includeLinkFrom", m_includeLinkFrom.ToString());
            container.SetAttribute("includeLinkTo", m_includeLinkTo.ToString());
            container.SetAttribute("includeLinkLength", m_includeLinkLength.ToString());
            container.SetAttribute("includeLinkLane", m_includeLinkLane.ToString());
            container.SetAttribute("includeLinkMea", m_includeLinkMea.ToString());
            container.SetAttribute("includeLinkMeaDate", m_includeLinkMeaDate.ToString());
            container.SetAttribute("includeLinkStartDate", m_includeLinkStartDate.ToString());
            container.SetAttribute("includeLinkEndDate", m_includeLinkEndDate.ToString());
            // A null set leaves the attribute out, which Load reads back as "all included". An
            // empty set is written as an empty string, which Load reads back as "none included".
            // For example, {3,5} is written as "3,5".
            if(m_includeLinkAttrs != null)
            {
                if (m_includeLinkAttrs.Count > 0)
                    container.SetAttribute("includeLinkAttrs", string.Join(",", m_includeLinkAttrs));
                else
                    container.SetAttribute("includeLinkAttrs", string.Empty);
            }
            // Only Standard is written inside ModelInfo, which matches the part that Load reads.
            if (!string.IsNullOrEmpty(ModelInfoStandard))
            {
                var modelInfoElement = doc.CreateElement("ModelInfo");
                container.AppendChild(modelInfoElement);
                var standardElement = doc.CreateElement("Standard");
                standardElement.InnerText = ModelInfoStandard;
                modelInfoElement.AppendChild(standardElement);
            }
            if (!string.IsNullOrEmpty(TaskTagInfo))
            {
                var taskTagInfoElement = doc.CreateElement("TaskTagInfo");
                taskTagInfoElement.InnerText = TaskTagInfo;
                container.AppendChild(taskTagInfoElement);
            }
			foreach (KeyValuePair<int, FeatureSettings> item in m_featureSettings)
			{
                var featureElement = doc.CreateElement("FeatureSetting");
                container.AppendChild(featureElement);
                featureElement.SetAttribute("typeId", item.Key.ToString());
                featureElement.SetAttribute("include", item.Value.IsIncluded.ToString());
                featureElement.SetAttribute("order", item.Value.Order.ToString());
                featureElement.SetAttribute("defaultAttrInclude", item.Value.DefaultAttributeInclude.ToString());

                // Included attributes are written with include "true" and their order. Excluded
                // ones are written with include "false" and no order, because Load ignores order
                // for excluded attributes.
                foreach (KeyValuePair<int, int> attrItem in item.Value.IncludedAttributeTypes)
                {
                    var attrTypeElement = doc.CreateElement("AttributeSetting");
                    featureElement.AppendChild(attrTypeElement);
                    attrTypeElement.SetAttribute("typeId", attrItem.Key.ToString());
                    attrTypeElement.SetAttribute("include", "true");
                    attrTypeElement.SetAttribute("order", attrItem.Value.ToString());
                }
                foreach (KeyValuePair<int, int> attrItem in item.Value.ExcludedAttributeTypes)
                {
                    var attrTypeElement = doc.CreateElement("AttributeSetting");
                    featureElement.AppendChild(attrTypeElement);
                    attrTypeElement.SetAttribute("typeId", attrItem.Key.ToString());
                    attrTypeElement.SetAttribute("include", "false");
                }
			}
		}
        #endregion

        /// <summary>
        /// Returns Name, which Load sets from the name attribute. GetAttribute gives an empty
        /// string when that attribute is absent.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #region Display Settings
        /// <summary>
        /// Clears the list and then adds the parsable typeId of each direct FeatureSetting child.
        /// Duplicate ids are kept, and no other attribute is read.
        /// </summary>
        public void LoadFeatureDisplaySettings(XmlElement container)
        {
            FeatureNotInAssociationMode.Clear();
            foreach (System.Xml.XmlNode child in container.ChildNodes)
            {
                var childElement = child as System.Xml.XmlElement;
                if (childElement == null || childElement.LocalName != "FeatureSetting") continue;
                int featureTypeId = 0;
                if (childElement.HasAttribute("typeId") &&
                    Int32.TryParse(childElement.GetAttribute("typeId"), out featureTypeId))
                {
                    FeatureNotInAssociationMode.Add(featureTypeId);
                }
            }
        }
        #endregion
    }
}
