/*
 * Lets the user pick a comparison surface, a base surface and outer boundaries through query
 * sub-tools, and builds a volume surface from them into a new model file. Each sub-tool's change
 * handler copies its selection query into this tool's options, which StoreOptions writes to the
 * task serializer and InitializeOptions reads back. Changes to the outer boundaries also trigger a
 * boundary check through the shared volume manager, which is skipped when the selected feature ids
 * match the previous check. Enter gives the tool and every sub-tool the same current model, and
 * Confirm uses those selections to run the build.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{

	public class VolumeSurfaceTool : AttachedProjectFileToolBase
	{
		private VolumeManager m_VolumeManager;
		/// <summary>
		/// One dialog is reused on every confirm. CheckFileExists and OverwritePrompt are off, so
		/// the dialog accepts an existing path, and Confirm's loop then rejects it and asks again.
		/// </summary>
		private SaveFileDialog m_SaveNewModelDialog = new SaveFileDialog()
		{
			DefaultExt = "QuadriModel",
			Filter = "Quadri model (*.QuadriModel)|*.QuadriModel|All files (*.*)|*.*",
			FilterIndex = 1,
			RestoreDirectory = true,
			CheckFileExists = false,
			CheckPathExists = false,
			OverwritePrompt = false
		};

		readonly FeatureQueryTool m_ComparisonSurfaceQueryTool = new FeatureQueryTool("ComparisonSurfaceSelection");
		readonly FeatureQueryTool m_BaseSurfaceQueryTool = new FeatureQueryTool("BaseSurfaceSelection");

		readonly FeatureQueryTool m_OuterBoundariesFeatureQueryTool = new FeatureQueryTool("OuterBoundariesSelection");


		readonly FeatureQueryTool m_HolesFeatureQueryTool = new FeatureQueryTool("Holes");

		/// <summary>
		/// Holds the outer boundary feature ids from the last boundary check. While it is empty,
		/// the next check always runs.
		/// </summary>
		private HashSet<int> m_PreviousOuterBoundariesFeatureIds;
		/// <summary>
		/// Read once when the tool is constructed. It decides whether Confirm offers to dump a DXF
		/// file.
		/// </summary>
		private bool m_IsDevInfoEnabled = ApplicationBase.Instance.Environment.FeatureToggles.VolumeToolDevInfo;

		public VolumeSurfaceTool() : base(new VolumeSurfaceToolOptions())
		{
			m_ComparisonSurfaceQueryTool.Options.Changed += ComparisonSurfaceQuery_Changed;
			m_BaseSurfaceQueryTool.Options.Changed += BaseSurfaceQuery_Changed;
			m_OuterBoundariesFeatureQueryTool.Options.Changed += OuterBoundariesQuery_Changed;
			Initial();
		}

		private void OnOptionsChanged(object sender, EventArgs e)
		{ 
		   
		}

		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new VolumeSurfaceTaskSerializer();
		}

		/// <summary>
		/// On the first call this fetches the manager from VolumeManager.GetInstance and creates
		/// the id set. On any later call it clears both instead, so earlier boundary state is
		/// dropped.
		/// </summary>
		private void Initial()
		{
			if (m_VolumeManager == null)
			{
				m_VolumeManager = VolumeManager.GetInstance();
			}
			else
			{
				m_VolumeManager.Clear();
			}
			if (m_PreviousOuterBoundariesFeatureIds == null)
			{
				m_PreviousOuterBoundariesFeatureIds = new HashSet<int>();
			}
			else
			{
				m_PreviousOuterBoundariesFeatureIds.Clear();
			}
		}

		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			base.InitializeOptions(taskSerializer);
			// This cast throws if the serializer has another type. CreateTaskSerializer supplies a
			// VolumeSurfaceTaskSerializer.
			var volumeSurfaceTaskSerializer = (VolumeSurfaceTaskSerializer)taskSerializer;
			this.Options.BeginUpdate();
			this.Options.CurrentModel = Helper.EnsureCurrentModel();

			InitializeFeatureQueryTool(m_ComparisonSurfaceQueryTool, this.Options.CurrentModel, volumeSurfaceTaskSerializer.ComparisonSurfaceSelection);
			// The selection is read back from the sub-tool after the stored query has been applied
			// to it, so the options and the sub-tool hold the same query object.
			this.Options.ComparisonSurfaceSelection = m_ComparisonSurfaceQueryTool.Options.SelectionQuery;

			InitializeFeatureQueryTool(m_BaseSurfaceQueryTool, this.Options.CurrentModel, volumeSurfaceTaskSerializer.BaseSurfaceSelection);
			this.Options.BaseSurfaceSelection = m_BaseSurfaceQueryTool.Options.SelectionQuery;
			InitializeFeatureQueryTool(m_OuterBoundariesFeatureQueryTool, this.Options.CurrentModel, volumeSurfaceTaskSerializer.OuterBoundariesSelection);
			this.Options.OuterBoundariesSelection = m_OuterBoundariesFeatureQueryTool.Options.SelectionQuery;

			this.Options.EndUpdate();
		}

		protected override void StoreOptions(DesignTaskSerializerBase serializer)
		{
			var volumeSurfaceTaskSerializer = (VolumeSurfaceTaskSerializer)serializer;
			base.StoreOptions(serializer);
			// A null selection is not written, so the value the serializer already holds stays for
			// that selection.
			if (this.Options.ComparisonSurfaceSelection != null)
				volumeSurfaceTaskSerializer.ComparisonSurfaceSelection = this.Options.ComparisonSurfaceSelection;
			if (this.Options.BaseSurfaceSelection != null)
				volumeSurfaceTaskSerializer.BaseSurfaceSelection = this.Options.BaseSurfaceSelection;
			if (this.Options.OuterBoundariesSelection != null)
				volumeSurfaceTaskSerializer.OuterBoundariesSelection = this.Options.OuterBoundariesSelection;
		}

		public override TaskPerformerVerb Verb { get; }

		private void InitializeFeatureQueryTool(FeatureQueryTool featureQueryTool,
			QuadriModel qModel,
			QuadriSelection qSelection)
		{
			featureQueryTool.Options.BeginUpdate();
			featureQueryTool.Options.CurrentModel = qModel;
			SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(qSelection, featureQueryTool.Options, qModel, Helper.CurrentTaskDefinition);
			featureQueryTool.Options.EndUpdate();
		}

		/// <summary>
		/// Returns true only when the set is non-empty and holds exactly the query's ids. Otherwise
		/// it replaces the set with the query's ids and returns false. For example, if the previous
		/// ids are {3,7} and the query gives {7,3}, the counts match and SetEquals is true, so it
		/// returns true. If the query gives {3,7,9}, the counts differ, the set becomes {3,7,9} and
		/// it returns false.
		/// </summary>
		private static bool IsNoChange(QuadriFeatureSet features, ref HashSet<int> previousFeatureIds)
		{
			if (previousFeatureIds.Count > 0)
			{
				if (previousFeatureIds.Count == features.GetFeaturesIdList().Count)
				{
					if (previousFeatureIds.SetEquals(features.GetFeaturesIdList()))
						return true;
				}
			}

			previousFeatureIds.Clear();
			foreach (var featureId in features.GetFeaturesIdList())
				previousFeatureIds.Add(featureId);

			return false;
		}

		private void VerifyOuterBoundaries()
		{

			// The query result goes through an "as" cast to QuadriFeatureSet before the id
			// comparison.
			var outerBoundariesQSet = Options.CurrentModel.RunQuery(m_OuterBoundariesFeatureQueryTool.Options.SelectionQuery) as QuadriFeatureSet;
			if (IsNoChange(outerBoundariesQSet, ref m_PreviousOuterBoundariesFeatureIds))
				return;

			// Each check builds a new status map, which the manager fills through the ref
			// argument.
			var outerBoundaryStatuses = new Dictionary<QuadriFeatureItem, BoundariesStatus>();
			m_VolumeManager.VerifyAndKeepOuterBoundaries(ref outerBoundaryStatuses, outerBoundariesQSet);
		}

		private void ComparisonSurfaceQuery_Changed(object sender, EventArgs e)
		{
			// This actually Changes the Task in the Binder
			Options.ComparisonSurfaceSelection = m_ComparisonSurfaceQueryTool.Options.SelectionQuery;
		}

		private void BaseSurfaceQuery_Changed(object sender, EventArgs e)
		{
			// This actually Changes the Task in the Binder
			Options.BaseSurfaceSelection = m_BaseSurfaceQueryTool.Options.SelectionQuery;
		}

		/// <summary>
		/// When the sub-tool uses a dynamic query, this updates neither the options nor the
		/// boundary check.
		/// </summary>
		private void OuterBoundariesQuery_Changed(object sender, EventArgs e)
		{
			// This actually Changes the Task in the Binder
			if (!m_OuterBoundariesFeatureQueryTool.UseDynamicQuery)
			{
				Options.OuterBoundariesSelection = m_OuterBoundariesFeatureQueryTool.Options.SelectionQuery;
				VerifyOuterBoundaries();
			}
		}


		protected override void Options_Changed(object sender, EventArgs e)
		{
			base.Options_Changed(sender, e);
		}

		protected override void Confirm(ref bool doConfirm)
		{
			base.Confirm(ref doConfirm);

			// Both sets are taken before the dialogs open. CreateVolumeSurface later uses only the
			// first item of each set.
			var selectedComparisonSurfaceSet = m_ComparisonSurfaceQueryTool.Options.RunCurrentQuery(true);
			var selectedBaseSurfaceSet = m_BaseSurfaceQueryTool.Options.RunCurrentQuery(true);
			// This refreshes the boundary check before the user picks a file, unless the boundary
			// ids are unchanged.
			VerifyOuterBoundaries();
			MessageBox.Show(@"Result will be created in the new Model and added into the current Binder.", @"Information", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			var hasData = false;
			// The loop repeats until the user picks a path with no existing file or cancels. On
			// cancel, hasData stays false and nothing is built.
			while (!hasData && m_SaveNewModelDialog.ShowDialog() == DialogResult.OK)
			{
				if (System.IO.File.Exists(m_SaveNewModelDialog.FileName))
				{
					MessageBox.Show(
						$@"The Quadri Model {m_SaveNewModelDialog.FileName} cannot be created because the folder already exists.", 
						@"Error", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Hand
					);
					continue;
				}

				hasData = true;
				var task = Helper.EnsureTaskExecution(true);
				var resultQuery = Helper.CurrentTaskResultQuery;
				// The features of the previous result are deleted only when none of them is
				// read-only. Otherwise they are left in place.
				if (resultQuery != null)
				{
					var currentResult = Helper.EnsureCurrentModel().Project.GetFeatures(resultQuery, true);
					{
						if (currentResult != null && !currentResult.ContainsAnyReadOnlyFeature(true))
						{
							currentResult.DeleteFeatures();
						}
					}
				}

				if (m_IsDevInfoEnabled)
				{
					var dialogResult =
						VnMessageBox.Show("Do you write the DXF file?",
											 "Dump file", MessageBoxButtons.YesNo);
					if (dialogResult == DialogResult.Yes)
					{
						var saveDataFile = new SaveFileDialog();
						saveDataFile.Filter = "DXF File(*dxf) | *.dxf";
						if (saveDataFile.ShowDialog() == DialogResult.OK)
						{
							m_VolumeManager.SetToDumpDXFFile(saveDataFile.FileName);
						}
					}
				}

				// A fresh query is passed by ref. CreateVolumeSurface fills it, and it then
				// becomes the task's result query.
				resultQuery = new QuadriFeatureQuery();
				m_VolumeManager.CreateVolumeSurface(selectedComparisonSurfaceSet.GetItem(0), selectedBaseSurfaceSet.GetItem(0),
							ref resultQuery, Helper.EnsureCurrentModel(), m_SaveNewModelDialog.FileName);
				task.ResultQuery = resultQuery;
			}
		}

		public VolumeSurfaceToolOptions Options
		{
			// The constructor passes a VolumeSurfaceToolOptions to the base class, so this cast
			// matches that instance.
			get { return (VolumeSurfaceToolOptions)base.Options; }
		}

		protected override void Enter()
		{
			base.Enter();

			// Outside edit mode the selections are reset. In edit mode the selections restored
			// from the task are kept.
			if (!Helper.InEditMode)
			{
				// Clear all selections when enetering the tool
				this.Options.Reset();
			}

			// All sub-tools and the options share one current model so their queries run against
			// the same data. The tool's own model is set first: the outer boundaries' change handler
			// runs its query on it.
			var currentModel = Helper.EnsureCurrentModel();
			this.Options.CurrentModel = currentModel;
			m_ComparisonSurfaceQueryTool.Options.CurrentModel = currentModel;
			m_BaseSurfaceQueryTool.Options.CurrentModel = currentModel;
			m_OuterBoundariesFeatureQueryTool.Options.CurrentModel = currentModel;
		}

		protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			// The sub-tools are registered in this order: comparison surface, base surface, outer
			// boundaries, then holes.
			subTools.Add(m_ComparisonSurfaceQueryTool);
			subTools.Add(m_BaseSurfaceQueryTool);
			subTools.Add(m_OuterBoundariesFeatureQueryTool);
			subTools.Add(m_HolesFeatureQueryTool);
		}

	}
}
