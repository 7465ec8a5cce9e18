namespace Cyvovo.Core.Tools
{
    /// <summary>
    /// Parameters for tool activation.
    /// </summary>
    public class ToolActivationArgs
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public ToolActivationArgs()
        {
            Target = null;
            // With no arguments the tool starts in Create mode with no target.
            ToolMode = ToolMode.Create;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="toolMode">The tool mode.</param>
        public ToolActivationArgs(object target, ToolMode toolMode)
        {
            // Target is not checked; null is allowed.
            Target = target;
            ToolMode = toolMode;
        }
        #endregion

        #region Implementation

        /// <summary>
        /// The target object(s).
        /// </summary>
        public object Target { get; set; }

        /// <summary>
        /// The tool mode.
        /// </summary>
        public ToolMode ToolMode { get; set; }

        /// <summary>
        /// Allows us to set special modes (such as force snap) prior to tool activation 
        /// for cases when the corresponding toggle hotkey is not yet released and passed to the new active tool.
        /// </summary>
        public SpecialModes SpecialModes { get; set; }

        #endregion
    }
}
