/*
 * Supplies property-grid display names by resource key: the constructor looks the key up in the
 * project resources and falls back to the key itself when no non-empty text is found.
 */
using System;
using System.ComponentModel;
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
	/// <summary>
	/// Display name attribute that looks up its text in the resources.
	/// </summary>
	internal class PropertyDisplayName : DisplayNameAttribute
	{
		public PropertyDisplayName(  string strLocalized ) 
		{
			// Any failure during the lookup is swallowed, which leaves the display name as it was
			// before.
			try
			{
				string strLocalizedResult = Resource.ResourceManager.GetString(strLocalized);
                if (strLocalizedResult != null && "" != strLocalizedResult)
                {
                    DisplayNameValue = strLocalizedResult;
                }
                else if ("" == DisplayNameValue)
                {
                    DisplayNameValue = strLocalized;
                }
			}
			catch (Exception)
			{
			}
		}
	}
}
