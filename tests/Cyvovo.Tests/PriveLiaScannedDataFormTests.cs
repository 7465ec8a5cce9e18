/*
 * Checks the scanner data dialog and a line's own scanner-data lookups. The first test puts one
 * scanner data set on a line of a tunnel and opens the dialog on an element that names the set by
 * name, kind and chainage range. It then changes the section colour on the dialog's
 * drawing-properties control, applies the change and reads the set back through the tunnel's line.
 * The second test gives a line two ranges that touch at one chainage. It checks the point and
 * range lookups, and checks that an update of a set the line does not hold is refused with an
 * error and changes nothing. Scanner builds the bare active set that these lookups need.
 */
using System.Drawing;
using System.Linq;
using PriveLia.Forms;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The scanner data dialog: opened on a scanner data set of a tunnel's line, its edited drawing
    /// properties applied to the set the line holds.
    /// </summary>
    public class PriveLiaScannedDataFormTests
    {
        [Fact]
        public void TheScannerDataDialogEditsTheLinesScannerDataAndAppliesTheNewSectionColour()
        {
            Structure tunnel = new Structure();
            RefLine line = new RefLine(1);
            line.SetFromChainage(0.0);
            line.SetToChainage(500.0);
            line.AddDummyRoadProfile();
            ScannedData scanner = new ScannedData();
            scanner.ScannerName = "Scan 1";
            scanner.ScannerID = 1;
            scanner.IsActive = true;
            scanner.FromChainage = 10.0;
            scanner.ToChainage = 200.0;
            scanner.SectionColor = Color.Red;
            scanner.TriangulationPerformed = true;
            // AddScannedData reports whether the line took the set, so a false here would leave
            // the dialog nothing to find.
            Assert.True(line.AddScannedData(scanner));
            tunnel.AddRefLine(line, 1);

            using (ScannedDataForm dialog = new ScannedDataForm())
            {
                // The name "Scan 1" and the range 10 to 200 match the set built above.
                var element = new CManagedStructuredElement(line, "Scan 1", "CBaseScannedData", 10.0, 200.0, 1, 0.0, 0, "", "", 0);
                Assert.True(dialog.EditElement(element, tunnel, ""));
                // Single fails if the dialog holds no drawing-properties control or more than one.
                ScannedDataDrawingPropertiesControl drawing = dialog.Controls.OfType<ScannedDataDrawingPropertiesControl>().Single();
                // Colours are compared as ARGB because a known Color such as Red and a colour
                // holding the same channels are not Equal in System.Drawing.
                Assert.Equal(Color.Red.ToArgb(), drawing.SectionColor.ToArgb());

                drawing.SectionColor = Color.Green;
                dialog.DialogState = CGeometricElementBaseForm.DialogState_e.editExistingElement;
                Assert.True(dialog.ApplyElementChanges());
                Assert.Equal(CGeometricElementBaseForm.DialogState_e.existingElements, dialog.DialogState);
            }
            ScannedData applied = Assert.Single(tunnel.GetRefLinePtr(1).GetAllScannedData(true));
            Assert.Equal(("Scan 1", Color.Green.ToArgb()), (applied.ScannerName, applied.SectionColor.ToArgb()));
        }

        [Fact]
        public void TheLineFindsItsScannerDataByChainageAndRefusesToUpdateOneItDoesNotHold()
        {
            RefLine line = new RefLine(1);
            Assert.True(line.AddScannedData(Scanner(1, 10.0, 100.0)));
            // The ranges 10–100 and 100–300 share chainage 100.
            Assert.True(line.AddScannedData(Scanner(2, 100.0, 300.0)));

            System.Collections.ArrayList found = new System.Collections.ArrayList();
            // Chainage 50 lies only in 10–100, so only scanner 1 is found.
            line.GetScannedData(50.0, found);
            Assert.Equal(1, ((ScannedData)Assert.Single(found.ToArray())).ScannerID);
            found.Clear();
            // The range 150–400 overlaps only 100–300, so only scanner 2 is found.
            line.GetAllScannedData(150.0, 400.0, found);
            Assert.Equal(2, ((ScannedData)Assert.Single(found.ToArray())).ScannerID);

            string error = "";
            // Scanner 3 was never added, so the update returns false and fills the error text.
            Assert.False(line.UpdateScannedData(Scanner(3, 0.0, 5.0), Scanner(3, 0.0, 6.0), ref error));
            Assert.NotEqual("", error);
            // The to-chainages are still 100 and 300 in the order added, so the refused update
            // changed neither set.
            Assert.Equal(new[] { 100.0, 300.0 }, line.GetAllScannedData(true).Select(d => d.ToChainage));
        }

        /// <summary>
        /// Gives an active set with only an ID and a range; its name and colour stay at their
        /// defaults.
        /// </summary>
        private static ScannedData Scanner(int id, double from, double to)
        {
            ScannedData scanner = new ScannedData();
            scanner.ScannerID = id;
            scanner.IsActive = true;
            scanner.FromChainage = from;
            scanner.ToChainage = to;
            return scanner;
        }
    }
}
