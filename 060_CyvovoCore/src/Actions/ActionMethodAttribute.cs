/*
 * Marks a method with default display text, tooltip text and the name of another method, each
 * constructor chaining to the three-argument one and filling omitted values with string.Empty.
 */
using System;

namespace Cyvovo.Core.Actions
{
	/// <summary>
	/// A method can carry this attribute at most once.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public sealed class ActionMethodAttribute : Attribute
	{
		public ActionMethodAttribute(string defaultText, string defaultToolTipText, string allowedToRunMethodName)
		{
			this.DefaultText = defaultText;
			this.DefaultToolTipText = defaultToolTipText;
			this.AllowedToRunMethodName = allowedToRunMethodName;
		}

		public ActionMethodAttribute(string defaultText, string defaultToolTipText) :
			this(defaultText, defaultToolTipText, string.Empty)
		{
		}

		public ActionMethodAttribute(string defaultText) :
			this(defaultText, string.Empty, string.Empty)
		{
		}

		public ActionMethodAttribute() :
			this(string.Empty, string.Empty, string.Empty)
		{
		}

		public string DefaultText { get; set; }

		public string DefaultToolTipText { get; set; }
		 
		/// <summary>
		/// Holds only a name, so renaming that method leaves this string unchanged; empty when no
		/// name was passed.
		/// </summary>
		public string AllowedToRunMethodName { get; set; } // Method name (in string format)
	}
}
