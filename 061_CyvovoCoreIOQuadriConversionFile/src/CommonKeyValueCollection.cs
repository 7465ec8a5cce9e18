/*
 * Wraps one element that relates parent attributes to child attributes, plus two lists read from
 * its direct children. Name elements become KeyValueInfo objects and NameWithValue elements become
 * KeyWithValueInfo objects. Every integer id reads back as 0 when absent. The three child-side ids
 * and parentTypeID are removed rather than written when set to 0.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for CommonKeyValue.
	/// </summary>
	public class CommonKeyValue : XmlEntry
	{
		public CommonKeyValue(XmlElement xmlNode) : base(xmlNode)
		{
		}

		public int ParentAttributeListId
		{
            // Absent or blank text reads as 0, and other text goes to int.Parse, which throws on
            // non-numeric values. The other string-parsing getters here follow the same rule.
            get { string str = Xml.GetAttribute("parentAttributeListId"); if (string.IsNullOrWhiteSpace(str)) return 0; return int.Parse(str); } 
			set{Xml.SetAttribute("parentAttributeListId",value.ToString());}
		}
		public int ParentNameAttributeId
		{
			get{string str =Xml.GetAttribute("parentNameAttributeId"); if(string.IsNullOrWhiteSpace(str))return 0; return int.Parse(str);} 
			set{Xml.SetAttribute("parentNameAttributeId",value.ToString());}
		}
		
		public int ParentValueAttributeId
		{
			get{string str =Xml.GetAttribute("parentValueAttributeId"); if(string.IsNullOrWhiteSpace(str))return 0; return int.Parse(str);} 
			set{Xml.SetAttribute("parentValueAttributeId",value.ToString());}
		}
        public int ParenTypeID
        {
            // Read with 0 as the fallback, and the setter removes the attribute for 0, so writing
            // 0 still reads back as 0.
            get { return XmlUtilities.getAttribute(Xml, "parentTypeID", 0); }
            set
            {
                if (value == 0)
                    Xml.RemoveAttribute("parentTypeID");
                else
                    Xml.SetAttribute("parentTypeID", value.ToString());
            }
        }
		public int ChildAttributeListId
		{
			get{string str =Xml.GetAttribute("childAttributeListId"); if(string.IsNullOrWhiteSpace(str))return 0; return int.Parse(str);} 
			set
			{
				if (value != 0)
					Xml.SetAttribute("childAttributeListId",value.ToString());
				else
					Xml.RemoveAttribute("childAttributeListId");
			}
		}
		
		public int ChildNameAttributeId
		{
            get { string str = Xml.GetAttribute("childNameAttributeId"); if (string.IsNullOrWhiteSpace(str)) return 0; return int.Parse(str); }
			set
			{
				if (value != 0)
					Xml.SetAttribute("childNameAttributeId",value.ToString());
				else
					Xml.RemoveAttribute("childNameAttributeId");
			}
		}

		public int ChildValueAttributeId
		{
            get { string str = Xml.GetAttribute("childValueAttributeId"); if (string.IsNullOrWhiteSpace(str)) return 0; return int.Parse(str); } 
			set
			{
				if (value != 0)
					Xml.SetAttribute("childValueAttributeId",value.ToString());
				else
					Xml.RemoveAttribute("childValueAttributeId");
			}
		}

		public KeyWithValueInfo[] NameWithValues
		{
			get
			{
				// Only direct NameWithValue children that contain a SourceFeatureAttributeTypeId
				// child are taken, in document order; any other is skipped silently. MappingTable
				// stays null when there is no MappingValues child, and a missing name or
				// convertedFormat becomes an empty string.
				List<KeyWithValueInfo> values = new List<KeyWithValueInfo>();
				for(XmlNode child = Xml.FirstChild;
					child != null;
					child = child.NextSibling)
				{
					if (child.Name == "NameWithValue")
					{
						if ( XmlUtilities.hasChild(child, "SourceFeatureAttributeTypeId"))
						{
							MappingValueTable mappingTable = null;
							if (XmlUtilities.hasChild(child, "MappingValues"))
							{
								mappingTable = new MappingValueTable(XmlUtilities.getChildWithoutCreated(child, "MappingValues"));
							}
							values.Add(new KeyWithValueInfo
								(XmlUtilities.getAttribute(child, "name", string.Empty)
								,XmlUtilities.getAttribute(child, "isValueInDes", false)
								,new SourceFeatureAttributeTypeId(XmlUtilities.getChildWithoutCreated(child, "SourceFeatureAttributeTypeId"))
								,mappingTable
								,XmlUtilities.getAttribute(child, "convertedFormat", string.Empty)
								));
						}
					}
				}
				// An empty result comes back as null rather than an empty array, so callers must
				// check for null; Names does the same.
				if (values.Count > 0)
					return values.ToArray();
				return null;
			}
		}

		public KeyValueInfo[] Names
		{
			get
			{
				List<KeyValueInfo> values = new List<KeyValueInfo>();
				for(XmlNode child = Xml.FirstChild;
					child != null;
					child = child.NextSibling)
				{
					if (child.Name == "Name")
					{
						// The Name text becomes the key. force defaults to false and alias to null
						// when absent.
						bool force = XmlUtilities.getAttribute(child, "force", false);
						string alias = XmlUtilities.getAttribute(child, "alias", null);
						values.Add(new KeyValueInfo(child.InnerText, alias, force));
					}
				}
				if (values.Count > 0)
					return values.ToArray();
				return null;
			}
			set
			{
				XmlNodeList oldList = Xml.GetElementsByTagName("Name");
				int oldCount = oldList.Count;
				int newLen = (value == null) ? 0 : value.Length;
				// index is the overlap of the old and new lengths. With 3 existing Name elements
				// and 1 new value, index is 1: the first element is rewritten, none are added, and
				// elements 2 and 1 are removed.
				int index = System.Math.Min(oldCount, newLen);
				for(int i = 0; i < index; ++i)
				{
					KeyValueInfo valueI = value[i];
					XmlElement xmlEl = (XmlElement)oldList[i];
					xmlEl.InnerText = valueI.Name;
					// force is written only when true and alias only when non-empty, so false and
					// empty values leave no attribute. The append loop below applies the same
					// rule.
					if (valueI.Force)
						xmlEl.SetAttribute("force", "true");
					else
						xmlEl.RemoveAttribute("force");
					if (string.IsNullOrEmpty(valueI.Alias))
						xmlEl.RemoveAttribute("alias");
					else
						xmlEl.SetAttribute("alias", valueI.Alias);
				}
				for(int i = index; i < newLen; ++i)
				{
					KeyValueInfo valueI = value[i];
					XmlElement xmlEl = Xml.OwnerDocument.CreateElement("Name");
					xmlEl.InnerText = valueI.Name;
					if (valueI.Force)
						xmlEl.SetAttribute("force", "true");
					else
						xmlEl.RemoveAttribute("force");
					if (string.IsNullOrEmpty(valueI.Alias))
						xmlEl.RemoveAttribute("alias");
					else
						xmlEl.SetAttribute("alias", valueI.Alias);
					this.Xml.AppendChild(xmlEl);
				}
				// Removal runs from the last index down, because the list from
				// GetElementsByTagName is live and removing upward would shift later nodes onto
				// indices already passed. A null value gives newLen 0, so every old Name is
				// removed.
				for(int i = oldCount - 1; i >= index; --i)
					this.Xml.RemoveChild(oldList[i]);
			}
		}
	}

	/// <summary>
	/// Plain holder for one Name entry: its text, an optional alias and the force flag, as read and
	/// written by CommonKeyValue.Names.
	/// </summary>
	public class KeyValueInfo
	{
		public string Name;
		public bool Force = false;
		public string Alias = null;

		public KeyValueInfo(string name, string alias, bool force)
		{
			this.Name = name;
			this.Alias= alias;
			this.Force =force;
		}
	}

	/// <summary>
	/// Plain holder for one NameWithValue entry. MappingTable is null when the entry has no
	/// MappingValues child.
	/// </summary>
	public class KeyWithValueInfo
	{
		public string Name;
		public SourceFeatureAttributeTypeId Path;
		public MappingValueTable MappingTable;
		public string ConvertedFormat;
		public bool IsValueInDes = false;

		public KeyWithValueInfo(string name, bool isValueInDes, SourceFeatureAttributeTypeId path, MappingValueTable mappingTable, string convertedFormat)
		{
			this.Name = name;
			this.IsValueInDes = isValueInDes;
			this.Path = path;
			this.MappingTable = mappingTable;
			this.ConvertedFormat = convertedFormat;
		}
	}
}
