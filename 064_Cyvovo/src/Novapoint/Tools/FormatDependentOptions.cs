namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// The quality attributes the imported objects get where the format gives none: where the
    /// attributes come from, the medium, the height reference, how and how accurately they were
    /// measured across and in height, their visibility, and the tolerance. The codes are the
    /// values of the value lists the reader settings offer.
    /// </summary>
    public class FormatDependentOptions
    {
        public FormatDependentOptions()
        {
            Reset();
        }

        public ReadOptionsBase.AttributeOrigns AttributeOrign { get; set; }

        public long Medium { get; set; }

        public long HeightReference { get; set; }

        public long HorizontalMeasureMethod { get; set; }

        /// <summary>Null where not given.</summary>
        public long? HorizontalAccuracy { get; set; }

        public long Visibility { get; set; }

        /// <summary>Whether the height is measured as across: the vertical values then follow the horizontal ones.</summary>
        public bool VerticalSameAsHorizontal { get; set; }

        public long VerticalMeasureMethod { get; set; }

        /// <summary>Null where not given.</summary>
        public long? VerticalAccuracy { get; set; }

        /// <summary>Null where not given.</summary>
        public long? Tolerance { get; set; }

        /// <summary>Back to the values of new options: the origin undefined, nothing given.</summary>
        public void Reset()
        {
            AttributeOrign = ReadOptionsBase.AttributeOrigns.Undefined;
            Medium = 0;
            HeightReference = 0;
            HorizontalMeasureMethod = 0;
            HorizontalAccuracy = null;
            Visibility = 0;
            VerticalSameAsHorizontal = false;
            VerticalMeasureMethod = 0;
            VerticalAccuracy = null;
            Tolerance = null;
        }

        /// <summary>Takes every value of the other options.</summary>
        public void Assign(FormatDependentOptions other)
        {
            AttributeOrign = other.AttributeOrign;
            Medium = other.Medium;
            HeightReference = other.HeightReference;
            HorizontalMeasureMethod = other.HorizontalMeasureMethod;
            HorizontalAccuracy = other.HorizontalAccuracy;
            Visibility = other.Visibility;
            VerticalSameAsHorizontal = other.VerticalSameAsHorizontal;
            VerticalMeasureMethod = other.VerticalMeasureMethod;
            VerticalAccuracy = other.VerticalAccuracy;
            Tolerance = other.Tolerance;
        }

        /// <summary>Whether the other options give the same values.</summary>
        public bool IsEqual(FormatDependentOptions other)
        {
            return other != null
                && AttributeOrign == other.AttributeOrign
                && Medium == other.Medium
                && HeightReference == other.HeightReference
                && HorizontalMeasureMethod == other.HorizontalMeasureMethod
                && HorizontalAccuracy == other.HorizontalAccuracy
                && Visibility == other.Visibility
                && VerticalSameAsHorizontal == other.VerticalSameAsHorizontal
                && VerticalMeasureMethod == other.VerticalMeasureMethod
                && VerticalAccuracy == other.VerticalAccuracy
                && Tolerance == other.Tolerance;
        }
    }
}
