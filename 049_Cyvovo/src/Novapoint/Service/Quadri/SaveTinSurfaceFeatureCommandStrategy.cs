/*
 * Runs a batch session that saves TIN surface features into the active model through temporary
 * models held in static fields, so all instances share one session. BeginSavingSurfaceSession
 * creates a temporary model with a fixed type registry id, ties a feature query to the active
 * task's last execution, and opens an external update on the data manager. EndSavingSurfaceSession
 * converts the temporary model with the task serializer's conversion file, copies the converted
 * content into the active model, and points the shared query at the copied features through
 * SetTinSurfaceResultQuery. It then closes the external update and disposes the session state.
 * Begin must come first, since End does nothing while ms_model is null.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Toolkits;

using log4net;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public partial class SaveTinSurfaceFeatureCommandStrategy : Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		protected ILog m_log;

		protected static Boolean				ms_inBatchSaving							= false;
		/// <summary>
		/// Temporary model the session writes into; it is non-null exactly while a session is open,
		/// which is what EndSavingSurfaceSession checks.
		/// </summary>
		protected static QuadriModel			ms_model									= null;
		/// <summary>
		/// The same object that is assigned to the last execution task's ResultQuery.
		/// </summary>
		protected static QuadriFeatureQuery ms_lastExecutionTaskFeatureQuery	= null;
		protected static QuadriFeatureSet	ms_tinFeatures							= null;
		protected static QuadriFeatureTypeSet ms_featureTypes						= null;
		/// <summary>
		/// Task whose definition GetActiveTaskDefinition looks up when the conversion file is
		/// resolved.
		/// </summary>
		protected static Guid					ms_taskGUID									= Guid.Empty;

		public SaveTinSurfaceFeatureCommandStrategy()
		{
			m_log = LogManager.GetLogger(typeof(SaveTinSurfaceFeatureCommandStrategy));
		}

		/// <summary>
		/// Null when there is no current binder, or when the binder has no active model.
		/// </summary>
		protected static QuadriModel GetActiveModel()
		{
			Binder binder = Cyvovo.Novapoint.Novapoint.CurrentBinder;

			if (null == binder) {
				return null;
			}

			return binder.ActiveModel;
		}

		/// <summary>
		/// Takes the active model's CRS so that the temporary model uses the same coordinate
		/// system.
		/// </summary>
		protected static QuadriModel CreateNativeVIPSModel()
		{
			var createArgs = new QuadriProjectCreateArgs();
			createArgs.TypeRegistryId = 9008;
			createArgs.CRS = GetActiveModel().Project.CRS;

			return QuadriModel.CreateTemporary("SaveTinSurfaceFeatureCommandStrategy_NativeVIPSModel", createArgs);
		}

		/// <summary>
		/// Null when no session is open. Otherwise, a second temporary model with the active CRS
		/// receives the session model converted through the file from GetConversionFile.
		/// </summary>
		protected static QuadriModel CreateConvertedModel()
		{
			QuadriModel result = null;

			if (null != ms_model) {
				var createArgs = new QuadriProjectCreateArgs();
				createArgs.CRS = GetActiveModel().Project.CRS;

				result = QuadriModel.CreateTemporary("SaveTinSurfaceFeatureCommandStrategy_ConvertedModel", createArgs);
				new ConversionPolicies(ServiceManager.Instance).ConvToolkit.ConvertObjectModel(GetConversionFile(), ms_model, result, true);
			}

			return result;
		}

		/// <summary>
		/// Returns an empty string when no task definition is found, or when its serializer does
		/// not implement IConversionFileSerializer. The serializer is initialized from the last
		/// execution when one exists, else from the definition, before ConversionFileToMakeResult
		/// is read.
		/// </summary>
		protected static String GetConversionFile()
		{
			String result = String.Empty;
			QuadriTaskDefinition taskDefinition = GetActiveTaskDefinition();

			if (null == taskDefinition) {
				return result;
			}

			TaskSerializerBase taskSerializer = HelperMethods.GetTaskSerializer(taskDefinition.TaskTypeTag);

			IConversionFileSerializer conversionFileSerializer = taskSerializer as IConversionFileSerializer;

			if (null == conversionFileSerializer) {
				return result;
			}

			QuadriTaskExecution lastExecutionTask = GetActiveLastExecutionTask();

			if (null != lastExecutionTask) {
				taskSerializer.Initialize(lastExecutionTask);
			}
			else {
				taskSerializer.Initialize(taskDefinition);
			}

			return conversionFileSerializer.ConversionFileToMakeResult;
		}

		protected static QuadriTaskDefinition GetActiveTaskDefinition()
		{
			QuadriModel activeModel = GetActiveModel();

			if (null == activeModel) {
				return null;
			}

			return HelperMethods.GetTaskDefinitionById(ms_taskGUID, activeModel);
		}

		/// <summary>
		/// Returns false without changing any static field when the temporary model is null or the
		/// active task has no last execution.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected static Boolean BeginSavingSurfaceSession()
		{
			QuadriModel model = CreateNativeVIPSModel();

			if (null != model) {
				QuadriTaskExecution lastExecutionTask = GetActiveLastExecutionTask();

				if (null != lastExecutionTask) {
					ms_lastExecutionTaskFeatureQuery = lastExecutionTask.ResultQuery;

					// With no result query yet, one that selects nothing (SelectAll false) is
					// created and assigned to the task, so the task and the session share one
					// query object.
					if (null == ms_lastExecutionTaskFeatureQuery) {
						ms_lastExecutionTaskFeatureQuery = new QuadriFeatureQuery();
						ms_lastExecutionTaskFeatureQuery.SelectAll = false;
						lastExecutionTask.ResultQuery = ms_lastExecutionTaskFeatureQuery;
					}

					ms_model = model;
					ms_tinFeatures = ms_model.Project.GetEmptyFeatureSet();
					ms_featureTypes = ms_model.Project.GetCompleteFeatureTypeSet();

					// The value is discarded; the property is read only for its getter's effect
					// before the data manager is used.
					_ = Cyvovo.Novapoint.Novapoint.Instance;

					// Paired with EndExternalUpdate in EndSavingSurfaceSession.
					ApplicationBase.DataManager.BeginExternalUpdate();

					return true;
				}
			}

			return false;
		}

		protected static unsafe void EndSavingSurfaceSession()
		{
			if (null != ms_model) {
				if (null != ms_tinFeatures && null != ms_lastExecutionTaskFeatureQuery) {
					QuadriFeatureSet resultingFeatures = null;
					QuadriModel convertedModel = CreateConvertedModel();
					QuadriModel model = GetActiveModel();

					// EndUpdate sits in finally, so the active model leaves update mode even if
					// CopyModel throws.
					model.BeginUpdate();

					try {
						resultingFeatures = model.CopyModel(convertedModel);
					}
					finally {
						model.EndUpdate();
					}

					// Raw native pointers taken from the managed wrappers; GC.KeepAlive below
					// keeps resultingFeatures reachable until the native call has used its
					// pointer.
					var resultingFeaturesPrt = (nvdb.FeatureSet*)resultingFeatures.FeatureSetPtr.ToPointer();
					var lastExecutionTaskFeatureQueryPtr = (nvdb.FeatureQuery*)ms_lastExecutionTaskFeatureQuery.FeatureQueryPtr.ToPointer();

					SetTinSurfaceResultQuery(lastExecutionTaskFeatureQueryPtr, resultingFeaturesPrt);

					QuadriTaskExecution lastExecutionTask = GetActiveLastExecutionTask();

					if (null != lastExecutionTask) {
						lastExecutionTask.ResultQuery = ms_lastExecutionTaskFeatureQuery;
					}

					GC.KeepAlive(resultingFeatures);
				}

				_ = Cyvovo.Novapoint.Novapoint.Instance;

				// Closed whenever a session exists, even if the feature set or query was missing,
				// which balances the BeginExternalUpdate in Begin.
				ApplicationBase.DataManager.EndExternalUpdate();

				ClearStaticMembers();
			}
		}

		/// <summary>
		/// The query is only dropped, not disposed, because the last execution task still holds it;
		/// the feature set, feature types and temporary model are disposed.
		/// </summary>
		protected static void ClearStaticMembers()
		{
			ms_lastExecutionTaskFeatureQuery = null;

			if (null != ms_tinFeatures) {
				ms_tinFeatures.Dispose();
				ms_tinFeatures = null;
			}

			if (null != ms_featureTypes) {
				ms_featureTypes.Dispose();
				ms_featureTypes = null;
			}

			if (null != ms_model) {
				ms_model.Dispose();
				ms_model = null;
			}
		}
	}

}
