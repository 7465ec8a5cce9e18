namespace Cyvovo.Core.Tools
{
  /// <summary>
  /// Interface for getting tool related descriptions related to modes and substate.
  /// </summary>
  public interface IStatusMessage
  {
    /// <summary>
    /// Get status message related to an active modus.
    /// </summary>
    string ModusText { get; }
  }
}
