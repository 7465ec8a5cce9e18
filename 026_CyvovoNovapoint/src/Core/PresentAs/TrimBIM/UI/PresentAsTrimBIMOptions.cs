/*
 * Holds TrimBIM presentation settings with a Reset to defaults, and a tool exposing its base
 * options as the typed PresentAsTrimBIMToolOptions.
 */
using Cyvovo.Core.Tools;


namespace Cyvovo.Novapoint.Core.PresentAs.TrimBIM.UI
{
    public class PresentAsTrimBIMOptions
    {
        public bool Is3dWindow;
        public string SaveFileName { get; set; }
        public bool SaveToTask;

        /// <summary>
        /// Restores defaults: 3D window on, empty file name, task saving off.
        /// </summary>
        public void Reset()
        {
            Is3dWindow = true;
            SaveFileName = string.Empty;
            SaveToTask = false;
        }
    }

    public class PresentAsTrimBIMOptionsTool : Tool
    {
        public PresentAsTrimBIMOptionsTool() : base(true, new PresentAsTrimBIMToolOptions()) { }
        /// <summary>
        /// The cast throws if base.Options holds another type.
        /// </summary>
        public new PresentAsTrimBIMToolOptions Options => (PresentAsTrimBIMToolOptions)base.Options;
    }
}
