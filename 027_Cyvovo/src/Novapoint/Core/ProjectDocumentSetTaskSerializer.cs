/*
 * Defines the serializer for the project document set task type. Its definition is built by
 * SetupDefinition and handed to the base constructor. Because it comes from the shared base
 * helper, sets accept project documents and other sets as children, and they get their name,
 * description and icon from the resource accessors.
 */
using System;
using Cyvovo.Core;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core
{
	public class ProjectDocumentSetTaskSerializer : ProjectDocumentTaskSerializerBase
	{
		#region Task type definitions
		/// <summary>
		/// Tag for Project Document Set tasks.
		/// </summary>
		public const string		TAG	= "ProjectDocumentSet";

		#endregion

		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProjectDocumentSetTaskSerializer()
			: base(SetupDefinition())
		{
		}
		#endregion

		#region TaskSerializerBase
		/// <summary>
		/// This is static because it runs inside the constructor's base(...) call, before the
		/// instance exists.
		/// </summary>
		protected static TaskTypeDefinition SetupDefinition()
		{
			TaskTypeDefinition			definition			=
				ProjectDocumentTaskSerializerBase.CreateTaskTypeDefinition(	TAG,
						                                                    QuadriStrings.ProjectDocumentSetTaskSerializer_NAME,
						                                                    QuadriStrings.ProjectDocumentSetTaskSerializer_DESCRIPTION,
						                                                    Images.TaskType_ProjectDocumentSet_16);
			return definition;
		}

		/// <summary>
		/// Not used.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			// The definition arrives through the constructor instead, so reaching this override is
			// treated as an error.
			throw new InvalidOperationException("InitializeDefinition should not be called on ProjectDocumentSetTaskSerializer");
		}
		#endregion
	}
}
