using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Gives a new ref link (handed on in a future) its line and a part along all of it: the part is of the first
    /// ref link part type of the kind asked for, valid from the date, measured by the quality method, with the lane
    /// given; the new part is handed on in a future.
    /// </summary>
    public class AddRefLinkPartCommand : TopologyNetworkCommand
    {
        private readonly Future<QuadriNetElementItem> m_RefLink;
        private readonly QuadriRefLinkPartType m_RefLinkPartType;
        private readonly LineString3D m_Line;
        private readonly QuadriDateTime m_StartDate;
        private readonly int m_QualityMethod;
        private readonly Future<QuadriRefLinkPart> m_RefLinkPart;
        private readonly string m_Lane;

        public AddRefLinkPartCommand(Future<QuadriNetElementItem> refLink, QuadriRefLinkPartType refLinkPartType, LineString3D line, QuadriDateTime startDate,
            int geometryObjectType, int qualityMethod, double qualityAccuracy, Future<QuadriRefLinkPart> refLinkPart, string lane = null)
        {
            if (null == line || line.Count < 2)
            {
                throw new ArgumentException("A reference link needs a line of two points or more", "line");
            }
            m_RefLink = refLink;
            m_RefLinkPartType = refLinkPartType;
            m_Line = line;
            m_StartDate = startDate;
            m_QualityMethod = qualityMethod;
            m_RefLinkPart = refLinkPart;
            m_Lane = lane;
        }

        protected override QuadriModel Model
        {
            get { return m_RefLink.Value.Model; }
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            QuadriRefLink refLink = (QuadriRefLink)m_RefLink.Value;
            nvdb.NetElementData link = project.NetElements[refLink.NetElementId];
            link.Points = m_Line.Select(point => new[] { point.X, point.Y, point.Z }).ToArray();
            link.Ports.Add(new nvdb.PortData { Number = 1, Location = 0.0 });
            link.Ports.Add(new nvdb.PortData { Number = 2, Location = 1.0 });
            nvdb.RefLinkPartTypeData partType = project.TypeRegistry.RefLinkPartTypes.Values.FirstOrDefault(type => type.PartKind == (int)m_RefLinkPartType)
                ?? project.TypeRegistry.RefLinkPartTypes.Values.FirstOrDefault();
            nvdb.RefLinkPartData part = new nvdb.RefLinkPartData { Number = 1, TypeId = null == partType ? 0 : partType.Id, StartPort = 1, EndPort = 2, MeasurementMethod = m_QualityMethod };
            if (m_StartDate.DateTime != DateTime.MinValue)
                part.StartDate = m_StartDate.DateTime;
            if (!string.IsNullOrEmpty(m_Lane))
                part.Lanes = new List<string> { m_Lane };
            link.Parts.Add(part);
            link.IsDirty = true;
            m_RefLinkPart.Value = refLink.GetRefLinkParts().GetItemFromID(part.Number);
        }
    }
}
