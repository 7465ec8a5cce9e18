using System;
using System.Reflection;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace Cyvovo.Core.UI.Progress
{
	/// <summary>
	/// Implements the IProgressItem interface
	/// </summary>
	internal class ProgressItem : IProgressItem
	{
		// Log instance to use in this class
		private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The progress window
		/// </summary>
		private readonly ProgressForm m_ProgressForm;

		/// <summary>
		/// The current value (order of magnitude higher then IProgressItem.Value (to have less rounding errors))
		/// </summary>
		private long m_VirtualValue;

		/// <summary>
		/// The bar and the taskbar both work in tenths of a percent: 1000 is 100%, so endPercent *
		/// 10 lands on this scale.
		/// </summary>
		private const int PROGRESSBAR_MAXIMUM = 1000;

		/// <summary>
		/// The current value
		/// </summary>
		private long VirtualValue
		{
			get
			{
				return m_VirtualValue;
			}
			set
			{
				m_VirtualValue = value;

				// current + (subprocess end - subprocess begin) * current / subprocess max
				long val = Offset + (EndValue - Offset) * value / VirtualMax;
				// The value is mapped from [0..VirtualMax] onto [Offset..EndValue]. Example:
				// Offset 200, EndValue 500, VirtualMax 10, value 4 gives 200 + 300 * 4 / 10 = 320,
				// i.e. 32.0%. VirtualMax must not be 0.
				int newValue = Convert.ToInt32(val);

				// This sets the bar directly, so this class must be used from the thread that owns
				// the form.
				m_ProgressForm.ProgressBar.Value = newValue;

				if (TaskbarManager.IsPlatformSupported)
				{
					// Set the current value (between 0 and maximum) to the taskbar 
					TaskbarManager.Instance.SetProgressValue(newValue, PROGRESSBAR_MAXIMUM);
				}
			}
		}

		/// <summary>
		/// The maximum value
		/// </summary>
		private long VirtualMax
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the offset.
		/// </summary>
		/// <value>
		/// The offset.
		/// </value>
		private int Offset
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the end value.
		/// </summary>
		/// <value>
		/// The end value.
		/// </value>
		private int EndValue
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressItem"/> class.
		/// </summary>
		/// <param name="progressForm">The progress form.</param>
		public ProgressItem(ProgressForm progressForm)
		{
			m_ProgressForm = progressForm;
			SetMessage("");
			// Maximum must match PROGRESSBAR_MAXIMUM, because VirtualValue writes values on that
			// same scale.
			m_ProgressForm.ProgressBar.Maximum = PROGRESSBAR_MAXIMUM;
		}

		/// <summary>
		/// Sets the description text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void SetMessage(string text)
		{
			m_ProgressForm.Text = text;
			m_ProgressForm.StatusText = text;

			m_Log.DebugFormat("New progress message '{0}'", text);

			//otherwise we will not see the change immediately.
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Sets the cancel warning text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void SetCancelWarningText(string text)
		{
			m_ProgressForm.CancelWarningText = text;
		}

		/// <summary>
		/// Start a new process.
		/// </summary>
		/// <param name="steps">Count of steps. Can be 0 (equal 100%)</param>
		public void StartProcess(long steps)
		{
			StartProcess(steps,
			             100);
		}

		/// <summary>
		/// Start a new process.
		/// </summary>
		/// <param name="steps">Count of steps. Can be 0 (equal 100%)</param>
		/// <param name="endPercent">The end percent.</param>
		public void StartProcess(long steps, int endPercent)
		{
			// Each process starts where the previous one ended, so successive calls stack up
			// toward 100%.
			Offset = EndValue;
			EndValue = endPercent * 10;

			// With no steps, VirtualMax and VirtualValue both equal EndValue, so the mapping gives
			// EndValue at once and avoids a division by zero.
			if (steps < 1)
			{
				VirtualMax = EndValue;
				VirtualValue = EndValue;
				return;
			}

			// VirtualValue is set after VirtualMax because its setter divides by VirtualMax.
			VirtualMax = steps;
			VirtualValue = 0;
		}

		/// <summary>
		/// Starts an subprocess.
		/// </summary>
		/// <param name="endPercent">The end percent.</param>
		public void StartSubprocess(int endPercent)
		{
			// Nothing to do; 'PerformStep' does the percentage magic
		}

		/// <summary>
		/// Ends an subprocess.
		/// </summary>
		public void EndSubprocess()
		{
			bool dontCancel = false;
			EndSubprocess(ref dontCancel);
		}

		/// <summary>
		/// Ends the subprocess.
		/// </summary>
		/// <param name="cancel">if set to <c>true</c> [cancel].</param>
		public void EndSubprocess(ref bool cancel)
		{
			// Is done automatically with the progress dialog
		}

		/// <summary>
		/// Performs the next step.
		/// </summary>
		public void PerformStep()
		{
			bool dontCancel = false;
			// Steps here are absolute: the next value is the current one plus 1 in the current
			// process.
			PerformStep(
			            VirtualValue + 1,
			            ref dontCancel);
		}

		/// <summary>
		/// Performs the next step.
		/// The steps are set by the steps given until now. So no mixed steps are possible.
		/// </summary>
		/// <param name="cancel">Set to true if the user cancelled.</param>
		public void PerformStep(ref bool cancel)
		{
			PerformStep(VirtualValue + 1,
			            ref cancel);
		}

		/// <summary>
		/// Jumps to the absolute value.
		/// </summary>
		/// <param name="value">The value.</param>
		public void PerformStep(long value)
		{
			bool dontCancel = false;
			PerformStep(value, ref dontCancel);
		}

		/// <summary>
		/// Jumps to the absolute value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="cancel">set to true if the task should be cancelled.</param>
		public void PerformStep(long value, ref bool cancel)
		{
			// Add new value to progress bar
			VirtualValue = value;

			// We need to check if the user cancelled the operation
			cancel = m_ProgressForm.UserCanceled;

			// This work runs on the UI thread, so DoEvents lets the bar repaint and the cancel
			// click get through.
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Returns whether cancel of the process pending
		/// </summary>
		public bool CancellationPending
		{
			get
			{
				// There is no background worker here, so cancellation is only reported through
				// Cancelled and the ref parameter of PerformStep.
				return false;
			}
		}

		/// <summary>
		/// Gets if cancel was clicked
		/// </summary>
		public bool Cancelled
		{
			get
			{
				return m_ProgressForm.UserCanceled;
			}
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
	}
}
