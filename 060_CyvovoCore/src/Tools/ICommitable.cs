namespace Cyvovo.Core.Tools
{
  /// <summary>
  /// Optionally implemented interface for Tool classes that process items that should be committed back into
  /// a Model.
  /// </summary>
  public interface ICommitable
  {
    /// <summary>
    /// Tells weather an item processed by a tool can be committed back into a Model.
    /// </summary>
    /// <returns>True if is possible to commit.</returns>
    bool CanCommit ();
    
    /// <summary>
    /// Commits an item back into a Model.
    /// </summary>
    void Commit ();
  }
}
