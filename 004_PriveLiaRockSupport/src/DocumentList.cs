/*
 * Shows a string dictionary of documents in a PropertyGrid as one expandable row per entry, by
 * implementing ICustomTypeDescriptor. GetProperties starts from the properties TypeDescriptor
 * reports for the object, which include the NewDocument row that opens DocumentEditor. It then
 * appends one DocumentListPropertyDescriptor for each non-empty key, giving each its display path
 * and a shared attribute set. The other descriptor methods defer to TypeDescriptor with
 * noCustomTypeDesc set, so they report plain reflected metadata.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using PriveLiaClassLibrary.Source;
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DocumentList : ICustomTypeDescriptor
	{
		/// <summary>
		/// Held by reference, not copied, so entries added to the dictionary elsewhere appear the
		/// next time GetProperties runs.
		/// </summary>
		protected StringDictionary docs;
		public object owner;

		public DocumentList(StringDictionary docs, object owner) : base()
		{
			this.docs = docs;
			this.owner = owner;
		}

		
		/// <summary>
		/// RefreshProperties.All makes the grid query GetProperties again after the editor closes,
		/// which is how newly added documents get their own rows.
		/// </summary>
		[Editor(typeof(DocumentEditor), typeof(UITypeEditor))]
		[RefreshProperties(RefreshProperties.All)]
		[PropertyOrder(PropertySortOrder.eVeryVeryLast)]
		[PropertyDisplayName("strEditDocumentsLabel")]
		public object NewDocument
		{	
			// The getter only supplies the prompt text, and the setter discards any value, so this
			// row exists only to launch DocumentEditor.
			get {return Resource.strClickToAddDocuments;}
			set {}
		}

		/// <summary>
		/// ExpandableObjectConverter uses this text for the collapsed row in the grid.
		/// </summary>
		public override string ToString()
		{
			return Resource.strLocalPath;
		}

		#region ICustomTypeDescriptor Implementation

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection allProps = null;

			try
			{
				PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this);

				allProps = new PropertyDescriptorCollection(new PropertyDescriptor[]{});

				foreach (PropertyDescriptor pd in baseProps)
					allProps.Add(pd);
		
				// Three extra slots hold the category, order and viewer-editor attributes. The
				// same array is passed to every document descriptor. A null attributes argument
				// throws here, and the catch below then returns only the base properties.
				Attribute[] attr = new Attribute[attributes.Length+1+1+1];
				int i = 0;

				for (; i < attributes.Length; i++)
					attr[i] = attributes[i];

				attr[i++] = new PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey);
				attr[i++] = new PropertyOrderAttribute(PropertySortOrder.eDocumentList);
				attr[i++] = new EditorAttribute(typeof (DocumentViewer),typeof(UITypeEditor));

				string parentFolder = "";
				string path         = "";

				// The type must match exactly, so an owner of a type derived from
				// DocumentRegistration gets no parent folder.
				if (owner != null && owner.GetType().Equals(typeof(DocumentRegistration)))
					parentFolder = (owner as DocumentRegistration).DocumentFolder;

				DocumentListPropertyDescriptor prop = null;

				foreach (DictionaryEntry doc in docs)
				{
					if (null != doc.Key && ((string)doc.Key).Length > 0)
					{
						// For keys beginning with '[', the path comes from the value. For other
						// keys, the key itself is the file name.
						if (((string)doc.Key)[0] == '[')
						{
							path = (string)doc.Value;
						}
						else
						{
                            /**
                             * ULYKKE: I properties lå den lange filstien under attributten "Path",
                             *  og den er densamme for alle properties og alle nye properties lokalt.
                             *  Prefix [lokalPath] på å unngå kollisjon.
                             */
                            if ( GlobalData.GetSingleton().IsDCM )
                            {
                                path = (string)doc.Key;
                            }
                            else
                            {
                                // The folder and key are joined directly with no separator
                                // inserted.
                                path = parentFolder + (string)doc.Key;
                            }
						}
						
						// Documents in key/value pair table
						prop = new DocumentListPropertyDescriptor((string)doc.Key, path, attr);
						allProps.Add(prop);
					}
				}
			}
			catch (Exception e)
			{
                // Exceptions are discarded and whatever was collected so far is returned. The
                // result is null if the failure happened before the collection was created.
                e.GetType();
			}
			
			return allProps;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return TypeDescriptor.GetProperties(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every row, including the per-document descriptors, is read and written against this
			// DocumentList instance.
			return this;
		}
		#endregion
	}
}
