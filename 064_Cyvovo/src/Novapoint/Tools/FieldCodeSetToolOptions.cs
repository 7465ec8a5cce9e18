/*
 * Holds the state FieldCodeSetTool and its fill form share: the standard, which raises a change
 * notice only when it changes, the template definition, edit mode, model and set definition.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Tools
{
  public class FieldCodeSetToolOptions : ToolOptions
  {
   
    private string m_Standard;
  
    /// <summary>
    /// Reset clears only the standard and template.
    /// </summary>
    public override void Reset()
    {
      Standard = string.Empty;
              
      TemplateTaskDefinition = null;
    }

    public string Standard
    {
      get { return m_Standard; }
      set
      {
        if (value == m_Standard)
        {
          return;
        }

        m_Standard = value;

        NotifyChange();
      }
    }

    public QuadriCompositeTaskDefinition TemplateTaskDefinition { get; set; }

    public bool IsEditMode { get; set; }

    public QuadriModel  currentModel { get; set; }

    public QuadriCompositeTaskDefinition CurrentCompositeTaskDefinition { get; set; }
  }
}
