using log4net;
using System.Collections.Generic;
using Cyvovo.Core.Log;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using System;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Class that represents a validation result
	/// </summary>
	public class ValidationResult : IUserLogItem
	{
		/// <summary>
		/// Keys for the Details dictionary. DetailedText casts the value under KEY_TEXT to string
		/// and ToString casts the value under KEY_OBJECTPATH to string, so any other value type
		/// under those two keys throws InvalidCastException.
		/// </summary>
		public const string KEY_FEATURE_ID = "FeatureId";
		public const string KEY_FEATURE_TYPE_ID = "FeatureTypeId";
		public const string KEY_FEATURE_VERSION_ID = "FeatureVersionId";
		public const string KEY_NETELEMENT_ID = "NetElementId";
		public const string KEY_REFLINKPART_ID = "RefLinkPartId";
		public const string KEY_ATTRIBUTE_TYPE_ID = "AttributeTypeId";
		public const string KEY_TEXT = "Text";
		public const string KEY_OBJECTPATH = "ObjectPath";
		public const string KEY_POINT = "Point";

		private static ILog m_log = LogManager.GetLogger(typeof(ValidationResult));

		#region Fields
		/// <summary>
		/// The Novapoint Error Code
		/// </summary>
		private int m_errorCode;

		/// <summary>
		/// The error message
		/// </summary>
		private string m_messageText;

		/// <summary>
		/// The NetElement ID that this result applies to
		/// </summary>
		private int m_netElementId;

		/// <summary>
		/// The RefLinkPart ID that this result applies to
		/// </summary>
		private int m_refLinkPartId;

		/// <summary>
		/// The Feature ID that this result applies to
		/// </summary>
		private int m_featureId;

		/// <summary>
		/// The FeatureType ID that this result applies to
		/// </summary>
		private int m_featureTypeId;

		/// <summary>
		/// The AttributeType ID that this result applies to
		/// </summary>
		private int m_attributeTypeId;

		/// <summary>
		/// The message level
		/// </summary>
		private MessageLevelEnum m_messageLevel;

		/// <summary>
		/// The QuadriModel that this result applies to
		/// </summary>
		private QuadriModel m_model;

		/// <summary>
		/// Additional details regarding this result
		/// </summary>
		private Dictionary<string, object> m_details;
		#endregion

		List<object> m_labels;
		System.Action<object> m_actionObject;
		Point3D? m_point;

		/// <summary>
		/// Declared from most to least severe, from Fatal = 0 to Info = 3.
		/// </summary>
		public enum MessageLevelEnum
		{
			Fatal = 0,
			Error = 1,
			Warning = 2,
			Info = 3
		}

		/// <summary>
		/// A result for the feature <paramref name="featureId"/> of the type <paramref name="featureTypeId"/> in
		/// <paramref name="model"/>, and its attribute type <paramref name="attributeTypeId"/> (0 for none).
		/// </summary>
		internal ValidationResult(QuadriModel model, MessageLevelEnum messageLevel, int errorCode, string messageText, int featureId, int featureTypeId, int attributeTypeId)
		{
			m_model = model;
			m_messageLevel = messageLevel;
			m_errorCode = errorCode;
			m_messageText = messageText;
			m_featureId = featureId;
			m_featureTypeId = featureTypeId;
			m_attributeTypeId = attributeTypeId;
			m_details = new Dictionary<string, object>();
			m_details[KEY_FEATURE_ID] = featureId;
			m_details[KEY_FEATURE_TYPE_ID] = featureTypeId;
			if (0 != attributeTypeId)
				m_details[KEY_ATTRIBUTE_TYPE_ID] = attributeTypeId;
		}

		#region Properties
		/// <summary>
		/// (IUserLogItem) get the error code
		/// </summary>
		public virtual int ErrorCode
		{
			get
			{
				return m_errorCode;
			}
		}

		/// <summary>
		/// (IUserLogItem) get the message text
		/// </summary>
		public virtual string MessageText
		{
			get
			{
				return m_messageText;
			}
		}

		/// <summary>
		/// Get the detailed text
		/// </summary>
		public virtual string DetailedText
		{
			get
			{
				string res;
				// A missing Text entry gives an empty string, never null.
				if (Details.ContainsKey(KEY_TEXT))
					res = (string)Details[KEY_TEXT];
				else
					res = string.Empty;
				return res;
			}
		}

		/// <summary>
		/// (IUserLogItem) get the item object
		/// </summary>
		public virtual object Item
		{
			get
			{
				// The first non-zero ID decides the source: feature, then ref link part, then net
				// element. A non-zero feature ID returns Feature even when that lookup gives null,
				// and the other sources are not tried.
				if (HasFeatureInfo())
					return Feature;
				else if (HasRefLinkPartInfo())
					return RefLinkPart;
				return NetElement;
			}
		}

		/// <summary>
		/// The marker the result is shown with in the model (none unless set).
		/// </summary>
		public virtual MarkerType MarkerType { get; set; }

		public virtual Point3D? Point { get => m_point; }

		public virtual List<object> Labels
		{
			get
			{
				// Created on first access, so Labels never returns null.
				if (m_labels is null)
				{
					m_labels = new List<object>();
				}

				return m_labels;
			}
		}

		public virtual Action<object> ActionObject
		{
			get
			{
				return m_actionObject;
			}
		}

		public virtual string ActionName
		{
			get
			{
				// Always null in this class. It is virtual so a subclass can supply a name.
				return null;
			}
		}

		/// <summary>
		/// Get the QuadriFeatureItem this result applies to
		/// </summary>
		public QuadriFeatureItem Feature
		{
			get
			{
				QuadriFeatureSet quadriFeatureSet;
				QuadriFeatureQuery quadriFeatureQuery;

				// Once the model is disposed, no query runs and the result is null.
				if (!this.m_model.IsDisposed)
				{
					quadriFeatureQuery = new QuadriFeatureQuery(this.m_model.ModelId);
					quadriFeatureQuery.SelectAll = false;
					quadriFeatureQuery.SelectAllLocations = true;
					// Restricts the query to the one feature type and instance, with all of its
					// locations.
					quadriFeatureQuery.SelectedFeatureTypes.Add(this.m_featureTypeId).FeatureInstanceIDs.Add(this.m_featureId);
					quadriFeatureSet = this.m_model.Project.GetFeatures(quadriFeatureQuery, true);
					// Only an exact single match is returned. No match or several matches are
					// logged at debug level and give null.
					if (1 == quadriFeatureSet.Count)
					{
						return quadriFeatureSet.GetItem(0);
					}
					m_log.DebugFormat("Failed to get QuadriFeatureItem from ID '{0}' / type ID {1}", this.m_featureId, this.m_featureTypeId);
				}
				return null;
			}
		}

		/// <summary>
		/// Get the QuadriNetElementItem this result applies to
		/// </summary>
		public QuadriNetElementItem NetElement
		{
			get
			{
				QuadriNetElementItem quadriNetElementItem;
				QuadriNetElementQuery quadriNetElementQuery;
				List<int> v_netElementIds = new List<int>();

				if (!this.m_model.IsDisposed)
				{
					v_netElementIds.Add(this.m_netElementId);

					quadriNetElementQuery = QuadriNetElementQuery.CreateInstanceQuery(this.m_model.ModelId, v_netElementIds);
					quadriNetElementQuery.SelectNodes = false;
					// A net element that is not found gives null and is logged at debug level, not
					// thrown.
					quadriNetElementItem = this.m_model.Project.GetNetElements(quadriNetElementQuery, true).GetItemFromID(this.m_netElementId);
					if (null == quadriNetElementItem)
						m_log.DebugFormat("Failed to get QuadriNetElementItem from ID '{0}'", (object)this.m_netElementId);
					return quadriNetElementItem;
				}

				return null;
			}
		}

		/// <summary>
		/// Get the QuadriRefLinkPart this result applies to
		/// </summary>
		public QuadriRefLinkPart RefLinkPart
		{
			get
			{
				QuadriRefLink quadriRefLink = null;
				QuadriNetElementItem quadriNetElementItem;

				if (!this.m_model.IsDisposed)
				{
					quadriNetElementItem = this.NetElement;
					// The cast below depends on this type check. A zero part ID, a missing element
					// or a non-link element gives null.
					if (null != quadriNetElementItem && 0 != this.m_refLinkPartId && QuadriNetElementItemType.Link == quadriNetElementItem.NetElementType)
					{
						quadriRefLink = (QuadriRefLink)quadriNetElementItem;
						return (QuadriRefLinkPart)quadriRefLink.GetRefLinkParts().GetItemFromID(this.m_refLinkPartId);
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Get the QuadriAttributeType (may also be a QuadriSpatialAttributeType)
		/// 	this result applies to
		/// </summary>
		public QuadriAttributeType AttributeType
		{
			get
			{
				// Every call to Feature runs a new project query. AttributeType,
				// SpatialAttributeType and LocationalAttributeType each query again, and ToString
				// can query more than once.
				QuadriFeatureItem quadriFeatureType = this.Feature;
				if (null == quadriFeatureType)
				{
					return null;
				}
				return quadriFeatureType.FeatureType.AttributeTypes.Find(this.m_attributeTypeId);
			}
		}

		/// <summary>
		/// Get the QuadriSpatialAttributeType this result applies to
		/// </summary>
		public QuadriSpatialAttributeType SpatialAttributeType
		{
			get
			{
				QuadriFeatureItem quadriFeatureType = this.Feature;
				if (null == quadriFeatureType)
				{
					return null;
				}
				// Linear search by ID; the first match wins.
				for (int i = 0; i < quadriFeatureType.FeatureType.SpatialAttributeTypes.Count; i++)
				{
					QuadriSpatialAttributeType quadriSpatialAttributeType = quadriFeatureType.FeatureType.SpatialAttributeTypes[i];
					if (quadriSpatialAttributeType.Id == this.m_attributeTypeId)
					{
						return quadriSpatialAttributeType;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Get the QuadriLocationalAttributeType this result applies to
		/// </summary>
		public QuadriLocationalAttributeType LocationalAttributeType
		{
			get
			{
				QuadriFeatureItem quadriFeatureType = this.Feature;
				if (null == quadriFeatureType)
					return null;
				return quadriFeatureType.FeatureType.LocationalAttributeTypes.Find(this.m_attributeTypeId);
			}
		}

		/// <summary>
		/// Get the Details Dictionary which contain key/value pairs with specific information about this result
		/// </summary>
		public Dictionary<string, object> Details
		{
			get
			{
				return this.m_details;
			}
		}

		/// <summary>
		/// Get the MessageLevel
		/// </summary>
		public MessageLevelEnum MessageLevel
		{
			get
			{
				return this.m_messageLevel;
			}
		}
		#endregion

		string m_stringValue;
		public override string ToString()
		{
			// The text is built once and cached. Later changes to Details or the model are not
			// reflected. The result always starts with "code: message", so it is never empty and
			// is built only once.
			if (!string.IsNullOrEmpty(m_stringValue))
				return m_stringValue;

			string objectPath;
			List<string> objectIdent;
			QuadriSpatialAttributeType quadriSpatialAttributeType;
			QuadriAttributeType quadriAttributeType;
			int i, j;

			string res = string.Format("{0}: {1}", m_errorCode, m_messageText);
			objectIdent = new List<string>();
			// Feature information wins over the net element. A feature that cannot be loaded still
			// shows as "Feature (id/Ttype)", for example "Feature (42/T7)".
			if (HasFeatureInfo())
			{
				QuadriFeatureItem quadriFeatureType = this.Feature;
				if (null != quadriFeatureType)
					objectIdent.Add(quadriFeatureType.ToString());
				else
					objectIdent.Add(string.Format("Feature ({0}/T{1})", this.m_featureId, this.m_featureTypeId));
			}
			else
			{
				QuadriNetElementItem quadriNetElementItem = (QuadriNetElementItem)this.NetElement;
				if (null != quadriNetElementItem)
					objectIdent.Add(quadriNetElementItem.ToString());
			}
			// An object path, when present, is shown instead of any attribute type name.
			if (this.Details.ContainsKey(KEY_OBJECTPATH))
			{
				objectPath = (string)this.Details[KEY_OBJECTPATH];
				// Only the first bracketed part is removed, for example "Road[2].Lane" becomes
				// "Road.Lane". Without a closing bracket, everything from '[' onward is dropped,
				// so "Road[2" becomes "Road".
				i = objectPath.IndexOf('[');
				if (0 <= i)
				{
					j = objectPath.IndexOf(']', i);
					if (0 < j)
					{
						objectPath = objectPath.Remove(i, j - i + 1);
					}
					else
						objectPath = objectPath.Remove(i);
				}
				// A path that ends up empty or blank, such as "[0]", adds nothing.
				if (!string.IsNullOrWhiteSpace(objectPath))
					objectIdent.Add(objectPath);
			}
			else if (this.HasAttributeTypeInfo())
			{
				// The spatial attribute type is tried only when no plain attribute type matches
				// the ID.
				quadriAttributeType = this.AttributeType;
				if (null != quadriAttributeType)
					objectIdent.Add(quadriAttributeType.Name);
				else
				{
					quadriSpatialAttributeType = this.SpatialAttributeType;
					if (null != quadriSpatialAttributeType)
						objectIdent.Add(quadriSpatialAttributeType.Name);
				}
			}
			if (0 < objectIdent.Count)
			{
				// A period is added only if the message lacks one. For example, "12: Bad value"
				// with identifiers Road and Lane becomes "12: Bad value. Road, Lane".
				res = string.Format("{0}{1} {2}", res, res.EndsWith(".") ? "" : ".", string.Join(", ", objectIdent));
			}

			this.m_stringValue = res;

			return res;
		}

		#region Private functions
		/// <summary>
		/// Check if this result have a Feature related to it
		/// </summary>
		/// <returns>true when this result have a Feature related to it</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HasFeatureInfo()
		{
			// Every Has* check treats an ID of 0 as "not set".
			return (0 != this.m_featureId ? true : false);
		}

		/// <summary>
		/// Check if this result have a AttributeType related to it
		/// </summary>
		/// <returns>true when this result have a AttributeType related to it</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HasAttributeTypeInfo()
		{
			return (0 != this.m_attributeTypeId ? true : false);
		}

		/// <summary>
		/// Check if this result have a RefLinkPart related to it
		/// </summary>
		/// <returns>true when this result have a RefLinkPart related to it</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HasRefLinkPartInfo()
		{
			return (0 != this.m_refLinkPartId ? true : false);
		}

		/// <summary>
		/// Check if this result have a RefLink related to it
		/// </summary>
		/// <returns>true when this result have a RefLink related to it</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HasRefLinkInfo()
		{
			// Tests the net element ID, not the ref link part ID.
			return (0 != this.m_netElementId ? true : false);
		}
		#endregion
	}
}
