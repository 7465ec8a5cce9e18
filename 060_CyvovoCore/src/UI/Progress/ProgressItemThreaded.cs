using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.UI.Progress
{
	/// <summary>
	/// Threaded progress which calls a real worker thread to do the task. Uses the BackgroundWorker-Class
	/// </summary>
	internal class ProgressItemThreaded : System.ComponentModel.BackgroundWorker, IProgressItem
	{
		#region Logging

		// Log instance to use in this class
		private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		/// <summary>
		/// Cached percentage (prevents multiple progress notifies with the same value)
		/// </summary>
		private int m_Percentage;

		/// <summary>
		/// The stack containing the information about current progress, minimum and maximum value
		/// </summary>
		private readonly Stack<ProgressItemSubprocess> m_Scopes = new Stack<ProgressItemSubprocess>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressItemThreaded"/> class.
		/// </summary>
		/// <param name="flags">The flags.</param>
		/// <param name="worker">The worker.</param>
		public ProgressItemThreaded(ProgressFlags flags, WorkerDelegate worker)
		{
			// Add a first, empty level
			m_Scopes.Push(new ProgressItemSubprocess(0, 100));
			// This hides no base member; it is a separate property with the same fixed name for
			// both constructors.
			Name = "ProgressItemThreaded";

			// Keep parameter
			Flags = flags;
			WorkerSupportsCancellation = true;
			WorkerReportsProgress = true;
			WorkerMethod = worker;
		}

		public string Name
		{
			get; private set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressItemThreaded"/> class.
		/// </summary>
		/// <param name="flags">The flags.</param>
		/// <param name="worker">The worker.</param>
		/// <param name="argument">The parameter.</param>
		public ProgressItemThreaded(ProgressFlags flags, WorkerWithArgumentDelegate worker, object argument)
		{
			// Add a first, empty level
			m_Scopes.Push(new ProgressItemSubprocess(0, 100));
			Name = "ProgressItemThreaded";

			// Keep parameter
			Flags = flags;
			WorkerSupportsCancellation = true;
			WorkerReportsProgress = true;
			WorkerMethod = worker;
			WorkerMethodArgument = argument;
		}

		/// <summary>
		/// Gets the current scope.
		/// </summary>
		private ProgressItemSubprocess Scope
		{
			get
			{
				return m_Scopes.Peek();
			}
		}

		#region IProgressItem Members

		/// <summary>
		/// Sets the description text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void SetMessage(string text)
		{
			m_Log.DebugFormat(
			                  "SetMessage: '{0}' (at {1}% move to {2}%, steps {3}/{4})",
			                  text,
			                  Scope.Percentage,
			                  Scope.EndPercentage,
			                  Scope.Steps,
			                  Scope.MaxSteps);

			// The text travels as the user state of ReportProgress, so the listening form receives
			// it on its own thread.
			ReportProgress(Percentage, text);
		}

		/// <summary>
		/// Sets the cancel warning text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void SetCancelWarningText(string text)
		{
			CancelWarningText = text;
			m_Log.DebugFormat("CancelWarningText changed: {0}", text);
		}

		/// <summary>
		/// Start a new process and sets the counter to 0.
		/// </summary>
		/// <param name="steps">Count of steps.</param>
		/// <exception cref="System.ArgumentException">Steps cannot be smaller than 0</exception>
		public void StartProcess(long steps)
		{
			StartProcess(steps, 100);
		}

		/// <summary>
		/// Starts an process, but automatically bounds the progress to an absolute value.
		/// </summary>
		/// <param name="steps">The amount of steps the process performs.</param>
		/// <param name="endPercentage">The percent when the process is done.</param>
		/// <exception cref="System.ArgumentException">
		/// Steps cannot be smaller than 0
		/// or 
		/// Percentage must be in the range 0..100
		/// </exception>
		public void StartProcess(long steps, int endPercentage)
		{
			// Check parameters
			if (steps < 0)
			{
				throw new ArgumentException(
				                            @"Steps cannot be smaller than 0",
				                            "steps");
			}
			if (endPercentage < 0 ||
			    endPercentage > 100)
			{
				throw new ArgumentException(@"Percentage must be in the range 0..100",
				                            "endPercantage");
			}

			// DebugTrace
			m_Log.Debug(string.Format("Start process (steps {0}, to {1}%)",
			                          steps, endPercentage));

			// Set the new progress
			endPercentage = Scope.GetAbsolutePercentage(endPercentage);
			// The new process starts where the previous process or subprocess in this scope ended.
			Scope.MinStepsPercentage = Scope.MaxStepsPercentage;
			Scope.MaxSteps = steps;
			Scope.Steps = 0;

			// step the percentage up (if the process begins with a 0 step count, we directly take the final percentage)
			Percentage = (steps == 0 ) ? endPercentage : System.Math.Min(Scope.MaxStepsPercentage, endPercentage);
			// This is set after Percentage so the Min above still sees the old end.
			Scope.MaxStepsPercentage = endPercentage;
		}

		/// <summary>
		/// Starts an sub process.
		/// The internal percentage value will be bound to match the absolute value
		/// </summary>
		/// <param name="endPercentage">The percent when the process is done.</param>
		public void StartSubprocess(int endPercentage)
		{
			// Debug
			m_Log.Debug(string.Format("Start sub process (to {0}%)", endPercentage));

			// Bend the percentage
			endPercentage = Scope.GetAbsolutePercentage(endPercentage);

			// Adjust current level and create a new scope
			Percentage = System.Math.Min(Scope.MaxStepsPercentage, endPercentage);
			// The parent scope's target is moved to the subprocess end. Its next StartProcess then
			// continues from there.
			Scope.MaxStepsPercentage = endPercentage;

			// The new scope starts at the already shown value. Every StartSubprocess must be
			// matched by an EndSubprocess, or later percentages map into the wrong range.
			m_Scopes.Push(new ProgressItemSubprocess(Percentage,
			                                         endPercentage));
		}

		/// <summary>
		/// Ends an sub process.
		/// </summary>
		public void EndSubprocess()
		{
			bool dontCancel = false;
			EndSubprocess(ref dontCancel);
		}

		/// <summary>
		/// Ends an sub process.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">EndSubprocess called without a preceding call to StartSubprocess.</exception>
		public void EndSubprocess(ref bool cancel)
		{
			// The root scope pushed in the constructor must never be popped, since Scope would
			// then fail on an empty stack.
			if (m_Scopes.Count == 1)
			{
				// For debugging
				throw new InvalidOperationException("EndSubprocess called without a preceding call to StartSubprocess.");
			}

			// Adjust the progress to set it to the finished end
			Percentage = m_Scopes.Pop().EndPercentage;

			// Check cancel
			if (Flags.HasFlag(ProgressFlags.CancelButton))
			{
				// Cancel is only written when the dialog offers a cancel button; otherwise the
				// caller's value stays untouched.
				cancel = CancellationPending;
			}

			// Debug
			m_Log.Debug(string.Format("End sub process (at {0}%, level {1})",
			                          Percentage, m_Scopes.Count));
		}

		/// <summary>
		/// Performs the next step.
		/// </summary>
		public void PerformStep()
		{
			PerformStep(Scope.Steps + 1);
		}

		/// <summary>
		/// Performs the next step.
		/// </summary>
		/// <param name="cancel">Set to true if cancellation is pending and the progress has a cancel button.</param>
		public void PerformStep(ref bool cancel)
		{
			PerformStep(Scope.Steps + 1,
			            ref cancel);
		}

		/// <summary>
		/// Performs the next step with the given absolute value.
		/// </summary>
		/// <param name="value">The value.</param>
		public void PerformStep(long value)
		{
			bool dontCancel = false;
			PerformStep(value, ref dontCancel);
		}

		/// <summary>
		/// Performs the next step.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="cancel">set to true if the task should be cancelled.</param>
		/// <exception cref="System.Exception"></exception>
		public void PerformStep(long value, ref bool cancel)
		{
			// Set the new steps
			Scope.Steps = value;

			// Check if new percentage is differ to the last value
			// If so, the new value notifies all waiting visual elements
			Percentage = Scope.Percentage;

			// Check cancel
			if (Flags.HasFlag(ProgressFlags.CancelButton))
			{
				cancel = CancellationPending;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the currently valid percentage value, wich is a sum of all scopes
		/// </summary>
		/// <value>
		/// The percentage.
		/// </value>
		/// <exception cref="System.Exception"></exception>
		private int Percentage
		{
			get
			{
				return m_Percentage;
			}

			set
			{
				// Adjust the progress if anything new occurred
				if (value != m_Percentage)
				{
					// Used to debug some none-critical bugs. Looks looks if some scaling is to high and leads to multiple
					// usages of the same percentage...
					if (value < 0 ||
					    value > 100)
					{
						System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
						m_Log.Debug("DEBUG TRACE!" + System.Environment.NewLine + stackTrace);

						throw new Exception(string.Format("Value outside range! {0}", value));
					}

					m_Percentage = value;
					ReportProgress(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the method to call in WorkerThread.
		/// </summary>
		/// <value>
		/// The worker method.
		/// </value>
		private object WorkerMethod
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the worker method argument.
		/// </summary>
		/// <value>
		/// The worker method argument.
		/// </value>
		private object WorkerMethodArgument
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the flags of the progress item
		/// </summary>
		/// <value>
		/// The flags.
		/// </value>
		private ProgressFlags Flags
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the cancel warning text.
		/// </summary>
		/// <value>
		/// The cancel warning text.
		/// </value>
		public string CancelWarningText
		{
			get; set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has a warning text.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has a warning text; otherwise, <c>false</c>.
		/// </value>
		public bool HasCancelWarningText
		{
			get
			{
				return (!string.IsNullOrEmpty(CancelWarningText));
			}
		}
		#endregion

		#region Inherited Members

		/// <summary>
		/// Gets a value indicating whether a cancellation is pending.
		/// </summary>
		/// <value>
		/// The cancellation pending.
		/// </value>
		bool IProgressItem.CancellationPending
		{
			get
			{
				return CancellationPending;
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
		protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
		{
			if (ApplicationBase.Instance != null)
			{
				// Worker threads don't inherit the UI culture, so localized texts built during the
				// work would otherwise use the system culture.
				System.Threading.Thread.CurrentThread.CurrentUICulture = ApplicationBase.Instance.Environment.UiCulture;
			}

			// A false result from the worker counts as cancelled, which the form sees as
			// e.Cancelled.
			if (!InvokeWorkerMethod())
			{
				// Cancel...
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Checks which delegate was used and calls the final method
		/// </summary>
		/// <returns>Value returned from the worker method</returns>
		private bool InvokeWorkerMethod()
		{
			// This secure convert check makes it a lot more safer to have fast changes to these methods
			WorkerDelegate worker = WorkerMethod as WorkerDelegate;
			if (worker != null)
			{
				return worker(this);
			}

			WorkerWithArgumentDelegate workerWithArgument = WorkerMethod as WorkerWithArgumentDelegate;
			// If WorkerMethod is neither delegate type, this returns false and the run counts as
			// cancelled.
			return workerWithArgument != null && workerWithArgument(this,
			                                                        WorkerMethodArgument);
		}

		#endregion
	}
}
