using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Makes a ref link of each part of one ref link: the new link runs along the stretch of the part, with one part
    /// like it (its type, dates, measurement, lanes and attributes). The new links are connected where the parts
    /// ended: to the node the old link was connected to there (in its place), else to a new node between them.
    /// </summary>
    public class CreateRefLinkFromRefLinkPartCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly List<int> m_RefLinkPartNumbers;

        public CreateRefLinkFromRefLinkPartCommand(List<QuadriRefLinkPart> refLinkParts)
            : base(refLinkParts[0].RefLink.Model)
        {
            m_RefLinkId = refLinkParts[0].RefLink.NetElementId;
            m_RefLinkPartNumbers = refLinkParts.Select(part => part.RefLinkPartNumber).ToList();
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            double length = PlanLength(link.Points);
            // The node at each place a part ends, by the place along the old link.
            Dictionary<double, nvdb.NetElementData> nodes = new Dictionary<double, nvdb.NetElementData>();
            foreach (int number in m_RefLinkPartNumbers)
            {
                nvdb.RefLinkPartData part = link.Parts.Find(p => p.Number == number);
                double start = link.Ports.Find(p => p.Number == part.StartPort).Location;
                double end = link.Ports.Find(p => p.Number == part.EndPort).Location;
                nvdb.NetElementData newLink = new nvdb.NetElementData
                {
                    Id = project.NextNetElementId--, NetElementTypeId = link.NetElementTypeId, TopologyLevel = link.TopologyLevel,
                    StartDate = link.StartDate, EndDate = link.EndDate, IsDirty = true, Points = Stretch(link.Points, start * length, end * length)
                };
                project.NetElements.Add(newLink.Id, newLink);
                nvdb.RefLinkPartData newPart = new nvdb.RefLinkPartData
                {
                    Number = 1, TypeId = part.TypeId, StartPort = 1, EndPort = 2, StartDate = part.StartDate, EndDate = part.EndDate,
                    MeasurementMethod = part.MeasurementMethod, DateOfMeasurement = part.DateOfMeasurement, Lanes = new List<string>(part.Lanes)
                };
                foreach (KeyValuePair<int, object> attribute in part.Attributes)
                    newPart.Attributes[attribute.Key] = attribute.Value;
                newLink.Parts.Add(newPart);
                Connect(project, link, newLink, 1, start, nodes);
                Connect(project, link, newLink, 2, end, nodes);
            }
        }

        /// <summary>
        /// Gives the new link a port at its start (1) or end (2) connected to the node at that place of the old link.
        /// </summary>
        private static void Connect(nvdb.ProjectData project, nvdb.NetElementData link, nvdb.NetElementData newLink, int portNumber, double location, Dictionary<double, nvdb.NetElementData> nodes)
        {
            nvdb.NetElementData node;
            if (!nodes.TryGetValue(location, out node))
            {
                nvdb.PortData oldPort = link.Ports.FirstOrDefault(p => p.Location == location && 0 != p.ConnectedNetElementId && project.NetElements.ContainsKey(p.ConnectedNetElementId));
                if (null != oldPort)
                {
                    node = project.NetElements[oldPort.ConnectedNetElementId];
                }
                else
                {
                    node = new nvdb.NetElementData { Id = project.NextNetElementId--, NetElementTypeId = link.NetElementTypeId, IsNode = true, IsDirty = true, Points = new[] { portNumber == 1 ? newLink.Points[0] : newLink.Points[newLink.Points.Length - 1] } };
                    project.NetElements.Add(node.Id, node);
                }
                nodes[location] = node;
            }
            // The node's port to the old link there goes to the first new link; the next one gets a port of its own.
            nvdb.PortData nodePort = node.Ports.FirstOrDefault(p => p.ConnectedNetElementId == link.Id && link.Ports.Any(o => o.Number == p.ConnectedPortNumber && o.Location == location));
            if (null == nodePort)
            {
                nodePort = new nvdb.PortData { Number = node.Ports.Count == 0 ? 1 : node.Ports.Max(p => p.Number) + 1 };
                node.Ports.Add(nodePort);
            }
            nodePort.ConnectedNetElementId = newLink.Id;
            nodePort.ConnectedPortNumber = portNumber;
            node.IsDirty = true;
            newLink.Ports.Add(new nvdb.PortData { Number = portNumber, Location = portNumber == 1 ? 0.0 : 1.0, ConnectedNetElementId = node.Id, ConnectedPortNumber = nodePort.Number });
        }

        /// <summary>
        /// The points of the line from the distance <paramref name="from"/> along it in the plane to <paramref name="to"/>.
        /// </summary>
        private static double[][] Stretch(double[][] points, double from, double to)
        {
            List<double[]> stretch = new List<double[]>();
            double at = 0.0;
            for (int i = 1; i < points.Length; i++)
            {
                double dx = points[i][0] - points[i - 1][0], dy = points[i][1] - points[i - 1][1];
                double segment = System.Math.Sqrt(dx * dx + dy * dy);
                if (at + segment >= from && at <= to && segment > 0.0)
                {
                    if (stretch.Count == 0)
                        stretch.Add(PointAt(points[i - 1], points[i], (from - at) / segment));
                    stretch.Add(at + segment <= to ? points[i] : PointAt(points[i - 1], points[i], (to - at) / segment));
                }
                at += segment;
            }
            return stretch.ToArray();
        }

        private static double[] PointAt(double[] from, double[] to, double t)
        {
            t = System.Math.Max(0.0, System.Math.Min(1.0, t));
            return new[] { from[0] + t * (to[0] - from[0]), from[1] + t * (to[1] - from[1]), from[2] + t * (to[2] - from[2]) };
        }
    }
}
