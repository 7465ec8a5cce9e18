using System.Windows.Forms;
using Cyvovo.Novapoint.Core.NetworkTools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The network settings: the merge page of the network settings editor edits the merge tolerances.
    /// </summary>
    public class NetworkSettingsTests
    {
        [Fact]
        public void MergeTolerancesTypedOnTheMergePageReachTheOptionsAndBadTextIsFlagged()
        {
            MergeOptions options = new MergeOptions();
            using (Form form = new Form())
            using (MergeSettingUserControl page = new MergeSettingUserControl(options))
            {
                form.Controls.Add(page);
                TextBox searchDistance = (TextBox)page.Controls.Find("m_txtGeometrySearchDistance", true)[0];
                TextBox variance = (TextBox)page.Controls.Find("m_txtMaxConnectionPointVariance", true)[0];

                // The page shows the defaults.
                Assert.Equal("7", searchDistance.Text);

                searchDistance.Text = "12";
                variance.Text = "3";
                page.UpdateToOptions();
                Assert.Equal(12, options.GeometrySearchDistance);
                Assert.Equal(3, options.MaxConnectionPointVariance);
                Assert.Equal(5, options.QualityCorrectionAlertDistance);

                // A value that is no whole number gets the validation message, naming the text typed.
                variance.Text = "7.5";
                page.ValidateChildren();
                ErrorProvider errors = (ErrorProvider)typeof(MergeSettingUserControl)
                    .GetField("errorProvider", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page);
                Assert.Equal("'7.5' is not valid. Enter a whole number.", errors.GetError(variance));
                Assert.Equal(string.Empty, errors.GetError(searchDistance));
            }
        }
    }
}
