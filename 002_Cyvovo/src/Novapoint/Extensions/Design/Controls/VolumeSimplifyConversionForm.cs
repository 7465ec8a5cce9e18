/*
 * Modal editor for volume conversion settings. InitialForm must be called first to supply the
 * entities, model and output file path and to fill the embedded VolumeConversionControl. On OK,
 * the grid's edited entities replace VolumeConversionEntities and a conversion set is written to
 * that file through VolumeConversionSetCreator. Cancel leaves the entities as they were supplied,
 * and read-only mode shows only a Close button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.ConversionModel;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Beldalio.Extensions.Design.Controls;
using Cyvovo.Beldalio.Extensions.Design.Misc;
using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
	using Novapoint = Cyvovo.Novapoint;

	public partial class VolumeSimplifyConversionForm : Form
	{
		#region "Private variables"

		private VolumeConversionControl m_VolumeConvesionControl;
		private QuadriModel m_Model;
		private string m_ConversionFilePath;
		private bool m_IsReadOnly;

		#endregion

		#region "Constructor"

		public VolumeSimplifyConversionForm()
		{
			InitializeComponent();

			// Init VolumeConversionControl
			m_VolumeConvesionControl = new VolumeConversionControl();

			OkButton.Text = Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSimplifyEditorOkButtonCaption;
			CancelButton.Text = Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSimplifyEditorCancelButtonCaption;

			// The grid control is created here rather than in InitializeComponent, so it is added
			// and anchored on all four sides to resize with the form.
			this.Controls.Add(m_VolumeConvesionControl);
			m_VolumeConvesionControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Width = 850;
			this.StartPosition = FormStartPosition.CenterParent;

			// record all events
			OkButton.Click += OkButton_Clicked;
			CancelButton.Click += CancelButton_Clicked;
		}


		private void CancelButton_Clicked(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void OkButton_Clicked(object sender, EventArgs e)
		{
			// DialogResult must be set first, because GetConversion copies the grid's entities
			// only when the result is OK; CreateConversionFile then writes those entities.
			DialogResult = DialogResult.OK;
			GetConversion();
			CreateConversionFile();

			this.Close();
		}

		/// <summary>
		/// Depends on m_Model and m_ConversionFilePath from InitialForm. Both feature catalogues
		/// come from the same meta model, and their ids go to the creator as strings.
		/// </summary>
		private void CreateConversionFile()
		{
            string featureCatalogueOwner = m_Model.Project.FeatureCatalogue.Owner;
			string producer = m_Model.Project.FeatureCatalogue.Producer;
			int codelistID = m_Model.Project.FeatureCatalogue.PersistentId;
			Novapoint.Core.QuadriMetaModel metaModel = new Novapoint.Core.QuadriMetaModel(m_Model);
			FeatureCatalog sourceFeatureCatalog = new FeatureCatalog(metaModel);
			FeatureCatalog targetFeatureCatalog = new FeatureCatalog(metaModel);

			VolumeConversionSetCreator volumeConversionSetCreator = new VolumeConversionSetCreator();
			volumeConversionSetCreator.Create(m_ConversionFilePath, m_Model, VolumeConversionEntities, sourceFeatureCatalog.FeatureCatalogId.ToString(), targetFeatureCatalog.FeatureCatalogId.ToString());
		}

		/// <summary>
		/// Initializes the form.
		/// </summary>
		public void InitialForm(Dictionary<string, VolumeConversionEntity> entities, Novapoint.Core.QuadriFeatureSet featureSet, bool isReadOnly, DisplayBy displayBy, string conversionFilePath)
		{
			m_Model = featureSet.Model;
			m_ConversionFilePath = conversionFilePath;
			// File.Create returns an open stream; disposing it at once releases the handle,
			// leaving an empty file for later writing.
			if (!File.Exists(m_ConversionFilePath))
				File.Create(m_ConversionFilePath).Dispose();
			VolumeConversionEntities = entities;
			m_IsReadOnly = isReadOnly;
			if (m_IsReadOnly)
			{
				// Hides OK and relabels Cancel with fixed "Close" text rather than a resource
				// string.
				OkButton.Visible = false;
				CancelButton.Text = "Close";
			}
			m_VolumeConvesionControl.InitialConversionSettingGridView(entities, featureSet, isReadOnly, displayBy);
		}

		public void GetConversion()
		{
			// For any other result, the entities passed to InitialForm stay unchanged.
			if (DialogResult == DialogResult.OK)
				VolumeConversionEntities = m_VolumeConvesionControl.GetConversions();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the VolumeConversionEntities.
		/// </summary>
		public Dictionary<string, VolumeConversionEntity> VolumeConversionEntities { get; set;}

		/// <summary>
		/// Read from the grid control on each access.
		/// </summary>
		public DisplayBy GridDisplayBy
		{
			get { return m_VolumeConvesionControl.GridDisplayBy; }
		}

		#endregion
	}
}
