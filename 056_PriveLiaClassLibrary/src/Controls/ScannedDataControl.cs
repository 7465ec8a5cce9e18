using System;
using System.Windows.Forms;
using PriveLiaClassLibrary.PointCloudImport;
using structure;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// The main window's scanner data panel (the scanner data mode): one scanner data set of the
    /// reference line, an existing one picked by its ID or a new one, shown for editing in a property
    /// grid on a working copy of the line. Apply puts a new set on the original line.
    /// </summary>
    public class ScannedDataControl : UserControl
    {
        private readonly PropertyGrid m_grid = new PropertyGrid();
        private readonly Button m_btnApply = new Button();
        private ScannedData m_scannedData;

        public ScannedDataControl()
        {
            m_grid.Dock = DockStyle.Fill;
            m_grid.ToolbarVisible = false;
            m_btnApply.Text = "Apply";
            m_btnApply.Dock = DockStyle.Bottom;
            m_btnApply.Click += new EventHandler(m_btnApply_Click);
            Controls.Add(m_grid);
            Controls.Add(m_btnApply);
        }

        /// <summary>
        /// The structure's own reference line, that a new set is put on.
        /// </summary>
        public RefLine OriginalRefLine { get; set; }

        /// <summary>
        /// The working copy of the line the set is edited on.
        /// </summary>
        public RefLine CopyRefLine { get; set; }

        public Structure MyStructure { get; set; }

        public FormatCommandManager FormatManager { get; set; }

        /// <summary>
        /// Whether the set edited is not yet on the original line.
        /// </summary>
        public bool NewElement { get; set; }

        /// <summary>
        /// The ID of the existing set to edit.
        /// </summary>
        public int ScannedDataID { get; set; }

        /// <summary>
        /// The set being edited.
        /// </summary>
        public ScannedData ScannedData
        {
            get { return m_scannedData; }
        }

        /// <summary>
        /// Edits the set of the original line with ScannedDataID (inactive ones too); false when the
        /// line has none with that ID.
        /// </summary>
        public bool SetupExistingScannerDataItem()
        {
            NewElement = false;
            m_scannedData = OriginalRefLine.GetAllScannedData(true).Find(s => s.ScannerID == ScannedDataID);
            m_grid.SelectedObject = m_scannedData;
            m_btnApply.Enabled = false;
            return m_scannedData != null;
        }

        /// <summary>
        /// Starts a new set on the working copy of the line, with the next free scanner ID.
        /// </summary>
        public void CreateNewElement()
        {
            int id = 0;
            foreach (ScannedData existing in OriginalRefLine.GetAllScannedData(true))
                id = Math.Max(id, existing.ScannerID);
            m_scannedData = new ScannedData();
            m_scannedData.ScannerID = id + 1;
            CopyRefLine.RemoveAllElementsOfType("CScannedData", false);
            CopyRefLine.AddScannedData(m_scannedData);
            NewElement = true;
            m_grid.SelectedObject = m_scannedData;
            m_btnApply.Enabled = true;
        }

        private void m_btnApply_Click(object sender, EventArgs e)
        {
            if (!NewElement || m_scannedData == null)
                return;
            OriginalRefLine.AddScannedData(m_scannedData);
            ScannedDataID = m_scannedData.ScannerID;
            SetupExistingScannerDataItem();
        }
    }
}
