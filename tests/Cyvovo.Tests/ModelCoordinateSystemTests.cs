/*
 * Checks that the model menu's Coordinate Reference System handler applies the dialog's choice
 * only when the dialog is closed with OK. Inside a test application with an active survey model, a
 * timer finds the dialog once it is visible. It selects the items starting with 25832 and 5941 in
 * whichever combo boxes list them, records the boxes' texts and presses the button the case names.
 * On OK the model's CRS must hold those two ids; on Cancel both stay 0.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The model's Coordinate Reference System action (the Explorer's model menu): the systems chosen in its dialog are
    /// the model's once it is closed with OK, and only then.
    /// </summary>
    public class ModelCoordinateSystemTests
    {
        [Theory]
        [InlineData("OK", 25832, 5941)]
        [InlineData("Cancel", 0, 0)]
        public void TheCoordinateReferenceSystemDialogGivesTheModelTheSystemsChosenOnOk(string button, int projected, int vertical)
        {
            ApplicationBase application = RibbonToolsTests.ShippedTools(out XmlDocument configuration);
            RibbonConfigurationTests.TestApplication.OnActiveModel(application, "Survey", "<FeatureType id=\"1\" name=\"Point\" />", (model, folder) =>
            {
                string chosen = null;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    CrsSettingForm dialog = Application.OpenForms.OfType<CrsSettingForm>().FirstOrDefault(f => f.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    // The projected and the vertical system's lists, each item shown as "code: name".
                    ComboBox[] lists = Controls(dialog).OfType<ComboBox>().ToArray();
                    foreach (string code in new[] { "25832:", "5941:" })
                    {
                        // Each code is looked for in every combo box, so the test does not depend
                        // on which list holds which system. The trailing colon keeps a code from
                        // matching a longer one that begins with the same digits.
                        ComboBox list = lists.First(l => l.Items.Cast<object>().Any(i => i.ToString().StartsWith(code)));
                        list.SelectedItem = list.Items.Cast<object>().First(i => i.ToString().StartsWith(code));
                    }
                    chosen = string.Join(",", lists.Select(l => l.Text));
                    Controls(dialog).OfType<Button>().Single(b => b.Text == button).PerformClick();
                };
                timer.Start();
                // The model menu's handler.
                Cyvovo.Novapoint.QuadriModelActions.SelectGeodeticParameters(model);
                timer.Dispose();

                Assert.NotNull(chosen);
                Assert.Equal(projected, model.Project.CRS.ProjectedCrsId);
                Assert.Equal(vertical, model.Project.CRS.VerticalCrsId);
            });
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each control before its descendants, so
        /// lists and buttons nested in panels are found.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }
    }
}
