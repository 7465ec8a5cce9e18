namespace Cyvovo.Core.UI.DivElements
{
	/// <summary>
	/// Display mode of a progress bar.
	/// </summary>
	public enum ProgressBarMode
	{
		/// <summary>
		/// Progress bar mode Progressive - single, progressive bar
		/// </summary>
		Progress = 0,
		/// <summary>
		/// Progress bar mode marquee - continuous progress bar where the process never is completed.
		/// </summary>
		Marquee = 1,

		// Files of other versions name some values by other names: those stand for the same value.
		Regular = Progress
	}
}
