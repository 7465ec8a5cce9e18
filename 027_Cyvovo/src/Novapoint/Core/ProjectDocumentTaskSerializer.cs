using System;
using Cyvovo.Core;
using System.Windows.Forms;

namespace	Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Task type for a single project document that carries one attachment property holding the
	/// document file.
	/// </summary>
	public class ProjectDocumentTaskSerializer : TaskSerializerBase
	{
		#region Task type definitions
		/// <summary>
		/// Tag for Project Document tasks.
		/// </summary>
		public const string		TAG	= "ProjectDocument";

		/// <summary>
		/// Name of the property that is associated with document file attachment
		/// </summary>
		public const string		PROPERTY_NAME_DOCUMENT_FILE	= "DocumentFile";

		/// <summary>
		/// Static and reassigned by every constructor call, so all instances share the definition
		/// created most recently.
		/// </summary>
		private static	TaskPropertyDefinition	m_DocumentFilePropertyDefinition;
		#endregion

		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProjectDocumentTaskSerializer()
			: base(SetupDefinition())
		{
		}
		#endregion

		#region Task properties
		/// <summary>
		/// Gets the document file that is associated with the task.
		/// </summary>
		public string DocumentFile
		{
			get
			{
				// The property is an attachment, so the getter returns the full path of the stored
				// file.
				return GetFullPathOfAttachment(m_DocumentFilePropertyDefinition);
			}
			set
			{
				ApplyAttachment(value, m_DocumentFilePropertyDefinition, TypeOfAttachment.Normal);
			}
		}
		#endregion

		#region TaskSerializerBase
		/// <summary>
		/// Not used.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			// The definition is supplied to the base constructor, so this override must never be
			// reached.
			throw new InvalidOperationException("InitializeDefinition should not be called on ProjectDocumentTaskSerializer");
		}


		/// <summary>
		/// Sets up the document file property definition and the task type definition.
		/// </summary>
		private static TaskTypeDefinition SetupDefinition()
		{
			string	propertyID						= "ProjectDocumentFile";
			// The same property ID is passed for two of the constructor arguments.
			m_DocumentFilePropertyDefinition		= new TaskPropertyDefinition("PROJECTDOCUMENTFILE", propertyID, propertyID, TaskPropertyType.Attachment);

			TaskPropertyDefinition[]	propertyDefinitions	= new TaskPropertyDefinition[]{
				m_DocumentFilePropertyDefinition,
			};

			// The name and description come from resources and follow the current culture at the
			// time of construction.
			TaskTypeDefinition			definition			= new TaskTypeDefinition(	TAG,
																						QuadriStrings.ProjectDocumentTaskSerializer_NAME,
																						QuadriStrings.ProjectDocumentTaskSerializer_DESCRIPTION,
																						Images.TaskType_ProjectDocument_16,
																						propertyDefinitions);
			return definition;
		}
		#endregion
	}
}
