namespace Cyvovo.Core.UnitTransformationWrapper
{
    /// <summary>
    /// How a value is written for display: number of decimals and whether the unit text follows.
    /// </summary>
    public class FormatProperties
    {
        public FormatProperties(int precision, bool addUnitText)
        {
            Precision = precision;
            AddUnitText = addUnitText;
        }

        public int Precision { get; }

        public bool AddUnitText { get; }
    }
}
