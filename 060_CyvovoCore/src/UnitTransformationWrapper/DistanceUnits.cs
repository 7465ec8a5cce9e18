namespace Cyvovo.Core.UnitTransformationWrapper
{
    using System;
    using System.Globalization;
    using Cyvovo.Core.UnitConfiguration;
    using Cyvovo.Core.UnitTransformation;

    /// <summary>
    /// Converts, formats and parses distances. Distances are stored (Quadri units) in metres and
    /// shown in the display distance unit of the unit configuration.
    /// </summary>
    public class DistanceUnits
    {
        private static readonly DistanceType[] m_TextUnits =
        {
            DistanceType.Millimeter, DistanceType.Centimeter, DistanceType.Kilometer, DistanceType.Meter,
            DistanceType.Foot, DistanceType.Inch, DistanceType.Mile, DistanceType.Yard
        };

        private static UnitConfigurationManager Configuration
        {
            get { return UnitConfigurationManager.GetInstance(); }
        }

        /// <summary>
        /// The unit a distance type stands for: a role (display, coordinates, default) gives the
        /// display distance unit, Unknown gives metres.
        /// </summary>
        public DistanceType Resolve(DistanceType type)
        {
            switch (type)
            {
                case DistanceType.Unknown:
                    return DistanceType.Meter;
                case DistanceType.Default:
                case DistanceType.CurrentDisplay:
                case DistanceType.DISTANCE:
                case DistanceType.DISTANCE_SHORT:
                case DistanceType.COORD_ADMIN:
                case DistanceType.Absolute:
                    return Configuration.GetDisplayUnitForDistance();
                default:
                    return type;
            }
        }

        /// <summary>
        /// Length of one unit of the given type in metres.
        /// </summary>
        public double GetFactor(DistanceType type)
        {
            switch (Resolve(type))
            {
                case DistanceType.Millimeter:
                    return LengthFactors.Millimetre;
                case DistanceType.Centimeter:
                    return LengthFactors.Centimetre;
                case DistanceType.Kilometer:
                    return LengthFactors.Kilometre;
                case DistanceType.Foot:
                case DistanceType.FootInch:
                    return Configuration.FootFactor;
                case DistanceType.Inch:
                    return LengthFactors.Inch;
                case DistanceType.Mile:
                    return LengthFactors.Mile;
                case DistanceType.Yard:
                    return LengthFactors.Yard;
                default:
                    return LengthFactors.Metre;
            }
        }

        /// <summary>
        /// Converts a value given in <paramref name="from"/> into <paramref name="to"/>.
        /// </summary>
        public double Convert(DistanceType from, double value, DistanceType to)
        {
            return LengthFactors.Convert(value, GetFactor(from), GetFactor(to));
        }

        /// <summary>
        /// The short unit text, e.g. "m" or "ft".
        /// </summary>
        public string GetUnitText(DistanceType type)
        {
            switch (Resolve(type))
            {
                case DistanceType.Millimeter:
                    return "mm";
                case DistanceType.Centimeter:
                    return "cm";
                case DistanceType.Kilometer:
                    return "km";
                case DistanceType.Foot:
                    return "ft";
                case DistanceType.FootInch:
                    return "ft-in";
                case DistanceType.Inch:
                    return "in";
                case DistanceType.Mile:
                    return "mi";
                case DistanceType.Yard:
                    return "yd";
                default:
                    return "m";
            }
        }

        /// <summary>
        /// Writes a stored value (metres) in the display distance unit.
        /// </summary>
        public string FormatQuadri2Display(double value, FormatProperties formatProperties)
        {
            DistanceType display = Configuration.GetDisplayUnitForDistance();
            double displayValue = Convert(DistanceType.Meter, value, display);
            string text = displayValue.ToString("F" + System.Math.Max(0, formatProperties.Precision), CultureInfo.CurrentCulture);
            if (formatProperties.AddUnitText)
                text += " " + GetUnitText(display);
            return text;
        }

        /// <summary>
        /// Reads a distance typed in the unit of <paramref name="type"/>, or in the unit whose
        /// text follows the number (e.g. "12.5 ft"), and gives it in metres.
        /// </summary>
        public bool TryParse(string text, DistanceType type, out double value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
                return false;

            string number = text.Trim();
            DistanceType unit = Resolve(type);
            foreach (DistanceType textUnit in m_TextUnits)
            {
                string unitText = GetUnitText(textUnit);
                if (number.EndsWith(unitText, StringComparison.OrdinalIgnoreCase))
                {
                    number = number.Substring(0, number.Length - unitText.Length).TrimEnd();
                    unit = textUnit;
                    break;
                }
            }

            double parsed;
            if (!double.TryParse(number, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed)
                && !double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                return false;
            }

            value = Convert(unit, parsed, DistanceType.Meter);
            return true;
        }
    }
}
