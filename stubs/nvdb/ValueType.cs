// Stand-in for the native model engine (nvdb): ValueType, written from what our callers use.

namespace nvdb
{
    /// <summary>The type of an attribute value.</summary>
    public enum ValueType
    {
        VALUE_NULL_T,
        VALUE_BOOL_T,
        VALUE_CHAR_T,
        VALUE_INT_T,
        VALUE_DOUBLE_T,
        VALUE_STRING_T,
        VALUE_WSTRING_T,
        VALUE_ENUM_T,
        VALUE_DATE_T,
        VALUE_SHORTDATE_T,
        VALUE_TIME_T,
        VALUE_DATETIME_T,
        VALUE_POINT_T,
        VALUE_ARC_T,
        VALUE_IDMAPLONG_T,
        VALUE_QUALITY_T,
        VALUE_MEDIUM_T,
        VALUE_HEIGHTREF_T,
        VALUE_MUNICIPALITY_T,
        VALUE_GEOMETRYNAME_T,
        VALUE_GEOMETRYCLASSCODE_T,
        VALUE_GEOMETRYOBJECTCODE_T,
        VALUE_DIGITIZATIONSCALE_T,
        VALUE_FIRSTCAPTUREDATE_T,
        VALUE_UPDATEDDATE_T,
        VALUE_VERIFIEDDATE_T,
        VALUE_LOCATIONVERIFIED_T,
        VALUE_PROCESSHISTORY_T,
        VALUE_REFERENCEGEOMETRY_T,
        VALUE_TEXTLOCATION_T,
        VALUE_ASYMETRICHEIGHTACCURACY_T,
        VALUE_BLOB_T,
    }
}
