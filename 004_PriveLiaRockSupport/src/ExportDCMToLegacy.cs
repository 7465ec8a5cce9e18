using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PriveLiaClassLibrary.Source;

namespace PriveLia.RockSupport
{
	/// <summary>
	/// Asks where a task's tunnel is exported to as files of its own (a tunnel geometry file, with
	/// the shift log beside it): the geometry file, whether a project file is made for it, and
	/// whether the road model is copied along (into RoadModelSubDirectoryName beside the geometry
	/// file). The folders chosen last are kept in the user's project settings.
	/// </summary>
	public class ExportDCMToLegacy : Form
	{
		/// <summary>
		/// The folder, beside the geometry file, the road model is copied into.
		/// </summary>
		public const string RoadModelSubDirectoryName = "RoadModel";

		private readonly TextBox m_geometryFile = new TextBox();
		private readonly CheckBox m_createProjectFile = new CheckBox();
		private readonly TextBox m_projectFile = new TextBox();
		private readonly CheckBox m_useRoadModel = new CheckBox();
		private readonly TextBox m_roadModel = new TextBox();

		public ExportDCMToLegacy()
		{
			Text = "Export to tunnel files";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 210);
			Controls.Add(new Label { Text = "Tunnel geometry file:", Bounds = new Rectangle(10, 12, 140, 20) });
			m_geometryFile.SetBounds(150, 10, 280, 22);
			m_createProjectFile.Text = "Project file:";
			m_createProjectFile.SetBounds(10, 50, 140, 22);
			m_projectFile.SetBounds(150, 50, 280, 22);
			m_useRoadModel.Text = "Road model:";
			m_useRoadModel.SetBounds(10, 90, 140, 22);
			m_roadModel.SetBounds(150, 90, 280, 22);
			Controls.AddRange(new Control[] { m_geometryFile, m_createProjectFile, m_projectFile, m_useRoadModel, m_roadModel,
				Browse(10, m_geometryFile, true), Browse(50, m_projectFile, true), Browse(90, m_roadModel, false) });
			Button ok = new Button { Text = "OK", Bounds = new Rectangle(290, 170, 85, 28) };
			Button cancel = new Button { Text = "Cancel", Bounds = new Rectangle(385, 170, 85, 28), DialogResult = DialogResult.Cancel };
			ok.Click += delegate { Accept(); };
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			Load += delegate
			{
				if (MyUserProjectPersistence != null && MyUserProjectPersistence.Exists(FolderSetting))
					m_geometryFile.Text = Path.Combine(MyUserProjectPersistence.Get(FolderSetting), "Tunnel.xml");
			};
		}

		private const string FolderSetting = "ExportDCMToLegacyFolder";

		public UserProjectPersistence MyUserProjectPersistence { get; set; }

		public string GeometryFileName
		{
			get { return m_geometryFile.Text; }
		}

		public bool CreateProjectFile
		{
			get { return m_createProjectFile.Checked; }
		}

		public string ProjectFileName
		{
			get { return m_projectFile.Text; }
		}

		public bool UseRoadModel
		{
			get { return m_useRoadModel.Checked; }
		}

		/// <summary>
		/// The road model copied along (a file of the road model's folder).
		/// </summary>
		public string RoadModelPath
		{
			get { return m_roadModel.Text; }
		}

		/// <summary>
		/// The road model's folder, copied whole.
		/// </summary>
		public string RoadModelDirectory
		{
			get { return Path.GetDirectoryName(RoadModelPath); }
		}

		/// <summary>
		/// The road model as copied beside the geometry file.
		/// </summary>
		public string LocalRoadModelPath
		{
			get { return Path.Combine(Path.Combine(Path.GetDirectoryName(GeometryFileName), RoadModelSubDirectoryName), Path.GetFileName(RoadModelPath)); }
		}

		private Button Browse(int top, TextBox box, bool save)
		{
			Button browse = new Button { Text = "...", Bounds = new Rectangle(440, top, 30, 22) };
			browse.Click += delegate
			{
				using (FileDialog dlg = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
				{
					dlg.FileName = box.Text;
					if (dlg.ShowDialog(this) == DialogResult.OK)
						box.Text = dlg.FileName;
				}
			};
			return browse;
		}

		/// <summary>
		/// Closes with OK once every file asked for is named (and the road model exists).
		/// </summary>
		private void Accept()
		{
			if (GeometryFileName.Trim() == "" || !Path.IsPathRooted(GeometryFileName)
				|| (CreateProjectFile && ProjectFileName.Trim() == "") || (UseRoadModel && !File.Exists(RoadModelPath)))
			{
				MessageBox.Show(this, "Name the tunnel geometry file (a full path), and the project file and road model if they are to be made.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (MyUserProjectPersistence != null)
			{
				MyUserProjectPersistence.Set(FolderSetting, Path.GetDirectoryName(GeometryFileName));
				MyUserProjectPersistence.Save();
			}
			DialogResult = DialogResult.OK;
		}
	}
}
