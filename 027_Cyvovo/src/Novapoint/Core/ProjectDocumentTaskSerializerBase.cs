using System;
using Cyvovo.Core;
using System.Drawing;
using System.Windows.Forms;

namespace	Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Shared base for document container task types, whose definition is built through
	/// CreateTaskTypeDefinition.
	/// </summary>
	public abstract class ProjectDocumentTaskSerializerBase : TaskSerializerBase
	{
		private static	TaskPropertyDefinition	m_DocumentFilePropertyDefinition;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProjectDocumentTaskSerializerBase(TaskTypeDefinition ttd)
			: base(ttd)
		{
		}

		/// <summary>
		/// Not used.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			// Derived classes pass a finished definition to the constructor, so this override must
			// never be called.
			throw new InvalidOperationException("InitializeDefinition should not be called on ProjectDocumentTaskSerializerBase");
		}

		/// <summary>
		/// Creates a task type definition that allows project documents and project document sets as children.
		/// </summary>
		protected static TaskTypeDefinition CreateTaskTypeDefinition(	string tag,
																		string name,
																		string description,
																		Image icon)
		{
			// Only allow Project Documents to be placed under project documents
			ChildPermissionRule[]	childPermissions	= new ChildPermissionRule[]{
				new ChildPermissionRule(ProjectDocumentTaskSerializer.TAG, ChildPermission.All),
				new ChildPermissionRule(ProjectDocumentSetTaskSerializer.TAG, ChildPermission.All)
			};

			// Child types are limited to documents and document sets, which is why a root cannot
			// be nested under another task.
			TaskTypeDefinition			definition			= new TaskTypeDefinition(	tag,
																						name,
																						description,
																						icon,
																						null,
																						childPermissions,  // Child permissions.
																						false,
																						new Version(1,0));
			return definition;
		}
	}
}
