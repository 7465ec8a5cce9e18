/*
 * Exercises the coordinate operations manager and the geodetic parameter manager against the
 * shipped registry. Covered are round trips between two UTM zones, UTM to latitude and longitude,
 * height unit changes and a missing datum operation, and feet systems derived from metre ones.
 * Further tests cover compound lookup, the list of targets, and the settings that ignore a
 * registry file or hide systems. Two tests change static settings on GeodeticParameterManager and
 * reset them in finally, so the other tests keep seeing the full registry.
 */
using System.Linq;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.Core;
using Quadri.GeodeticParameters;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Coordinate reference systems from the shipped geodetic parameter registry, and the
    /// coordinate operations between them.
    /// </summary>
    public class CoordinateOperationsTests
    {
        /// <summary>
        /// Single makes the test fail unless exactly one operation exists for the pair, whether
        /// there are none or several.
        /// </summary>
        private static CoordinateOperation FindOperation(ICrsData from, ICrsData to)
        {
            return CoordinateOperationsManager.Instance().FindCoordinateOperations(from, to).Single();
        }

        [Fact]
        public void PointIsTransformedToAnotherCrsAndBack()
        {
            // The first id is read back as ProjectedCrsId and the second as VerticalCrsId; the
            // third takes a compound id, which GetInfo resolves into both parts.
            var utm32 = new CrsData(25832, 5941, 0, "EPSG");
            var utm33 = new CrsData(25833, 5941, 0, "EPSG");
            // Same height system and different zones, so a transformation is required.
            Assert.True(utm32.RequiresTransformation(utm33));

            double x = 0, y = 0, z = 0;
            // Results come back through the ref arguments; the inputs are easting 600000, northing
            // 6650000 and height 123.4.
            FindOperation(utm32, utm33).Transform(600000.0, 6650000.0, 123.4, ref x, ref y, ref z);
            // 600 km east in zone 32 lies west of zone 33's central meridian.
            Assert.InRange(x, 100000.0, 500000.0);
            // Both systems share one vertical CRS, so the height passes through unchanged to nine
            // decimals.
            Assert.Equal(123.4, z, 9);

            double xBack = 0, yBack = 0, zBack = 0;
            FindOperation(utm33, utm32).Transform(x, y, z, ref xBack, ref yBack, ref zBack);
            // The round trip must land within a millimetre of the starting point.
            Assert.Equal(600000.0, xBack, 3);
            Assert.Equal(6650000.0, yBack, 3);
            Assert.Equal(123.4, zBack, 9);
        }

        [Fact]
        public void UtmPointIsGivenInLatitudeAndLongitude()
        {
            double latitude, longitude, height;
            // On the central meridian of zone 32 (9 degrees east), 6651411.19 m north is 60 degrees north.
            UTMTransformationWrapper.UtmToGeo3D(out latitude, out longitude, out height, 6651411.19, 500000.0, 12.0, 32);
            Assert.Equal(60.0, latitude, 6);
            Assert.Equal(9.0, longitude, 6);
            Assert.Equal(12.0, height, 9);
        }

        [Fact]
        public void HeightsFollowTheVerticalUnitAndStopBetweenDatums()
        {
            // NAVD88 in metres and in US survey feet are one datum: 1200 m is 3937 ftUS.
            double x = 0, y = 0, z = 0;
            // The projected id stays 2263 and only the vertical id changes, so x and y pass
            // through unchanged and z is scaled: 1200 m × 3937/1200 = 3937 ftUS.
            FindOperation(new CrsData(2263, 5703, 0, "EPSG"), new CrsData(2263, 6360, 0, "EPSG"))
                .Transform(1000.0, 2000.0, 1200.0, ref x, ref y, ref z);
            Assert.Equal(1000.0, x, 9);
            Assert.Equal(2000.0, y, 9);
            Assert.Equal(3937.0, z, 6);

            // NN2000 and NN54 are different datums: without a height model there is no operation.
            Assert.Empty(CoordinateOperationsManager.Instance().FindCoordinateOperations(
                new CrsData(25832, 5941, 0, "EPSG"), new CrsData(25832, 5776, 0, "EPSG")));
        }

        [Fact]
        public void CrsInUsSurveyFeetIsTheMetreCrsScaled()
        {
            // The same Long Island system in US survey feet, and its NAVD88 heights in feet.
            ICrsData metres = new CrsData(32118, 5703, 0, "EPSG");
            // ChangeUnits maps the metre pair (32118, 5703) to the registered feet pair (2263,
            // 6360) rather than inventing new ids.
            ICrsData feet = metres.ChangeUnits(Unit.USSurveyFoot, Unit.USSurveyFoot);
            Assert.Equal(2263, feet.ProjectedCrsId);
            Assert.Equal(6360, feet.VerticalCrsId);

            double x = 0, y = 0, z = 0;
            // Both axes scale by 3937/1200: 300000 m becomes 984250 ftUS and 1200 m becomes 3937
            // ftUS, so 301200 m gives 988187 and 2400 m gives 7874.
            FindOperation(metres, feet).Transform(300000.0 + 1200.0, 2400.0, 1200.0, ref x, ref y, ref z);
            Assert.Equal(984250.0 + 3937.0, x, 3);
            Assert.Equal(7874.0, y, 3);
            Assert.Equal(3937.0, z, 6);
        }

        [Fact]
        public void CompoundCrsIsKnownByItsParts()
        {
            // Only the compound id 5972 is given; GetInfo fills in the projection 25832 in metres
            // and the vertical 5941, and Compound prints as "id: name".
            ICrsDataInfo info = new CrsData(0, 0, 5972, "EPSG").GetInfo();
            Assert.Equal(25832, info.Projection.EpsgId);
            Assert.Equal(Unit.Metre, info.Projection.Unit);
            Assert.Equal(5941, info.Vertical.EpsgId);
            Assert.Equal("5972: ETRS89 / UTM zone 32N + NN2000 height", info.Compound.ToString());

            Assert.Equal(Unit.USSurveyFoot, new CrsData(2263, 0, 0, "EPSG").GetInfo().Projection.Unit);
            // An id absent from the registry yields null instead of an exception.
            Assert.Null(new CrsData(99999, 0, 0, "EPSG").GetInfo());
        }

        [Fact]
        public void EveryRegisteredProjectedCrsIsATarget()
        {
            // Both id lists are sorted before comparison, so the targets for 25832 must contain
            // every projected id exactly once, 25832 itself included.
            var projected = GeodeticParameterManager.Instance.AllProjectedGeodeticParameters.Select(p => p.Id).OrderBy(id => id);
            var targets = CoordinateOperationsManager.Instance().GetListOfTargetsForSourceCrs(new CrsData(25832, 0, 0, "EPSG"));
            Assert.Equal(projected, targets.Select(t => t.ProjectedCrsId).OrderBy(id => id));
        }

        [Fact]
        public void RegistryTheUserDoesNotUseIsNotRead()
        {
            try
            {
                // Once EPSG.xml is on the ignore list it still shows among the files on disc but
                // is dropped from the registries read, so even 25832 has no info.
                GeodeticParameterManager.GeodeticParameterRegistriesToIgnore = "EPSG.xml";
                Assert.Contains("EPSG.xml", GeodeticParameterManager.GeodeticParameterRegistriesOnDiscExceptPreSelections);
                Assert.Empty(GeodeticParameterManager.GeodeticParameterRegistries);
                Assert.Null(new CrsData(25832, 0, 0, "EPSG").GetInfo());
            }
            finally
            {
                GeodeticParameterManager.GeodeticParameterRegistriesToIgnore = null;
            }
            // With the ignore setting cleared, EPSG.xml is again the only registry read.
            Assert.Equal(new[] { "EPSG.xml" }, GeodeticParameterManager.GeodeticParameterRegistries);
        }

        [Fact]
        public void FactoryDefaultsHideTheSystemsTheyDoNotList()
        {
            // Single fails unless exactly one factory definition is named "Sweden".
            PreSelectedParametersDefinition sweden = GeodeticParameterManager.FactoryDefaultsDefinitions.Single(d => d.Name == "Sweden");
            try
            {
                // Applying the definition fills the hide lists, so a container built with
                // RequireExactUserCreation shows only the listed system 3006.
                GeodeticParameterManager.SetFactoryDefaultsToGeodeticParameterValues(sweden);
                GeodeticParametersContainer shown = GeodeticParametersContainer.Create(GeodeticParametersContainer.CreateOptions.RequireExactUserCreation);
                Assert.Equal(new[] { 3006 }, shown.ProjectedGeodeticParameters.Select(p => p.Id));
                Assert.Null(shown.FindProjectedGeodeticParameter("EPSG", 25832));
                // The third argument set to true still finds a hidden system, here 25832.
                Assert.NotNull(shown.FindProjectedGeodeticParameter("EPSG", 25832, true));
            }
            finally
            {
                // Each of the three hide lists is cleared, because applying factory defaults can
                // fill all of them.
                GeodeticParameterManager.ProjectedGeodeticParametersToHide = null;
                GeodeticParameterManager.VerticalGeodeticParametersToHide = null;
                GeodeticParameterManager.CompoundGeodeticParametersToHide = null;
            }
        }
    }
}
