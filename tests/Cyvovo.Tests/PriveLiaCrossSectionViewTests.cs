using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The cross-section view's show switches kept from one session to the next (as the text the
    /// tunnel designer stores) and given to a new view.
    /// </summary>
    public class PriveLiaCrossSectionViewTests
    {
        [Fact]
        public void ShowSwitchesAreKeptAsTextAndGivenToANewView()
        {
            var view = new structure.BaseDrawAtt();
            view.SetShowPerimeter(true);
            view.SetShowDesignedBase(true);
            view.SetShowScannedDataPoints(true);
            view.SetShowTheoreticalBase(false);

            string kept = structure.BaseDrawAtt.ToStickyAttString(view.GetStickyAtt());
            Assert.Contains("ShowPerimeter:T;", kept);
            Assert.Contains("ShowTheorBase:F;", kept);

            var next = new structure.BaseDrawAtt();
            next.SetShowTheoreticalBase(true);
            next.SetStickyAtt(structure.BaseDrawAtt.FromStickyAttString(kept));
            Assert.True(next.GetShowPerimeter());
            Assert.True(next.GetShowDesignedBase());
            Assert.True(next.GetShowScannedDataPoints());
            Assert.False(next.GetShowTheoreticalBase());
            Assert.Equal(kept, structure.BaseDrawAtt.ToStickyAttString(next.GetStickyAtt()));
        }
    }
}
