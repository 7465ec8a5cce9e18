using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PriveLia.Forms;
using PriveLiaClassLibrary.RockSupport;
using Syncfusion.Windows.Forms.Grid;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The rock support dialog of the designer's Tools menu: a value its column cannot take is
    /// refused in the grid, the edit kept open with the text typed.
    /// </summary>
    public class PriveLiaRockSupportGridTests
    {
        [Fact]
        public void AChainageThatIsNoNumberIsRefusedAndTheEditKept()
        {
            string folder = PriveLiaProject.MakeMostRecentlyUsed();

            var messages = new List<string>(); // the captions of the message boxes shown
            bool? ended = null;
            string kept = null;
            try
            {
                using (var mainForm = new TunnelProfileGeometry())
                using (var closer = new Timer { Interval = 50 })
                using (var timer = new Timer { Interval = 50 })
                {
                    mainForm.Show();
                    for (int i = 0; i < 20; i++)
                        Application.DoEvents();

                    // The user types "abc" as the first row's from chainage and ends the edit, then
                    // cancels the dialog; the refusal's message is closed (a timer of its own, as
                    // the first waits in the edit's end meanwhile).
                    // Windows that earlier tests left shown are not the refusal's message.
                    List<Form> shownBefore = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    closer.Tick += delegate
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != mainForm && !(f is RockSupportForm) && !shownBefore.Contains(f)).ToList())
                        {
                            messages.Add(form.Text);
                            form.Close();
                        }
                    };
                    timer.Tick += delegate
                    {
                        RockSupportForm form = Application.OpenForms.OfType<RockSupportForm>().FirstOrDefault(f => f.Visible);
                        if (form == null)
                            return;
                        timer.Stop();
                        GridControl grid = form.Controls.OfType<GridControl>().Single();
                        grid.CurrentCell.MoveTo(1, 1);
                        typeof(GridControlBase).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new KeyEventArgs(Keys.F2) });
                        grid.Controls.OfType<TextBox>().Single().Text = "abc";
                        ended = grid.CurrentCell.EndEdit();
                        kept = grid.Controls.OfType<TextBox>().Single().Text;
                        grid.CurrentCell.CancelEdit();
                        form.Close();
                    };
                    closer.Start();
                    timer.Start();
                    ((MenuItem)typeof(TunnelProfileGeometry).GetField("menuItem3", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm)).PerformClick();
                    closer.Stop();

                    Assert.False(ended);
                    Assert.Equal("abc", kept);
                    Assert.Single(messages);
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
