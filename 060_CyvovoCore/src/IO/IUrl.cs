namespace Cyvovo.Core.IO
{
  /// <summary>
  /// Description: Interface used by ETL to receive URL input.
  /// </summary>
  public interface IUrl
  {
    /// <summary>
    /// Description: Specifies the uniform resource locator (URL).
    /// </summary>
    string Url { get; set; }

  }
}
