using System;

namespace Cyvovo.Core.Actions
{
	/// <summary>
	/// Parameter class
	/// </summary>
	public class ActionParameter
	{
		/// <summary>
		/// A null type is rejected; the value is converted to the type at once, so an unconvertible
		/// value throws from the constructor.
		/// </summary>
		public ActionParameter(Type type, object value) 
		{
			if(null != type) 
			{
				m_Type = type;
				SetValue(value);
			}
			else
			{
				throw new ArgumentNullException("type");
			}
		}

		public ActionParameter(Type type) : this(type, null)
		{ }

		public ActionParameter() : this(typeof(string), string.Empty)
		{ }

		public System.Type Type 
		{ 
			get { return m_Type; }
			
			set 
			{ 
				if(null != value) 
				{
					// Changing the type converts the current value; if that fails the value
					// becomes null instead of throwing.
					if(value != m_Type)
					{
						m_Type = value; 

						// convert to new value or set to null
						try
						{
							this.SetValue(m_Value);
						}
						catch(Exception)
						{
							m_Value = null;
						}
					}
				}
				else
				{
					throw new ArgumentNullException("Type");
				}
			}
		}

		private object m_Value;
		private Type m_Type = typeof(string);
		
		public object Value
		{
			get { return m_Value; }
			set { this.SetValue(value); }
		}

		/// <summary>
		/// Sets value without changing type.
		/// If value is string, return SetValue(string)
		/// </summary>
		/// <param name="value">New value</param>
		public void SetValue(object value)
		{
			if(value != null) 
			{
				// Strings go through the string overload so an enum name or numeric text is
				// parsed, not cast.
				if(value is string) 
				{
					this.SetValue((string)value);
				}
				else
				{
					if(m_Type.IsInstanceOfType(value))
						m_Value = value;
					else if(m_Type.IsEnum && typeof(string) == value.GetType() && Enum.IsDefined(m_Type, value))
						// handle case when parameter is <enum>, but value is string that must be converted to <enum>
						m_Value = Enum.Parse(m_Type, value.ToString(), true);
					else
						m_Value = Convert.ChangeType(value, m_Type);
				}
			}
			else
			{
				m_Value = null;
			}
		}

		/// <summary>
		/// Sets value. Tries to convert value to correct type
		/// </summary>
		/// <param name="value">New value</param>
		/// <exception cref="FormatException">the type of value does not implement the System.IConvertible interface or the given value is invalid.</exception>
		/// <exception cref="System.InvalidCastException">The type does not implement System.IConvertible.</exception>
		public void SetValue(string value)
		{
			if(value != null) 
			{
				if(m_Type == typeof(string)) 
				{
					m_Value = value;
				}
				else
				{
					// Enum.IsDefined is case sensitive while Parse ignores case, so "red" for a
					// defined "Red" goes to Convert.ChangeType and throws.
					if(m_Type.IsEnum && Enum.IsDefined(m_Type, value))
						m_Value = Enum.Parse(m_Type, value.ToString(), true);
					else
						m_Value = Convert.ChangeType(value, m_Type);
				}
			}
			else
			{
				m_Value = null;
			}
		}

		/// <summary>
		/// Returns string representation of parameter according to this format: [{m_Type, m_Value.ToString()}]
		/// </summary>
		/// <returns>String representation of parameter</returns>
		public override string ToString()
		{
			return string.Format("[{0}, {1}]", m_Type.Name, m_Value?.ToString());
		}

	}
}
