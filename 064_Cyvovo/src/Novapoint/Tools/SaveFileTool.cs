/*
 * A thin tool that owns a SaveFileToolOptions instance and forwards file-handling choices. It
 * switches a file-handling policy between manual and automatic mode, stores the chosen adapter in
 * its options, lists the adapters of the policy's toolkit, removes models from the current binder,
 * and delegates edit-model and copy-argument lookups to SaveFileHelper.
 */
namespace Cyvovo.Novapoint.Tools
{
	using System.Windows.Forms;
	using Cyvovo.Novapoint.Core.Toolkits;
	using Cyvovo.Core.Tools;
	using Cyvovo.Novapoint.Forms;
	using Cyvovo.Novapoint.ImExNovapoint;
	using System.Collections.Generic;
	using Cyvovo.Novapoint.Core;
	using Cyvovo.Core.Model;
	using Cyvovo.Core.Application;
	using Cyvovo.Core.Collections;
	using Cyvovo.Core.IO;
	using System.Collections.ObjectModel;
    using System.Linq;
    using Cyvovo.Novapoint.Toolkits;

    public class SaveFileTool : ToolBase
	{
		#region Constructor
		/// <summary>
		/// The options object handed to the base tool is what the Options property later casts
		/// back, so that cast always sees this type.
		/// </summary>
		public SaveFileTool() : base(true, new SaveFileToolOptions())
		{
		}
		#endregion

		#region Public Properties
		public SaveFileToolOptions Options { get { return (SaveFileToolOptions)base.Options; } }
		#endregion

		#region Public Methods

		public void SetOptionsForManualExport(ref FileHandlingPolicies policy)
		{
			policy.FileArgs.Mode = FileHandlingMode.Manual;
		}

		public void SetOptionsForAutomaticExport(ref FileHandlingPolicies policy)
		{
			policy.FileArgs.Mode = FileHandlingMode.Automatic;
		}

		public void SetSelectedAdapterArg(ref FileHandlingPolicies policy, ImExNovapointFormatAdapterBase adapter)
		{
			Options.SelectedAdapter = adapter;
		}

		public ReadOnlyCollection<ImExFormatAdapterBase> GetAdapters(ref FileHandlingPolicies policy)
		{
			// The policy's toolkit is cast with `as`, so a toolkit that is not a
			// FileHandlingToolkit yields null before GetAdapters is called.
			FileHandlingToolkit baseToolkit = (policy.FileToolkit as FileHandlingToolkit);
			ReadOnlyCollection<ImExFormatAdapterBase> readOnlyList = baseToolkit.GetAdapters();

			return readOnlyList;
		}

		/// <summary>
		/// Remove the model from the current binder.
		/// </summary>
		/// <param name="model"></param>
		public void CleanupModel(ObjectModel model)
		{
			if (model != null)
			{
				// The model is only removed from the binder's list; it is not disposed here.
				Novapoint.CurrentBinder.Models.Remove(model);
			}
		}

		public QuadriModel GetEditModel()
		{
			return SaveFileHelper.GetEditModel(Options);
		}

		public QuadriModelCopyArgs GetCopyArgs(bool useSelection, QuadriFeatureSet selectedQuadriFeatures)
		{
			return SaveFileHelper.GetCopyArgs(useSelection, selectedQuadriFeatures);
		}
		#endregion
	}
}
