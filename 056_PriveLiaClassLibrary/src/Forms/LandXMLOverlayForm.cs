using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using structure;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// The LandXML overlay: LandXML files laid over the tunnel, each with its cross-sections by
    /// chainage. A cross-section double-clicked moves the main window to its chainage; the buttons
    /// ask the main window to add the cross-section at its chainage or the longitudinal profile to
    /// the picked file, or to take the picked cross-section out of it.
    /// </summary>
    public class LandXMLOverlayForm : Form
    {
        /// <summary>
        /// What the overlay is opened for.
        /// </summary>
        public enum Usage
        {
            PRIMARY_USE
        }

        private static readonly XNamespace LandXml = "http://www.landxml.org/schema/LandXML-1.2";

        private readonly Structure m_structure;
        private readonly ListBox m_files = new ListBox();
        private readonly ListBox m_crossSections = new ListBox();
        private readonly Label m_lblChainage = new Label();
        private double m_chainage;

        public event EventHandler<EventArgs> RaiseLandXMLOverlayAddedOrRemoved;
        public event EventHandler<RequestMoveToChainageEventArgs> RaiseRequestMoveToChainage;
        public event EventHandler<RequestAddProfileAtCurrentChainageEventArgs> RaiseRequestAddProfileAtCurrentChainage;
        public event EventHandler<RequestDeleteProfileAtSpecifiedChainageEventArgs> RaiseRequestDeleteProfileAtSpecifiedChainage;
        public event EventHandler<RequestAddLongitudinalProfileEventArgs> RaiseRequestAddLongitudinalProfile;
        public event EventHandler<RequestGenerateLeicaBinariesEventArgs> RaiseRequestGenerateLeicaBinaries;

        public LandXMLOverlayForm(Structure structure, int usage)
        {
            m_structure = structure;
            Text = "LandXML overlay";
            ClientSize = new Size(420, 360);

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64 };
            buttons.Controls.Add(MakeButton("Add file...", AddFile));
            buttons.Controls.Add(MakeButton("Remove file", RemoveFile));
            buttons.Controls.Add(MakeButton("Add cross-section", AddProfile));
            buttons.Controls.Add(MakeButton("Delete cross-section", DeleteProfile));
            buttons.Controls.Add(MakeButton("Add longitudinal", AddLongitudinal));
            buttons.Controls.Add(MakeButton("Road runner files...", GenerateLeicaBinaries));

            m_files.Dock = DockStyle.Top;
            m_files.Height = 90;
            m_files.SelectedIndexChanged += delegate { FillCrossSections(); };
            m_crossSections.Dock = DockStyle.Fill;
            m_crossSections.DoubleClick += new EventHandler(m_crossSections_DoubleClick);
            m_lblChainage.Dock = DockStyle.Top;
            Controls.Add(m_crossSections);
            Controls.Add(m_lblChainage);
            Controls.Add(m_files);
            Controls.Add(buttons);
        }

        private Button MakeButton(string text, Action click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += delegate { click(); };
            return button;
        }

        /// <summary>
        /// The main window moved to another chainage.
        /// </summary>
        public void ClientChangesChainage(double chainage)
        {
            m_chainage = chainage;
            m_lblChainage.Text = string.Format(CultureInfo.CurrentCulture, "Chainage: {0:0.000}", chainage);
        }

        private string SelectedFile
        {
            get { return m_files.SelectedItem as string; }
        }

        /// <summary>
        /// The picked file's cross-sections, by chainage.
        /// </summary>
        private void FillCrossSections()
        {
            m_crossSections.Items.Clear();
            if (SelectedFile == null || !File.Exists(SelectedFile))
                return;
            try
            {
                foreach (XElement crossSect in XElement.Load(SelectedFile).Descendants(LandXml + "CrossSect"))
                    m_crossSections.Items.Add(double.Parse((string)crossSect.Attribute("sta"), CultureInfo.InvariantCulture));
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void AddFile()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "LandXML (*.xml)|*.xml|All files (*.*)|*.*", CheckFileExists = false })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK || m_files.Items.Contains(dlg.FileName))
                    return;
                m_files.SelectedIndex = m_files.Items.Add(dlg.FileName);
            }
            if (RaiseLandXMLOverlayAddedOrRemoved != null)
                RaiseLandXMLOverlayAddedOrRemoved(this, EventArgs.Empty);
        }

        private void RemoveFile()
        {
            if (SelectedFile == null)
                return;
            m_files.Items.Remove(SelectedFile);
            FillCrossSections();
            if (RaiseLandXMLOverlayAddedOrRemoved != null)
                RaiseLandXMLOverlayAddedOrRemoved(this, EventArgs.Empty);
        }

        private void m_crossSections_DoubleClick(object sender, EventArgs e)
        {
            if (m_crossSections.SelectedItem != null && RaiseRequestMoveToChainage != null)
                RaiseRequestMoveToChainage(this, new RequestMoveToChainageEventArgs((double)m_crossSections.SelectedItem));
        }

        /// <summary>
        /// The name the tunnel's profiles are known by in a file: the structure's name.
        /// </summary>
        private string IdentifyingName
        {
            get { return m_structure.GetName(); }
        }

        private void AddProfile()
        {
            if (SelectedFile == null || RaiseRequestAddProfileAtCurrentChainage == null)
                return;
            RequestAddProfileAtCurrentChainageEventArgs args = new RequestAddProfileAtCurrentChainageEventArgs(SelectedFile, IdentifyingName);
            RaiseRequestAddProfileAtCurrentChainage(this, args);
            Report(args.Cancel, "The cross-section could not be added.");
        }

        private void DeleteProfile()
        {
            if (SelectedFile == null || m_crossSections.SelectedItem == null || RaiseRequestDeleteProfileAtSpecifiedChainage == null)
                return;
            RequestDeleteProfileAtSpecifiedChainageEventArgs args = new RequestDeleteProfileAtSpecifiedChainageEventArgs(SelectedFile, (double)m_crossSections.SelectedItem);
            RaiseRequestDeleteProfileAtSpecifiedChainage(this, args);
            Report(args.Cancel, "The cross-section could not be deleted.");
        }

        private void AddLongitudinal()
        {
            if (SelectedFile == null || RaiseRequestAddLongitudinalProfile == null)
                return;
            RequestAddLongitudinalProfileEventArgs args = new RequestAddLongitudinalProfileEventArgs(SelectedFile, IdentifyingName);
            RaiseRequestAddLongitudinalProfile(this, args);
            Report(args.Cancel, "The longitudinal profile could not be added.");
        }

        private void GenerateLeicaBinaries()
        {
            if (RaiseRequestGenerateLeicaBinaries == null)
                return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                RequestGenerateLeicaBinariesEventArgs args = new RequestGenerateLeicaBinariesEventArgs(dlg.FileName);
                RaiseRequestGenerateLeicaBinaries(this, args);
                Report(args.Cancel, string.Format(CultureInfo.CurrentCulture, "The road runner files could not be written (error {0}).", args.ErrorCode));
            }
        }

        /// <summary>
        /// A refused request is told; a done one shows the file again and redraws the overlay.
        /// </summary>
        private void Report(bool cancelled, string failure)
        {
            if (cancelled)
            {
                MessageBox.Show(this, failure, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            FillCrossSections();
            if (RaiseLandXMLOverlayAddedOrRemoved != null)
                RaiseLandXMLOverlayAddedOrRemoved(this, EventArgs.Empty);
        }
    }
}
