/*
 * Translates value type codes between the native nvdb.ValueType enum and the managed
 * QuadriValueTypes enum. The two static methods mirror each other: each maps every listed member
 * to the member of the same name in the other enum, so a round trip through both returns the
 * starting value for any listed type. Any value not listed in a switch, such as an undefined
 * integer cast to the enum, maps to VALUE_NULL_T instead of throwing.
 */
using nvdb;
using System;
using System.Linq;

namespace Cyvovo.Novapoint.Core
{
  #region QuadriValueTypesHelper

  /// <summary>
  /// Stateless holder; both conversions are static and need no instance or setup.
  /// </summary>
  public class QuadriValueTypesHelper
  {
    /// <summary>
    ///  Mapping from nvdb.ValueType to QuadriValueTypes
    /// </summary>
    public static QuadriValueTypes ToQuadriValueTypes(nvdb.ValueType vt)
    {
      // Matches members by name, not by numeric value, so the mapping holds even if the two enums
      // number their members differently.
      switch (vt)
      {
        // VALUE_NULL_T maps to itself, so a null result cannot tell an explicit null type from an
        // unrecognized one.
        case nvdb.ValueType.VALUE_NULL_T: return QuadriValueTypes.VALUE_NULL_T;
        case nvdb.ValueType.VALUE_INT_T: return QuadriValueTypes.VALUE_INT_T;
        case nvdb.ValueType.VALUE_WSTRING_T: return QuadriValueTypes.VALUE_WSTRING_T;
        case nvdb.ValueType.VALUE_STRING_T: return QuadriValueTypes.VALUE_STRING_T;
        case nvdb.ValueType.VALUE_CHAR_T: return QuadriValueTypes.VALUE_CHAR_T;
        case nvdb.ValueType.VALUE_BOOL_T: return QuadriValueTypes.VALUE_BOOL_T;
        case nvdb.ValueType.VALUE_DOUBLE_T: return QuadriValueTypes.VALUE_DOUBLE_T;
        // The date and time kinds each keep their own member; for example, VALUE_SHORTDATE_T never
        // collapses into VALUE_DATE_T.
        case nvdb.ValueType.VALUE_TIME_T: return QuadriValueTypes.VALUE_TIME_T;
        case nvdb.ValueType.VALUE_DATE_T: return QuadriValueTypes.VALUE_DATE_T;
        case nvdb.ValueType.VALUE_SHORTDATE_T: return QuadriValueTypes.VALUE_SHORTDATE_T;
        case nvdb.ValueType.VALUE_POINT_T: return QuadriValueTypes.VALUE_POINT_T;
        case nvdb.ValueType.VALUE_ARC_T: return QuadriValueTypes.VALUE_ARC_T;
        case nvdb.ValueType.VALUE_ENUM_T: return QuadriValueTypes.VALUE_ENUM_T;
        case nvdb.ValueType.VALUE_QUALITY_T: return QuadriValueTypes.VALUE_QUALITY_T;
        case nvdb.ValueType.VALUE_IDMAPLONG_T: return QuadriValueTypes.VALUE_IDMAPLONG_T;
        case nvdb.ValueType.VALUE_GEOMETRYCLASSCODE_T: return QuadriValueTypes.VALUE_GEOMETRYCLASSCODE_T;
        case nvdb.ValueType.VALUE_MEDIUM_T: return QuadriValueTypes.VALUE_MEDIUM_T;
        case nvdb.ValueType.VALUE_GEOMETRYOBJECTCODE_T: return QuadriValueTypes.VALUE_GEOMETRYOBJECTCODE_T;
        case nvdb.ValueType.VALUE_MUNICIPALITY_T: return QuadriValueTypes.VALUE_MUNICIPALITY_T;
        case nvdb.ValueType.VALUE_VERIFIEDDATE_T: return QuadriValueTypes.VALUE_VERIFIEDDATE_T;
        case nvdb.ValueType.VALUE_UPDATEDDATE_T: return QuadriValueTypes.VALUE_UPDATEDDATE_T;
        case nvdb.ValueType.VALUE_HEIGHTREF_T: return QuadriValueTypes.VALUE_HEIGHTREF_T;
        case nvdb.ValueType.VALUE_PROCESSHISTORY_T: return QuadriValueTypes.VALUE_PROCESSHISTORY_T;
        case nvdb.ValueType.VALUE_TEXTLOCATION_T: return QuadriValueTypes.VALUE_TEXTLOCATION_T;
        case nvdb.ValueType.VALUE_GEOMETRYNAME_T: return QuadriValueTypes.VALUE_GEOMETRYNAME_T;
        case nvdb.ValueType.VALUE_LOCATIONVERIFIED_T: return QuadriValueTypes.VALUE_LOCATIONVERIFIED_T;
        case nvdb.ValueType.VALUE_DIGITIZATIONSCALE_T: return QuadriValueTypes.VALUE_DIGITIZATIONSCALE_T;
        case nvdb.ValueType.VALUE_DATETIME_T: return QuadriValueTypes.VALUE_DATETIME_T;
        case nvdb.ValueType.VALUE_ASYMETRICHEIGHTACCURACY_T: return QuadriValueTypes.VALUE_ASYMETRICHEIGHTACCURACY_T;
        case nvdb.ValueType.VALUE_FIRSTCAPTUREDATE_T: return QuadriValueTypes.VALUE_FIRSTCAPTUREDATE_T;
        // A member added to nvdb.ValueType needs a case here and in ToNVDBValueType, or it
        // silently becomes VALUE_NULL_T.
        case nvdb.ValueType.VALUE_REFERENCEGEOMETRY_T: return QuadriValueTypes.VALUE_REFERENCEGEOMETRY_T;


        // Unlisted values leave the switch and fall through to the null type below; for example,
        // (nvdb.ValueType)999 returns QuadriValueTypes.VALUE_NULL_T.
        default:
          break;
      }

      // Reached only through the default branch, since every listed case returns directly.
      return QuadriValueTypes.VALUE_NULL_T;
    }

    /// <summary>
    ///  Mapping from QuadriValueTypes to nvdb.ValueType
    /// </summary>
    public static nvdb.ValueType ToNVDBValueType(QuadriValueTypes vt)
    {
      // Inverse of ToQuadriValueTypes with the same case list; for example,
      // QuadriValueTypes.VALUE_POINT_T returns nvdb.ValueType.VALUE_POINT_T, which
      // ToQuadriValueTypes turns back into VALUE_POINT_T.
      switch (vt)
      {
        // As in the other direction, the null type and any unknown input give the same result.
        case QuadriValueTypes.VALUE_NULL_T: return nvdb.ValueType.VALUE_NULL_T;
        case QuadriValueTypes.VALUE_INT_T: return nvdb.ValueType.VALUE_INT_T;
        case QuadriValueTypes.VALUE_WSTRING_T: return nvdb.ValueType.VALUE_WSTRING_T;
        case QuadriValueTypes.VALUE_STRING_T: return nvdb.ValueType.VALUE_STRING_T;
        case QuadriValueTypes.VALUE_CHAR_T: return nvdb.ValueType.VALUE_CHAR_T;
        case QuadriValueTypes.VALUE_BOOL_T: return nvdb.ValueType.VALUE_BOOL_T;
        case QuadriValueTypes.VALUE_DOUBLE_T: return nvdb.ValueType.VALUE_DOUBLE_T;
        case QuadriValueTypes.VALUE_TIME_T: return nvdb.ValueType.VALUE_TIME_T;
        case QuadriValueTypes.VALUE_DATE_T: return nvdb.ValueType.VALUE_DATE_T;
        case QuadriValueTypes.VALUE_SHORTDATE_T: return nvdb.ValueType.VALUE_SHORTDATE_T;
        case QuadriValueTypes.VALUE_POINT_T: return nvdb.ValueType.VALUE_POINT_T;
        case QuadriValueTypes.VALUE_ARC_T: return nvdb.ValueType.VALUE_ARC_T;
        case QuadriValueTypes.VALUE_ENUM_T: return nvdb.ValueType.VALUE_ENUM_T;
        case QuadriValueTypes.VALUE_QUALITY_T: return nvdb.ValueType.VALUE_QUALITY_T;
        case QuadriValueTypes.VALUE_IDMAPLONG_T: return nvdb.ValueType.VALUE_IDMAPLONG_T;
        case QuadriValueTypes.VALUE_GEOMETRYCLASSCODE_T: return nvdb.ValueType.VALUE_GEOMETRYCLASSCODE_T;
        case QuadriValueTypes.VALUE_MEDIUM_T: return nvdb.ValueType.VALUE_MEDIUM_T;
        case QuadriValueTypes.VALUE_GEOMETRYOBJECTCODE_T: return nvdb.ValueType.VALUE_GEOMETRYOBJECTCODE_T;
        case QuadriValueTypes.VALUE_MUNICIPALITY_T: return nvdb.ValueType.VALUE_MUNICIPALITY_T;
        case QuadriValueTypes.VALUE_VERIFIEDDATE_T: return nvdb.ValueType.VALUE_VERIFIEDDATE_T;
        case QuadriValueTypes.VALUE_UPDATEDDATE_T: return nvdb.ValueType.VALUE_UPDATEDDATE_T;
        case QuadriValueTypes.VALUE_HEIGHTREF_T: return nvdb.ValueType.VALUE_HEIGHTREF_T;
        case QuadriValueTypes.VALUE_PROCESSHISTORY_T: return nvdb.ValueType.VALUE_PROCESSHISTORY_T;
        case QuadriValueTypes.VALUE_TEXTLOCATION_T: return nvdb.ValueType.VALUE_TEXTLOCATION_T;
        case QuadriValueTypes.VALUE_GEOMETRYNAME_T: return nvdb.ValueType.VALUE_GEOMETRYNAME_T;
        case QuadriValueTypes.VALUE_LOCATIONVERIFIED_T: return nvdb.ValueType.VALUE_LOCATIONVERIFIED_T;
        case QuadriValueTypes.VALUE_DIGITIZATIONSCALE_T: return nvdb.ValueType.VALUE_DIGITIZATIONSCALE_T;
        case QuadriValueTypes.VALUE_DATETIME_T: return nvdb.ValueType.VALUE_DATETIME_T;
        case QuadriValueTypes.VALUE_ASYMETRICHEIGHTACCURACY_T: return nvdb.ValueType.VALUE_ASYMETRICHEIGHTACCURACY_T;
        case QuadriValueTypes.VALUE_FIRSTCAPTUREDATE_T: return nvdb.ValueType.VALUE_FIRSTCAPTUREDATE_T;
        // Keep this list in step with ToQuadriValueTypes so both directions cover the same
        // members.
        case QuadriValueTypes.VALUE_REFERENCEGEOMETRY_T: return nvdb.ValueType.VALUE_REFERENCEGEOMETRY_T;


        // Unknown managed values are not reported; they end up as the native null type.
        default:
          break;
      }

      // Callers that must reject unknown types have to check the input themselves, since the
      // result alone looks like a valid null type.
      return nvdb.ValueType.VALUE_NULL_T;
    }
  }
  #endregion
}
