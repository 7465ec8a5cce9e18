// Stand-in for the Syncfusion Windows Forms grid: GridMaskEditInfo (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The input mask of a masked text cell.
    /// </summary>
    public class GridMaskEditInfo
    {
        public string Mask { get; set; }

        public bool AllowPrompt { get; set; }

        public char PromptCharacter { get; set; } = '_';

        public char PaddingCharacter { get; set; } = ' ';
    }
}
