namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Near and Far rather than left and right, so the meaning follows layout direction.
    /// </summary>
    public enum UiLabelAlignment
    {
        Near,
        Far,

        // Files of other versions name some values by other names: those stand for the same value.
        Left = Near,
        FarLeft = Near,
        Right = Far,
        FarRight = Far,
        AboveImage = Near,
        MiddleCenter = Far,
    }
}
