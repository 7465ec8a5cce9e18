#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriRefLink: a part's stretch of the link given new points.
    /// </summary>
    public partial class QuadriRefLink
    {
        /// <summary>
        /// Replaces the stretch of the link that the part <paramref name="refLinkPartNumber"/> runs along (between
        /// its ports) with <paramref name="newPoints"/> (x, y, z). The ports before and after the stretch keep their
        /// distance from the start of the link and from its end; those inside it keep their share of the stretch.
        /// </summary>
        internal void ReplacePartPoints(int refLinkPartNumber, double[][] newPoints)
        {
            nvdb.NetElementData link = NativeNetElement;
            nvdb.RefLinkPartData part = GetNativePart(refLinkPartNumber);
            double from = Math.Min(PortLocation(link, part.StartPort), PortLocation(link, part.EndPort));
            double to = Math.Max(PortLocation(link, part.StartPort), PortLocation(link, part.EndPort));

            double length = Length2D;
            List<double[]> before = GetPoints(0.0, from);
            List<double[]> after = GetPoints(to, 1.0);
            List<double[]> points = new List<double[]>(before.GetRange(0, Math.Max(0, before.Count - 1)));
            points.AddRange(newPoints);
            if (after.Count > 1)
            {
                points.AddRange(after.GetRange(1, after.Count - 1));
            }

            double beforeLength = from * length;
            double partLength = (to - from) * length;
            double newLength = PlaneLength(newPoints);
            double total = beforeLength + newLength + (1.0 - to) * length;
            foreach (nvdb.PortData port in link.Ports)
            {
                double at = port.Location * length;
                double newAt;
                if (port.Location <= from)
                {
                    newAt = at;
                }
                else if (port.Location >= to)
                {
                    newAt = at - to * length + beforeLength + newLength;
                }
                else
                {
                    newAt = beforeLength + (partLength > 0.0 ? (at - beforeLength) / partLength * newLength : 0.0);
                }
                port.Location = total > 0.0 ? Math.Min(1.0, Math.Max(0.0, newAt / total)) : port.Location;
            }

            link.Points = points.ToArray();
            MarkChanged();
        }

        private static double PortLocation(nvdb.NetElementData link, int portNumber)
        {
            nvdb.PortData port = link.Ports.Find(p => p.Number == portNumber);
            if (null == port)
            {
                throw new InvalidOperationException(string.Format("Port {0} is not in reference link {1}", portNumber, link.Id));
            }
            return port.Location;
        }

        /// <summary>The length in the plane of a line of points (x, y, ...).</summary>
        private static double PlaneLength(double[][] points)
        {
            double length = 0.0;
            for (int i = 1; i < points.Length; i++)
            {
                double dx = points[i][0] - points[i - 1][0];
                double dy = points[i][1] - points[i - 1][1];
                length += Math.Sqrt(dx * dx + dy * dy);
            }
            return length;
        }
    }
}
