using System;
using Cyvovo.Core;

namespace	Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Task Serializer for Root Project Documents type
	/// </summary>
	public class ProjectDocumentRootTaskSerializer : ProjectDocumentTaskSerializerBase
	{
		#region Task type definitions
		/// <summary>
		/// Tag for Root Project Document tasks.
		/// </summary>
		public const string		TAG	= "ProjectDocumentRoot";

		/// <summary>
		/// Never assigned in the code shown; the root type has no document file property.
		/// </summary>
		private static	TaskPropertyDefinition	m_DocumentFilePropertyDefinition;
		#endregion

		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProjectDocumentRootTaskSerializer() : base(SetupDefinition())
		{
		}
		#endregion

		#region TaskSerializerBase
		/// <summary>
		/// Not used.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			// The definition is built in SetupDefinition, so reaching this override is an error.
			throw new InvalidOperationException("InitializeDefinition should not be called on ProjectDocumentRootTaskSerializer");
		}

		/// <summary>
		/// Static because it runs inside the base constructor call, before this instance is
		/// initialised.
		/// </summary>
		private static TaskTypeDefinition SetupDefinition()
		{
			TaskTypeDefinition			definition			=
                ProjectDocumentTaskSerializerBase.CreateTaskTypeDefinition(	TAG,
                        QuadriStrings.ProjectDocumentRootTaskSerializer_NAME,
                        QuadriStrings.ProjectDocumentRootTaskSerializer_DESCRIPTION,
                        Images.TaskType_ProjectDocumentRoot_16);
			return definition;
		}
		#endregion
	}
}
