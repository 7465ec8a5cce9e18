/*
 * Tests drive the shared unit configuration singleton and the text box helpers that format a
 * length in metres and parse it back. Changes to the unit system and foot type outlive each test.
 * The first test therefore restores SI and US survey feet in finally, and the last test's check
 * that the system is SI depends on that.
 */
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Core.UnitConfiguration;
using Cyvovo.Core.UnitTransformationWrapper;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Units: lengths stored in metres, shown and typed in the display unit of the unit system,
    /// with the foot the project's coordinate system uses.
    /// </summary>
    public class UnitsTests
    {
        [Fact]
        public void LengthInMetresIsShownAndTypedInFeetOfTheConfiguredFootType()
        {
            UnitConfigurationManager configuration = UnitConfigurationManager.GetInstance();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Invariant culture fixes the decimal separator as a point, which the expected texts
            // such as "3937.000 ft" need.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.True(configuration.SetUnitSystemFromArgument("us"));
                new Units().Configuration.SetDefaultFootType(FootType.USSurvey);
                using (TextBox textBox = new TextBox())
                {
                    // 1200 m is exactly 3937 US survey feet.
                    UnitTextBoxValidation.FormatDistanceUnit(textBox, 1200.0, 3, true);
                    // Three decimals give the ".000"; with the last argument true the text carries
                    // the unit.
                    Assert.Equal("3937.000 ft", textBox.Text);

                    // Typed back, the text gives the length in metres again.
                    double metres;
                    Assert.True(UnitTextBoxValidation.ValidateDistanceUnit(textBox.Text, out metres));
                    Assert.Equal(1200.0, metres, 9);

                    // The international foot is exactly 0.3048 m.
                    configuration.SetDefaultFootType(FootType.International);
                    // 304.8 m divided by 0.3048 m per foot gives 1000 ft, shown as "1000.000 ft".
                    UnitTextBoxValidation.FormatDistanceUnit(textBox, 304.8, 3, true);
                    Assert.Equal("1000.000 ft", textBox.Text);

                    // SI shows metres.
                    Assert.True(configuration.SetUnitSystemFromArgument("SI"));
                    // With false here, the text is the bare number with one decimal.
                    UnitTextBoxValidation.FormatDistanceUnit(textBox, 304.8, 1, false);
                    Assert.Equal("304.8", textBox.Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                configuration.UnitSystem = UnitSystem.SI;
                configuration.SetDefaultFootType(FootType.USSurvey);
            }
        }

        [Fact]
        public void InvalidOrNegativeDistanceCancelsValidation()
        {
            using (TextBox textBox = new TextBox())
            using (ErrorProvider errors = new ErrorProvider())
            {
                textBox.Text = "abc";
                CancelEventArgs e = new CancelEventArgs();
                UnitTextBoxValidation.ValidateDistanceUnitText(textBox, e, errors, false);
                // Text that is not a number cancels the validation.
                Assert.True(e.Cancel);

                textBox.Text = "-2";
                e = new CancelEventArgs();
                UnitTextBoxValidation.ValidateDistanceUnitText(textBox, e, errors, false);
                Assert.True(e.Cancel);

                e = new CancelEventArgs();
                // The same "-2" passes when the last argument is true, so that argument decides
                // whether a negative length is accepted.
                UnitTextBoxValidation.ValidateDistanceUnitText(textBox, e, errors, true);
                Assert.False(e.Cancel);
            }
        }

        [Fact]
        public void UnknownUnitSystemArgumentIsNotInterpreted()
        {
            UnitConfigurationManager configuration = UnitConfigurationManager.GetInstance();
            // Neither an unknown word nor "AlwaysAsk" is taken as a unit system, and the system
            // stays SI.
            Assert.False(configuration.SetUnitSystemFromArgument("parsec"));
            Assert.False(configuration.SetUnitSystemFromArgument("AlwaysAsk"));
            Assert.Equal(UnitSystem.SI, configuration.UnitSystem);
        }
    }
}
