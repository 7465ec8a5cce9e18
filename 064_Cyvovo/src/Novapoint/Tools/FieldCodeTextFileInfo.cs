using System.IO;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Tools
{
  public class FieldCodeTextFileInfo : TemplateFileInfoBase
  {
    /// <summary>
    /// Defaults: start at line 2, pad codes with '0', column 0.
    /// </summary>
    public FieldCodeTextFileInfo(FileInfo fileInfo) : base(fileInfo)
    {
      LineNumberToStartAt = 2;
      CodePaddingCharacter = '0';
      NumColumn = 0;
    }

    public int LineNumberToStartAt { get; set; }

    public char CodePaddingCharacter { get; set; }

    public int NumColumn { get; set; }
  }
}
