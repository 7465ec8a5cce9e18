/*
 * Sets up working copies of a user's net elements in a throwaway model. NetElementCmdSession
 * creates a temporary QuadriModel with the user project's CRS and type registry, then copies the
 * user's complete net element set into the temp model's empty set. Discard releases the set first
 * and then the model. NetElementCommandStrategy holds a logger and a static, int-keyed dictionary
 * of such sessions shared by all its instances.
 */
using log4net;
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
	internal class NetElementCmdSession : IDisposable
	{
		#region Local variables
		public QuadriModel TempModel;
		public QuadriNetElementSet TempNetElementSet;
		#endregion Local variables

		#region Constructors
		public NetElementCmdSession(QuadriModel userModel)
		{
			TempModel = null;

			// The temp project takes the user project's CRS and type registry, so it matches the
			// source project before the net elements are copied into it.
			QuadriProjectCreateArgs args = new QuadriProjectCreateArgs
			{
				CRS = userModel.Project.CRS,
				TypeRegistryId = userModel.Project.GetTypeRegistryId()
			};

			// A fresh GUID string names the temporary model, so each session gets a distinct model
			// name.
			Guid guid = Guid.NewGuid();

			TempModel = QuadriModel.CreateTemporary(guid.ToString(), args);
			
			QuadriNetElementSet iUserNetElementSet =  userModel.Project.GetCompleteNetElementSet();
			QuadriNetElementSet iTempNetElementSet = TempModel.Project.GetEmptyNetElementSet();

			TempNetElementSet = iTempNetElementSet;
			
			// The copy runs from the user's complete set into the temp model's initially empty
			// set.
			iTempNetElementSet.CopyFrom(iUserNetElementSet);
		}

		#endregion Constructors

		#region Public methods
		public void Discard()
		{
			CloseTemp();
		}
		#endregion Public methods

		#region CloseTemp

		/// <summary>
		/// Unloads the temp model.
		/// </summary>
		protected void CloseTemp()
		{
			// The set is disposed before the model it belongs to. Both fields are then nulled, so
			// a second Discard skips the objects already released.
			if (TempNetElementSet != null)
				TempNetElementSet.Dispose();

			TempNetElementSet = null;

			if (TempModel != null)
				TempModel.Dispose();

			TempModel = null;
		}
		#endregion CloseTemp

		#region GetHashCode
		/// <summary>
		/// Static helper that returns the task definition's TaskTypeID for the GUID, or 0 when no
		/// definition is found. It does not override object.GetHashCode, and different tasks of the
		/// same type return equal values.
		/// </summary>
		public static int GetHashCode(Guid taskGuid, QuadriModel userModel)
		{
			QuadriTaskDefinition iTaskDef = HelperMethods.GetTaskDefinitionById(taskGuid, userModel);

			if (null != iTaskDef)
				return iTaskDef.TaskTypeID;

			return 0;
		}
		#endregion GetHashCode

		#region Destructor
		void DisposeManaged() {
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		void DisposeUnmanaged() {
			
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing) {
				DisposeManaged();
				return;
			}
			DisposeUnmanaged();
		}

		/// <summary>
		/// Dispose does not call CloseTemp, and DisposeManaged is empty, so the temp model and set
		/// are released only through Discard.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion Destructor
	}

	public class NetElementCommandStrategy : ServerCommandInvokerStrategy, IDisposable
	{
		#region Constructors
		public NetElementCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(NetElementCommandStrategy));
		}
		#endregion Constructors

		#region Destructor
		private void DisposeManaged() {
			DisposeUnmanaged();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeUnmanaged() {
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing) {
				DisposeManaged();
				return;
			}
			DisposeUnmanaged();
		}

		public sealed override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion Destructor

		#region Local variables
		private log4net.ILog m_log;
		/// <summary>
		/// Static, so one dictionary is shared by every strategy instance. Dispose leaves its
		/// entries untouched.
		/// </summary>
		private static Dictionary<int, NetElementCmdSession> m_sessions = new Dictionary<int, NetElementCmdSession>();
		#endregion Local variables
	}
}
