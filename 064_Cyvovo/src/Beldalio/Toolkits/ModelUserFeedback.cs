/*
 * Turns model loading and saving failures into messages for the user and entries in the internal
 * log, and asks the user whether to upgrade a model made with an earlier version. The upgrade
 * question and the loading-error path both add file names to one shared static list, which
 * ModelsFailedDuringLoading exposes. Nothing in this class clears that list. The loading and
 * saving reporters both unwrap an AggregateException to its base exception. They then pass any
 * QuadriModelException to GetMessageFromQuadriModelException, which picks a resource message from
 * the exception id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Properties;
using Resources = Cyvovo.Novapoint.Properties.Resources;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;
using Cyvovo.Novapoint.Core;
using ModelPreValidationExcetion = Cyvovo.Novapoint.Core.QuadriModel.ModelPreValidationExcetion;

namespace Cyvovo.Beldalio.Toolkits {
	public static class ModelUserFeedback {
		/// <summary>
		/// Diagnostic log named after this class. It is kept separate from the user logger that
		/// ApplicationBase returns, which receives the messages meant for the user.
		/// </summary>
		private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Shared by all calls. The upgrade refusal adds modelFilename exactly as passed, while
		/// ShowModelLoadingError adds only the file-name part from Path.GetFileName.
		/// </summary>
		private static readonly List<string> m_ModelsFailedDuringLoading = new List<string>();

		/// <summary>
		/// Returns true only when the exception is a QuadriModelException with id 12019 and the
		/// user answers Yes. Any other exception returns false with no prompt and no list entry.
		/// The exception must not be null, because its Message is read at once.
		/// </summary>
		public static bool ShowUpgradeModelQuestion(string modelName, string modelFilename, Exception exception) {
			m_Log.InfoFormat("Show upgrade model question form. Message:{0}", exception.Message);

			var instance = ApplicationBase.Instance;
			var form = instance?.MainForm;
			// Off the UI thread, the method runs itself again on the main form's thread through a
			// synchronous Invoke and returns that call's result. The nested call sees
			// InvokeRequired as false and goes on to the question. With no main form, the dialog
			// opens from the calling thread.
			if(form != null && form.InvokeRequired) {
				m_Log.Debug("Invoking ShowUpgradeModelQuestion in main thread");
				bool invokeRes = false;
				form.Invoke(new MethodInvoker(() => {
					invokeRes = ShowUpgradeModelQuestion(modelName, modelFilename, exception);
				}));
				return invokeRes;
			}
			if(exception is QuadriModelException quadriException && quadriException.ExceptionId == 12019) {
				string questionText = string.Format(Resources.UpgradeModelQuestion_made_with_an_earlier_version, modelFilename, Environment.NewLine);
				// form may be null here, and then the box has no owner window.
				DialogResult result = VnMessageBox.Show(form, questionText, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result == DialogResult.Yes) {
					string message = string.Format(Resources.UpgradeModelQuestion_Upgrading_Model, modelName);
					m_Log.Info(message);
					return true;
				}

				// Any answer other than Yes counts as a cancel: it is logged to both loggers and
				// the file is marked as failed.
				string update_canceled = string.Format(Resources.UpgradeModelQuestion_Model_upgrade_canceled, modelName);
				ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Info(update_canceled);
				m_Log.Info(update_canceled);
				m_ModelsFailedDuringLoading.Add(modelFilename);
				return false;
			}

			return false;
		}
		/// <summary>
		/// The file name is recorded before the exception is examined, so pre-validation failures
		/// and missing files are listed as well.
		/// </summary>
		public static void ShowModelLoadingError(string modelName, string modelFilename, Exception exception) {
			var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

			// Runs after the user logger is fetched, so a null exception throws
			// ArgumentNullException here and nothing is recorded.
			if(exception == null) {
				throw new ArgumentNullException("exception");
			}

			if(modelFilename != null) {
				m_ModelsFailedDuringLoading.Add(System.IO.Path.GetFileName(modelFilename));
			}

			var genericErrorMessage = string.Format(Resources.FileHandlingPolicies_ShowModelLoadingError_Loading_model_failed, modelName);

			string errorMessage;
			// GetBaseException returns the innermost exception, so an AggregateException wrapping
			// a FileNotFoundException is still caught by the missing-file check below. Exceptions
			// that are not aggregates pass through unchanged.
			Exception baseException = (exception as AggregateException)?.GetBaseException() ?? exception;
			// A missing file with a known name gets only a short Error entry and returns early: no
			// generic header and no Warn entry. With a null or empty file name it falls through to
			// the generic message.
			if(baseException is System.IO.FileNotFoundException && !string.IsNullOrEmpty(modelFilename)) {
				errorMessage = string.Format(Resources.QuadriModelLoadErrorNotFound, modelFilename);
				m_Log.Info($"The QuadriModel file '{modelFilename}' was not found. The model can not be loaded");
				userLog.Error(errorMessage);
				return;
			}

			QuadriModelException quadriModelException = baseException as QuadriModelException;
			if(quadriModelException != null) {
				errorMessage = GetMessageFromQuadriModelException(quadriModelException, modelName, modelFilename);
			}
			else {
				errorMessage = string.Format(Resources.QuadriModelLoadErrorException, modelName, Environment.NewLine, baseException.Message);
			}

			// Logs the original exception rather than the base one, so the whole wrapped chain
			// stays in the log.
			m_Log.Warn("Loading model failed! Model:" + modelName + ", FileName:" + modelFilename + ", Msg:" + errorMessage, exception);

			if(baseException is ModelPreValidationExcetion) {
				//In this case we use only log-file. The idea is that we want the model to load and validation to populate proper errors
				//that is not possible if the message if shown
				return;
			}

			var message = genericErrorMessage + Environment.NewLine + Environment.NewLine + errorMessage;
			// Only DcmMadeWithOldVersionNoUpgrade opens a modal box captioned with the product
			// name. Every other case goes to the user log as Fatal together with the exception.
			if(quadriModelException == null) {
				userLog.Fatal(message, exception);
			}
			else if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.DcmMadeWithOldVersionNoUpgrade) {
				MessageBox.Show(message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}else {
				userLog.Fatal(message, exception);
			}
		}

		/// <summary>
		/// Returns the live list, not a copy, so callers see later additions and can change it.
		/// </summary>
		public static List<string> ModelsFailedDuringLoading => m_ModelsFailedDuringLoading;

		/// <summary>
		/// Unlike loading, there is no missing-file or pre-validation branch and no failure-list
		/// entry. Every failure ends as a Fatal user-log entry under the generic saving header.
		/// </summary>
		public static void ShowModelSavingError(string modelName, string modelFilename, Exception exception) {
			Exception baseException = (exception as AggregateException)?.GetBaseException()
					?? exception;

			string errorMessage;
			if(baseException is QuadriModelException quadriException) {
				errorMessage = GetMessageFromQuadriModelException(quadriException, modelName, modelFilename);
			}
			else {
				errorMessage = string.Format(Resources.QuadriModelSaveErrorException, modelName, Environment.NewLine, baseException.Message);
			}
	
			var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
			
			var genericSavingErrorMessage = string.Format(Resources.FileHandlingPolicies_ShowModelSavingError_Saving_Model_Failed, modelName);

			m_Log.Error(string.Format("Save Model '{0}' Failed! Msg: {1}", modelName, errorMessage), exception);
			userLog.Fatal(genericSavingErrorMessage + Environment.NewLine + Environment.NewLine + errorMessage, exception);
		}

		/// <summary>
		/// Ids are tested in order and the first match wins. The enum values are cast to uint, and
		/// 12033 is compared as a raw number. The NVDB subtype is checked only after no listed id
		/// matched, so a QuadriModelNvdbException that carries a listed id gets that id's message.
		/// </summary>
		private static string GetMessageFromQuadriModelException(QuadriModelException quadriModelException, string modelName, string modelFilename) {
			m_Log.Debug(string.Format("QuadriModelException ExceptionId is {0}", quadriModelException.ExceptionId));

			string errorMessage;
			if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.ModelTooOld) {
				// Here the current version is logged first, because this branch means the model is
				// newer than the running version.
				m_Log.InfoFormat("Model is made with a newer version of Beldalio. Upgrade from version {0} to version {1}", GetCurrentVersion(quadriModelException), GetModelVersion(quadriModelException));
				errorMessage = Resources.Model_is_made_with_a_newer_version;
			}
			else if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.DcmMadeWithOldVersionNoUpgrade) {
				m_Log.InfoFormat("Model is made with a old version of Beldalio. Contact system administrator to upgrade from version {0} to version {1}", GetModelVersion(quadriModelException), GetCurrentVersion(quadriModelException));
				errorMessage = ConfigurationResources.You_tried_to_open_Quadri_DCM_with_an_older_version;
			}
			else if(quadriModelException.ExceptionId == 12033) {
				m_Log.InfoFormat("QuadriModel is made with a old version of Beldalio. Contact system administrator to upgrade from version {0} to version {1}", GetModelVersion(quadriModelException), GetCurrentVersion(quadriModelException));
				errorMessage = ConfigurationResources.You_tried_to_open_QuadriModel_with_an_older_version;
			}
			else if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.ModelRequuresUpgrade) {
				m_Log.InfoFormat(string.Format("Model is made with a old version of Beldalio. Contact system administrator to upgrade from version {0} to version {1}", GetModelVersion(quadriModelException), GetCurrentVersion(quadriModelException)));
				errorMessage = Resources.ModelUserFeedback_QuadriModel_Needs_Upgrade;
			}
			else if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.NoUpgradeAvailable) {
				m_Log.InfoFormat("Model is made with a old version of Beldalio. Contact system administrator to upgrade from version {0} to version {1}", GetModelVersion(quadriModelException), GetCurrentVersion(quadriModelException));
				errorMessage = string.Format(ConfigurationResources.No_upgrade_available, modelFilename);
			}
			else if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.ModelStoredInBushRoot) {
				m_Log.Info(string.Format("Loading model from UNC path isn't supported. Current location '{0}'", modelFilename));
				errorMessage = string.Format(Resources.ShowModelLoadingError_UNC_Path, quadriModelException.Message, modelFilename);
			}
			else if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.MissingTaskAttachments) {
				m_Log.Info(string.Format("One or more task attachments are missing from model '{0}'", modelFilename));
				errorMessage = string.Format(Resources.ShowModelLoadingError_MissingTaskAttachments, quadriModelException.Message, modelFilename);
			}
			else if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.ModelIsCorruptAfterSave) {
				m_Log.Info(string.Format("The model '{0}' became corrupt during save", modelName));
				errorMessage = string.Format(Resources.ShowModelSavingError_ModelIsCorrupt, modelName);
			}
			else if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.ModelIsCorrupt) {
				m_Log.Info(string.Format("The model '{0}' is corrupt due to a incomplete save [might be because the application was/has crashed]", modelFilename));
				errorMessage = string.Format(Resources.ShowModelOpenError_ModelIsCorrupt, modelFilename);
			}
			else if(quadriModelException.ExceptionId == (uint)QuadriModelException.QuadriModelExceptionIds.GddTooLarge) {
				// The only listed id that writes nothing to the log.
				errorMessage = string.Format(Resources.ShowModelSavingError_GddTooLarge, modelFilename);
			}
			else if(quadriModelException is QuadriModelNvdbException quadriModelNvdbException) {
				if(quadriModelNvdbException.NvdbMessageCode == NvdbMessageCodes.ERROR_EVENT_TYPE_20_TOPO_CORRUPT) {
					errorMessage = string.Format(Resources.ModelLoadingQuestions_Model_damaged, modelName);
				}
				else {
					errorMessage = string.Format(Resources.ModelLoadingQuestions_ModelReadFailed, modelName);
				}

				// Appends both ids, so exception id 7 with NVDB id 3 gives a suffix of " (7/3)".
				errorMessage += string.Format(" ({0}/{1})", quadriModelException.ExceptionId, quadriModelNvdbException.NvdbExceptionID);
			}
			else {
				errorMessage = string.Format(Resources.ModelLoadingQuestions_ModelReadFailed, modelName);
				// Fallback for unknown ids. For example, id 42 gives the read-failed text followed
				// by " (42)".
				errorMessage += string.Format(" ({0})", quadriModelException.ExceptionId);
			}
			
			return errorMessage;
		}
		/// <summary>
		/// Reads whatever object the thrower stored under ModelVersion in Exception.Data. The
		/// IDictionary indexer yields null when that key is absent, and GetCurrentVersion below
		/// works the same way for CurrentVersion.
		/// </summary>
		private static object GetModelVersion(QuadriModelException quadriModelException) {
			return quadriModelException.Data["ModelVersion"];
		}

		private static object GetCurrentVersion(QuadriModelException quadriModelException) {
			return quadriModelException.Data["CurrentVersion"];
		}
	}
}
