/*
 * Adds and removes file attachments on features. A feature qualifies when its feature type defines
 * the attachment list attribute, and each attachment is a struct entry in that list holding a blob
 * loaded from the file. CreateAttachments takes the files from Options.SelectedFiles, finds or
 * creates the list, and appends an entry for each file not already present. RemoveAttachments
 * takes its own file list, deletes matching entries and drops the list once it is empty. Entries
 * are matched by file name only, ignoring folders, and read-only features are never changed.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Core.Application;
using System.Collections.Generic;
using System.IO;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools.AttachFiles
{
    public class FileConnectorTool : ToolBase
    {
        /// <summary>
        /// Attribute type id of the attachment list, used both to test the feature type definition
        /// and to read, create or delete the list on a feature instance.
        /// </summary>
        private const int PID_ATTACHMENT_LIST = 2001148;
        private const int PID_ATTACHMENT_STRUCT = 2001147;
        /// <summary>
        /// Sub-attribute id of the blob inside each list entry; it is written when attaching and
        /// read back when matching entries by file name.
        /// </summary>
        private const int PID_ATTACHMENT_CONTENT_ATTRIBUTE = 1900051;
        private const int PID_ATTACHMENT_TYPE_ATTRIBUTE = 1900052;
        /// <summary>
        /// When null or empty, ToolID falls back to the base implementation.
        /// </summary>
        private readonly string m_ToolId;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileConnectorTool"/> class.
        /// </summary>
        public FileConnectorTool(string toolId) : base(true, new FileConnectorToolOptions())
        {
            m_ToolId = toolId;
        }

        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        public new FileConnectorToolOptions Options
        {
            get
            {
                // The constructor passes a FileConnectorToolOptions to the base class, and this
                // cast relies on base.Options still holding that type.
                return (FileConnectorToolOptions)base.Options;
            }
        }

        /// <summary>
        /// Returns at once when either argument is null or empty. For every writable feature whose
        /// type defines the list, each file name removes at most one entry, the first that matches.
        /// The list attribute itself is deleted when it ends up with no entries.
        /// </summary>
        internal void RemoveAttachments(QuadriFeatureSet featuresToRemoveFrom, List<string> filesToRemove)
        {
            if (featuresToRemoveFrom == null || featuresToRemoveFrom.Count == 0)
            {
                return;
            }

            if (filesToRemove == null || filesToRemove.Count == 0)
            {
                return;
            }


            for (int i = 0; i < featuresToRemoveFrom.Count; i++)
            {
                QuadriFeatureItem item = featuresToRemoveFrom.GetItemFromIndex(i);
                if (item.ReadOnly)
                {
                    continue;
                }

                bool foundAttribute = HasAttachmentAttribute(item);
                if (foundAttribute)
                {
                    QuadriBaseAttribute attribute;
                    bool result = item.Attributes.TryGetAttribute(PID_ATTACHMENT_LIST, out attribute);

                    // When the feature has no list instance yet, or the attribute is not a list,
                    // the cast yields null and no entry is removed.
                    QuadriListAttribute listAttribute = attribute as QuadriListAttribute;

                    if (listAttribute != null)
                    {
                        QuadriAttributeList list = listAttribute.List;
                        if (list == null)
                        {
                            continue;
                        }

                        // The inner loop stops right after a deletion, so it never walks the
                        // indexes that DeleteAttributeAt has shifted. Example: entries [a.pdf,
                        // b.pdf, a.pdf] with filesToRemove [a.pdf] delete only index 0, leaving
                        // [b.pdf, a.pdf].
                        foreach (string file in filesToRemove)
                        {
                            bool deleteSomething = false;
                            for (int j = 0; j < list.Count && !deleteSomething; j++)
                            {
                                QuadriBaseAttribute a = list.GetAttributeAt(j);
                                QuadriStructAttribute structAttr = a as QuadriStructAttribute;
                                if (StructHasMatchingAttachment(structAttr, file))
                                {
                                    structAttr = null;
                                    a = null;
                                    listAttribute.List.DeleteAttributeAt(j);
                                    deleteSomething = true;
                                }
                            }
                        }
                    }
                    // List is non-null here because a null list skipped the feature above; an
                    // emptied list is removed from the feature rather than kept with zero entries.
                    if (listAttribute != null && listAttribute.List.Count <= 0)
                    {
                        item.Attributes.DeleteAttribute(PID_ATTACHMENT_LIST);
                    }
                }
            }
        }

        /// <summary>
        /// features must not be null, since its Count is read directly. Features whose type lacks
        /// the list are passed over.
        /// </summary>
        internal void CreateAttachments(QuadriFeatureSet features)
        {
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem item = features.GetItem(i);
                if (HasAttachmentAttribute(item))
                {
                    CreateOrUpdateAttachmentList(item);
                }
            }
        }

        /// <summary>
        /// Checks the feature type definition, not the instance, so this is true even for a feature
        /// that has no list attribute yet.
        /// </summary>
        private bool HasAttachmentAttribute(QuadriFeatureItem featureItem)
        {
            return featureItem.FeatureType.AttributeTypes.Find(PID_ATTACHMENT_LIST) != null;
        }

        private void CreateOrUpdateAttachmentList(QuadriFeatureItem featureItem)
        {
            if(!featureItem.ReadOnly)
            {
                QuadriListAttribute list = CreateOrGetQuadriList(featureItem);

                // Null only when creating the list attribute returned null, because
                // CreateOrGetQuadriList uses a direct cast that throws for a non-list attribute.
                if (list == null)
                {
                    return;
                }

                CreateAttachmentStruct(list);
            }
            else
                ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Warn(string.Format("Feature {0} is Read Only!", featureItem.Name));

        }
        /// <summary>
        /// For each selected file whose name is not already in the list, asks the list for a new
        /// element and writes the file's blob into its sub-attributes. The direct cast throws if
        /// the new element is not a struct.
        /// </summary>
        private void CreateAttachmentStruct(QuadriListAttribute listAttribute)
        {
            QuadriStructAttribute structAttr = null;
            foreach (string file in Options.SelectedFiles)
            {
                if (!ListHasMatchingAttachment(listAttribute, file))
                {
                    structAttr = (QuadriStructAttribute)listAttribute.List.CreateNewAttribute();
                    if (structAttr != null && structAttr.SubAttributes != null)
                    {
                        QuadriAttributeSet attributes = structAttr.SubAttributes;
                        if (attributes != null)
                        {
                            CreateAttachmentBlobAttribute(attributes, PID_ATTACHMENT_CONTENT_ATTRIBUTE, file);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search that stops at the first struct whose blob has the same file name. Null or
        /// empty lists, and entries that are not structs, give no match.
        /// </summary>
        private bool ListHasMatchingAttachment(QuadriListAttribute listAttribute, string file)
        {
            if (listAttribute.List == null)
            {
                return false;
            }

            if (listAttribute.List.Count == 0)
            {
                return false;
            }

            bool foundMatchingAttachment = false;

            for (int i = 0; i < listAttribute.List.Count && !foundMatchingAttachment; i++)
            {
                QuadriBaseAttribute attribute = listAttribute.List.GetAttributeAt(i);
                QuadriStructAttribute structAttr = attribute as QuadriStructAttribute;
                foundMatchingAttachment = StructHasMatchingAttachment(structAttr, file);
            }

            return foundMatchingAttachment;
        }

        /// <summary>
        /// Returns the feature's existing list attribute or creates one with the same id, so
        /// repeated runs add to a single list. The direct cast throws InvalidCastException if the
        /// attribute with that id is not a list.
        /// </summary>
        private QuadriListAttribute CreateOrGetQuadriList(QuadriFeatureItem featureItem)
        {
            QuadriBaseAttribute attribute;
            if (!featureItem.Attributes.TryGetAttribute(PID_ATTACHMENT_LIST, out attribute))
            {
                attribute = featureItem.Attributes.CreateNewAttribute(PID_ATTACHMENT_LIST);
            }

            return (QuadriListAttribute)attribute;
        }

        private void SetAttachmentTypeAttrinbute(QuadriAttributeSet attributes, int attrTypeId, string type)
        {
        }

        /// <summary>
        /// If creating the blob yields null, nothing is written and the struct stays without
        /// content.
        /// </summary>
        private void CreateAttachmentBlobAttribute(QuadriAttributeSet attributes, int attrTypeId, string file)
        {
            QuadriBlobAttribute attr = (QuadriBlobAttribute)attributes.CreateNewAttribute(attrTypeId);

            if (attr == null)
            {
                return;
            }

            FileInfo fileInfo = new FileInfo(file);
            string name = fileInfo.Name;

            attr.LoadFromFile(file);
        }

        /// <summary>
        /// Two paths match when their final name parts are equal under ordinal, case-sensitive
        /// comparison. Example: C:\a\plan.pdf and D:\b\plan.pdf both reduce to plan.pdf and match,
        /// while Plan.pdf and plan.pdf do not. Null structs, structs without the blob id, non-blob
        /// values and blobs with no stored file name never match.
        /// </summary>
        private bool StructHasMatchingAttachment(QuadriStructAttribute structAttr, string file)
        {
            if (structAttr == null)
            {
                return false;
            }

            int blobAttributeId = PID_ATTACHMENT_CONTENT_ATTRIBUTE;
            if (!structAttr.SubAttributes.ContainsAttribute(blobAttributeId))
            {
                return false;
            }

            QuadriBaseAttribute a = structAttr.SubAttributes.GetAttribute(blobAttributeId);
            QuadriBlobAttribute blobAttribute = a as QuadriBlobAttribute;

            if (blobAttribute == null)
            {
                return false;
            }

            string fileName = blobAttribute.GetBlobFilename();
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            FileInfo fileInfo = new FileInfo(fileName);
            FileInfo currentFileInfo = new FileInfo(file);

            return fileInfo.Name == currentFileInfo.Name;
        }

        /// <summary>
        /// Returns the ID to be used by tool manager.
        /// Derived classes may implement this in order to differentiate between several different tools of the same type, 
        /// The value must be as unique as possible, since in worst case the IDs may clash (minimum clash risk can be obtained by using the db-guid though).
        /// ToolManager ignores any additional instances, where ToolID already exists.
        /// Use IDFormatter.FormatToUriString() for generating the unique part of the ID!
        /// </summary>
        public override string ToolID
        {
            get
            {
                // Only null or empty counts as unset; any other string, including whitespace,
                // becomes the tool id.
                if(!string.IsNullOrEmpty(m_ToolId))

                {
                    return m_ToolId;
                }
                return base.ToolID;
            }
        }
    }
}
