/*
 * Decides which dialog edits the format string of an attribute conversion and opens it.
 * ConversionType maps the source and destination attribute types to a ConversionFormat. ShowFormat
 * then picks a dialog from that result. Undefined opens the GUID format dialog, but only when both
 * sides are object ids or list attributes. String2Bool and Bool2String each open their own dialog,
 * and every other defined case opens the general FormatForm. On every path the incoming format is
 * returned unchanged unless the dialog closes with OK.
 */
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
	/// <summary>
	/// This class makes a call to the right Form (Attribut converting)
	/// </summary>
	public class Format
	{
		/// <summary>
		/// List attributes count as "String" here: a list source gives String2X, and a list
		/// destination gives X2String.
		/// </summary>
		public enum ConversionFormat
		{
			String2Integer,

			Integer2String,

			Integer2Integer,

			String2Double,

			Double2String,

			Double2Double,

			String2Date,

			Date2String,

            String2Bool,

            Bool2String,

			/// <summary>
			/// Covers a missing attribute type on either side and any type pair with no mapping.
			/// </summary>
			Undefined
		}

		public static string ShowFormat(string format, ConversionSet.F2FRow f2F, FeatureCatalog.AttributeTypesRow sourceAttributeType, QuadriModel srcModel,
										FeatureCatalog.AttributeTypesRow destinationAttributeType, DestinationValueType sourceValueType = DestinationValueType.Attribute, DestinationValueType destinationValueType = DestinationValueType.Attribute)
		{
			// If either attribute type is null, the result is Undefined.
			var convFormat = ConversionType(sourceAttributeType, destinationAttributeType);

			if (convFormat == ConversionFormat.Undefined)
			{
				// Example: a list source with a list destination gives Undefined from
				// ConversionType, so the GUID dialog opens. An ObjectId side also qualifies even
				// when it has no attribute type.
				if ((sourceValueType == DestinationValueType.ObjectId ||
				     (sourceAttributeType != null && sourceAttributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.list)) &&
				    (destinationValueType == DestinationValueType.ObjectId ||
				     (destinationAttributeType != null && destinationAttributeType.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.list)))
				{
					var frm = new GUIDFormatForm(sourceValueType, destinationValueType, format);
					// If the dialog is cancelled, format keeps the value passed in.
					if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						format = frm.Format;
				}
			}
			else
			{
				switch (convFormat)
				{
				   case ConversionFormat.String2Bool:
					{
					    var frm = new FormatStringToBool(format);
					    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					       format = frm.Format;
  					    break;   
					}
				   case ConversionFormat.Bool2String:
					{
                        var frm = new FormatBoolToString(format);
					    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					       format = frm.Format;
					    break;
					}
				   // This branch handles the numeric, date and string conversions. On OK,
				   // SelectedFormat is returned at once; on cancel, the original format is
				   // returned.
				   default:
					{
						FormatForm frm = new FormatForm(format, sourceAttributeType, destinationAttributeType);
						if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
							return frm.SelectedFormat;
						break;
					}
			   }
			}

			return format;
		}

		/// <summary>
		/// Returns the conversion format.
		/// </summary>
		/// <param name="sourceAttribute"> The source atttribute type </param>
		/// <param name="destinationAttribute"> The destination atttribute type </param>
		/// <returns></returns>
		public static ConversionFormat ConversionType(FeatureCatalog.AttributeTypesRow sourceAttribute, FeatureCatalog.AttributeTypesRow destinationAttribute)
		{
			// Without both attribute types, no conversion can be chosen.
			if (sourceAttribute == null || destinationAttribute == null)
				return ConversionFormat.Undefined;

			// A list or name/value-list source is read as a string. Only int, double, date and
			// boolean destinations have a mapping: list to double gives String2Double, and list to
			// list falls through to Undefined.
			if (sourceAttribute.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.list ||
				sourceAttribute.IsAttributeNameValueList)
			{
				switch (destinationAttribute.AttributeTypeEnum)
				{
					case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.@int:
						return ConversionFormat.String2Integer;
					case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.@double:
						return ConversionFormat.String2Double;
					case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.date:
						return ConversionFormat.String2Date;
				    case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.boolean:
                        return ConversionFormat.String2Bool;
				}
			}
			else
			{
				// For other sources, int and double map to their own type or to list, while date
				// and boolean map only to list. For example, int to double gives Undefined.
				switch (sourceAttribute.AttributeTypeEnum)
				{
					case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.@int:
						switch (destinationAttribute.AttributeTypeEnum)
						{
							case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.@int:
								return ConversionFormat.Integer2Integer;
							case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.list:
								return ConversionFormat.Integer2String;
						}
						// Any other destination breaks out and ends as Undefined.
						break;
					case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.@double:
						switch (destinationAttribute.AttributeTypeEnum)
						{
							case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.@double:
								return ConversionFormat.Double2Double;
							case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.list:
								return ConversionFormat.Double2String;
						}
						break;
					case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.date:
						if (destinationAttribute.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.list)
							return ConversionFormat.Date2String;
						break;
				    case FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.boolean:
						if (destinationAttribute.AttributeTypeEnum == FeatureCatalog.AttributeTypesRow.AttributeTypesEnum.list)	
							return ConversionFormat.Bool2String;	
						break;
				}
			}

			// Reached by every type pair not matched above.
			return ConversionFormat.Undefined;
		}


	}
}
