/*
 * Base for one text-import step: each subclass rewrites a FileContent in Execute, gives a display
 * Name and copies itself with Clone. The static Create methods build an instance by reflection
 * from a type name or a Type. A command also tracks the one FormatScript it belongs to and raises
 * Changed when a subclass reports that a setting changed.
 */
using System;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public abstract class FormatCommandBase
	{
		public abstract void Execute(FileContent content);

		public abstract String Name { get; }

		public abstract FormatCommandBase Clone();

		public static FormatCommandBase Create(string classID)
		{
			// The lookup does not throw on an unknown name and ignores case, so a name that
			// resolves to no type makes Create return null.
			Type type = Type.GetType(classID, false, true);
			if (null != type)
			{
				// Calls the public parameterless constructor; a type that is not a
				// FormatCommandBase gives null through the "as" cast.
				return type.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null) as FormatCommandBase;
			}
			return null;
		}

		public static FormatCommandBase Create(Type type)
		{
			if (null != type)
			{
				return type.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null) as FormatCommandBase;
			}
			return null;
		}

		public event EventHandler Changed;

		protected void NotifyChanged()
		{
			if (null != Changed)
			{
				Changed(this, new EventArgs());
			}
		}

		#region Public Members

		public override String ToString()
		{
			return Name;
		}

		public FormatScript Script
		{
			get 
			{ 
				return m_Script; 
			}
			internal set
			{
				// A command may belong to one script only: setting null passes, reassigning the
				// same script passes, and a different script while one is set throws.
				if (null != m_Script)
				{
					if (null != value)
					{
						if ((object)value != (object)m_Script)
						{
							throw new ArgumentException("Command is already a part of a script!");
						}
					}
				}
				m_Script = value;
			}
		}

		#endregion

		#region Private Members
		
		private FormatScript m_Script;
		#endregion
	}
}
