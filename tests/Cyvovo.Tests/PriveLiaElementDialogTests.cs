/*
 * Makes a project most recently used with one niche type, opens the main window, clicks its
 * private niche type menu entry, and handles the dialog that opens from a timer. Every 50 ms the
 * timer looks in Application.OpenForms for the visible dialog, records its list, enters and adds
 * type 2 "Turning", and closes it. The test then expects both types in the main window's tunnel.
 * The project folder is deleted in finally, even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The dialogs the designer's main window opens from its own menu entries, on its tunnel.
    /// </summary>
    public class PriveLiaElementDialogTests
    {
        [Fact]
        public void TheNicheTypesEntryOpensTheNicheTypeDialogOnTheTunnelAndATypeAddedThereStaysInIt()
        {
            // The lambda seeds the tunnel with type 1 "Lay-by", and the returned folder is deleted
            // at the end.
            string folder = PriveLiaProject.MakeMostRecentlyUsed((tunnel, line) => tunnel.GetNicheTypeCollection().AddNicheType(1, "Lay-by"));

            string[] listed = null;
            try
            {
                using (var mainForm = new TunnelProfileGeometry())
                using (var timer = new Timer { Interval = 50 })
                {
                    mainForm.Show();
                    // Pumping the message queue lets the shown window finish loading before its
                    // menu is used.
                    for (int i = 0; i < 20; i++)
                        Application.DoEvents();

                    // The user types a new type into the dialog the menu opened, adds it and closes.
                    timer.Tick += delegate
                    {
                        // Until a visible dialog appears, each tick returns and waits for the next
                        // one.
                        var dialog = Application.OpenForms.OfType<NicheTypeFormGeneric>().FirstOrDefault(f => f.Visible);
                        if (dialog == null)
                            return;
                        // The timer is stopped first so that a later tick cannot fill the same
                        // dialog a second time.
                        timer.Stop();
                        listed = dialog.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
                        dialog.Controls.OfType<NumericUpDown>().Single().Value = 2;
                        dialog.Controls.OfType<TextBox>().Single().Text = "Turning";
                        Assert.True(dialog.AddType());
                        dialog.Close();
                    };
                    timer.Start();
                    var entry = (MenuItem)typeof(TunnelProfileGeometry).GetField("NicheTypeDefinition2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm);
                    entry.PerformClick();

                    // listed is set only inside the tick; if no tick found the dialog, it is still
                    // null and this check fails.
                    Assert.Equal(new[] { "1 Lay-by" }, listed);
                    structure.NicheTypeCollection types = mainForm.Structure.GetNicheTypeCollection();
                    Assert.Equal(2, types.GetNicheTypeCount());
                    Assert.Equal("2 Turning", types.GetNicheTypeAt(1).NicheTypeString);
                    mainForm.Hide();
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
