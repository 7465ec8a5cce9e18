/*
 * Adds display, hierarchy and deletion logic to a reference link in the net element model. Links
 * at topology level 0 are top level, and higher levels are detailed links that sit on top-level
 * links through line extent attributes of their ref link parts. GetParents follows those
 * attributes upward, and GetDetailedNetElements inverts this by asking every ref link in the
 * project for its parents. ToString prefers a name built from the link's alignment reference
 * feature and otherwise uses a resource text plus the id.
 */
using log4net;
using nvdb;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriRefLink : QuadriNetElementItem, Cyvovo.Core.Model.IDeletableObject
    {
        /// <inheritdoc />
        public override string ToString()
        {
            string str;

            // Disposed and removed links are checked first, so no further lookups run on them; for
            // example, a removed link with id 7 gives "7 (Removed)".
            if (IsDisposed())
            {
                return string.Concat(NetElementId.ToString(), " (Disposed)");
            }
            else if (!IsAlive)
            {
                return string.Concat(NetElementId.ToString(), " (Removed)");
            }

            str = GetLinearElementName();
            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }

            // With no alignment name, a top-level link with id 42 shows as the "Link" resource
            // text followed by " (42)".
            if (TopologyLevel > 0)
            {
                str = ResourceManager.GetString("DetailedLink");
            }
            else
            {
                str = ResourceManager.GetString("Link");
            }

            return string.Format("{0} ({1})", str, NetElementId);
        }

        /// <summary>
        /// Retrieves the top level reference links that this detailed link is located on.
        /// </summary>
        public QuadriNetElementSet GetParents()
        {
            // Top-level links return null rather than an empty set, so callers must check for
            // null.
            if (TopologyLevel == 0)
            {
                return null;
            }

            QuadriNetElementSet parents = Project.GetEmptyNetElementSet();
            QuadriRefLinkPartSet refLinkParts = GetRefLinkParts();
            if (refLinkParts != null)
            {
                for (int i = 0; i < refLinkParts.Count; i++)
                {
                    QuadriLocationalAttributeSet lAttributes = refLinkParts.GetItem(i).LocationalAttributes;
                    if (lAttributes != null)
                    {
                        for (int j = 0; j < lAttributes.Count; j++)
                        {
                            // Locational attributes that are not line extent attributes are
                            // skipped, and a top-level link that several parts or attributes point
                            // to is passed to AddItem once per reference.
                            QuadriLineExtentAttribute lea = lAttributes.GetLocationalAttributeAt(j) as QuadriLineExtentAttribute;
                            if (lea != null)
                            {
                                QuadriRefLink rl = lea.RefLink;
                                if (rl != null && rl.TopologyLevel == 0)
                                {
                                    parents.AddItem(rl);
                                }
                            }
                        }
                    }
                }
            }
            return parents;
        }

        /// <summary>
        /// Retrieves the detailed links located on this link: those that have it among their parents.
        /// </summary>
        public QuadriNetElementSet GetDetailedNetElements()
        {
            QuadriNetElementSet detailed = Project.GetEmptyNetElementSet();
            // Scans every net element in the project and calls GetParents on each ref link, so the
            // cost grows with the whole network rather than with this link.
            QuadriNetElementSet netElements = Project.GetCompleteNetElementSet();
            for (int i = 0; i < netElements.Count; i++)
            {
                QuadriNetElementSet parents = netElements.GetItem(i) is QuadriRefLink refLink ? refLink.GetParents() : null;
                // Elements that are not ref links, and top-level links, yield null parents, which
                // the loop condition skips; the break adds each detailed link at most once.
                for (int j = 0; null != parents && j < parents.Count; j++)
                {
                    if (parents.GetItem(j).NetElementId == NetElementId)
                    {
                        detailed.AddItem(netElements.GetItem(i));
                        break;
                    }
                }
            }
            return detailed;
        }

        /// <returns>Can return <code>false</code> although this object could be deleted.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override bool CanBeDeleted()
        {
            if (!base.CanBeDeleted())
            {
                return false;
            }

            // For NVDB models a link is deletable only when no features at all are attached, and
            // the feature set is disposed after counting.
            if (Model.IsFromNVDB())
            {
                using (QuadriFeatureSet allFeatures = GetAllFeatures())
                {
                    int count = allFeatures.Count;
                    return 0 == count;
                }
            }
            QuadriFeatureSet features = GetAllFeatures();
            // Otherwise any read-only attached feature blocks deletion, and a link with only
            // writable features is deletable unless AnyConnectedNodeOutside reports a connected
            // node.
            for (int i = 0; i < features.Count; i++)
            {
                if (features.GetItem(i).ReadOnly)
                {
                    return false;
                }
            }
            // No read-only features attached, check for connected nodes
            if (!AnyConnectedNodeOutside())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The constructors only forward to the net element base.
        /// </summary>
        internal QuadriRefLink(QuadriNetElementSet quadriNetElementSet) : base(quadriNetElementSet)
        {
        }

        internal QuadriRefLink(QuadriModel quadriModel, QuadriProjectBase project, int netElementId, [MarshalAs(UnmanagedType.U1)] bool isDeleted) : base(quadriModel, project, netElementId, isDeleted)
        {
        }

        internal QuadriRefLink(QuadriModel quadriModel, QuadriProjectBase project, int netElementId) : base(quadriModel, project, netElementId)
        {
        }

        /// <summary>
        /// Disconnect all features from this refLink
        /// </summary>
        private void DisconnectFeatures()
        {
            QuadriFeatureSet features = GetAllFeatures();
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem f = features.GetItem(i);
                DisconnectFeature(f);
            }
        }

        /// <summary>
        /// Disconnects this refLink from a feature
        /// </summary>
        /// <param name="feature"></param>
        private void DisconnectFeature(QuadriFeatureItem feature)
        {
            // need to use query to be able to remove the correct relation
            List<QuadriNetElementItem> net = new List<QuadriNetElementItem>();
            // A one-element instance query on this link lets the feature drop only the locational
            // attributes on this link, leaving those on other net elements.
            net.Add(this);
            QuadriNetElementQuery netQuery = QuadriNetElementQuery.CreateInstanceQuery(net);
            feature.RemoveLocationalAttributesFromNetElementQuery(netQuery);
        }

        private string GetLinearElementName()
        {
            // Returns null when no alignment can be built for this link, or when its reference
            // feature is missing or no longer alive.
            QuadriAlignment alignment = QuadriAlignment.Create(this);
            if (null == alignment)
            {
                return null;
            }

            string dominantSystem;
            QuadriBaseAttribute ba = null;

            QuadriFeatureItem referenceFeature = alignment.ReferenceFeature;
            if (null != referenceFeature && referenceFeature.IsAlive)
            {
                QuadriAttributeTypeSet attributeTypes = alignment.ReferenceFeature.FeatureType.AttributeTypes;
                for (int i = 0; i < attributeTypes.Count; i++)
                {
                    QuadriAttributeType attrType = attributeTypes[i];

                    // Looks through the reference feature's attribute types for one named exactly
                    // "dominantSystem"; other names and nameless types are skipped.
                    if (attrType.Name == null || attrType.Name.CompareTo("dominantSystem") != 0)
                    {
                        continue;
                    }

                    ba = null; // Have to reset this, will get bogus result the second time around
                    referenceFeature.Attributes.TryGetAttribute(attrType.Id, out ba);

                    if (ba != null && ba.GetValue() != null)
                    {
                        dominantSystem = ba.GetValue().ToString();

                        if (dominantSystem != null && dominantSystem.Length > 0) // Could be null or empty
                        {
                            // A non-empty value is put in front of the feature name; for example,
                            // value "A" and name "100" give "A_100". The first matching attribute
                            // type with a value wins.
                            return dominantSystem + "_" + alignment.ReferenceFeature.Name;
                        }
                    }
                }

                // Without a usable dominantSystem value, the bare reference feature name is used.
                return alignment.ReferenceFeature.Name;
            }

            return null;
        }
    }
}
