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
