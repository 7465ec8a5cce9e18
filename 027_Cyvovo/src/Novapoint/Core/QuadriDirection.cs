namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The direction of a position or section along a reference link or curve.
    /// </summary>
    public enum QuadriDirection
    {
        DIRECTION_NULL_T = 0,
        Forward,
        Backward,
        Both,
        Forwards = Forward,
        Increasing = Forward,
        Positive = Forward,
        PositiveDirection = Forward,
        QuadriCurveDirectionForward = Forward,
        Normal = Forward,
        Same = Forward,
        Standard = Forward,
        Start2End = Forward,
        StartToEnd = Forward,
        Ref = Forward,
        CloseForward = Forward,
        Negative = Backward,
        Reverse = Backward,
        CloseBackward = Backward
    }
}
