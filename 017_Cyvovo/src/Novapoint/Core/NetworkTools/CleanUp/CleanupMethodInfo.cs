namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    /// <summary>
    /// A cleanup method offered by a <see cref="MethodExecuterFactory"/>: the method and the editor of
    /// its parameters (null when it has none to edit).
    /// </summary>
    public class CleanupMethodInfo
    {
        public CleanupMethodInfo(ICleanupParameterEditor parameterEditor, MethodExecuter methodExecuter)
        {
            ParameterEditor = parameterEditor;
            MethodExecuter = methodExecuter;
        }

        /// <summary>
        /// Edits the parameters of <see cref="MethodExecuter"/>; null when it has none.
        /// </summary>
        public ICleanupParameterEditor ParameterEditor { get; }

        public MethodExecuter MethodExecuter { get; }
    }
}
