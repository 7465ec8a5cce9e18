using System.IO;
using System.Linq;
using System.Xml.Linq;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The LandXML overlay's requests as the main window hands them to reference line 1: the
    /// cross-section at a chainage written to a LandXML file and taken out of it again.
    /// </summary>
    public class PriveLiaLandXmlTests
    {
        [Fact]
        public void ACrossSectionIsAddedToALandXmlFileAndDeletedFromIt()
        {
            string file = Path.Combine(Path.GetTempPath(), "PriveLiaLandXmlTests.xml");
            File.Delete(file);
            RefLine line = new RefLine(1);
            line.SetToChainage(100.0);
            Assert.Equal(-1, line.AddProfileToLandXMLFile(file, "Tunnel", 20.0));

            line.AddDummyRoadProfile();
            Assert.Equal(0, line.AddProfileToLandXMLFile(file, "Tunnel", 20.0));
            XNamespace ns = "http://www.landxml.org/schema/LandXML-1.2";
            XElement crossSect = XElement.Load(file).Descendants(ns + "CrossSect").Single();
            Assert.Equal("20.000", (string)crossSect.Attribute("sta"));
            Assert.Equal(new[] { "-3.500 0.000", "0.000 0.000", "3.500 0.000" },
                crossSect.Descendants(ns + "CrossSectPnt").Select(p => p.Value).ToArray());

            Assert.Equal(-1, line.DeleteProfileFromLandXMLFile(file, 30.0));
            Assert.Equal(1, line.DeleteProfileFromLandXMLFile(file, 20.0));
            Assert.Empty(XElement.Load(file).Descendants(ns + "CrossSect"));
        }
    }
}
