/*
 * Builds a layer name for an object by joining an ordered list of parts, each taken from a
 * feature's type name, its object name or an attribute value. CustomLayerTable defines the
 * contract. CustomLayerTableByFeature keeps the list of LayerItem parts and walks it in order in
 * GetLayerName. It stores the list as a compact XML string, and on load the name of each child
 * element chooses which part subclass is created. Every part writes and reads its optional prefix
 * and postfix through the shared SaveBase and LoadBase helpers.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.PresentAs {
	public abstract class CustomLayerTable {
		public abstract string GetLayerName(IObjectItem item);
		public abstract string Serialize();
		public abstract void Deserialize(string stream);
		public abstract void Clear();
		public abstract bool IsEmpty { get; }
	}

	public class CustomLayerTableByFeature : CustomLayerTable {
		/// <summary>
		/// May be null. IsEmpty, Serialize and Clear treat null the same as an empty list.
		/// </summary>
		protected List<LayerItem> m_items;

		public List<LayerItem> Items {
			get { return m_items; }
			set { m_items = value; }
		}

		public override bool IsEmpty {
			get { return m_items == null || m_items.Count == 0; }
		}

		/// <summary>
		/// Returns null when there are no parts. Otherwise it appends prefix, part text and postfix
		/// for each part in list order. A part that yields null adds nothing, but its prefix and
		/// postfix are still added. For example, a type-name part with postfix "_" and a name part
		/// give "Road_Main" for type "Road" and name "Main".
		/// </summary>
		public override string GetLayerName(IObjectItem features) {
			if (IsEmpty) {
				return null;
			}
			System.Text.StringBuilder name = new System.Text.StringBuilder();
			foreach (LayerItem layerItem in m_items) {
				if (!string.IsNullOrEmpty(layerItem.Prefix)) {
					name.Append(layerItem.Prefix);
				}
				name.Append(layerItem.GetName(features));
				if (!string.IsNullOrEmpty(layerItem.Postfix)) {
					name.Append(layerItem.Postfix);
				}
			}
			return name.ToString();
		}

		/// <summary>
		/// An empty table gives null rather than an empty Items element. The XML is written without
		/// indentation to keep the stored string compact.
		/// </summary>
		public override string Serialize() {
			if (m_items == null || m_items.Count == 0) {
				return null;
			}
			XmlDocument document = new XmlDocument();
			document.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Items/>");
			XmlElement root = document.DocumentElement;
			foreach (LayerItem layerItem in m_items) {
				layerItem.Serialize(root);
			}
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = false;
			StringWriter stringWriter = new StringWriter();
			XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings);
			document.Save(xmlWriter);
			xmlWriter.Close();
			stringWriter.Flush();
			return stringWriter.ToString();
		}

		/// <summary>
		/// Existing parts are cleared before parsing, so earlier content is lost even if the input
		/// is bad. A null or malformed string is caught and logged, not thrown, and any parts added
		/// before the failure stay in the list. With XmlResolver set to null, external resources
		/// are not fetched while loading.
		/// </summary>
		public override void Deserialize(string stream) {
			try {
				if (m_items != null) {
					m_items.Clear();
				} else {
					m_items = new List<LayerItem>();
				}
				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				document.LoadXml(stream);
				XmlElement root = document.DocumentElement;
				if (root == null) {
					return;
				}
				foreach (XmlNode node in root.ChildNodes) {
					XmlElement element = node as XmlElement;
					if (element == null) {
						continue;
					}
					LayerItem layerItem = null;
					// These element names must match the ones each subclass writes in Serialize.
					// Elements with other names are skipped.
					if (element.Name == "FeatureTypeName") {
						// Created with null arguments because Deserialize fills in the real values
						// just below.
						layerItem = new FeatureTypeNameItem(null, null);
					} else if (element.Name == "FeatureName") {
						layerItem = new FeatureNameItem(null, null);
					} else if (element.Name == "FeatureAttribute") {
						layerItem = new FeatureAttributeItem(null, null, null);
					}
					if (layerItem != null) {
						layerItem.Deserialize(element);
						m_items.Add(layerItem);
					}
				}
			} catch (Exception ex) {
				ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
				log.Error(ex.Message, ex);
			}
		}

		public override void Clear() {
			if (m_items != null) {
				m_items.Clear();
			}
		}

		public abstract class LayerItem {
			public string Prefix;
			public string Postfix;

			public LayerItem(string prefix, string postfix) {
				Prefix = prefix;
				Postfix = postfix;
			}

			public abstract LayerItemType Type { get; }
			public abstract string GetName(IObjectItem item);
			public abstract void Serialize(XmlElement parent);
			public abstract void Deserialize(XmlElement item);

			/// <summary>
			/// Only FeatureAttributeItem overrides this. It reports invalid when it has no
			/// attribute path.
			/// </summary>
			public virtual bool IsInvalid {
				get { return false; }
			}

			protected void SaveBase(XmlElement item) {
				if (!string.IsNullOrEmpty(Prefix)) {
					item.SetAttribute("prefix", Prefix);
				}
				if (!string.IsNullOrEmpty(Postfix)) {
					item.SetAttribute("postfix", Postfix);
				}
			}

			protected void LoadBase(XmlElement item) {
				// SaveBase never writes empty values, so after a round trip an empty prefix or
				// postfix becomes null. Both add nothing to the name.
				Prefix = item.HasAttribute("prefix") ? item.GetAttribute("prefix") : null;
				Postfix = item.HasAttribute("postfix") ? item.GetAttribute("postfix") : null;
			}
		}

		public class FeatureTypeNameItem : LayerItem {
			public FeatureTypeNameItem(string prefix, string postfix)
				: base(prefix, postfix) {
			}

			public override LayerItemType Type {
				get { return LayerItemType.FeatureTypeName; }
			}

			public override string GetName(IObjectItem item) {
				QuadriFeatureItem feature = item as QuadriFeatureItem;
				if (feature != null) {
					return feature.FeatureTypeName;
				}
				return null;
			}

			public override void Serialize(XmlElement parent) {
				XmlElement element = parent.OwnerDocument.CreateElement("FeatureTypeName");
				parent.AppendChild(element);
				SaveBase(element);
			}

			public override void Deserialize(XmlElement item) {
				LoadBase(item);
			}
		}

		public class FeatureNameItem : LayerItem {
			public FeatureNameItem(string prefix, string postfix)
				: base(prefix, postfix) {
			}

			public override LayerItemType Type {
				get { return LayerItemType.FeatureName; }
			}

			public override string GetName(IObjectItem item) {
				QuadriFeatureItem feature = item as QuadriFeatureItem;
				if (feature != null) {
					// Depends on ApplicationBase.Instance and its ObjectInfoProvider being set up
					// before names are built.
					return ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(feature);
				}
				return null;
			}

			public override void Serialize(XmlElement parent) {
				XmlElement element = parent.OwnerDocument.CreateElement("FeatureName");
				parent.AppendChild(element);
				SaveBase(element);
			}

			public override void Deserialize(XmlElement item) {
				LoadBase(item);
			}
		}

		public class FeatureAttributeItem : LayerItem {
			/// <summary>
			/// A path, not a list of choices. The first id is looked up on the feature's
			/// attributes, and each later id is looked up in the sub-attributes of the previous
			/// struct attribute.
			/// </summary>
			public int[] AttributeTypeIds;

			public FeatureAttributeItem(int[] attributeTypeIds, string prefix, string postfix)
				: base(prefix, postfix) {
				AttributeTypeIds = attributeTypeIds;
			}

			public override LayerItemType Type {
				get { return LayerItemType.FeatureAttribute; }
			}

			public override bool IsInvalid {
				get { return AttributeTypeIds == null || AttributeTypeIds.Length == 0; }
			}

			public override void Serialize(XmlElement parent) {
				XmlElement element = parent.OwnerDocument.CreateElement("FeatureAttribute");
				parent.AppendChild(element);
				SaveBase(element);
				if (AttributeTypeIds != null && AttributeTypeIds.Length > 0) {
					// For example, ids {12, 7} are stored as "12;7".
					element.SetAttribute("aTypeIds", string.Join(";", AttributeTypeIds));
				}
			}

			public override void Deserialize(XmlElement item) {
				LoadBase(item);
				string typeIds = item.GetAttribute("aTypeIds");
				AttributeTypeIds = null;
				if (!string.IsNullOrWhiteSpace(typeIds)) {
					// Empty segments are dropped, so "12;;7" gives {12, 7}. A segment that is not
					// an integer becomes 0, so "12;x" gives {12, 0}.
					string[] parts = typeIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					AttributeTypeIds = new int[parts.Length];
					for (int i = 0; i < parts.Length; i++) {
						if (!int.TryParse(parts[i], out AttributeTypeIds[i])) {
							AttributeTypeIds[i] = 0;
						}
					}
				}
			}

			/// <summary>
			/// Returns null if the path is empty, the item is not a feature, or any step is
			/// missing. A non-struct attribute in the middle of the path sets the next lookup set
			/// to null, which fails the next step. Only the last attribute may be a non-struct. For
			/// example, with {12, 7}, attribute 12 must be a struct, and the value of its
			/// sub-attribute 7 is turned into text with ToString.
			/// </summary>
			public override string GetName(IObjectItem item) {
				if (AttributeTypeIds == null || AttributeTypeIds.Length == 0) {
					return null;
				}
				QuadriFeatureItem feature = item as QuadriFeatureItem;
				if (feature == null) {
					return null;
				}
				QuadriAttributeSet attributes = feature.Attributes;
				QuadriBaseAttribute attribute = null;
				foreach (int typeId in AttributeTypeIds) {
					if (attributes == null || !attributes.TryGetAttribute(typeId, out attribute)) {
						return null;
					}
					QuadriStructAttribute structAttribute = attribute as QuadriStructAttribute;
					attributes = structAttribute != null ? structAttribute.SubAttributes : null;
				}
				object value = attribute.GetValue();
				if (value != null) {
					return value.ToString();
				}
				return null;
			}
		}

		/// <summary>
		/// Each value matches the XML element name its part writes.
		/// </summary>
		public enum LayerItemType {
			FeatureTypeName = 0,
			FeatureName = 1,
			FeatureAttribute = 2,
		}
	}
}

#pragma warning restore 1591
