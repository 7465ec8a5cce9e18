/*
 * Builds a tabbed IFC export settings dialog around a WriteOptions instance, with panels for
 * headers, coordinate assignment and field codes. The header panel's field-code flag turns the
 * field-code button on or off through the button index stored when that panel is added. Field-code
 * choices are the non-deleted composite task definitions tagged "FieldCodeSet" from the options'
 * model, or else from the active model. When the dialog writes back, each panel pushes its state
 * into the options, the field-code index is rebuilt, and then the base class finishes the update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.ImportExport.IFC.Properties;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.UserControls;
using Cyvovo.Beldalio.Core;
using FieldCodeFormatControl = Cyvovo.Beldalio.UserControls.DevExFieldCodeFormatControl;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
	/// <summary>
	/// Provides functionality for setting up IFC export
	/// </summary>
	class IFCWriterSettingsEditor : ImExSettingsEditor, IContextHelp
	{
		/// <summary>
		/// Gets/Sets the <see cref="ActivePage"/> property
		/// </summary>
		public int ActivePage {
			set	{ m_nActivePage = value; }
			get { return m_nActivePage; }
		}
		/// <summary>
		/// A value of -1 means no page switch on load; OnFormLoad also skips 0, so only values
		/// above zero take effect.
		/// </summary>
		private int m_nActivePage = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="options">Input <see cref="WriteOptions"/> instance</param>
		public IFCWriterSettingsEditor(WriteOptions options) : base(options)
		{
			WriteOptions writeOptions = (WriteOptions) options;
			m_headerControl = new IfcWriteHeaderOptionsControl(writeOptions);
			m_headerControl.EnableFieldCodesChanged += OnEnableFiedlCodeChanged;
			AddControlPanel(m_headerControl, Resources.Headers, Resources.HeadersTile);

			m_assignLocateControl = new IfcWriterAssignLocateCoordinateControl(writeOptions);
			AddControlPanel(m_assignLocateControl, Resources.AssignLocateCoordinate, Resources.AssignLocateCoordinateTitle);

			// Task field code
			m_fieldCodeControl = new FieldCodeFormatControl();
			// If the options carry no model, the active model is used; when that model is not a
			// QuadriModel, the `as` cast gives null and the field-code list stays empty.
			var model = writeOptions.Model ?? Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
			List<QuadriCompositeTaskDefinition> fieldCodeTaskDefs;
			if (model != null)
			{
				IEnumerable<QuadriCompositeTaskDefinition> compositeDefs = model.TaskTree.TaskIndex.All.OfType<QuadriCompositeTaskDefinition>();
				fieldCodeTaskDefs = compositeDefs.
					Where(taskDef => taskDef.IsDeleted == false && taskDef.TaskTypeTag == "FieldCodeSet").ToList();
			}
			else
			{
				fieldCodeTaskDefs = new List<QuadriCompositeTaskDefinition>();
			}

			m_fieldCodeControl.Init(fieldCodeTaskDefs);
			// Saved codes are applied only when at least one exists; otherwise the control keeps
			// the state Init left it in.
			if (writeOptions.Codes != null && writeOptions.Codes.Count > 0)
				m_fieldCodeControl.SetCodes(writeOptions.Codes);
			// The returned index is what OnEnableFiedlCodeChanged uses to find this panel's button
			// in TaskSettingButtons.
			m_FieldCodeButtonIndex = AddControlPanel(m_fieldCodeControl,
													 Properties.Resources.FieldCode_ButtonText,
													 Properties.Resources.FieldCode_TabHeadingText,
													 writeOptions.EnableFieldCodes);

			// The page switch waits until Load, so an ActivePage set after construction but before
			// the form is shown still applies.
			Load += OnFormLoad;
		}

		protected IfcWriteHeaderOptionsControl m_headerControl;
		protected IfcWriterAssignLocateCoordinateControl m_assignLocateControl;
		protected FieldCodeFormatControl m_fieldCodeControl;
		protected int m_FieldCodeButtonIndex;

		protected override void InitializeSettingsEditor(
			ref ImExNovapointFormatAdapterOptionsBase options)
		{
			base.InitializeSettingsEditor(ref options);
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			if (m_nActivePage > 0)
				SwitchToPage(m_nActivePage);
		}

		private void OnEnableFiedlCodeChanged(object sender, ValueChangedArgs<bool> e)
		{
			// The field-code button follows the new value of the header panel's flag: true enables
			// it and false disables it.
			TaskSettingButtons[m_FieldCodeButtonIndex].Enabled = e.NewValue;
		}

		protected override bool UpdateDataToOptions(
			ref ImExNovapointFormatAdapterOptionsBase options)
		{
			try
			{
				WriteOptions writeOptions = (WriteOptions)options;
				m_headerControl.UpdateToOptions();
				m_assignLocateControl.UpdateToOptions();
				// The codes are replaced before BuildFieldCodeIndex runs, so the index is built
				// from the codes just taken from the control.
				writeOptions.Codes = m_fieldCodeControl.GetFieldCodes();
				writeOptions.BuildFieldCodeIndex();
			}
			catch (Exception ex)
			{
				log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
				log.Debug(ex);
				// On any failure the exception is only logged at debug level and the base update
				// is skipped, so the caller sees false.
				return false;
			}
			return base.UpdateDataToOptions(ref options);
		}
	}
}
