/*
 * Checks that CBoltFactory.CreateBoltDefLine maps each bolt localisation type to its own
 * definition-line class, with null as the second argument in every call.
 */
using PriveLia.Source;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Bolt groups: each localisation type the bolt dialog offers is drawn with its own reference
    /// axis; a type without one shows no axis.
    /// </summary>
    public class PriveLiaBoltTests
    {
        [Fact]
        public void EachLocalisationTypeOfTheBoltDialogGetsItsOwnAxisLine()
        {
            // Assert.IsType requires the exact type, so a derived class returned in place of the
            // expected one fails the check.
            Assert.IsType<CBoltHorOffSetVertAxis>(CBoltFactory.CreateBoltDefLine(BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISHOROFFSETVERTAXISATROADREF, null));
            Assert.IsType<CBoltOffSetNormAxis>(CBoltFactory.CreateBoltDefLine(BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISOFFSETFROMNORMAXISATROADREF, null));
            Assert.IsType<CBoltOffSymmAxis>(CBoltFactory.CreateBoltDefLine(BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISOFFSETFROMSYMMAXIS, null));
            Assert.IsType<CBoltAngleVertAxisRoadRef>(CBoltFactory.CreateBoltDefLine(BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISANGLEFROMVERTAXISATROADREF, null));
            Assert.IsType<CBoltAngleVertAxisArcCentrePoint>(CBoltFactory.CreateBoltDefLine(BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISANGLEFROMVERTAXISATARCCENTREPOINT, null));
            // Because IsType is exact, the NONE type must give the base class itself and not one
            // of the axis classes above.
            Assert.IsType<CBoltLocalizationDefLine>(CBoltFactory.CreateBoltDefLine(BoltDefinitionsTypes.BoltLocalizationType_e.BOLT_LOCALIZATION_TYPE_NONE, null));
        }
    }
}
