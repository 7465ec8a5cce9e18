using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Core.NetworkTools.AssignHeight
{
	/// <summary>
	/// Handles options and serialization for the AssignHeightTool.
	/// </summary>
	public class AssignHeightToolOptions : Cyvovo.Novapoint.Core.Tools.ModelSelectionToolOptions
	{
        /// <summary>
        /// Whether to set the elevation to all the points or not.
        /// </summary>
        public bool SetElevationToAllPoints
        {
            // True applies elevation to every point, false to fewer; the value is also saved in
            // the task.
            get;
            set;
        }
    }
}
