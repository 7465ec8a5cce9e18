using System;
using System.Linq;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the commands that give a spatial attribute of a feature a new geometry. The feature is given
    /// either directly or as a future that an earlier command of the same composite fills; the attribute is
    /// made on the feature when it has none of the type.
    /// </summary>
    public abstract class ApplySpatialToFeatureCommandBase : ICommand
    {
        private readonly Future<QuadriFeatureItem> m_FutureFeatureItem;
        private readonly QuadriFeatureItem m_FeatureItem;
        private readonly QuadriSpatialAttributeType m_SpatialAttributeType;
        private bool m_IsExecuted;

        protected ApplySpatialToFeatureCommandBase(Future<QuadriFeatureItem> futureFeatureItem, QuadriSpatialAttributeType spatialAttributeType)
        {
            if (null == futureFeatureItem)
                throw new ArgumentNullException("futureFeatureItem");
            if (null == spatialAttributeType)
                throw new ArgumentNullException("spatialAttributeType");
            m_FutureFeatureItem = futureFeatureItem;
            m_SpatialAttributeType = spatialAttributeType;
        }

        protected ApplySpatialToFeatureCommandBase(QuadriFeatureItem featureItem, QuadriSpatialAttributeType spatialAttributeType)
        {
            if (null == featureItem)
                throw new ArgumentNullException("featureItem");
            if (null == spatialAttributeType)
                throw new ArgumentNullException("spatialAttributeType");
            m_FeatureItem = featureItem;
            m_SpatialAttributeType = spatialAttributeType;
        }

        /// <summary>The feature the command works on (read from the future when it was given one).</summary>
        protected QuadriFeatureItem FeatureItem
        {
            get { return m_FeatureItem ?? m_FutureFeatureItem.Value; }
        }

        /// <summary>
        /// Gives the feature's attribute of the spatial attribute type the new geometry. A command runs at most
        /// once; a second Execute throws InvalidOperationException.
        /// </summary>
        public void Execute()
        {
            if (m_IsExecuted)
                throw new InvalidOperationException("Execute can not be run twice");

            QuadriFeatureItem featureItem = FeatureItem;
            QuadriBaseSpatialAttribute attribute;
            if (!featureItem.SpatialAttributes.TryGetAttribute(m_SpatialAttributeType.Id, out attribute))
                attribute = featureItem.SpatialAttributes.CreateNewAttribute(m_SpatialAttributeType.Id);
            attribute.NativeGeometry = NewGeometry();

            m_IsExecuted = true;
        }

        public void Undo()
        {
            if (m_IsExecuted)
                UndoSpatial(FeatureItem);
        }

        /// <summary>The new geometry as the engine keeps it: the points (x, y, z) of each part.</summary>
        protected abstract double[][][] NewGeometry();

        protected abstract void UndoSpatial(QuadriFeatureItem featureItem);

        /// <summary>The points (x, y, z) of a line or ring.</summary>
        protected static double[][] ToPart(LineString3D points)
        {
            return points.Select(p => new[] { p.X, p.Y, p.Z }).ToArray();
        }
    }
}
