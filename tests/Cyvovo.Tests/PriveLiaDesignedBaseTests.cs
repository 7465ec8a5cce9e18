/*
 * Adds a designed base covering chainage 0 to 300 with two user extra profiles, given out of
 * order, to a reference line. A DesignedBaseItem lists its cross sections sorted by chainage. One
 * section is then edited, a new one inserted and another marked deleted; after saving, a fresh
 * item must show only the surviving sections. Last, InitBaseDesign on a line with only a dummy
 * road profile is expected to return -4 and leave design mode off.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PriveLiaClassLibrary.Forms;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Designed bases: the user's extra cross-section profiles listed by chainage and saved back
    /// (changed, new and deleted ones); a redesign refused where the road model has no theoretical
    /// base.
    /// </summary>
    public class PriveLiaDesignedBaseTests
    {
        [Fact]
        public void ExtraProfilesAreListedByChainageAndTheirChangesSavedToTheBase()
        {
            RefLine line = new RefLine(1);
            line.SetToChainage(500.0);
            BaseDesignedBase designedBase = new BaseDesignedBase();
            designedBase.SetName("Base 1");
            designedBase.SetFromChainage(0.0);
            designedBase.SetToChainage(300.0);
            // The profile at 150 is added before the one at 50, so the ascending list below comes
            // from sorting, not from insertion order.
            designedBase.AddUserExtraProfile(150.0, new List<PointF> { new PointF(-4f, 0.1f), new PointF(4f, 0.1f) });
            designedBase.AddUserExtraProfile(50.0, new List<PointF> { new PointF(-4f, 0f), new PointF(4f, 0f) });
            Assert.True(line.AddDesignedBase(designedBase));

            DesignedBaseItem item = new DesignedBaseItem(line.GetDesignedBase(120.0), new Recipient());
            Assert.Equal(new[] { 50.0, 150.0 }, item.CrossSections.Select(section => section.Chainage));
            Assert.False(item.ChangesToSave);

            item.CrossSections[1].AddPoint(new PointF(0f, -0.2f));
            DesignedBaseCrossSection added = new DesignedBaseCrossSection(100.0, new Recipient());
            added.AddPoint(new PointF(-4f, 0.05f));
            item.InsertCrossSection(added);
            item.CrossSections[0].Deleted = true;
            // Three changes were made (points added at 150, a new section at 100, the section at
            // 50 deleted), and SaveChanges is expected to return 3.
            Assert.Equal(3, item.SaveChanges(designedBase));

            DesignedBaseItem saved = new DesignedBaseItem(line.GetDesignedBase(120.0), new Recipient());
            Assert.Equal(new[] { 100.0, 150.0 }, saved.CrossSections.Select(section => section.Chainage));
            // The section at 150 started with two points and got one more.
            Assert.Equal(3, saved.CrossSections[1].PointCount);
            Assert.False(saved.ChangesToSave);

            // A redesign needs the road model's theoretical base to design from.
            line.AddDummyRoadProfile();
            Assert.Equal(-4, designedBase.InitBaseDesign(line));
            Assert.False(designedBase.GetDesignMode());
        }

        /// <summary>
        /// A recipient that does nothing, supplied because items and sections take one to notify.
        /// </summary>
        private class Recipient : IRefreshNotificationRecipient
        {
            public void Notify()
            {
            }
        }
    }
}
