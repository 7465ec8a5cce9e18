using System;
using System.Globalization;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.ImportExport.IFC.Interaction;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
	/// <summary>
	/// User control to assign locate coordinates.
	/// Open this user control in a dialog.
	/// </summary>
	internal partial class IfcWriterAssignLocateCoordinateControl : UserControl
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public IfcWriterAssignLocateCoordinateControl(WriteOptions options)
		{
			// Stored before InitializeComponent and UpdateToUI, since UpdateToUI reads it to fill
			// the boxes.
			m_options = options;
			InitializeComponent();
			UpdateToUI();
		}

		#endregion

		#region Update


		/// <summary>
		/// Update from options object to user interface.
		/// </summary>
		private void UpdateToUI()
		{
			m_txtLX.Text = m_options.IfcExportOptions.InsX.ToString();
			m_txtLY.Text = m_options.IfcExportOptions.InsY.ToString();
			m_txtLZ.Text = m_options.IfcExportOptions.InsZ.ToString();

			m_txtGX.Text = m_options.IfcExportOptions.RefLocX.ToString();
			m_txtGY.Text = m_options.IfcExportOptions.RefLocY.ToString();
			m_txtGZ.Text = m_options.IfcExportOptions.RefLocZ.ToString();

			m_txtTrueNorth.Text = m_options.IfcExportOptions.TrueNorth.ToString();

			// Exactly one radio ends up checked for a known OriginOfRotation; for any other value
			// none is, and UpdateToOptions then saves UserDefine.
			m_radRotUseGlobal.Checked = m_options.OriginOfRotation == WriteOptions.OriginOfRotationEnum.UseGlobalInsertionPoint;
			m_radRotUseLocal.Checked = m_options.OriginOfRotation == WriteOptions.OriginOfRotationEnum.UseLocalInsertionPoint;
			m_radRotDefine.Checked = m_options.OriginOfRotation == WriteOptions.OriginOfRotationEnum.UserDefine;

			m_txtRotAtX.Text = m_options.IfcExportOptions.RotAtX.ToString();
			m_txtRotAtY.Text = m_options.IfcExportOptions.RotAtY.ToString();
		}

		/// <summary>
		/// Update from UI to Option.
		/// </summary>
		public void UpdateToOptions()
		{
			m_options.IfcExportOptions.InsX = Converter.ToDouble(m_txtLX.Text, m_options.IfcExportOptions.InsX);
			m_options.IfcExportOptions.InsY = Converter.ToDouble(m_txtLY.Text, m_options.IfcExportOptions.InsY);
			m_options.IfcExportOptions.InsZ = Converter.ToDouble(m_txtLZ.Text, m_options.IfcExportOptions.InsZ);

			m_options.IfcExportOptions.RefLocX = Converter.ToDouble(m_txtGX.Text, m_options.IfcExportOptions.RefLocX);
			m_options.IfcExportOptions.RefLocY = Converter.ToDouble(m_txtGY.Text, m_options.IfcExportOptions.RefLocY);
			m_options.IfcExportOptions.RefLocZ = Converter.ToDouble(m_txtGZ.Text, m_options.IfcExportOptions.RefLocZ);

			m_options.IfcExportOptions.TrueNorth = Converter.ToDouble(m_txtTrueNorth.Text, m_options.IfcExportOptions.TrueNorth);

			// Runs after the insertion and reference values above are parsed, because the global
			// and local choices copy those just-stored values; the RotAt boxes are read only for
			// UserDefine.
			if (m_radRotUseGlobal.Checked)
			{
				m_options.OriginOfRotation = WriteOptions.OriginOfRotationEnum.UseGlobalInsertionPoint;
				m_options.IfcExportOptions.RotAtX = m_options.IfcExportOptions.RefLocX;
				m_options.IfcExportOptions.RotAtY = m_options.IfcExportOptions.RefLocY;
			}
			else if (m_radRotUseLocal.Checked)
			{
				m_options.OriginOfRotation = WriteOptions.OriginOfRotationEnum.UseLocalInsertionPoint;
				m_options.IfcExportOptions.RotAtX = m_options.IfcExportOptions.InsX;
				m_options.IfcExportOptions.RotAtY = m_options.IfcExportOptions.InsY;
			}
			else
			{
				m_options.OriginOfRotation = WriteOptions.OriginOfRotationEnum.UserDefine;
				m_options.IfcExportOptions.RotAtX = Converter.ToDouble(m_txtRotAtX.Text, m_options.IfcExportOptions.RotAtX);
				m_options.IfcExportOptions.RotAtY = Converter.ToDouble(m_txtRotAtY.Text, m_options.IfcExportOptions.RotAtY);
			}
		}
		#endregion

		#region Handlers

		/// <summary>
		/// Hide the dialog and start picking the insertion point on an open plan view.
		/// </summary>
		void OnSelectOnPlanWindow(object sender, EventArgs e)
		{
			PickInsertionPointTool tool = new PickInsertionPointTool();
			ApplicationBase app = ApplicationBase.Instance;

			if (tool == null || app == null)
			{
				return;
			}

			//Add tool. 
			app.ToolManager.ActiveComprehensiveTool.AddSubTool(tool);

			// The handler carries this control as Data and raises DeactivatedEvent when picking
			// ends, which brings the dialog back.
			PickInsertionPointHandler handler1 = new PickInsertionPointHandler();

			app.FsmInteractionManager.RegisterInteractionHandler(handler1);
			handler1.DeactivatedEvent += HandlerDeactivated;

			IFCWriterSettingsEditor editor = this.ParentForm as IFCWriterSettingsEditor;

			handler1.Data = this;

			// Hide the dialog
			editor.Visible = false;
			// With the dialog hidden, the main window and its plan views are enabled and the main window
			// focused so the point can be picked in a plan view (Mono's modal dialog disables every other
			// open form, the plan views too, and enables them again only when it closes, not when hidden).
			foreach (Form form in Application.OpenForms) form.Enabled = true;
			app.MainForm.Activate();

			app.ToolManager.Activate(tool);//Activate tool. 
		}

		/// <summary>
		/// Fire when the handle deactivate.
		/// </summary>
		public void HandlerDeactivated(PickInsertionPointHandler handler, Object data)
		{
			if (handler == null)
			{
				return;
			}

			// A picked point fills the global (reference) boxes, not the local ones, as fixed
			// three-decimal invariant text, e.g. 1234.5 becomes "1234.500".
			Point3D? insertionPoint = handler.InteractionFSM.InsertionPoint;

			if (insertionPoint != null)
			{
				m_txtGX.Text = insertionPoint.Value.X.ToString("F3", CultureInfo.InvariantCulture);
				m_txtGY.Text = insertionPoint.Value.Y.ToString("F3", CultureInfo.InvariantCulture);
				m_txtGZ.Text = insertionPoint.Value.Z.ToString("F3", CultureInfo.InvariantCulture);
			}

			// The picked angle replaces the true-north value in the same format.
			double? angle = handler.InteractionFSM.Angle;

			if (angle != null)
			{
				m_txtTrueNorth.Text = angle.Value.ToString("F3", CultureInfo.InvariantCulture);
			}

			ApplicationBase app = ApplicationBase.Instance;

			if(app == null)
			{
				return;
			}

			app.MainForm.Enabled = true;

			//Put the dialog open again.
			IFCWriterSettingsEditor editor = this.ParentForm as IFCWriterSettingsEditor;
			if (editor == null)
			{
				return;
			}

			// ShowDialog makes the editor modal again and blocks here until it closes.
			editor.ActivePage = 1;
			editor.ShowDialog();
		}
		#endregion

		#region Private variables
		WriteOptions m_options = null;
		#endregion
	}
}
