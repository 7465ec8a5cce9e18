using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Forms;
using PriveLiaClassLibrary.Interfaces;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Niche groups on a reference line, as the niche dialog edits them: a copy edited in the
    /// dialog, applied to the line, found by chainage and listed in the grid's sort order.
    /// </summary>
    public class PriveLiaNicheTests
    {
        [Fact]
        public void TheNicheDialogPutsANamedGroupOnTheLineSpanningItsNichesInTheGridsOrder()
        {
            Structure tunnel = new Structure();
            // The types get IDs 1 and 2, but GetNicheTypeAt below is zero-based: index 0 is Lay-by
            // and index 1 is Turning.
            tunnel.GetNicheTypeCollection().AddNicheType(1, "Lay-by");
            tunnel.GetNicheTypeCollection().AddNicheType(2, "Turning");
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            // An inner profile covering the whole line is placed before the dialog opens.
            BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
            profile.FromChainage = 0.0;
            profile.ToChainage = 500.0;
            line.AddInnerTunnelProfile(profile);
            tunnel.AddRefLine(line, 1);

            using (NichesForm dialog = new NichesForm())
            {
                dialog.InitNichesForm(tunnel);
                var refLineElement = new CManagedStructuredElement(line, "E6", "CBaseRefLine", 0.0, 500.0, 1, 0.0, 0, "", "", 0);
                Assert.True(dialog.CreateNewElement(refLineElement, tunnel, ""));
                // The niches go into the dialog's private copy; the test expects them on the line
                // only after the OK handler has run.
                NicheGroup edited = (NicheGroup)typeof(NichesForm).GetField("m_CopyNicheGroup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                NicheTypeCollection types = tunnel.GetNicheTypeCollection();
                // Niches are added out of chainage order (300, 120, 250), so the sort checks below
                // are not met by insertion order alone.
                edited.AddNiche(300.0, "Left", types.GetNicheTypeAt(1));
                edited.AddNiche(120.0, "Right", types.GetNicheTypeAt(0));
                edited.AddNiche(250.0, "Left", types.GetNicheTypeAt(0));
                ((TextBox)typeof(NichesForm).GetField("TxtName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = "North";
                typeof(NichesForm).GetMethod("okButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
            }

            ArrayList found = new ArrayList();
            tunnel.GetRefLinePtr(1).GetNicheGroups(200.0, found);
            NicheGroup group = (NicheGroup)Assert.Single(found.ToArray());
            Assert.Equal(("North", 1), (group.GetName(), group.GetID()));
            // The group's range comes from its niches, lowest 120 to highest 300, rather than from
            // the line's 0 to 500.
            Assert.Equal((120.0, 300.0), (group.FromChainage, group.ToChainage));
            Assert.Equal(120.0, group.GetNicheAt(0, NicheSortSequence_e.NICHE_SORTSEQUENCE_CHAINAGE_ASCENDING).GetChainage());
            // Type descending puts the only Turning niche, at 300, first.
            Assert.Equal(300.0, group.GetNicheAt(0, NicheSortSequence_e.NICHE_SORTSEQUENCE_TYPE_DESCENDING).GetChainage());
            // Niches on one side keep the chainage order among them.
            Assert.Equal(new[] { 250.0, 300.0, 120.0 }, new[] { 0, 1, 2 }.Select(i => group.GetNicheAt(i, NicheSortSequence_e.NICHE_SORTSEQUENCE_LOCATION_ASCENDING).GetChainage()));
            // NicheTypeString joins the type's ID and its name, so the Turning type reads "2
            // Turning".
            Assert.Equal("2 Turning", group.GetNicheAt(2, NicheSortSequence_e.NICHE_SORTSEQUENCE_CHAINAGE_ASCENDING).GetNicheType().NicheTypeString);
            Assert.Equal("North", tunnel.GetRefLinePtr(1).GetNicheGroupByID(1).GetName());
            // Only one group was applied, with ID 1, so asking for ID 2 gives null.
            Assert.Null(tunnel.GetRefLinePtr(1).GetNicheGroupByID(2));
        }
    }
}
