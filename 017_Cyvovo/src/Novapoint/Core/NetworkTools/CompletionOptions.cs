namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// The completion settings of the network settings (their own page of the settings editor). No setting of
    /// them is read by the network tools here, so there is nothing to copy or reset.
    /// </summary>
    public class CompletionOptions
    {
        /// <summary>
        /// Puts the settings back to their defaults.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Takes the settings of another instance.
        /// </summary>
        public void Assign(CompletionOptions other)
        {
        }
    }
}
