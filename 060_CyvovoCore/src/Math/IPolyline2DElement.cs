namespace Cyvovo.Core.Math
{
    /// <summary>
    /// One element of a <see cref="Polyline2D"/> (line, arc, clothoid, parabola), read along its
    /// length from its start.
    /// </summary>
    public interface IPolyline2DElement
    {
        /// <summary>Length along the element.</summary>
        double Length { get; }

        /// <summary>
        /// The point at <paramref name="distance"/> along the element (0 to <see cref="Length"/>)
        /// and the unit tangent there, pointing forward.
        /// </summary>
        void GetPointAndTangent(double distance, out Point2D point, out Vec2D tangent);
    }
}
