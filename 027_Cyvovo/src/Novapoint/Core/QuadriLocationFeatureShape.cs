#nullable disable annotations

using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A location shape given by a feature: the query takes what is located on the network the feature
    /// stands on (its sections of reference links). It keeps the feature's type and id, by which the
    /// location page names it.
    /// </summary>
    public class QuadriLocationFeatureShape : QuadriLocationShapeBase
    {
        public QuadriLocationFeatureShape(QuadriFeatureItem feature)
        {
            Feature = feature;
            FeatureTypeId = feature.FeatureTypeId;
            FeatureId = feature.FeatureId;
        }

        private QuadriLocationFeatureShape(int featureTypeId, int featureId)
        {
            FeatureTypeId = featureTypeId;
            FeatureId = featureId;
        }

        public override LocationShapeType ShapeType
        {
            get
            {
                return LocationShapeType.Feature;
            }
        }

        /// <summary>
        /// The feature, or null when the shape was made from its type and id alone.
        /// </summary>
        public QuadriFeatureItem Feature { get; }

        public int FeatureTypeId { get; }

        public int FeatureId { get; }

        /// <summary>
        /// Null: the place is the network the feature stands on, not a polygon.
        /// </summary>
        public override Polygon2D Shape
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Null: the place is the network the feature stands on, not a line.
        /// </summary>
        public override LineString2D LineStringShape
        {
            get
            {
                return null;
            }
        }

        public override bool IsEqualLocationShape(QuadriLocationShapeBase other)
        {
            QuadriLocationFeatureShape otherShape = other as QuadriLocationFeatureShape;
            return null != otherShape && otherShape.Exclude == Exclude && otherShape.FeatureTypeId == FeatureTypeId && otherShape.FeatureId == FeatureId;
        }

        public override QuadriLocationShapeBase Clone()
        {
            QuadriLocationFeatureShape clone = null != Feature ? new QuadriLocationFeatureShape(Feature) : new QuadriLocationFeatureShape(FeatureTypeId, FeatureId);
            clone.Exclude = Exclude;
            return clone;
        }
    }
}
