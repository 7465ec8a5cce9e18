using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Perimeters of a reference line: made by the element factory, refused where they overlap
    /// another when the line is asked to check, found by chainage, their total range.
    /// </summary>
    public class PriveLiaPerimeterTests
    {
        [Fact]
        public void PerimetersAreCheckedForOverlapFoundByChainageAndSpanTheirTotalRange()
        {
            CStructureElementFactoryWrapper factory = CStructureElementFactoryWrapper.GetInstance();
            RefLine line = new RefLine(1);
            line.SetToChainage(500.0);
            double from = -1.0, to = -1.0;
            line.GetTotalPerimetersRange(ref from, ref to);
            Assert.Equal((-1.0, -1.0), (from, to));

            Assert.Equal(1, line.AddPerimeter(factory.CreatePerimeter("P1", 20.0, 200.0), true));
            Assert.Equal(1, line.AddPerimeter(factory.CreatePerimeter("P2", 200.0, 450.0), true));
            Assert.Equal(0, line.AddPerimeter(factory.CreatePerimeter("P3", 150.0, 250.0), true));

            Assert.Equal(200.0, line.GetPerimeter(300.0).FromChainage);
            Assert.Null(line.GetPerimeter(470.0));
            line.GetTotalPerimetersRange(ref from, ref to);
            Assert.Equal((20.0, 450.0), (from, to));
        }
    }
}
