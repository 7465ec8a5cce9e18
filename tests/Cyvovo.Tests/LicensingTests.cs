/*
 * Checks which mode the licence object settles on. A viewer-only request becomes the surveyor
 * client, while a professional request with the flexlm arguments becomes licence server access,
 * and that server refuses it.
 */
using Cyvovo.Novapoint.Core.Licensing;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The licence: the viewer needs none, every other program asks the licence server, which
    /// refuses.
    /// </summary>
    public class LicensingTests
    {
        [Fact]
        public void ViewerRunsAsSurveyorClientAndTheLicenceServerRefusesEveryOtherMode()
        {
            using (var viewer = new NovapointLicense(1006, NovapointLicenseModeEnum.ViewerOnly, new string[0]))
            {
                Assert.Equal(NovapointLicenseModeEnum.SurveyorClient, viewer.LicenseMode);
            }

            using (var professional = new NovapointLicense(1010, NovapointLicenseModeEnum.NovapointProfesional, new[] { "-license", "flexlm" }))
            {
                Assert.Equal(NovapointLicenseModeEnum.LicenseServerAccess, professional.LicenseMode);
                // Start with a null argument returns false here, and the failed start leaves no
                // connection status and zero days remaining.
                Assert.False(professional.Start(null));
                Assert.Equal(ConnectStatusEnum.NONE, professional.Status);
                Assert.Equal(0, professional.DaysRemainingUntilExpired);
            }
        }
    }
}
