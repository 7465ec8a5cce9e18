using System;
using System.IO;
using System.Windows.Forms;
using PriveLia.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The start of the tunnel designer: "Design x" (no task) opens the main window on the most
    /// recently used tunnel project.
    /// </summary>
    public class PriveLiaStartTests
    {
        [Fact]
        public void DesignOpensTheMainWindowOnTheMostRecentTunnelProject()
        {
            string folder = PriveLiaProject.MakeMostRecentlyUsed();

            // As "Design x" starts it: the main window of the designer on no task.
            try
            {
                using (var mainForm = new TunnelProfileGeometry())
                {
                    mainForm.Show();
                    for (int i = 0; i < 20; i++)
                        Application.DoEvents();

                    Assert.Equal(1, mainForm.Structure.GetRefLinePtr(1).GetRefLineNo());
                    Assert.Equal(1000.0, double.Parse(mainForm.Controls.Find("textBoxFirstChainage", true)[0].Text));
                    Assert.Equal(1250.0, double.Parse(mainForm.Controls.Find("textBoxLastChainage", true)[0].Text));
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
