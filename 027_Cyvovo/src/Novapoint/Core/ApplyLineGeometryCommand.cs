/*
 * Builds an undoable command that replaces a feature's curve spatial attribute with one new line
 * string, for a feature passed either directly or as a Future. The base class carries out the
 * apply and supplies ToPart. This subclass provides the new geometry through NewGeometry, and its
 * constructors reject any spatial attribute type that is not a 2D or 3D curve.
 */
using System;
using nvdb;
using Cyvovo.Core.Interaction;
   
namespace Cyvovo.Novapoint.Core
{
    public class ApplyLineGeometryCommand : ApplySpatialToFeatureCommandBase
    {
        /// <summary>
        /// The line the command writes; it is never null once construction succeeds.
        /// </summary>
        Cyvovo.Core.Math.LineString3D m_NewLineValue;

        public ApplyLineGeometryCommand(Future<QuadriFeatureItem> futureFeatureItem, QuadriSpatialAttributeType spatialAttributeType, Cyvovo.Core.Math.LineString3D newLineValue)
            : base(futureFeatureItem, spatialAttributeType)
        {
            m_NewLineValue = newLineValue;
            // The base constructor has already run by this point, so a null line is rejected only
            // after the base has taken the feature and the attribute type.
            if (newLineValue == null)
            {
                throw new ArgumentNullException("newLineValue");
            }
            ValidateSpatialAttributeType(spatialAttributeType.SpatialType);
        }

        public ApplyLineGeometryCommand(QuadriFeatureItem featureItem, QuadriSpatialAttributeType spatialAttributeType, Cyvovo.Core.Math.LineString3D newLineValue)
            : base(featureItem, spatialAttributeType)
        {
            m_NewLineValue = newLineValue;
            if (newLineValue == null)
            {
                throw new ArgumentNullException("newLineValue");
            }
            ValidateSpatialAttributeType(spatialAttributeType.SpatialType);
        }

        /// <summary>
        /// Returns exactly one part, the line converted by ToPart, so the outer array always has
        /// length 1.
        /// </summary>
        protected override double[][][] NewGeometry()
        {
            return new[] { ToPart(m_NewLineValue) };
        }

        protected override void UndoSpatial(QuadriFeatureItem featureItem)
        {

        }

        /// <summary>
        /// Accepts only CURVE2D_T and CURVE3D_T; any other type falls out of the switch and reaches
        /// the ArgumentException.
        /// </summary>
        private void ValidateSpatialAttributeType(QuadriSpatialType spatialType)
        {
            switch( spatialType )
            {
                case QuadriSpatialType.CURVE2D_T:
                case QuadriSpatialType.CURVE3D_T:
                    return;
                default:
                    break;
            }
            throw new ArgumentException("Spatial attribute is not of a curve type", "spatialAttributeType");
        }
    }
}
