/*
 * Holds an enumeration value that is a DateTime, shown as a short date. ToString(true) gives "date
 * [short]" and ToString(false) gives "short [date]", but only when ShortValueUsable.
 */
using System;

namespace Cyvovo.Novapoint.Core
{
	public class QuadriEnumDateValue : QuadriEnumValue
	{
	    private	DateTime	m_Value;
	    public DateTime Value
	    {
	        get
	        {
	            return m_Value;
	        }
	    }

	    public override object GetValue()
	    {
			return m_Value;
	    }

	    public override string ToString(bool valueFirst)
	    {
		    return ShortValueUsable	?	string.Format((valueFirst ? "{0} [{1}]" : "{1} [{0}]"), ToString(), this.GetShortValue())
									:	ToString();
	    }

	    public override string ToString()
	    {
			return m_Value.ToShortDateString();
	    }
	}
}
