namespace Cyvovo.Core.UnitTransformationWrapper
{
    /// <summary>
    /// An angular unit. The values are stored in task files as integers.
    /// </summary>
    public enum AngularType
    {
        Unknown = 0,
        Default = 1,
        CurrentDisplay = 2,
        Radian = 3,
        Degree = 4,
        Grad = 5,
        MilliGrad = 6,
        Mil = 7,
        Minute = 8,
        Second = 9,
        DegreeMinuteSecond = 10,
        DegreeMinute = 11,

        DEGREE = Degree,
        Sexagesimal = Degree,
        Grads = Grad,
    }
}
