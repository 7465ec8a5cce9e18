using Cyvovo.Core.Math;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The geometry rules the area, boundary and network tools rest on.
    /// </summary>
    public class GeometryTests
    {
        private static Polygon2D LShape()
        {
            // An L of 4 x 4 with the 2 x 2 upper-right quarter cut away, clockwise: area 12.
            return new Polygon2D
            {
                new Point2D(0, 0), new Point2D(0, 4), new Point2D(2, 4),
                new Point2D(2, 2), new Point2D(4, 2), new Point2D(4, 0)
            };
        }

        [Fact]
        public void PolygonAreaIsPositiveInEitherDirectionAndIgnoresARepeatedFirstPoint()
        {
            Polygon2D polygon = LShape();
            Assert.Equal(12.0, polygon.GetArea(), 9);

            polygon.Reverse();
            polygon.Add(polygon[0]);
            Assert.True(polygon.IsClosed());
            Assert.Equal(12.0, polygon.GetArea(), 9);
        }

        [Fact]
        public void PolygonHoldsPointsInsideAndOnItsBorderButNotInTheCutAwayCorner()
        {
            Polygon2D polygon = LShape();
            Assert.True(polygon.IsPointInside(new Point2D(1, 3)));
            Assert.True(polygon.IsPointInside(new Point2D(3, 1)));
            Assert.True(polygon.IsPointInside(new Point2D(2, 3)));
            Assert.False(polygon.IsPointInside(new Point2D(3, 3)));
            Assert.False(polygon.IsPointInside(new Point2D(-1, 1)));
        }

        [Fact]
        public void LineStringLengthIsTheSumOfItsSegments()
        {
            var line = new LineString3D { new Point3D(0, 0, 0), new Point3D(3, 4, 0), new Point3D(3, 4, 12) };
            Assert.Equal(17.0, line.GetLength(), 9);
        }
    }
}
