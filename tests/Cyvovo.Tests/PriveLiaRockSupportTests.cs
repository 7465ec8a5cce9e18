/*
 * Tests of the rock support data layer, apart from any form. Type converters map codes to names
 * and back, treating fields with and without an empty entry differently. The inverse boundary list
 * must be the plain list reversed. Empty numbers and dates are shown as empty text and stored as
 * MaxValue or MinValue markers. A wire mesh row must survive a round trip through its model
 * object. A grid of rows is validated against a line's range, saved on the line, read back sorted,
 * and kept through a tunnel file written and loaded again. WireMeshGrid builds that grid from
 * types the library does not make public.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriveLia.RockSupport;
using PriveLiaClassLibrary.RockSupport;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Rock support and geology records in the property grid: codes shown by name from their code
    /// list, compulsory fields without the empty choice, mirrored sector boundaries; a grid row
    /// stored as a model element and read back; a grid checked against its reference line, saved on
    /// it and read back; rock support written with the tunnel geometry file and read in again.
    /// </summary>
    public class PriveLiaRockSupportTests
    {
        [Fact]
        public void CodeIsShownAndTypedByNameAndACompulsoryFieldRefusesTheEmptyEntry()
        {
            TypeConverter grade = new ConcreteGradeConverter();
            // Code 2 is one of the grade list's codes; its name must be non-empty and convert back
            // to 2.
            string name = grade.ConvertToString(2);
            Assert.NotEqual("", name);
            Assert.Equal(2, grade.ConvertFromString(name));

            // For a compulsory field, code 0 is not offered, and empty text throws like an unknown
            // name does.
            Assert.DoesNotContain(0, grade.GetStandardValues().Cast<int>());
            Assert.Throws<ArgumentException>(() => grade.ConvertFromString(""));
            Assert.Throws<ArgumentException>(() => grade.ConvertFromString("no such grade"));

            // A field that is not compulsory offers and takes the empty entry.
            TypeConverter colour = new MaterialColorConverter();
            // For a field that is not compulsory, 0 is offered and empty text reads back as 0.
            Assert.Contains(0, colour.GetStandardValues().Cast<int>());
            Assert.Equal(0, colour.ConvertFromString(""));
        }

        [Fact]
        public void InverseSectorBoundariesAreOfferedInMirroredOrder()
        {
            int[] plain = new ProfileBoundaryConverter().GetStandardValues().Cast<int>().ToArray();
            int[] inverse = new InverseProfileBoundaryConverter().GetStandardValues().Cast<int>().ToArray();
            // Enumerable.Reverse yields a new reversed sequence and leaves plain unchanged.
            Assert.Equal(Enumerable.Reverse(plain), inverse);
        }

        [Fact]
        public void EmptyNumbersAndDatesAreShownAsEmptyTextAndReadBackAsTheirMarkers()
        {
            // double.MaxValue shows as empty text and empty text reads back as MaxValue; for ints,
            // text that is only a space reads back as int.MaxValue.
            Assert.Equal("", new DefaultDoubleConverter().ConvertToString(double.MaxValue));
            Assert.Equal(double.MaxValue, new DefaultDoubleConverter().ConvertFromString(""));
            Assert.Equal(int.MaxValue, new DefaultIntConverter().ConvertFromString(" "));
            Assert.Equal("", new DefaultDateAndTimeConverter().ConvertToString(DateTime.MinValue));
            Assert.Equal(DateTime.MinValue, new DefaultDateConverter().ConvertFromString(""));
        }

        [Fact]
        public void AWireMeshRowIsStoredAsAModelElementAndReadBack()
        {
            // Date and Time are set apart: Time carries only a time of day, on the first day of
            // year one.
            var row = new WireMeshEntry
            {
                FromChainage = 1200.5, ToChainage = 1212, LeftSectorBoundary = 2, RightSectorBoundary = 6,
                Date = new DateTime(2024, 3, 5), Time = new DateTime(1, 1, 1, 14, 30, 10),
                ConstructionLocation = (int)structure.ConstructionLocation.InsideTunnel, Area = 35.5, WireDiameter = 6,
                ProcessCode = "31.4", Surveyor = "kari", Comment = "loose rock"
            };

            structure.BaseWireMesh mesh = row.MakeModelObject();
            var read = new WireMeshEntry(mesh);

            Assert.Equal(1200.5, read.FromChainage);
            Assert.Equal(1212, read.ToChainage);
            // After the round trip, Time comes back on the Date's day, combined with the time of
            // day that was set.
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 10), read.Time);
            Assert.Equal(new DateTime(2024, 3, 5), read.Date);
            Assert.Equal((2, 6), (read.LeftSectorBoundary, read.RightSectorBoundary));
            Assert.Equal((int)structure.ConstructionLocation.InsideTunnel, read.ConstructionLocation);
            Assert.Equal((35.5, 6), (read.Area, read.WireDiameter));
            Assert.Equal(("31.4", "kari", "loose rock"), (read.ProcessCode, read.Surveyor, read.Comment));
            // The row sets no text position, so the model object carries BottomCenter.
            Assert.Equal(structure.TextPosition.BottomCenter, mesh.GetTextPosition());
        }

        [Fact]
        public void RockSupportRowsAreCheckedAgainstTheLineThenSavedOnItAndReadBack()
        {
            var line = new structure.RefLine(1);
            line.SetFromChainage(1000);
            line.SetToChainage(1500);
            GridDataSource meshes = WireMeshGrid();
            // Lies inside the line's 1000–1500 range with a nonzero area; it is expected to have
            // no errors.
            var inside = new WireMeshEntry { FromChainage = 1100, ToChainage = 1120, LeftSectorBoundary = 2, RightSectorBoundary = 6, Area = 40 };
            // Three faults, matching the three errors counted below: ToChainage 1510 passes the
            // line's end at 1500, the left and right boundaries are swapped relative to the row
            // above, and the area is zero.
            var beyond = new WireMeshEntry { FromChainage = 1490, ToChainage = 1510, LeftSectorBoundary = 6, RightSectorBoundary = 2, Area = 0 };
            // Added out of chainage order; the rows read back below come sorted on the From
            // column, 1100 before 1490.
            meshes.GetGridEntries.AddRange(new[] { beyond, inside });

            // Each faulty property counts as one error, recorded on its row and summed over the
            // grid.
            Assert.False(meshes.ValidateEntries(line));
            Assert.Equal(3, meshes.NumberOfErrors);
            Assert.Equal(0, inside.NumberOfErrors);
            Assert.NotNull(beyond.GetErrorMessageForProperty("ToChainage"));
            Assert.NotNull(beyond.GetErrorMessageForProperty("LeftSectorBoundary"));
            Assert.NotNull(beyond.GetErrorMessageForProperty("Area"));

            // Each change clears one of the three errors, so validation passes next.
            beyond.ToChainage = 1500;
            beyond.LeftSectorBoundary = 2;
            beyond.RightSectorBoundary = 6;
            beyond.Area = 12;
            Assert.True(meshes.ValidateEntries(line));
            // The rows are stored on the line itself, where a freshly built grid reads them back.
            meshes.SaveEntries(line);

            GridDataSource read = WireMeshGrid();
            read.ReadEntries(line);
            Assert.Equal(new[] { 1100.0, 1490.0 }, read.GetGridEntries.Cast<WireMeshEntry>().Select(e => e.FromChainage));
            // Index 1 is the former faulty row after sorting, carrying its corrected area of 12.
            Assert.Equal(12, ((WireMeshEntry)read.GetGridEntries[1]).Area);
        }

        [Fact]
        public void RockSupportIsWrittenWithTheTunnelAndReadInAgain()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tunnel-" + Guid.NewGuid().ToString("N") + ".xml");
            var tunnel = new structure.Structure();
            var line = new structure.RefLine(1);
            line.SetFromChainage(1000);
            line.SetToChainage(1500);
            tunnel.AddRefLine(line, 1);
            GridDataSource meshes = WireMeshGrid();
            meshes.GetGridEntries.Add(new WireMeshEntry { FromChainage = 1200, ToChainage = 1212.5, Area = 30, ProcessCode = "32.1", Comment = "over the niche" });
            // The rows go onto the line held by the tunnel, so WriteXML writes them into the file.
            meshes.SaveEntries(tunnel.GetRefLinePtr(1));
            Assert.True(tunnel.WriteXML(file));

            var again = new structure.Structure();
            var outside = new System.Collections.ArrayList();
            // The list passed in stays empty when this file loads.
            Assert.True(again.LoadStructure(file, "", outside));
            Assert.Empty(outside);
            GridDataSource read = WireMeshGrid();
            read.ReadEntries(again.GetRefLinePtr(1));
            var mesh = (WireMeshEntry)Assert.Single(read.GetGridEntries);
            Assert.Equal((1200.0, 1212.5, 30.0), (mesh.FromChainage, mesh.ToChainage, mesh.Area));
            Assert.Equal(("32.1", "over the niche"), (mesh.ProcessCode, mesh.Comment));
            // A file that does not exist makes LoadStructure return false.
            Assert.False(new structure.Structure().LoadStructure(file + ".missing", "", outside));
            System.IO.File.Delete(file);
        }

        /// <summary>
        /// The wire mesh grid as the rock support form makes it, sorted on its from chainage column.
        /// </summary>
        private static GridDataSource WireMeshGrid()
        {
            // Looks up types in the library's rock support namespace by name, since tests cannot
            // refer to them directly.
            Type Internal(string name) => typeof(GridEntryMaker).Assembly.GetType("PriveLiaClassLibrary.RockSupport." + name);
            // The true argument lets Activator use a constructor that is not public.
            var maker = (GridEntryMaker)Activator.CreateInstance(Internal("WireMeshEntryMaker"), true);
            // The grid's only column: header "From", bound to the FromChainage property, the
            // column the rows are sorted on.
            var from = (AbstractColumn)Activator.CreateInstance(Internal("DoubleColumn"), "From", "FromChainage");
            return new GridDataSource("WireMesh", new List<AbstractColumn> { from }, maker);
        }
    }
}
