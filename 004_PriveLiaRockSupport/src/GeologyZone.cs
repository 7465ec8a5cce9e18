/*
 * GeologyZone extends GeologyRegistration with zone data, kept in the shared m_wrapper field as a
 * structure.GeologyZone. Its Width setter checks the new width against a range chosen by the
 * registration's Type and shows a message instead of storing an out-of-range value. TextPosition
 * pairs a structure.TextPosition value with a localized display name for it.
 */
using System;
using System.ComponentModel;
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
    public class GeologyZone : GeologyRegistration
    {
        /// <summary>
        /// Hides the base Wrapper and casts the shared m_wrapper. If m_wrapper holds an object that
        /// is not a structure.GeologyZone, the cast throws InvalidCastException.
        /// </summary>
        [Browsable(false)]
        public new structure.GeologyZone Wrapper
        {
            get { return (structure.GeologyZone)m_wrapper; }
            set { m_wrapper = value; }
        }

        #region Property Accessors

        [Browsable(false)]
        [TypeConverter(typeof(ZoneTypeConverter))]
        [PropertyOrder(PropertySortOrder.eZoneType)]
        [PropertyCategory("", "strCategoryZoneData", CategorySortOrder.eZone)]
        [PropertyDisplayName("strDisplayZoneType")]
        public int ZoneType 
        {
            get { return Wrapper.GetZoneType(); }
            set { Wrapper.SetZoneType(value); }
        }

        [TypeConverter(typeof(DefaultIntConverter))]
        [PropertyOrder(PropertySortOrder.eZoneWidth)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayZoneWidth")]
        public int Width
        {
            get { return Wrapper.GetWidth() ; }
            set
            {
                // The default range is 0 to int.MaxValue, so for other types only negative widths
                // are rejected.
                double minValue = 0;
                double maxValue = int.MaxValue;

                switch(Type)
                {
                    case structure.GeologyEntity.GEOLOGY_CURVATURE:
                    case structure.GeologyEntity.GEOLOGY_ECCENTRIC:
                    case structure.GeologyEntity.GEOLOGY_DEPOSIT:
                        // int.MaxValue is let through unchecked, so it keeps the default upper
                        // bound here and also skips the range test below.
                        if (value != int.MaxValue)
                        {
                            maxValue = 100;
                        }
                        break;
                    case structure.GeologyEntity.GEOLOGY_TRACK_EXPANSION:
                        // A track-expansion width of 50 falls below 100, so it is rejected and the
                        // message reports the range 100 to 1000.
                        minValue = 100;
                        maxValue = 1000;
                        break;
                    default:
                        break;

                }

                if (value != int.MaxValue)
                {
                    // A curvature width of 150 fails against the upper bound of 100, so it is
                    // rejected and the message shows 0 and 100.
                    if (value < minValue || value > maxValue)
                    {
                        RockSupportMessageBox.Show(String.Format(Resource.strErrValueOutsideBoundaries, minValue, maxValue));
                        // Returning here leaves the wrapped width unchanged.
                        return;
                    }
                }
                Wrapper.SetWidth(value);
            }
        }

        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eFrequency)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayFrequenzy")]
        public double Frequency
        {
            get { return Wrapper.GetFrequency(); }
            set { Wrapper.SetFrequency(value); }
        }
        # endregion

        public GeologyZone()
        {
            m_wrapper = new structure.GeologyZone();
        }

        public GeologyZone(structure.GeologyEntity type) : base (type)
        {
            // After the base constructor runs with the type, m_wrapper is replaced by a new
            // structure.GeologyZone.
            m_wrapper = new structure.GeologyZone();
        }

        public GeologyZone(structure.GeologyZone src)
        {
            // Wraps the given object directly, without copying it.
            m_wrapper = src;	
        }
    }

    /// <summary>
    /// Holds a text placement and turns it into a localized label for display.
    /// </summary>
    public class TextPosition
    {
        public structure.TextPosition Position = structure.TextPosition.RS_TEXT_CENTER;
        
        public TextPosition(structure.TextPosition pos)
        {
            Position = pos;
        }

        public override string ToString()
        {
            // The literal "Center" is returned only when Position matches none of the nine cases.
            String text = "Center";
            switch (Position)
            {
                case structure.TextPosition.RS_TEXT_TOP_LEFT: text = Resource.strTextPosTopLeft; break;
                case structure.TextPosition.RS_TEXT_TOP_CENTER: text = Resource.strTextPosTopCenter; break;
                case structure.TextPosition.RS_TEXT_TOP_RIGHT: text = Resource.strTextPosTopRight; break;
                case structure.TextPosition.RS_TEXT_CENTER_LEFT: text = Resource.strTextPosCenterLeft; break;
                case structure.TextPosition.RS_TEXT_CENTER: text = Resource.strTextPosCenter; break;
                case structure.TextPosition.RS_TEXT_CENTER_RIGHT: text = Resource.strTextPosCenterRight; break;
                case structure.TextPosition.RS_TEXT_BOTTOM_LEFT: text = Resource.strTextPosBottomLeft; break;
                case structure.TextPosition.RS_TEXT_BOTTOM_CENTER: text = Resource.strTextPosBottomCenter; break;
                case structure.TextPosition.RS_TEXT_BOTTOM_RIGHT: text = Resource.strTextPosBottomRight; break;
                default: break;
            }
            return text;
        }
    }
}
