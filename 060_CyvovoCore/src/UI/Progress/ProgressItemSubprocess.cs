using System;

namespace Cyvovo.Core.UI.Progress
{
	/// <summary>
	/// Stores the necessary information about a sub process
	/// </summary>
	internal class ProgressItemSubprocess
	{
		/// <summary>
		/// </summary>
		/// <param name="startPercentage">The start percentage.</param>
		/// <param name="endPercentage">The end percentage.</param>
		public ProgressItemSubprocess(int startPercentage, int endPercentage)
		{
			MaxSteps = 0;
			Steps = 0;

			MinStepsPercentage = startPercentage;
			MaxStepsPercentage = startPercentage;

			StartPercentage = startPercentage;
			EndPercentage = endPercentage;
		}

		/// <summary>
		/// Gets the absolute percentage.
		/// </summary>
		/// <param name="relativePercentage">The relative percentage.</param>
		/// <returns></returns>
		public int GetAbsolutePercentage(long relativePercentage)
		{
			// This maps a percentage relative to the scope onto the absolute range, rounding to
			// nearest. Example: start 20, end 60, relative 50 gives 20 + (50 * 40 + 50) / 100 =
			// 40.
			long percent = StartPercentage + ((relativePercentage * (EndPercentage - StartPercentage) + 50) / 100);

			// percentage is in [0..100], so convert is ok.
			return Convert.ToInt32(percent);
		}

		/// <summary>
		/// Gets the percentage.
		/// </summary>
		/// <value>
		/// The percentage.
		/// </value>
		public int Percentage
		{
			get
			{
				// maybe only steps 0 are given. Dividing by 0 is not as good as dividing by 1.
				long maxSteps = System.Math.Max(1, MaxSteps);
				// Steps are interpolated between MinStepsPercentage and MaxStepsPercentage.
				// Example: min 10, max 30, steps 3 of 4 gives 10 + 3 * 20 / 4 = 25.
				long percent = MinStepsPercentage + (Steps * (MaxStepsPercentage - MinStepsPercentage) / maxSteps);

				// Only that values in the ownderhanded ranges are can be returned,
				// only stays a conversion to an int.
				int integerPercent = Convert.ToInt32(percent);

				return integerPercent;
			}
		}

		/// <summary>
		/// Gets or sets the steps (is always between 0 and MaxSteps).
		/// </summary>
		/// <value>
		/// The steps.
		/// </value>
		public long Steps
		{
			get
			{
				return m_Steps;
			}
			set
			{
				// Steps are clamped to MaxSteps, so PerformStep beyond the end stays at the final
				// percentage. Set MaxSteps before Steps.
				m_Steps = System.Math.Min(value, MaxSteps);
			}
		}

		/// <summary>
		/// Gets or sets the steps.
		/// </summary>
		/// <value>
		/// The steps.
		/// </value>
		public long MaxSteps
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the start of steps.
		/// </summary>
		/// <value>
		/// The start of steps.
		/// </value>
		public int MinStepsPercentage
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the end of steps
		/// </summary>
		/// <value>
		/// The end of steps.
		/// </value>
		public int MaxStepsPercentage
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the start.
		/// </summary>
		/// <value>
		/// The start.
		/// </value>
		public int StartPercentage
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the end.
		/// </summary>
		/// <value>
		/// The end.
		/// </value>
		public int EndPercentage
		{
			get;
			set;
		}

		/// <summary>
		/// </summary>
		private long m_Steps;
	}
}
