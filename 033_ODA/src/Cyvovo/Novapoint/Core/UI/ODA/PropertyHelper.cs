/*
 * Static helpers for turning native drawing data into property-grid objects. They provide an empty
 * placeholder object, convert a native string to a managed one, and fold a text entity's
 * horizontal and vertical modes into one TextAlignedType. The members are protected, so derived
 * classes reach them.
 */
namespace Cyvovo.Novapoint.Core.UI.ODA
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal class PropertyHelper
    {
        /// <summary>
        /// ODAProperties.Update makes Type the grid caption, so binding this object shows "No
        /// selection" above the default General rows.
        /// </summary>
        protected static BaseProperty CreateEmptyProperty()
        {
            BaseProperty property = new BaseProperty();
            property.Type = "No selection";
            return property;
        }

        /// <summary>
        /// Module1.apc yields a pointer to the string's characters, which are read as
        /// NUL-terminated UTF-16; a zero pointer gives null.
        /// </summary>
        protected static unsafe string ConvertTo(OdString* content)
        {
            return Marshal.PtrToStringUni(new IntPtr((void*) Module1.apc(content)));
        }

        /// <summary>
        /// Left, center and right combine with bottom, middle or top, and any other vertical mode
        /// gives the plain variant. For example, kTextCenter with kTextTop gives kTopCenter, and
        /// kTextCenter with any other vertical mode gives kCenter. Align, Mid and Fit ignore the
        /// vertical mode, and any horizontal mode not listed falls back to kLeft.
        /// </summary>
        protected static TextAlignedType GetTextAlignType(OdDb.TextHorzMode horMode, OdDb.TextVertMode verMode)
        {
            switch (horMode)
            {
                case OdDb.TextHorzMode.kTextLeft:
                    switch (verMode)
                    {
                        case OdDb.TextVertMode.kTextBottom:
                            return TextAlignedType.kBottomLeft;

                        case OdDb.TextVertMode.kTextVertMid:
                            return TextAlignedType.kMiddleLeft;

                        case OdDb.TextVertMode.kTextTop:
                            return TextAlignedType.kTopLeft;
                    }
                    return TextAlignedType.kLeft;

                case OdDb.TextHorzMode.kTextCenter:
                    switch (verMode)
                    {
                        case OdDb.TextVertMode.kTextBottom:
                            return TextAlignedType.kBottomCenter;

                        case OdDb.TextVertMode.kTextVertMid:
                            return TextAlignedType.kMiddleCenter;
                    }
                    // Top is checked by this ternary rather than by a case; every vertical mode
                    // except bottom, middle and top ends here as kCenter.
                    return ((verMode != OdDb.TextVertMode.kTextTop) ? TextAlignedType.kCenter : TextAlignedType.kTopCenter);

                case OdDb.TextHorzMode.kTextRight:
                    switch (verMode)
                    {
                        case OdDb.TextVertMode.kTextBottom:
                            return TextAlignedType.kBottomRight;

                        case OdDb.TextVertMode.kTextVertMid:
                            return TextAlignedType.kMiddleRight;
                    }
                    return ((verMode != OdDb.TextVertMode.kTextTop) ? TextAlignedType.kRight : TextAlignedType.kTopRight);

                case OdDb.TextHorzMode.kTextAlign:
                    return TextAlignedType.kAligned;

                case OdDb.TextHorzMode.kTextMid:
                    return TextAlignedType.kMiddle;

                case OdDb.TextHorzMode.kTextFit:
                    return TextAlignedType.kFit;
            }
            return TextAlignedType.kLeft;
        }
    }
}
