using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Interaction;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Base of the commands that edit the road network of one model: the model's content before the edit is kept as
    /// one undo step, which <see cref="Undo"/> puts back; an edit that fails is taken back at once.
    /// </summary>
    public abstract class TopologyNetworkCommand : ICommand
    {
        private readonly QuadriModel m_Model;
        private bool m_IsExecuted;

        protected TopologyNetworkCommand(QuadriModel model)
        {
            if (null == model)
            {
                throw new ArgumentNullException("model");
            }
            m_Model = model;
        }

        /// <summary>
        /// A command whose model is known only when it runs (from what an earlier command of its step made).
        /// </summary>
        protected TopologyNetworkCommand()
        {
        }

        /// <summary>
        /// The model the command edits.
        /// </summary>
        protected virtual QuadriModel Model
        {
            get { return m_Model; }
        }

        /// <summary>
        /// Makes the edit on the project's database.
        /// </summary>
        protected abstract void Apply(nvdb.ProjectData project);

        /// <summary>
        /// Makes the edit. A command runs at most once.
        /// </summary>
        public void Execute()
        {
            if (m_IsExecuted)
                throw new InvalidOperationException("Execute can not be run twice");

            QuadriModel model = Model;
            bool undoActive = model.IsUndoActive();
            model.ActivateUndo(true);
            model.UndoBeginRecordChanges(GetType().Name);
            try
            {
                Apply(((QuadriProjectBase)model.Project).NativeData);
                model.SetContentModified();
            }
            catch
            {
                model.Undo();
                throw;
            }
            finally
            {
                model.UndoEndRecordChanges();
                model.ActivateUndo(undoActive);
            }
            m_IsExecuted = true;
        }

        /// <summary>
        /// Puts the model back as it was before the edit.
        /// </summary>
        public void Undo()
        {
            if (m_IsExecuted)
            {
                Model.Undo();
                m_IsExecuted = false;
            }
        }

        /// <summary>
        /// Keeps the ports of the link and what lies on it (features' and parts' extents) where they were along it
        /// once one stretch of it changed length: the stretch of <paramref name="length"/> starting
        /// <paramref name="at"/> along the old line, now <paramref name="newLength"/> long, its places spread evenly.
        /// </summary>
        protected static void KeepPlaces(nvdb.ProjectData project, nvdb.NetElementData link, double oldLinkLength, double at, double length, double newLength)
        {
            double newLinkLength = PlanLength(link.Points);
            Func<double, double> position = location =>
            {
                double along = location * oldLinkLength;
                along = along <= at ? along : along >= at + length ? along + newLength - length : at + (along - at) * newLength / length;
                return newLinkLength > 0.0 ? along / newLinkLength : location;
            };
            foreach (nvdb.PortData port in link.Ports)
                port.Location = position(port.Location);
            foreach (nvdb.FeatureData feature in project.Features.Values)
                feature.IsDirty |= Place(feature.LocationalAttributes, link.Id, position);
            foreach (nvdb.NetElementData element in project.NetElements.Values)
                element.IsDirty |= element.Parts.Aggregate(false, (moved, part) => Place(part.LocationalAttributes, link.Id, position) | moved);
        }

        private static bool Place(List<nvdb.LocationalAttributeData> extents, int linkId, Func<double, double> position)
        {
            bool moved = false;
            foreach (nvdb.LocationalAttributeData extent in extents)
            {
                moved |= Place(extent.Items, linkId, position);
                if (extent.NetElementId == linkId)
                {
                    extent.Start = position(extent.Start);
                    extent.End = position(extent.End);
                    moved = true;
                }
            }
            return moved;
        }

        /// <summary>
        /// Puts the net node at the point: the ref links ending at it (but the one given) end there with it, and a port
        /// of a link it lies along goes where that link comes nearest to it.
        /// </summary>
        protected static void MoveNetNode(nvdb.ProjectData project, nvdb.NetElementData node, double[] point, int exceptRefLinkId)
        {
            node.Points = new[] { point };
            node.IsDirty = true;
            foreach (nvdb.PortData nodePort in node.Ports)
            {
                nvdb.NetElementData other;
                if (nodePort.ConnectedNetElementId == exceptRefLinkId || !project.NetElements.TryGetValue(nodePort.ConnectedNetElementId, out other))
                    continue;
                nvdb.PortData port = other.Ports.Find(p => p.Number == nodePort.ConnectedPortNumber);
                if (null == port)
                    continue;
                if (port.Location <= 0.0)
                    other.Points[0] = point;
                else if (port.Location >= 1.0)
                    other.Points[other.Points.Length - 1] = point;
                else
                    port.Location = LocationOf(other.Points, point);
                other.IsDirty = true;
            }
        }

        /// <summary>
        /// The point at the location (0 to 1 along it, in plan) on the points' line.
        /// </summary>
        protected static double[] PointAt(double[][] points, double location)
        {
            double along = location * PlanLength(points);
            for (int i = 1; i < points.Length; i++)
            {
                double segment = PlanLength(new[] { points[i - 1], points[i] });
                if (along <= segment || i == points.Length - 1)
                {
                    double t = segment > 0.0 ? Math.Max(0.0, Math.Min(1.0, along / segment)) : 0.0;
                    return points[i - 1].Zip(points[i], (a, b) => a + t * (b - a)).ToArray();
                }
                along -= segment;
            }
            return points[0];
        }

        /// <summary>
        /// Where (0 to 1 along it, in plan) the points' line comes nearest to the point.
        /// </summary>
        protected static double LocationOf(double[][] points, double[] point)
        {
            double length = PlanLength(points), at = 0.0, best = 0.0, nearest = double.MaxValue;
            for (int i = 1; i < points.Length; i++)
            {
                double dx = points[i][0] - points[i - 1][0], dy = points[i][1] - points[i - 1][1], squared = dx * dx + dy * dy;
                double t = squared > 0.0 ? Math.Max(0.0, Math.Min(1.0, ((point[0] - points[i - 1][0]) * dx + (point[1] - points[i - 1][1]) * dy) / squared)) : 0.0;
                double ex = points[i - 1][0] + t * dx - point[0], ey = points[i - 1][1] + t * dy - point[1];
                if (ex * ex + ey * ey < nearest)
                {
                    nearest = ex * ex + ey * ey;
                    best = at + t * Math.Sqrt(squared);
                }
                at += Math.Sqrt(squared);
            }
            return length > 0.0 ? best / length : 0.0;
        }

        /// <summary>
        /// The length in plan of the points' line.
        /// </summary>
        protected static double PlanLength(double[][] points)
        {
            double length = 0.0;
            for (int i = 1; i < points.Length; i++)
            {
                double dx = points[i][0] - points[i - 1][0], dy = points[i][1] - points[i - 1][1];
                length += Math.Sqrt(dx * dx + dy * dy);
            }
            return length;
        }
    }
}
