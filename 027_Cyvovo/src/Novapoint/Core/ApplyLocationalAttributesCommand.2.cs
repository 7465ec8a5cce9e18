#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of ApplyLocationalAttributesCommand: the reference link part it may place, and placing it.
    /// </summary>
    public partial class ApplyLocationalAttributesCommand
    {
        private QuadriRefLinkPart m_refLinkPart;

        /// <summary>
        /// Places the feature (or reference link part) on the network: a point extent at the location (a node extent
        /// when the location is a net node), a line extent
        /// from start to end, or a turn from the entry link (from start to the via node) to the exit link (from the
        /// node to end). A feature takes the first locational attribute type of its type of that kind, replacing
        /// the one it has of that type, as one undo step of the model. A command runs at most once.
        /// </summary>
        public virtual void Execute()
        {
            if (m_IsExecuted)
            {
                throw new InvalidOperationException("Execute can not be run twice");
            }

            bool undoActive = m_model.IsUndoActive();
            m_model.ActivateUndo(true);
            m_model.UndoBeginRecordChanges(GetType().Name);
            try
            {
                Apply(m_model.Project.NativeData);
            }
            finally
            {
                m_model.UndoEndRecordChanges();
                m_model.ActivateUndo(undoActive);
            }
            m_IsExecuted = true;
        }

        private void Apply(nvdb.ProjectData project)
        {
            nvdb.ExtentType kind = 1 == m_eExtentType ? nvdb.ExtentType.Point : 2 == m_eExtentType ? nvdb.ExtentType.Line : nvdb.ExtentType.Turn;
            nvdb.NetElementData at;
            if (1 == m_eExtentType && project.NetElements.TryGetValue(m_connectingRefLinkIDs[0], out at) && at.IsNode)
            {
                kind = nvdb.ExtentType.NetNode;
            }
            nvdb.LocationalAttributeData extent = new nvdb.LocationalAttributeData();
            extent.ExtentType = kind;
            extent.Direction = (int)QuadriDirection.Forward;
            double start = Convert.ToDouble(m_startPoint);
            double end = Convert.ToDouble(m_endPoint);
            if (3 == m_eExtentType)
            {
                int nodeId = m_connectingRefLinkIDs[1];
                extent.NetElementId = nodeId;
                extent.EntryNetElementId = m_connectingRefLinkIDs[0];
                double entryAtNode = LocationAtNode(project, extent.EntryNetElementId, nodeId, 1.0);
                extent.EntryStart = Math.Min(start, entryAtNode);
                extent.EntryEnd = Math.Max(start, entryAtNode);
                extent.ExitNetElementId = m_connectingRefLinkIDs[2];
                double exitAtNode = LocationAtNode(project, extent.ExitNetElementId, nodeId, 0.0);
                extent.ExitStart = Math.Min(end, exitAtNode);
                extent.ExitEnd = Math.Max(end, exitAtNode);
            }
            else
            {
                extent.NetElementId = m_connectingRefLinkIDs[0];
                extent.Start = Math.Min(start, end);
                extent.End = Math.Max(start, end);
                if (end < start)
                {
                    extent.Direction = (int)QuadriDirection.Backward;
                }
            }

            List<nvdb.LocationalAttributeData> locations;
            if (null != m_feature)
            {
                nvdb.FeatureData feature = project.Features[m_feature.FeatureId];
                nvdb.LocationalAttributeTypeData type = null;
                foreach (nvdb.LocationalAttributeTypeData candidate in project.TypeRegistry.FeatureTypes[feature.FeatureTypeId].LocationalAttributeTypes.Values)
                {
                    if (candidate.ExtentType == kind)
                    {
                        type = candidate;
                        break;
                    }
                }
                if (null == type)
                {
                    throw new InvalidOperationException(string.Format("The type of feature {0} has no locational attribute of kind {1}", feature.Id, kind));
                }
                extent.TypeId = type.Id;
                locations = feature.LocationalAttributes;
                feature.IsDirty = true;
            }
            else
            {
                locations = project.NetElements[m_refLinkPart.RefLink.NetElementId].Parts.Find(p => p.Number == m_refLinkPart.RefLinkPartNumber).LocationalAttributes;
                project.NetElements[m_refLinkPart.RefLink.NetElementId].IsDirty = true;
            }

            int index = locations.FindIndex(l => l.TypeId == extent.TypeId && l.ExtentType == kind);
            if (index < 0)
            {
                locations.Add(extent);
            }
            else
            {
                locations[index] = extent;
            }
        }

        /// <summary>
        /// Where the link <paramref name="linkId"/> meets node <paramref name="nodeId"/> (0 its start, 1 its end), by the
        /// port joined to the node; <paramref name="otherwise"/> when no port is.
        /// </summary>
        private static double LocationAtNode(nvdb.ProjectData project, int linkId, int nodeId, double otherwise)
        {
            nvdb.NetElementData link;
            if (project.NetElements.TryGetValue(linkId, out link))
            {
                nvdb.PortData port = link.Ports.Find(p => p.ConnectedNetElementId == nodeId);
                if (null != port)
                {
                    return port.Location;
                }
            }
            return otherwise;
        }
    }
}
