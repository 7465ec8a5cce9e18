namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D.UI
{
  public class SelectViewOptionsTool : Cyvovo.Core.Tools.Tool
  {
    public SelectViewOptionsTool()
      : base(true, (Cyvovo.Core.Tools.ToolOptions)new SelectViewOptions())
    {
    }
    /// <summary>
    /// Casts the shared options to the type passed to the base constructor, so the cast holds
    /// unless base.Options is replaced.
    /// </summary>
    public SelectViewOptions Options
    {
      get
      {
        return ((SelectViewOptions)base.Options);
      }
    }
  }
}
