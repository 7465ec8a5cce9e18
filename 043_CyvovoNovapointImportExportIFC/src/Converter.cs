/*
 * Parses text to a double with a fallback: commas become dots, then invariant float parsing is
 * tried, so "3,25" gives 3.25, while blank or unparseable text gives defVal.
 */
using System;
using System.Globalization;


namespace Cyvovo.Novapoint.ImportExport.IFC
{
	static class Converter
	{
		static CultureInfo invarial = CultureInfo.InvariantCulture;

		public static double ToDouble(string str, double defVal)
		{
			if (string.IsNullOrWhiteSpace(str))
				return defVal;

			//handle designation are seperated

			str = str.Replace(',', '.');

			double value;
			if (double.TryParse(str, NumberStyles.Float, invarial, out value))
				return value;
			else
				return defVal;
		}
		
	}
}
