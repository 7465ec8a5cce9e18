using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using structure;

namespace PriveLiaClassLibrary.Interfaces
{
    /// <summary>
    /// The rock support report: every rock support element on the reference line, one a line with
    /// its kind, chainages and process code (tab separated), written to RockSupportReport.txt in the
    /// folder of the structure's task (the temporary folder for a structure read from a file).
    /// </summary>
    public class ExternalReport : IReport
    {
        /// <summary>
        /// The file the last report was written to.
        /// </summary>
        public string FileName { get; private set; }

        public void WriteExternalReport(RefLine refLine, Structure structure, IntPtr ownerHandle)
        {
            IWin32Window owner = Control.FromHandle(ownerHandle);
            try
            {
                string folder = structure.GetTunnelTaskGUID() == "" ? Path.GetTempPath() : structure.GetDCMFileRepository();
                Directory.CreateDirectory(folder);
                FileName = Path.Combine(folder, "RockSupportReport.txt");
                using (StreamWriter writer = new StreamWriter(FileName))
                {
                    writer.WriteLine("Kind\tFrom chainage\tTo chainage\tProcess code");
                    foreach (BaseSupportWrapper element in refLine.GetAllRockSupport(false))
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}\t{1:0.000}\t{2:0.000}\t{3}",
                            element.GetType().Name, element.GetFromChainage(), element.GetToChainage(), element.GetProcessCode()));
                }
                MessageBox.Show(owner, FileName, "Rock support report", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e)
            {
                MessageBox.Show(owner, e.Message, "Rock support report", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
