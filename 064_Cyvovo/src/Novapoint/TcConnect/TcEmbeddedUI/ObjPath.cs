namespace Cyvovo.Novapoint.TcConnect.TcEmbeddedUI
{
  /// <summary>
  /// One folder on the path of an item the embedded Connect explorer sends (its JSON "path" array).
  /// </summary>
  public class ObjPath
  {
    public string name { get; set; }
  }
}
