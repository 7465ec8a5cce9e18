namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// Base of what an interaction hands back to the tool that started it; each interaction
    /// derives its own result carrying what the user picked or made.
    /// </summary>
    public abstract class InteractionResult
    {
    }
}
