using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Utils;

namespace Cyvovo.Core.UI.Progress
{
	/// <summary>
	/// Implements the IProgressManager interface
	/// </summary>
	internal class ProgressManager : IProgressManager
	{
		/// <summary>
		/// Allows much faster unittesting using the <see cref="ProgressManager"/>
		/// </summary>
		public static bool ShowProgressDialog = true;

		public Boolean ProgressActive
		{
			get;
			private set;
		}

		/// <summary>
		/// Starts a new progress
		/// </summary>
		/// <param name="flags">The flags.</param>
		/// <param name="theWorkToDo">The work to do.</param>
		/// <returns>
		/// result of the worker method
		/// </returns>
		public bool StartProgress(ProgressFlags flags, WorkerDelegate theWorkToDo)
		{
			if (!ShowProgressDialog)
			{
				// The flags are dropped (0), and this still shows a ProgressForm dialog in the
				// current thread.
				return StartProgressInCurrentThread(0, theWorkToDo);
			}

			// Start the time consuming action and the progress thread.
			// The action will inform the ProgressForm about the current progress,
			// so we can display it.
			var progressForm = new ProgressFormThread(flags,
			                                          theWorkToDo)
			{
				StartPosition = FormStartPosition.CenterParent
			};
			return StartProgress(progressForm);
		}

		/// <summary>
		/// Starts a new progress
		/// </summary>
		/// <param name="flags">The flags.</param>
		/// <param name="theWorkToDo">The work to do.</param>
		/// <param name="start">Called when the progress window is displayed</param>
		/// <param name="end">Called after the progress window is closed</param>
		/// <returns>
		/// result of the worker method
		/// </returns>
		public bool StartProgress(ProgressFlags flags, WorkerDelegate theWorkToDo, StartWorkerDelegate start, EndWorkerDelegate end)
		{
			// Start the time consuming action and the progress thread.
			// The action will inform the ProgressForm about the current progress,
			// so we can display it.
			var progressForm = new ProgressFormThread(flags,
			                                          theWorkToDo,
			                                          start,
			                                          end)
			{
				StartPosition = FormStartPosition.CenterParent
			};
			bool returnValue = StartProgress(progressForm);

			return returnValue;
		}

		/// <summary>
		/// Starts a new progress
		/// </summary>
		/// <param name="flags">The flags.</param>
		/// <param name="theWorkToDo">The work to do.</param>
		/// <param name="argument">The argument.</param>
		/// <returns>
		/// result of the worker method
		/// </returns>
		public bool StartProgress(ProgressFlags flags, WorkerWithArgumentDelegate theWorkToDo, object argument)
		{
			// Start the time consuming action and the progress thread.
			// The action will inform the ProgressForm about the current progress,
			// so we can display it.
			var progressForm = new ProgressFormThread(flags,
			                                          theWorkToDo,
			                                          argument)
			{
				StartPosition = FormStartPosition.CenterParent
			};
			return StartProgress(progressForm);
		}

		/// <summary>
		/// Start the progress form
		/// </summary>
		/// <param name="progressForm"></param>
		/// <returns>Flag if the worker method was successfully completed.</returns>
		private bool StartProgress(ProgressFormThread progressForm)
		{
			ProgressActive = true;

			// The early return leaves ProgressActive true, because the finally block below is not
			// reached.
			if (!ShowProgressDialog)
			{
				return true;
			}

			DialogResult result;
			try
			{
				// ShowDialog blocks until the form closes. The form is expected to close itself
				// when the worker finishes.
				result = progressForm.ShowDialog(ApplicationBase.Instance?.MainForm);
				// Raise Exception when progress closed because of an exception
				if (result == DialogResult.Abort)
				{
					// Abort carries a worker exception back to the caller's thread, wrapped so the
					// original stays reachable.
					throw new WorkerThreadException(progressForm.Exception);
				}
			}
			finally
			{
				ProgressActive = false;
			}

			return result == DialogResult.OK;
		}

		/// <summary>
		/// Starts a new progress and processes the theWorkToDo-method in current thread
		/// </summary>
		/// <param name="flags">The flags.</param>
		/// <param name="theWorkToDo">The work to do.</param>
		/// <returns>
		/// result of the worker method
		/// </returns>
		public bool StartProgressInCurrentThread(ProgressFlags flags, WorkerDelegate theWorkToDo)
		{
			ProgressActive = true;

			DialogResult result;
			try
			{
				var progressForm = new ProgressForm(flags,
				                                    theWorkToDo)
				{
					StartPosition = FormStartPosition.CenterParent
				};
				// Without a MainForm the owner is null and the dialog gets no owner window.
				result = progressForm.ShowDialog(ApplicationBase.Instance?.MainForm);
			}
			finally
			{
				ProgressActive = false;
			}

			return result == DialogResult.OK;
		}
	}
}
