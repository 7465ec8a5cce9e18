using System;
using System.Drawing;
using System.Windows.Forms;
using PriveLiaClassLibrary.PointCloudImport;
using structure;
using FileScriptPair = structure.FileScriptPair;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Imports a scanned rock surface: a point file read with one of the text format scripts is
    /// triangulated, and the surface (TIN) saved to the result file chosen.
    /// </summary>
    public class ImportScannedRockSurfaceForm : Form
    {
        private readonly FormatCommandManager m_FormatManager = new FormatCommandManager();
        private readonly TextBox m_txtPointFile = new TextBox();
        private readonly ComboBox m_cmbScript = new ComboBox();
        private readonly TextBox m_txtResultFile = new TextBox();
        private readonly Button m_btnImport = new Button();
        private readonly Label m_lblStatus = new Label();

        public ImportScannedRockSurfaceForm()
        {
            Text = "Import scanned rock surface";
            ClientSize = new Size(480, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;

            TunnelFormatManagerConfigurator.InitManager(m_FormatManager);
            m_cmbScript.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (FormatScript script in m_FormatManager.Scripts)
                m_cmbScript.Items.Add(script.Name);
            if (m_cmbScript.Items.Count > 0)
                m_cmbScript.SelectedIndex = 0;

            AddRow(0, "Point file", m_txtPointFile, new OpenFileDialog());
            AddRow(1, "Format script", m_cmbScript, null);
            AddRow(2, "Surface file", m_txtResultFile, new SaveFileDialog { DefaultExt = "tin" });

            m_btnImport.Text = "Import";
            m_btnImport.SetBounds(300, 130, 80, 25);
            m_btnImport.Click += new EventHandler(m_btnImport_Click);
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            close.SetBounds(390, 130, 80, 25);
            m_lblStatus.SetBounds(10, 105, 460, 20);
            Controls.AddRange(new Control[] { m_btnImport, close, m_lblStatus });
            CancelButton = close;
        }

        private void AddRow(int row, string label, Control field, FileDialog dialog)
        {
            Label lbl = new Label { Text = label };
            lbl.SetBounds(10, 12 + row * 30, 90, 20);
            field.SetBounds(100, 10 + row * 30, 290, 22);
            Controls.Add(lbl);
            Controls.Add(field);
            if (dialog == null)
                return;
            Button browse = new Button { Text = "..." };
            browse.SetBounds(400, 9 + row * 30, 30, 24);
            browse.Click += delegate
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    field.Text = dialog.FileName;
            };
            Controls.Add(browse);
        }

        /// <summary>
        /// Triangulates the point file into the surface file; the status tells the triangles made or
        /// the error (see TriangulateScannerData.doTriangulate).
        /// </summary>
        private void m_btnImport_Click(object sender, EventArgs e)
        {
            using (ScannedData scannedData = new ScannedData())
            {
                scannedData.ResultFileName = m_txtResultFile.Text;
                FileScriptPair pair = new FileScriptPair();
                pair.FileName = m_txtPointFile.Text;
                pair.ScriptName = m_cmbScript.Text;
                scannedData.AddInputFile(pair);
                Cursor.Current = Cursors.WaitCursor;
                int result = TriangulateScannerData.doTriangulate(scannedData, m_FormatManager);
                Cursor.Current = Cursors.Default;
                m_lblStatus.Text = result > 0 ? string.Format("{0} triangles saved to {1}", result, scannedData.ResultFileName)
                                              : string.Format("The surface could not be made (error {0})", result);
            }
        }
    }
}
