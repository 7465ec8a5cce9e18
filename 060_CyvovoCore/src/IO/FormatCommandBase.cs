/*
 * Base for formatting commands that each change a FileContent in place through Execute. Subclasses
 * supply a display Name and a Clone, and raise Changed through NotifyChanged when a setting
 * changes. Only code in this assembly can attach a command to a FormatScript.
 */
using System;
using System.Reflection;

namespace Cyvovo.Core.IO
{
	public abstract class FormatCommandBase
	{
		public abstract void Execute(FileContent content);

		public abstract string Name
		{
			get;
		}

		public FormatScript Script
		{
			get
			{
				return m_Script;
			}
			internal set
			{
				if (value != m_Script)
				{
					m_Script = value;
				}
			}
		}

		public event EventHandler	Changed;
		protected void NotifyChanged()
		{
			if (Changed != null)
			{
				Changed(this, new EventArgs());
			}
		}

		public static FormatCommandBase Create(string classID)
		{
			// The type name is matched case-insensitively, and an unknown name gives null instead
			// of an exception. A type that is not a FormatCommandBase also yields null through the
			// as cast.
			Type type = Type.GetType(classID, false, true);
			if (null != type)
			{
				return type.InvokeMember(null, BindingFlags.CreateInstance, null, null, null) as FormatCommandBase;
			}

			return null;
		}

		public static FormatCommandBase Create(Type type)
		{
			if (null != type)
			{
				return type.InvokeMember(null, BindingFlags.CreateInstance, null, null, null) as FormatCommandBase;
			}

			return null;
		}

		public override string ToString()
		{
			return Name;
		}

		FormatScript		m_Script = null;
		public abstract FormatCommandBase Clone();
	}
}
