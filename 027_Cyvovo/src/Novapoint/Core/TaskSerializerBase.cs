/*
 * Reads and writes the typed properties of one task of a single task type, using
 * TaskPropertyDefinition objects as keys. A serializer is bound to its TaskTypeDefinition at
 * construction. One of the Initialize methods then checks the task's type tag and loads a
 * definition property helper, an execution property helper, or both. Reads go through
 * TaskProperties, which prefers the execution helper, while setters write to each loaded helper so
 * the two stay in step, and most setters call NotifyChange only when the stored value differs.
 * GetPropertyValue and SetPropertyValue dispatch on the datatype to the typed accessors, which
 * encode lists, versions and enums onto string and integer slots, copy attachments into a per-task
 * folder named from the task GUID, and can rebuild predecessor links from queries.
 */
using System;
using Cyvovo.Core.CoordinateOperations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using Cyvovo.Core.Exceptions;
using QuadriBIMClientAPIModel = nvdb;
using log4net;

namespace Cyvovo.Novapoint.Core
{
	public abstract partial class TaskSerializerBase
	{
		#region --- Constructors ---
		/// <summary>
		/// Constructs a new <see cref="TaskSerializerBase"/> object
		/// </summary>
		/// <param name="definition">The task definition that this serializer servers</param>
		/// <param name="modelDirectory">The directory of the model</param>
		/// <exception cref="ArgumentNullException">If <paramref name="definition"/> is null</exception>
		protected TaskSerializerBase( TaskTypeDefinition definition, string modelDirectory )
		{
			// All per-task state starts empty, so IsInitialized is false and the property
			// accessors throw until one of the Initialize methods has been called.
			m_TaskBasePath = null;
			// A non-empty model directory given here takes precedence over the model's own path
			// when GetAttachmentFolderPath builds the attachment folder.
			m_ModelDirectory = modelDirectory;
			m_Definition = definition;
			m_TaskExecProperties = null;
			m_TaskDefinitionProperties = null;
			m_CurrentTaskExec = null;
			m_CurrentTaskDefinition = null;

			// The check runs after the assignments, but a null definition still aborts
			// construction, so no instance exists whose Tag or Initialize methods would
			// dereference a null m_Definition.
			if ( null == definition )
			{
				throw new ArgumentNullException( "definition" );
			}
		}

		/// <summary>
		/// Constructs a new TaskSerializerBase object
		/// </summary>
		/// <param name="definition">The task definition that this serializer servers</param>
		/// <exception cref="System.ArgumentNullException">If definition is null</exception>
		protected TaskSerializerBase( TaskTypeDefinition definition )
		{
			m_TaskBasePath = null;
			// Without a model directory, attachment paths are resolved from the model of the
			// current task definition.
			m_ModelDirectory = null;
			m_Definition = definition;
			m_TaskExecProperties = null;
			m_TaskDefinitionProperties = null;
			m_CurrentTaskExec = null;
			m_CurrentTaskDefinition = null;

			if ( null == definition )
			{
				throw new ArgumentNullException( "definition" );
			}
		}

		/// <summary>
		/// Constructs a new <see cref="TaskSerializerBase"/> object
		/// </summary>
		protected TaskSerializerBase()
		{
			m_TaskBasePath = null;
			m_ModelDirectory = null;
			m_Definition = null;
			m_TaskExecProperties = null;
			m_TaskDefinitionProperties = null;
			m_CurrentTaskExec = null;
			m_CurrentTaskDefinition = null;

			// InitializeDefinition is abstract and is called from the base constructor, so the
			// override runs before the derived constructor body and can rely only on the derived
			// class's field initializers.
			TaskTypeDefinition initedDefinition = InitializeDefinition();
			m_Definition = initedDefinition;
			// A null result is rejected with MissingMethodException, which keeps the rule that
			// m_Definition is never null on a constructed object.
			if ( null == initedDefinition )
			{
				throw new MissingMethodException( "The InitializeDefinition method doesn't return a TaskTypeDefinition object." );
			}
		}
		#endregion

		#region --- Properties ---
		/// <summary>
		/// Gets the task type definition that this serializer is for
		/// </summary>
		public TaskTypeDefinition Definition
		{
			get
			{
				return m_Definition;
			}
		}

		/// <summary>
		/// Gets the tag for the supported Task type
		/// </summary>
		public string Tag
		{
			get
			{
				// Relies on the non-null m_Definition that every constructor guarantees; the
				// Initialize methods compare this tag against the task's type tag.
				return m_Definition.Tag;
			}
		}

		/// <summary>
		/// Gets the GUID of the <see cref="P:CurrentTask"/>
		/// </summary>
		public Guid GUID
		{
			get
			{
				// Throws InvalidOperationException when no task has been loaded through an
				// Initialize method.
				EnsureCurrentTaskDefinitionPresent();
				return m_CurrentTaskDefinition.GUID;
			}
		}

		/// <summary>
		/// Gets or sets the version of the plugin that generated current task execution properties
		/// </summary>
		public Version Version
		{
			get
			{
				// GetVersionProperty parses the string stored under the version property and
				// returns null for missing, blank or unparsable text.
				Version version = GetVersionProperty( TaskTypeDefinition.VersionPropertyDefinition );

				if ( null == version )
				{
					// A missing or unreadable version is reported as 1.0 instead of null, so
					// readers of this property always get a value.
					version = new Version( 1, 0 );
				}
				return version;
			}
			set
			{
				// A null value removes the stored version string, after which the getter reports
				// 1.0 again.
				SetVersionProperty( TaskTypeDefinition.VersionPropertyDefinition, value );
			}
		}

		/// <summary>
		/// Gets a value indicating whether Task Properties are present in this object
		/// </summary>
		public bool IsInitialized
		{
			// The getter's result is marshalled as a one-byte boolean for native callers.
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				// Either helper is enough: a temporary execution loads only the execution helper
				// and a plain definition only the definition helper.
				return null != m_TaskExecProperties || null != m_TaskDefinitionProperties;
			}
		}


		#endregion

		#region --- Methods ---

		/// <summary>
		/// Gets the name of the attachment folder for a task definition
		/// </summary>
		/// <param name="taskDefinition">The task definition for which the name is to be returned</param>
		/// <exception cref="ArgumentNullException">If <paramref name="taskDefinition"/> is null</exception>
		/// <returns>The name of the attachment folder</returns>
		public static string GetAttachmentFolderName( QuadriTaskDefinition taskDefinition )
		{
			if ( null == taskDefinition )
			{
				throw new ArgumentNullException( "taskDefinition" );
			}
			// The "B" format wraps the hyphenated GUID in braces, so the folder name depends only
			// on the task's GUID and does not change if the task is renamed.
			return taskDefinition.GUID.ToString( "B" );
		}

		/// <summary>
		/// Initialize this object with properties from a Task Definition
		/// </summary>
		/// <param name="currentTaskDef">The Task Definition</param>
		/// <exception cref="ArgumentNullException">If currentTaskDef is null</exception>
		/// <exception cref="ArgumentException">If currentTaskDef is for a different task or task version</exception>
		public void Initialize( QuadriTaskDefinition currentTaskDef )
		{
			if ( null == currentTaskDef )
			{
				throw new ArgumentNullException( "currentTaskDef" );
			}

			// The tag comparison ignores case, so a type tag that differs only in letter case is
			// still accepted.
			if ( !String.Equals( m_Definition.Tag, currentTaskDef.TaskTypeTag, StringComparison.OrdinalIgnoreCase ) )
			{
				throw new ArgumentException( string.Format( "The specified task doesn't match the task type definition for this task" +
					" serializer. Expected '{0}' but was '{1}'", m_Definition.Tag, currentTaskDef.TaskTypeTag ), "currentTaskDef" );
			}

			// Clearing first drops any execution, execution helper and template base path left
			// from an earlier task, so none of them leak into the new state.
			Uninitialize();

			// Update member data
			m_CurrentTaskDefinition = currentTaskDef;
			// Only the definition helper is loaded, so reads and writes use the definition's own
			// properties, and NotifyChange notifies the model instead of refreshing an execution.
			m_TaskDefinitionProperties = currentTaskDef.Properties;
		}

		/// <summary>
		/// Initialize this object with properties from a Task Execution
		/// </summary>
		/// <param name="currentTaskExec">The Task Execution</param>
		/// <exception cref="ArgumentNullException">If currentTaskExec is null</exception>
		/// <exception cref="ArgumentException">If currentTaskExec is for a different task or task version</exception>
		public void Initialize( QuadriTaskExecution currentTaskExec )
		{
			if ( null == currentTaskExec )
			{
				throw new ArgumentNullException( "currentTaskExec" );
			}

			// The type tag is taken from the execution's definition, not from the execution
			// itself.
			if ( !String.Equals( m_Definition.Tag, currentTaskExec.Definition.TaskTypeTag, StringComparison.OrdinalIgnoreCase ) )
			{
				throw new ArgumentException( string.Format( "The specified task doesn't match the task performer definition for this task" +
					" serializer. Expected '{0}' but was '{1}'", m_Definition.Tag, currentTaskExec.Definition.TaskTypeTag ), "currentTaskExec" );
			}

			Uninitialize();

			// Update member data
			m_CurrentTaskExec = currentTaskExec;
			// The definition is kept as well, because the GUID, the attachment folder, file name
			// fields and predecessor handling all work on it.
			m_CurrentTaskDefinition = currentTaskExec.Definition;
			m_TaskExecProperties = currentTaskExec.Properties;
			// A non-temporary execution loads both helpers, with reads preferring the execution
			// helper and setters writing to both; for a temporary execution the definition's
			// properties are left untouched.
			m_TaskDefinitionProperties = currentTaskExec.IsTemporary ? null : m_CurrentTaskDefinition.Properties;
		}

		/// <summary>
		/// Initialize this object with properties from a Task Template
		/// </summary>
		/// <param name="currentTaskDef">The Task Definition</param>
		/// <param name="templateBasePath">The base path for the template attachments</param>
		/// <exception cref="ArgumentNullException">If currentTaskDef is null</exception>
		/// <exception cref="ArgumentException">If currentTaskDef is for a different task or task version, or if the template base path doesn't exists</exception>
		public void InitializeWithTemplate( QuadriTaskDefinition currentTaskDef, string templateBasePath )
		{
			if ( null == currentTaskDef )
			{
				throw new ArgumentNullException( "currentTaskDef" );
			}
			if ( null == templateBasePath )
			{
				throw new ArgumentNullException( "templateBasePath" );
			}
			// The template folder must already exist, because GetAttachmentFolderPath returns it
			// unchanged as the attachment folder.
			if ( !Directory.Exists( templateBasePath ) )
			{
				throw new ArgumentException( string.Format( "Directory '{0}' doesn't exists.", templateBasePath ), "templateBasePath" );
			}
			if ( !String.Equals( m_Definition.Tag, currentTaskDef.TaskTypeTag, StringComparison.OrdinalIgnoreCase ) )
			{
				throw new ArgumentException( string.Format( "The specified task doesn't match the task performer definition for this task" +
					" serializer. Expected '{0}' but was '{1}'", m_Definition.Tag, currentTaskDef.TaskTypeTag ), "currentTaskDef" );
			}

			Uninitialize();

			// Update member data
			m_CurrentTaskDefinition = currentTaskDef;
			m_TaskDefinitionProperties = currentTaskDef.Properties;
			// This is set after Uninitialize, which would otherwise clear it. Attachments now
			// resolve into the template folder instead of the task folder beside the model.
			m_TaskBasePath = templateBasePath;
		}

		/// <summary>
		/// Initialize this object with properties from a Temporary Task Execution
		/// </summary>
		/// <param name="temporaryTaskExec">The Temporary Task Execution</param>
		/// <exception cref="ArgumentNullException">If temporaryTaskExec is null</exception>
		/// <exception cref="ArgumentException">If temporaryTaskExec is for a different task or task version</exception>
		public void InitializeTemporary( QuadriTaskExecution temporaryTaskExec )
		{
			if ( null == temporaryTaskExec )
			{
				throw new ArgumentNullException( "temporaryTaskExec" );
			}
			if ( !String.Equals( m_Definition.Tag, temporaryTaskExec.Definition.TaskTypeTag, StringComparison.OrdinalIgnoreCase ) )
			{
				throw new ArgumentException( string.Format( "The specified task doesn't match the task performer definition for this task" +
					" serializer. Expected '{0}' but was '{1}'", m_Definition.Tag, temporaryTaskExec.Definition.TaskTypeTag ), "temporaryTaskExec" );
			}

			Uninitialize();

			// Update member data
			m_CurrentTaskExec = temporaryTaskExec;
			m_CurrentTaskDefinition = temporaryTaskExec.Definition;
			m_TaskExecProperties = temporaryTaskExec.Properties;
			// With no definition helper, writes reach only the execution's properties, and
			// SetSelection skips rebuilding predecessors.
			m_TaskDefinitionProperties = null;
		}

		/// <summary>
		/// Initialize for normal execution, i.e. if a task execution is present use that
		/// otherwise use the task definition
		/// </summary>
		/// <param name="currentTaskDef">The task definition</param>
		/// <exception cref="ArgumentNullException">If currentTaskDef is null</exception>
		/// <exception cref="ArgumentException">If the task execution/task definitions doesn't belong to the task type</exception>
		public void InitializeNormal( QuadriTaskDefinition currentTaskDef )
		{
			if ( null == currentTaskDef )
			{
				throw new ArgumentNullException( "currentTaskDef" );
			}
			// The most recent execution wins when there is one; only a task with no last execution
			// is initialized from its definition alone.
			QuadriTaskExecution currentTaskExec = currentTaskDef.LastExecution;
			if ( null != currentTaskExec )
			{
				Initialize( currentTaskExec );
			}
			else
			{
				Initialize( currentTaskDef );
			}
		}

		/// <summary>
		/// Uninitialize this object (reset the task properties to null)
		/// </summary>
		public void Uninitialize()
		{
			// Only per-task state is cleared; the task type definition stays, so the serializer
			// can be initialized again for another task of the same type.
			m_CurrentTaskExec = null;
			m_CurrentTaskDefinition = null;
			m_TaskExecProperties = null;
			m_TaskDefinitionProperties = null;
			m_TaskBasePath = null;
		}
		#endregion

		#region --- Property accessor functions ---
		/// <summary>
		/// Gets the value of a specified property of unknown type
		/// </summary>
		/// <param name="propertyDefinition">The property defintion of the property to get value from</param>
		/// <returns>The value of the specified property</returns>
		public object GetPropertyValue( TaskPropertyDefinition propertyDefinition )
		{
			if ( null == propertyDefinition )
			{
				throw new ArgumentNullException( "propertyDefinition" );
			}

			// The runtime type of the result follows the datatype: input queries give a
			// QuadriSelection that is never null, task relations give a read-only list of ids, the
			// single relation gives an int that is 0 when unset, and scalar types give nullable
			// values that are null when absent.
			switch ( propertyDefinition.Datatype )
			{
				case TaskPropertyType.NormalInputQuery:
				case TaskPropertyType.PredecessorAwareInputQuery:
				case TaskPropertyType.ProcessBasedInputQuery:
				case TaskPropertyType.CombinedNormalInputAndResultQuery:
				case TaskPropertyType.CombinedPredecessorAwareInputAndResultQuery:
					return GetSelection( propertyDefinition );

				case TaskPropertyType.TaskRelationStrong:
				case TaskPropertyType.TaskRelationWeak:
					return GetTaskRelationsProperty( propertyDefinition );

				case TaskPropertyType.TaskRelationStrongSingle:
					return GetSingleTaskRelationProperty( propertyDefinition );

				case TaskPropertyType.ResultQuery:
					return GetSelectionProperty( propertyDefinition );

				case TaskPropertyType.LineString2D:
					return GetLineStringProperty( propertyDefinition );

				case TaskPropertyType.String:
					return GetStringProperty( propertyDefinition );

				case TaskPropertyType.Integer:
					return GetIntegerProperty( propertyDefinition );

				case TaskPropertyType.Char:
					return GetCharProperty( propertyDefinition );

				case TaskPropertyType.Boolean:
					return GetBooleanProperty( propertyDefinition );

				case TaskPropertyType.Double:
					return GetDoubleProperty( propertyDefinition );

				case TaskPropertyType.Time:
					return GetTimeProperty( propertyDefinition );

				case TaskPropertyType.Date:
					return GetDateProperty( propertyDefinition );

				case TaskPropertyType.ShortDate:
					return GetShortDateProperty( propertyDefinition );

				case TaskPropertyType.Attachment:
					// Attachment reads return the full path inside the attachment folder, not the
					// stored relative name.
					return GetFullPathOfAttachment( propertyDefinition );

				case TaskPropertyType.AttachmentList:
					return GetFullPathOfAttachments( propertyDefinition );

				case TaskPropertyType.StringList:
					return GetStringListProperty( propertyDefinition );

				case TaskPropertyType.Enum:
					return GetEnumProperty( propertyDefinition );

				case TaskPropertyType.IntegerList:
					return GetIntegerListProperty( propertyDefinition );

				case TaskPropertyType.Statistical:
					return GetStatisticalProperty( propertyDefinition );

				case TaskPropertyType.ExternalQuery:
					return GetExternalSelection( propertyDefinition );

				case TaskPropertyType.AttachmentBlob:
					return GetBlobAttachmentProperty( propertyDefinition );

				case TaskPropertyType.AttachmentBlobList:
					return GetBlobAttachmentListProperty( propertyDefinition );

				case TaskPropertyType.Version:
					return GetVersionProperty( propertyDefinition );

				case TaskPropertyType.ReportDefinition:
					// The report definition is not keyed by property name, because each helper
					// holds a single one.
					return GetReportDefinitionProperty();

				default:
					break;
			}

			// Reached only for a datatype that has no case above.
			throw new ArgumentException( string.Format( "Unknown Datatype '{0}'", propertyDefinition.Datatype ), "propertyDefinition" );
		}

		/// <summary>
		/// Sets the value of a specified property of unknown type
		/// </summary>
		/// <param name="propertyDefinition">The property defintion of the property to set value from</param>
		/// <param name="value">The new property value</param>
		public void SetPropertyValue( TaskPropertyDefinition propertyDefinition, object value )
		{
			if ( null == propertyDefinition )
			{
				throw new ArgumentNullException( "propertyDefinition" );
			}

			// Null clears the property for every datatype before any cast is attempted, so the
			// typed setters below only receive non-null values.
			if ( null == value )
			{
				RemoveProperty( propertyDefinition );
			}
			else
			{
				// Each case casts value to the type its setter expects, and a value of another
				// runtime type throws InvalidCastException. Unboxing must match exactly, so a
				// boxed long passed for an Integer property fails.
				switch ( propertyDefinition.Datatype )
				{
					case TaskPropertyType.NormalInputQuery:
					case TaskPropertyType.PredecessorAwareInputQuery:
					case TaskPropertyType.ProcessBasedInputQuery:
					case TaskPropertyType.CombinedNormalInputAndResultQuery:
					case TaskPropertyType.CombinedPredecessorAwareInputAndResultQuery:
						SetSelection( propertyDefinition, (QuadriSelection)value );
						break;

					case TaskPropertyType.TaskRelationStrong:
					case TaskPropertyType.TaskRelationWeak:
						SetTaskRelationsProperty( propertyDefinition, (IEnumerable<int>)value );
						break;

					case TaskPropertyType.TaskRelationStrongSingle:
						SetSingleTaskRelationProperty( propertyDefinition, (int)value );
						break;

					case TaskPropertyType.ResultQuery:
						SetSelectionProperty( propertyDefinition, (QuadriFeatureQuery)value );
						break;

					case TaskPropertyType.LineString2D:
						// No coordinate reference system is passed, so the stored shape gets a
						// null CRS.
						SetLineStringProperty( propertyDefinition, (Cyvovo.Core.Math.LineString2D)value, null );
						break;

					case TaskPropertyType.String:
						SetStringProperty( propertyDefinition, (String)value );
						break;

					case TaskPropertyType.Integer:
						SetIntegerProperty( propertyDefinition, (int)value );
						break;

					case TaskPropertyType.Char:
						SetCharProperty( propertyDefinition, (char)value );
						break;

					case TaskPropertyType.Boolean:
						SetBooleanProperty( propertyDefinition, (bool)value );
						break;

					case TaskPropertyType.Double:
						SetDoubleProperty( propertyDefinition, (double)value );
						break;

					case TaskPropertyType.Time:
						// Time, Date and ShortDate values travel as plain ints and are stored in
						// their own typed slots.
						SetTimeProperty( propertyDefinition, (int)value );
						break;

					case TaskPropertyType.Date:
						SetDateProperty( propertyDefinition, (int)value );
						break;

					case TaskPropertyType.ShortDate:
						SetShortDateProperty( propertyDefinition, (int)value );
						break;

					case TaskPropertyType.Attachment:
						// Here value is the full source file name: ApplyAttachment copies the file
						// into the attachment folder and stores only the resulting name.
						ApplyAttachment( (string)value, propertyDefinition );
						break;

					case TaskPropertyType.AttachmentList:
						ApplyAttachments( (string[])value, propertyDefinition );
						break;

					case TaskPropertyType.StringList:
						SetStringListProperty( propertyDefinition, (List<String>)value );
						break;

					case TaskPropertyType.Enum:
						{
							// An Enum value may be a TaskPropertyEnumValue or a boxed int code;
							// anything else fails the int unboxing.
							TaskPropertyEnumValue enumValue = value as TaskPropertyEnumValue;

							if ( null != enumValue )
							{
								SetEnumProperty( propertyDefinition, enumValue );
							}
							else
							{
								SetEnumProperty( propertyDefinition, (int)value );
							}
						}
						break;

					case TaskPropertyType.IntegerList:
						SetIntegerListProperty( propertyDefinition, (List<int>)value );
						break;

					case TaskPropertyType.Statistical:
						SetStatisticalProperty( propertyDefinition, (QuadriStatisticalFeatureType)value );
						break;

					case TaskPropertyType.ExternalQuery:
						SetExternalSelection( propertyDefinition, (QuadriSelection)value );
						break;

					case TaskPropertyType.AttachmentBlob:
						SetBlobAttachment( (TaskAttachmentFile)value, propertyDefinition );
						break;

					case TaskPropertyType.AttachmentBlobList:
						SetBlobAttachments( (TaskAttachmentFileList)value, propertyDefinition );
						break;

					case TaskPropertyType.Version:
						SetVersionProperty( propertyDefinition, (Version)value );
						break;

					case TaskPropertyType.ReportDefinition:
						SetReportDefinitionProperty( (QuadriReportDefinition)value );
						break;

					default:
						throw new ArgumentException( string.Format( "Unknown Datatype '{0}'", propertyDefinition.Datatype ), "propertyDefinition" );
				}
			}
		}

		/// <summary>
		/// Removes a specified task property
		/// </summary>
		/// <param name="propertyDefinition">The property definition of the property to remove</param>
		public void RemoveProperty( TaskPropertyDefinition propertyDefinition )
		{
			if ( null == propertyDefinition )
			{
				throw new ArgumentNullException( "propertyDefinition" );
			}

			EnsureTaskPropertiesPresent();

			if ( null != m_TaskDefinitionProperties )
			{
				// The definition helper's removal result is ignored, so removing a property held
				// only there changes data without calling NotifyChange.
				m_TaskDefinitionProperties.RemoveProperty( propertyDefinition.Name );
			}
			// NotifyChange runs only when the execution helper actually held the property.
			if ( null != m_TaskExecProperties && m_TaskExecProperties.RemoveProperty( propertyDefinition.Name ) )
			{
				NotifyChange();
			}
		}

		#region Simple standalone, non complex types (and selections as one) properties

		/// <summary>
		/// Returns null when no integer is stored under the name. The datatype is not checked, so
		/// the count of a counted StringList can also be read this way.
		/// </summary>
		public Int32? GetIntegerProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			return GetIntPropertyValue( propDefinition.Name );
		}

		/// <summary>
		/// Returns null when no string is stored under the name; no datatype check is made.
		/// </summary>
		public String GetStringProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			return GetStringPropertyValue( propDefinition.Name );
		}

		public List<string> GetStringListProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.StringList )
			{
				throw new ArgumentException( "Property must be of a StringList", "propDefinition" );
			}

			EnsureTaskPropertiesPresent();

			// The serializer can either use the size - for more unstructured arbitrary size
			// lists, or the Separator character.
			// For arbitrary sizes, we use the count instead of a terminator so that 
			// we don't have to worry about where the terminator can occur
			if ( TaskProperties.ContainsStringProperty( propDefinition.Name ) )
			{
				// In the delimited form the whole list is one string joined by
				// STRINGLIST_SEPARATOR. StringSplitOptions.None keeps empty items, so "a", the
				// separator twice and "b" yield three items with an empty one in the middle.
				String separatedStrings = TaskProperties.get_StringProperties( propDefinition.Name );
				return new List<string>( separatedStrings.Split( new string[] { STRINGLIST_SEPARATOR }, StringSplitOptions.None ) );
			}

			// In the counted form an integer under the list's own name holds the item count, and
			// each item has its own string slot named by StringListPropertyIndexName.
			if ( TaskProperties.ContainsIntegerProperty( propDefinition.Name ) )
			{
				int count = TaskProperties.get_IntegerProperties( propDefinition.Name );
				// A negative count is logged and treated as no list instead of being passed to the
				// List constructor, which would throw.
				if ( count < 0 )
				{
					m_Log.WarnFormat( "Negative count value ({0}) found for StringList property '{1}' in task '{2}'",
					count, propDefinition.Name, m_CurrentTaskDefinition.ToString() );
					return null;
				}

				List<string> list = new List<string>( count );

				for ( int idx = 0; idx < count; ++idx )
				{
					string val;
					string key = StringListPropertyIndexName( propDefinition.Name, idx );
					// A missing item slot becomes null, so count 3 with slot 1 absent gives [x,
					// null, z]; the result always has exactly count items.
					if ( TaskProperties.ContainsStringProperty( key ) )
					{
						val = TaskProperties.get_StringProperties( key );
					}
					else
					{
						val = null;
					}

					list.Add( val );
				}

				return list;
			}

			// Neither form stored means the list was never set or has been cleared.
			return null;
		}

		public int? GetStringListCount( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.StringList )
			{
				throw new ArgumentException( "Property must be of a StringList", "propDefinition" );
			}

			// The integer count is consulted first. When it is absent the delimited form is split
			// and counted, and null means neither form is stored.
			int? count = GetIntPropertyValue( propDefinition.Name );
			if ( !count.HasValue )
			{
				List<string> list = GetStringListProperty( propDefinition );
				if ( null != list )
				{
					count = list.Count;
				}
			}

			return count;
		}

		public string GetStringListItem( TaskPropertyDefinition propDefinition, int index )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.StringList )
			{
				throw new ArgumentException( "Property must be of a StringList", "propDefinition" );
			}

			if ( index < 0 )
			{
				throw new ArgumentOutOfRangeException( "index", index, "Must be greater than or equal to zero" );
			}

			int? count = GetIntPropertyValue( propDefinition.Name );
			if ( !count.HasValue )
			{
				// For the delimited form the list is split in full and indexed, so an index past
				// its end throws ArgumentOutOfRangeException from the List indexer.
				List<string> list = GetStringListProperty( propDefinition );
				if ( null != list )
				{
					return list[index];
				}
				throw new ArgumentOutOfRangeException( "index", index, "Must be in the range 0 to number of items - 1. (No items present)" );
			}

			// For the counted form reads are bounded by the stored count, and a slot inside the
			// range that was never written returns null.
			if ( index < count.Value )
			{
				return GetStringPropertyValue( StringListPropertyIndexName( propDefinition.Name, index ) );
			}

			throw new ArgumentOutOfRangeException( "index", index, "Must be in the range 0 to number of items - 1" );
		}

		public List<int> GetIntegerListProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.IntegerList )
			{
				throw new ArgumentException( "Property must be of a IntegerList", "propDefinition" );
			}

			EnsureTaskPropertiesPresent();

			// A semicolon separated string is used
			if ( !TaskProperties.ContainsStringProperty( propDefinition.Name ) )
			{
				// An absent string means no list, as distinct from an empty list.
				// SetIntegerListProperty stores an empty list as absent as well.
				return null;
			}

			string csvList = TaskProperties.get_StringProperties( propDefinition.Name );
			// Entries are split on ';', empty entries are dropped and each entry is trimmed, so
			// "1; 2;;x" gives [1, 2], with "x" logged and skipped.
			string[] intStrings = csvList.Split( new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries );

			List<int> intList = new List<int>( intStrings.Length );
			for ( int idx = 0; idx < intStrings.Length; ++idx )
			{
				string intVal = intStrings[idx];
				int value;
				if ( int.TryParse( intVal.Trim(), out value ) )
				{
					intList.Add( value );
				}
				else
				{
					m_Log.ErrorFormat( "Unable to convert value '{0}' to int (Property: {1})", intVal, propDefinition.Name );
				}
			}

			// A string whose entries all fail to parse still returns an empty list, not null.
			return intList;
		}

		public char? GetCharProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// Reads come from TaskProperties, so when both helpers are loaded the execution's
				// value is the one returned.
				if ( TaskProperties.ContainsCharProperty( propDefinition.Name ) )
				{
					return TaskProperties.get_CharProperties( propDefinition.Name );
				}
				else
				{
					return null;
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}

		}

		public bool? GetBooleanProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// Null means no boolean is stored under the name, which lets callers tell "unset"
				// from false.
				if ( TaskProperties.ContainsBooleanProperty( propDefinition.Name ) )
				{
					return TaskProperties.get_BooleanProperties( propDefinition.Name );
				}
				else
				{
					return null;
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public double? GetDoubleProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// Null means no double is stored under the name; no datatype check is made on the
				// definition.
				if ( TaskProperties.ContainsDoubleProperty( propDefinition.Name ) )
				{
					return TaskProperties.get_DoubleProperties( propDefinition.Name );
				}
				else
				{
					return null;
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public Int32? GetTimeProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// The time is returned as the raw int that was stored, without conversion.
				if ( TaskProperties.ContainsTimeProperty( propDefinition.Name ) )
				{
					return TaskProperties.get_TimeProperties( propDefinition.Name );
				}
				else
				{
					return null;
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public Int32? GetDateProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// The date slot is separate from the time slot of the same name, so both can
				// coexist for one property.
				if ( TaskProperties.ContainsDateProperty( propDefinition.Name ) )
				{
					return TaskProperties.get_DateProperties( propDefinition.Name );
				}
				else
				{
					return null;
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public Int32? GetShortDateProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// Short dates have their own typed slot, separate from the Date slot.
				if ( TaskProperties.ContainsShortDateProperty( propDefinition.Name ) )
				{
					return TaskProperties.get_ShortDateProperties( propDefinition.Name );
				}
				else
				{
					return null;
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public QuadriDateTime GetDateTimeProperty( TaskPropertyDefinition propDefinition )
		{
			// Date and time share the property name but live in separate typed slots. A missing
			// part defaults to 0, so a property with only a date gives time 0.
			int date = GetDateProperty( propDefinition ) ?? 0;
			int time = GetTimeProperty( propDefinition ) ?? 0;

			return new QuadriDateTime( date, time );
		}

		public QuadriFeatureQuery GetSelectionProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				if ( TaskProperties.ContainsSelectionProperty( propDefinition.Name ) )
				{
					// Returns the stored feature query as is; unlike GetSelection, there is no
					// datatype check and no empty fallback.
					return TaskProperties.get_SelectionProperties( propDefinition.Name );
				}
				return null;
			}
			throw new ArgumentNullException( "propDefinition" );
		}

		public string GetAttachmentProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				if ( TaskProperties.ContainsAttachmentProperty( propDefinition.Name ) )
				{
					// The stored value is the file name relative to the attachment folder;
					// GetFullPathOfAttachment turns it into a full path.
					return TaskProperties.get_AttachmentProperties( propDefinition.Name );
				}
				return null;
			}
			throw new ArgumentNullException( "propDefinition" );
		}

		public string[] GetAttachmentListProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			EnsureTaskPropertiesPresent();
			if ( TaskProperties.ContainsAttachmentListProperty( propDefinition.Name ) )
			{
				// Entries are relative names; GetFullPathOfAttachments joins each one to the
				// attachment folder.
				return TaskProperties.get_AttachmentListProperties( propDefinition.Name );
			}

			return null;
		}

		public TypeOfAttachment GetTypeOfAttachmentProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.Attachment )
			{
				throw new ArgumentException( "Property must be of type Attachment", "propDefinition" );
			}

			EnsureTaskPropertiesPresent();
			QuadriBIMClientAPIModel.AttachmentType attachmentType = TaskProperties.GetTypeOfAttachmentProperty( propDefinition.Name );

			// Maps the stored attachment type back to TypeOfAttachment: Main and ConversionFile
			// map directly, and any other stored type counts as Normal.
			return attachmentType == nvdb.AttachmentType.Main ? TypeOfAttachment.Main : ( attachmentType == nvdb.AttachmentType.ConversionFile ? TypeOfAttachment.ConversionFile : TypeOfAttachment.Normal );
		}

		public ReadOnlyCollection<int> GetTaskRelationsProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( !propDefinition.IsTaskRelationsQuery() )
			{
				throw new ArgumentException( "Property is not a task relation type property", "propDefinition" );
			}

			// Relations are stored as the chosen task definition ids of a selection. When none is
			// stored, GetSelection returns an empty selection, which yields an empty collection.
			QuadriSelection selection = GetSelection( propDefinition );
			List<int> tasksIndex;

			if ( null != selection )
			{
				tasksIndex = new List<int>( selection.ChoosenTaskDefinitionIds );
			}
			else
			{
				tasksIndex = new List<int>( 0 );
			}

			// The read-only wrapper sits over a fresh list, so callers cannot change the stored
			// selection through it.
			return tasksIndex.AsReadOnly();
		}

		public int GetSingleTaskRelationProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( TaskPropertyType.TaskRelationStrongSingle != propDefinition.Datatype )
			{
				throw new ArgumentException( "Property is not of type TaskRelationStrongSingle", "propDefinition" );
			}

			QuadriSelection selection = GetSelection( propDefinition );

			if ( null == selection )
			{
				return 0;
			}

			// Only the first id counts, and 0 means no relation. This matches
			// SetSingleTaskRelationProperty, which stores an empty selection for id 0.
			return selection.ChoosenTaskDefinitionIds.FirstOrDefault();
		}

		public TaskAttachmentFile GetBlobAttachmentProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				if ( TaskProperties.ContainsBlobAttachmentProperty( propDefinition.Name ) )
				{
					// Returns the stored attachment object; null when the property is absent.
					return TaskProperties.get_BlobAttachmentProperties( propDefinition.Name );
				}
				return null;
			}
			throw new ArgumentNullException( "propDefinition" );
		}

		public TaskAttachmentFileList GetBlobAttachmentListProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			EnsureTaskPropertiesPresent();
			if ( TaskProperties.ContainsBlobAttachmentListProperty( propDefinition.Name ) )
			{
				// Blob attachment lists are read through the helper's indexer rather than a named
				// getter.
				return TaskProperties[propDefinition.Name];
			}

			return null;
		}

		public Version GetVersionProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.Version )
			{
				throw new ArgumentException( "Property must be of a type Version", "propDefinition" );
			}

			String versionString = GetStringPropertyValue( propDefinition.Name );

			// Blank or whitespace-only text counts as no version.
			if ( string.IsNullOrWhiteSpace( versionString ) )
			{
				return null;
			}

			Version version = null;
			if ( Version.TryParse( versionString, out version ) )
			{
				return version;
			}

			// Unparsable text is logged and reported as null, which the Version property then
			// turns into 1.0.
			m_Log.ErrorFormat( "Unable to convert the string '{0}' to a valid Version. (Property: {1})", versionString, propDefinition.Name );
			return null;
		}
		#endregion // Simple standalone, non complex types (and selections as one) properties

		#region Selection/Compound properties
		/// <summary>
		/// Gets the properties of a selection property. If the property doesn't exists, a new empty selection is returned.
		/// </summary>
		/// <param name="propDefinition">The property definition of the property</param>
		/// <exception cref="System.ArgumentException">If the property is not of the correct data type</exception>
		/// <exception cref="System.ArgumentNullException">If propDefinition is null</exception>
		/// <returns>Returns the selection property</returns>
		public QuadriSelection GetSelection( TaskPropertyDefinition propDefinition )
		{
			// GetSelectionDefaultNull checks the datatype and fills in a missing model id; only
			// the case of no stored selection is handled here.
			QuadriSelection selection = GetSelectionDefaultNull( propDefinition );

			if ( null == selection )
			{
				QuadriModel currentModel = null;
				// The model comes from the execution when one is loaded, and an execution without
				// a model is an error. A definition without a model just produces a selection with
				// no model id.
				if ( null != m_CurrentTaskExec )
				{
					currentModel = m_CurrentTaskExec.Model;
					if ( null == currentModel )
					{
						throw new InvalidOperationException( string.Format( "No model set on current task ({0}).", m_CurrentTaskExec.Definition.Name ) );
					}
				}
				else if ( null != m_CurrentTaskDefinition )
				{
					currentModel = m_CurrentTaskDefinition.Model;
				}

				if ( null != currentModel )
				{
					selection = new QuadriSelection( currentModel.ModelId );
				}
				else
				{
					selection = new QuadriSelection();
				}
			}
			return selection;
		}

		/// <summary>
		/// Gets the properties of a selection property.
		/// </summary>
		/// <param name="propDefinition">The property definition of the property</param>
		/// <exception cref="System.ArgumentException">If the property is not of the correct data type</exception>
		/// <exception cref="System.ArgumentNullException">If propDefinition is null</exception>
		/// <returns>Returns the selection property or null if the property doesn't exists</returns>
		public QuadriSelection GetSelectionDefaultNull( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			EnsureTaskPropertiesPresent();

			if ( !propDefinition.IsInputQuery() )
			{
				throw new ArgumentException( "Property must be of a Input Query type", "propDefinition" );
			}

			QuadriSelection selection = TaskProperties.GetSelection( propDefinition.Name );

			// Only a stored selection with an empty model id is given the id of the execution's or
			// definition's model. One that already names a model is returned unchanged.
			if ( null != selection && selection.ModelId == Guid.Empty )
			{
				QuadriModel currentModel = null;
				if ( null != m_CurrentTaskExec )
				{
					currentModel = m_CurrentTaskExec.Model;
					if ( null == currentModel )
					{
						throw new InvalidOperationException( string.Format( "No model set on current task ({0}).", m_CurrentTaskExec.Definition.Name ) );
					}
				}
				else if ( null != m_CurrentTaskDefinition )
				{
					currentModel = m_CurrentTaskDefinition.Model;
				}

				if ( null != currentModel )
				{
					Guid id = currentModel.ModelId;
					selection.ModelId = id;
				}
			}

			return selection;
		}

		/// <summary>
		/// Gets the properties of an external selection property. If the property doesn't exists, a new empty selection is returned.
		/// </summary>
		/// <param name="propDefinition">The property definition of the property</param>
		/// <exception cref="System.ArgumentException">If the property is not of the correct data type</exception>
		/// <exception cref="System.ArgumentNullException">If propDefinition is null</exception>
		/// <returns>Returns the selection property</returns>
		public QuadriSelection GetExternalSelection( TaskPropertyDefinition propDefinition )
		{
			QuadriSelection externalSelection = GetExternalSelectionDefaultNull( propDefinition );

			if ( null == externalSelection )
			{
				// Unlike GetSelection, this fallback selection gets no model id.
				externalSelection = new QuadriSelection();
			}

			return externalSelection;
		}

		/// <summary>
		/// Gets the properties of a selection property.
		/// </summary>
		/// <param name="propDefinition">The property definition of the property</param>
		/// <exception cref="System.ArgumentException">If the property is not of the correct data type</exception>
		/// <exception cref="System.ArgumentNullException">If propDefinition is null</exception>
		/// <returns>Returns the selection property or null if the property doesn't exists</returns>
		public QuadriSelection GetExternalSelectionDefaultNull( TaskPropertyDefinition propDefinition )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			EnsureTaskPropertiesPresent();

			if ( propDefinition.Datatype != TaskPropertyType.ExternalQuery )
			{
				throw new ArgumentException( "Property must be of a External Query type", "propDefinition" );
			}

			// The definition is only checked for datatype; the helper does the lookup by name and
			// may return null.
			return TaskProperties.GetExternalSelection( propDefinition.Name );
		}

		public Cyvovo.Core.Math.LineString2D GetLineStringProperty( TaskPropertyDefinition propDefinition, out ICrsData crs )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( TaskPropertyType.LineString2D != propDefinition.Datatype )
			{
				throw new ArgumentException( "Property is not of type LineString2D", "propDefinition" );
			}

			// Reads through GetSelection, so the datatype must also satisfy IsInputQuery or
			// GetSelectionDefaultNull throws.
			QuadriSelection selection = GetSelection( propDefinition );

			// Get first LocationShape that is an LocationFreeShape convert it to an LineString geometry
			if ( null == selection )
			{
				crs = null;
				return null;
			}

			// Only the first free-form location shape is read, and other shape kinds are ignored.
			// With no free shape, both the line string and the CRS come back null.
			QuadriLocationFreeShape firstLocShape = selection.FeatureQuery.LocationShapes.OfType<QuadriLocationFreeShape>().FirstOrDefault();
			crs = ( null != firstLocShape ) ? firstLocShape.CRS : null;
			return ( null != firstLocShape ) ? firstLocShape.LineStringShape : null;
		}

		public Cyvovo.Core.Math.LineString2D GetLineStringProperty( TaskPropertyDefinition propDefinition )
		{
			ICrsData crs = null;
			// The coordinate reference system of the stored shape is discarded.
			return GetLineStringProperty( propDefinition, out crs );
		}

		/// <summary>
		/// Gets the full path of a Attachment 
		/// </summary>
		/// <param name="attachmentPropertyDefinition">The property definition of the attachment property</param>
		/// <exception cref="System.ArgumentNullException">If attachmentPropertyDefinition is null</exception>
		/// <exception cref="System.ArgumentException">If the parameter attachmentPropertyDefinition is not of type Attachment</exception>
		/// <returns>The full path of the attachment</returns>
		public String GetFullPathOfAttachment( TaskPropertyDefinition attachmentPropertyDefinition )
		{
			if ( null == attachmentPropertyDefinition )
			{
				throw new ArgumentNullException( "attachmentPropertyDefinition" );
			}

			if ( attachmentPropertyDefinition.Datatype != TaskPropertyType.Attachment )
			{
				throw new ArgumentException( "Property not of type Attachment", "attachmentPropertyDefinition" );
			}

			string attachmentRelPath = GetAttachmentProperty( attachmentPropertyDefinition );

			if ( !String.IsNullOrEmpty( attachmentRelPath ) )
			{
				// The stored relative name is joined to the current attachment folder. An empty
				// name, which ApplyAttachment stores for a cleared attachment, returns null.
				return Path.Combine( GetAttachmentFolderPath(), attachmentRelPath );
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the path of the current task attachment folder
		/// </summary>
		/// <returns>The full path to the attachment folder</returns>
		public string GetAttachmentFolderPath()
		{
			// When using a template, the attachment aren't stored on a different location
			// than the model. Therefore we need to check that first
			if ( !string.IsNullOrEmpty( m_TaskBasePath ) )
			{
				return m_TaskBasePath;
			}

			// Without a template path a current task definition is required, because the folder
			// name is built from its GUID.
			EnsureCurrentTaskDefinitionPresent();
			// When using Serializers to templates, the model directory may be passed as argument, so use that instead of the model referenced by the kind
			string modelPath;
			if ( !string.IsNullOrEmpty( m_ModelDirectory ) )
			{
				modelPath = m_ModelDirectory;
			}
			else
			{
				QuadriModel currentModel = m_CurrentTaskDefinition.Model;
				if ( null == currentModel )
				{
					throw new InvalidOperationException( "No model set on current task." );
				}
				// Otherwise the folder sits beside the task definition's model, under the path
				// from GetModelPath.
				modelPath = currentModel.GetModelPath();
			}
			// For example, a model path of D:\Models\Road gives D:\Models\Road plus a subfolder
			// named by the braced task GUID from GetAttachmentFolderName.
			return Path.Combine( modelPath, GetAttachmentFolderName( m_CurrentTaskDefinition ) );
		}

		/// <summary>
		/// Gets the full path of a Attachment List
		/// </summary>
		/// <param name="attachmentListPropertyDefinition">The property definition of the attachment list property</param>
		/// <exception cref="System.ArgumentNullException">If attachmentListPropertyDefinition is null</exception>
		/// <exception cref="System.ArgumentException">If the parameter attachmentListPropertyDefinition is not of type Attachment</exception>
		/// <returns>The full path of the attachment list</returns>
		public string[] GetFullPathOfAttachments( TaskPropertyDefinition attachmentListPropertyDefinition )
		{
			if ( null == attachmentListPropertyDefinition )
			{
				throw new ArgumentNullException( "attachmentListPropertyDefinition" );
			}

			if ( attachmentListPropertyDefinition.Datatype != TaskPropertyType.AttachmentList )
			{
				throw new ArgumentException( "Property not of type AttachmentCollection", "attachmentListPropertyDefinition" );
			}

			string[] attachmentsRelPath = GetAttachmentListProperty( attachmentListPropertyDefinition );

			if ( null == attachmentsRelPath )
			{
				return null;
			}

			// The folder is computed once for all entries.
			string attachmentBasePath = GetAttachmentFolderPath();

			// Concat the path together
			for ( int idx = 0; idx < attachmentsRelPath.Length; ++idx )
			{
				if ( !string.IsNullOrEmpty( attachmentsRelPath[idx] ) )
				{
					// Entries are replaced with full paths in the array itself before it is
					// returned. Empty entries stay empty instead of becoming the folder path.
					attachmentsRelPath[idx] = Path.Combine( attachmentBasePath, attachmentsRelPath[idx] );
				}
			}

			return attachmentsRelPath;
		}

		public TaskPropertyEnumValue GetEnumProperty( TaskPropertyDefinition propDefinition )
		{
			TaskPropertyEnumValue enumValue = null;

			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( TaskPropertyType.Enum != propDefinition.Datatype )
			{
				throw new ArgumentException( "Property must be of type Enum", "propDefinition" );
			}

			enumValue = null;
			// Enums are stored as their integer code. A stored code missing from LegalValues
			// yields null, just like no stored value.
			int? intVal = GetIntPropertyValue( propDefinition.Name );
			if ( intVal.HasValue )
			{
				propDefinition.LegalValues.TryGetValue( intVal.Value, out enumValue );
			}

			return enumValue;
		}

		public QuadriStatisticalFeatureType GetStatisticalProperty( TaskPropertyDefinition propDefinition )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// Statistical data is one slot on the helper, not keyed by property name; the
				// definition is only checked for null.
				if ( TaskProperties.ContainsStatisticalProperty() )
				{
					return TaskProperties.StatisticalProperties;
				}
				else
				{
					return null;
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public QuadriReportDefinition GetReportDefinitionProperty()
		{
			EnsureTaskPropertiesPresent();
			// Not keyed by name; returns whatever report definition the preferred helper holds.
			return TaskProperties.ReportDefinitionProperty;
		}

		public QuadriReport GetReportProperty()
		{
			EnsureTaskPropertiesPresent();
			// A report is stored separately from the report definition, in its own single slot.
			return TaskProperties.ReportProperty;
		}

		#endregion // Selection/Compound properties

		#region --- Set property functions ---
		#region Simple standalone, non complex types (and selections as one) properties
		public void SetIntegerProperty( TaskPropertyDefinition propDefinition, int value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			int? newValue = value;
			// NotifyChange runs only when SetIntPropertyValue reports that the stored value
			// differs.
			if ( SetIntPropertyValue( propDefinition.Name, newValue ) )
			{
				NotifyChange();
			}
		}

		public void SetStringProperty( TaskPropertyDefinition propDefinition, String value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			// A null value removes the string; notification again depends on an actual change.
			if ( SetStringPropertyValue( propDefinition.Name, value ) )
			{
				NotifyChange();
			}
		}

		public void SetStringListProperty( TaskPropertyDefinition propDefinition, List<string> value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.StringList )
			{
				throw new ArgumentException( "Property must be of a StringList", "propDefinition" );
			}

			bool changed = false;

			// Reset list to zero before using the property
			changed |= SetStringPropertyValue( propDefinition.Name, null );

			// The old count is read after the delimited string is cleared, so slots left over from
			// a longer earlier list can be found and cleared below.
			int? existingCount = GetIntegerProperty( propDefinition );

			if ( null != value )
			{
				// Whatever form was stored before, the list is always written in counted form: the
				// count first, then one slot per item.
				changed |= SetIntPropertyValue( propDefinition.Name, value.Count );
				for ( int idx = 0; idx < value.Count; ++idx )
				{
					changed |= SetStringPropertyValue( StringListPropertyIndexName( propDefinition.Name, idx ), value[idx] );
				}

				// Set all the old ones out of range to null
				if ( existingCount.HasValue && existingCount.Value > value.Count )
				{
					// For example, an old count of 5 and a new list of 3 write slots 0 to 2 and
					// clear slots 3 and 4, so no stale items remain past the new count.
					for ( int idx = value.Count; idx < existingCount; ++idx )
					{
						SetStringPropertyValue( StringListPropertyIndexName( propDefinition.Name, idx ), null );
					}
				}
			}
			else
			{
				// if set to Null, we need to clear all of the old strings
				if ( existingCount.HasValue )
				{
					// For a null list every old slot and then the count are removed, leaving
					// neither form, so GetStringListProperty returns null.
					for ( int idx = 0; idx < existingCount.Value; ++idx )
					{
						SetStringPropertyValue( StringListPropertyIndexName( propDefinition.Name, idx ), null );
					}
					changed |= SetIntPropertyValue( propDefinition.Name, null );
				}
			}

			// A single NotifyChange covers all the slot writes made above.
			if ( changed )
			{
				NotifyChange();
			}
		}

		public void SetStringListCount( TaskPropertyDefinition propDefinition, int newCount )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.StringList )
			{
				throw new ArgumentException( "Property must be of a StringList", "propDefinition" );
			}

			if ( newCount < 0 )
			{
				throw new ArgumentOutOfRangeException( "newCount", newCount, "Count must be greater than or equal to zero" );
			}

			int? count = GetIntPropertyValue( propDefinition.Name );
			if ( count.HasValue )
			{
				// Counted form: only the count changes, and only a shrink clears the dropped
				// slots. Growing from 2 to 4 leaves slots 2 and 3 unwritten, and they read back as
				// null.
				if ( SetIntPropertyValue( propDefinition.Name, newCount ) )
				{
					// Clear the entries out of range
					if ( newCount < count.Value )
					{
						for ( int idx = newCount; idx < count.Value; ++idx )
						{
							SetStringPropertyValue( StringListPropertyIndexName( propDefinition.Name, idx ), null );
						}
					}
					NotifyChange();
				}
			}
			else
			{
				// Delimited form: the list is truncated or padded with nulls and rewritten, which
				// also converts it to counted form.
				List<string> list = GetStringListProperty( propDefinition );
				if ( null != list )
				{
					if ( list.Count > newCount )
					{
						list.RemoveRange( newCount, list.Count - newCount );
					}
					else if ( list.Count < newCount )
					{
						list.AddRange( new string[newCount - list.Count] );
					}

					SetStringListProperty( propDefinition, list );
				}
				else
				{
					// With no list stored, the count alone creates a counted list of newCount null
					// items.
					SetIntPropertyValue( propDefinition.Name, newCount );
					NotifyChange();
				}
			}
		}

		public void SetStringListItem( TaskPropertyDefinition propDefinition, int index, string value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.StringList )
			{
				throw new ArgumentException( "Property must be of a StringList", "propDefinition" );
			}

			if ( index < 0 )
			{
				throw new ArgumentOutOfRangeException( "index", index, "Index must be greater than or equal to zero" );
			}

			int? count = GetIntPropertyValue( propDefinition.Name );
			if ( count.HasValue )
			{
				if ( index >= count.Value )
				{
					throw new ArgumentOutOfRangeException( "index", index, "Index must be less than number of items in list" );
				}

				// Counted form: only the one slot is rewritten, and notification follows only if
				// its text changed.
				if ( SetStringPropertyValue( StringListPropertyIndexName( propDefinition.Name, index ), value ) )
				{
					NotifyChange();
				}
			}
			else
			{
				// Delimited form: the item is replaced in the split list, and the whole list is
				// rewritten in counted form.
				List<string> list = GetStringListProperty( propDefinition );
				if ( null == list )
				{
					throw new ArgumentOutOfRangeException( "index", index, "No list present" );
				}
				if ( index >= list.Count )
				{
					throw new ArgumentOutOfRangeException( "index", index, "Index must be less than number of items in list" );
				}

				list[index] = value;
				SetStringListProperty( propDefinition, list );
			}

		}

		public void AddItemToStringList( TaskPropertyDefinition propDefinition, string value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.StringList )
			{
				throw new ArgumentException( "Property must be of a StringList", "propDefinition" );
			}

			int? count = GetIntPropertyValue( propDefinition.Name );
			if ( !count.HasValue )
			{
				List<string> list = GetStringListProperty( propDefinition );
				if ( null != list )
				{
					list.Add( value );
					SetStringListProperty( propDefinition, list );
					return;
				}
				else
				{
					// With neither form stored, the append starts a new counted list at slot 0.
					count = 0;
				}
			}

			// For example, with count 2 the count becomes 3 and the value goes into slot 2, the
			// first index past the old end.
			SetIntPropertyValue( propDefinition.Name, count.Value + 1 );
			SetStringPropertyValue( StringListPropertyIndexName( propDefinition.Name, count.Value ), value );
			NotifyChange();
		}

		public void RemoveItemFromStringList( TaskPropertyDefinition propDefinition, int index )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.StringList )
			{
				throw new ArgumentException( "Property must be of a StringList", "propDefinition" );
			}

			if ( index < 0 )
			{
				throw new ArgumentOutOfRangeException( "index", index, "Index must be in the range 0 to Count - 1" );
			}

			// Both forms are read through GetStringListProperty. The item is removed so later
			// items shift down one place, and the list is rewritten in counted form.
			List<string> list = GetStringListProperty( propDefinition );
			if ( null != list && index < list.Count )
			{
				list.RemoveAt( index );

				SetStringListProperty( propDefinition, list );
			}
			else
			{
				throw new ArgumentOutOfRangeException( "index", index, "Index must be in the range 0 to Count - 1" );
			}
		}

		public void SetIntegerListProperty( TaskPropertyDefinition propDefinition, List<int> value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.IntegerList )
			{
				throw new ArgumentException( "Property must be of a IntegerList", "propDefinition" );
			}

			string csvString = null;
			if ( null != value )
			{
				// Quick directly go through the list
				foreach ( int number in value )
				{
					// For example, [4, 7, 9] becomes "4;7;9". An empty list leaves csvString null,
					// the same as a null list.
					if ( null == csvString )
					{
						csvString = number.ToString();
					}
					else
					{
						csvString += INTEGERLIST_SEPARATOR + number.ToString();
					}
				}
			}

			// A null string removes the property, so GetIntegerListProperty returns null
			// afterwards for both a null and an empty list.
			SetStringProperty( propDefinition, csvString );
		}

		public void SetCharProperty( TaskPropertyDefinition propDefinition, [MarshalAs( System.Runtime.InteropServices.UnmanagedType.U2 )] char value )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// The current value is read before writing so the change check compares against
				// the old value; it comes from the execution helper when one is loaded.
				char? currValue = GetCharProperty( propDefinition );

				if ( null != m_TaskDefinitionProperties )
				{
					// Each scalar setter writes the same value to each loaded helper, keeping
					// definition and execution properties in step.
					m_TaskDefinitionProperties.set_CharProperties( propDefinition.Name, value );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_CharProperties( propDefinition.Name, value );
				}

				// Notifies when nothing was stored before or the stored value differs.
				if ( !currValue.HasValue || currValue.Value != value )
				{
					NotifyChange();
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public void SetBooleanProperty( TaskPropertyDefinition propDefinition, [MarshalAs( System.Runtime.InteropServices.UnmanagedType.U1 )]bool value )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				bool? currValue = GetBooleanProperty( propDefinition );

				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.set_BooleanProperties( propDefinition.Name, value );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_BooleanProperties( propDefinition.Name, value );
				}

				if ( !currValue.HasValue || currValue.Value != value )
				{
					NotifyChange();
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public void SetDoubleProperty( TaskPropertyDefinition propDefinition, double value )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// Double values are compared with !=, so only an exactly equal stored value
				// suppresses the notification.
				double? currValue = GetDoubleProperty( propDefinition );

				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.set_DoubleProperties( propDefinition.Name, value );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_DoubleProperties( propDefinition.Name, value );
				}

				if ( !currValue.HasValue || currValue.Value != value )
				{
					NotifyChange();
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public void SetTimeProperty( TaskPropertyDefinition propDefinition, Int32 value )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				// Follows the same read, write-to-both, compare pattern as the other scalar
				// setters.
				Int32? currValue = GetTimeProperty( propDefinition );

				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.set_TimeProperties( propDefinition.Name, value );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_TimeProperties( propDefinition.Name, value );
				}

				if ( !currValue.HasValue || currValue.Value != value )
				{
					NotifyChange();
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public void SetDateProperty( TaskPropertyDefinition propDefinition, Int32 value )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				Int32? currValue = GetDateProperty( propDefinition );

				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.set_DateProperties( propDefinition.Name, value );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_DateProperties( propDefinition.Name, value );
				}

				if ( !currValue.HasValue || currValue.Value != value )
				{
					NotifyChange();
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public void SetShortDateProperty( TaskPropertyDefinition propDefinition, Int32 value )
		{
			if ( null != propDefinition )
			{
				EnsureTaskPropertiesPresent();
				Int32? currValue = GetShortDateProperty( propDefinition );

				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.set_ShortDateProperties( propDefinition.Name, value );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_ShortDateProperties( propDefinition.Name, value );
				}

				if ( !currValue.HasValue || currValue.Value != value )
				{
					NotifyChange();
				}
			}
			else
			{
				throw new ArgumentNullException( "propDefinition" );
			}
		}

		public void SetDateTimeProperty( TaskPropertyDefinition propDefinition, QuadriDateTime value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			EnsureTaskPropertiesPresent();
			// The previous date and time are captured first; a missing part reads as 0.
			QuadriDateTime currValue = GetDateTimeProperty( propDefinition );

			// A value without HasValue clears the property by name in each helper, and notifies
			// only if a value was stored before.
			if ( !value.HasValue )
			{
				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.RemoveProperty( propDefinition.Name );
					m_TaskDefinitionProperties.RemoveProperty( propDefinition.Name );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.RemoveProperty( propDefinition.Name );
					m_TaskExecProperties.RemoveProperty( propDefinition.Name );
				}

				if ( currValue.HasValue )
				{
					NotifyChange();
				}
			}
			else
			{
				if ( null != m_TaskDefinitionProperties )
				{
					// Date and time go into separate typed slots under the same name, which is how
					// GetDateTimeProperty reads them back.
					m_TaskDefinitionProperties.set_DateProperties( propDefinition.Name, value.Date );
					m_TaskDefinitionProperties.set_TimeProperties( propDefinition.Name, value.Time );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_DateProperties( propDefinition.Name, value.Date );
					m_TaskExecProperties.set_TimeProperties( propDefinition.Name, value.Time );
				}

				// Uses QuadriDateTime inequality against the value read before the write.
				if ( currValue != value )
				{
					NotifyChange();
				}
			}
		}

		public void SetSelectionProperty( TaskPropertyDefinition propDefinition, QuadriFeatureQuery value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			// Only NormalInputQuery and ResultQuery are accepted here; other input query kinds are
			// set through SetSelection.
			if ( TaskPropertyType.NormalInputQuery != propDefinition.Datatype && propDefinition.Datatype != TaskPropertyType.ResultQuery )
			{
				throw new ArgumentException( "Property not of type NormalInputQuery or ResultQuery", "propDefinition" );
			}

			EnsureTaskPropertiesPresent();

			if ( null != m_TaskExecProperties )
			{
				// The execution helper always receives the query, even for a result query.
				m_TaskExecProperties.set_SelectionProperties( propDefinition.Name, value );
			}

			// The definition helper receives only input queries, so a result query stays on the
			// execution alone.
			if ( propDefinition.IsInputQuery() && null != m_TaskDefinitionProperties )
			{
				m_TaskDefinitionProperties.set_SelectionProperties( propDefinition.Name, value );
			}

			// Notifies unconditionally, without comparing against the old value.
			NotifyChange();
		}

		public void SetSelection( TaskPropertyDefinition propDefinition, QuadriSelection selection )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( null == selection )
			{
				throw new ArgumentNullException( "selection" );
			}

			if ( !propDefinition.IsInputQuery() )
			{
				throw new ArgumentException( "Property must be of a Input Query type", "propDefinition" );
			}

			// This method sends no NotifyChange, and neither do SetTaskRelationsProperty,
			// SetSingleTaskRelationProperty and SetLineStringProperty, which delegate to it.
			EnsureTaskPropertiesPresent();

			if ( null != m_TaskExecProperties )
			{
				// The helper's own selection for the name is obtained and the argument is passed
				// to its Assign. IsResultQuery is then set from the property definition,
				// overriding what the argument carried.
				QuadriSelection sel = m_TaskExecProperties.EnsureSelection( propDefinition.Name );
				sel.Assign( selection );
				sel.IsResultQuery = propDefinition.IsResultQuery();
			}

			if ( null != m_TaskDefinitionProperties )
			{
				QuadriSelection sel = m_TaskDefinitionProperties.EnsureSelection( propDefinition.Name );
				sel.Assign( selection );
				sel.IsResultQuery = propDefinition.IsResultQuery();

				// Predecessors are rebuilt only when definition properties are loaded, because
				// ExtractPredecessorsFromQueries reads the definition helper directly; a temporary
				// execution skips this step.
				if ( propDefinition.IsPredecessorProducingQuery() )
				{
					SetupPredecessors();
				}
			}
		}

		public void SetExternalSelection( TaskPropertyDefinition propDefinition, QuadriSelection selection )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( null == selection )
			{
				throw new ArgumentNullException( "selection" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.ExternalQuery )
			{
				throw new ArgumentException( "Property must be of a External Query type", "propDefinition" );
			}

			EnsureTaskPropertiesPresent();

			if ( null != m_TaskExecProperties )
			{
				// As in SetSelection, the external query is passed to Assign on the helper's own
				// selection, and no change notification is sent.
				m_TaskExecProperties.EnsureExternalSelection( propDefinition.Name ).Assign( selection );
			}

			if ( null != m_TaskDefinitionProperties )
			{
				m_TaskDefinitionProperties.EnsureExternalSelection( propDefinition.Name ).Assign( selection );
			}
		}

		public void SetAttachmentProperty( TaskPropertyDefinition propDefinition, String value, TypeOfAttachment attachmentType )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.Attachment )
			{
				throw new ArgumentException( "Property must be of type Attachment", "propDefinition" );
			}

			EnsureTaskPropertiesPresent();
			// The existing name is read before the writes so the comparison below sees the old
			// value.
			String existingAttachment = GetAttachmentProperty( propDefinition );

			if ( null != m_TaskDefinitionProperties )
			{
				m_TaskDefinitionProperties.set_AttachmentProperties( propDefinition.Name, value );
				// Each loaded helper stores the relative file name together with its attachment
				// type marker.
				SetAttachmentType( m_TaskDefinitionProperties, propDefinition, attachmentType );
			}

			if ( null != m_TaskExecProperties )
			{
				m_TaskExecProperties.set_AttachmentProperties( propDefinition.Name, value );
				SetAttachmentType( m_TaskExecProperties, propDefinition, attachmentType );
			}

			// Strings compare by value, so storing the same name again does not notify, even when
			// only the type marker changed.
			if ( existingAttachment != value )
			{
				NotifyChange();
			}
		}

		public void SetAttachmentProperty( TaskPropertyDefinition propDefinition, String value )
		{
			SetAttachmentProperty( propDefinition, value, TypeOfAttachment.Normal );
		}

		public void SetAttachmentListProperty( TaskPropertyDefinition propDefinition, String[] value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.AttachmentList )
			{
				throw new ArgumentException( "Property must be of type AttachmentList", "propDefinition" );
			}

			EnsureTaskPropertiesPresent();
			// The old array is captured before the helpers are written.
			String[] existingValue = GetAttachmentListProperty( propDefinition );

			// A null list removes the property from each loaded helper.
			if ( null == value )
			{
				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.RemoveProperty( propDefinition.Name );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.RemoveProperty( propDefinition.Name );
				}
			}
			else
			{
				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.set_AttachmentListProperties( propDefinition.Name, value );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_AttachmentListProperties( propDefinition.Name, value );
				}
			}

			if ( existingValue != value )
			{
				NotifyChange();
			}
		}

		public void SetTaskRelationsProperty( TaskPropertyDefinition propDefinition, IEnumerable<int> ids )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( !propDefinition.IsTaskRelationsQuery() )
			{
				throw new ArgumentException( "Property is not a task relation type property", "propDefinition" );
			}

			QuadriSelection sel = new QuadriSelection();
			if ( null != ids )
			{
				// The ids are added to a new selection that has no other content. A null sequence
				// stores an empty selection, which reads back as an empty collection.
				sel.ChoosenTaskDefinitionIds.AddRange( ids );
			}

			SetSelection( propDefinition, sel );
		}

		public void SetSingleTaskRelationProperty( TaskPropertyDefinition propDefinition, int id )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( TaskPropertyType.TaskRelationStrongSingle != propDefinition.Datatype )
			{
				throw new ArgumentException( "Property is not of type TaskRelationStrongSingle", "propDefinition" );
			}

			QuadriSelection sel = new QuadriSelection();
			// Id 0 stands for no relation and stores an empty selection, which
			// GetSingleTaskRelationProperty reads back as 0.
			if ( id != 0 )
			{
				sel.ChoosenTaskDefinitionIds.Add( id );
			}

			SetSelection( propDefinition, sel );
		}

		public void SetLineStringProperty( TaskPropertyDefinition propDefinition, Cyvovo.Core.Math.LineString2D lineString, [Out] ICrsData crs )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( TaskPropertyType.LineString2D != propDefinition.Datatype )
			{
				throw new ArgumentException( "Property is not of type LineString2D", "propDefinition" );
			}

			QuadriSelection sel = new QuadriSelection();

			// We don't want a geometry selection, so we disable SelectAll
			sel.FeatureQuery.SelectAllLocations = false;

			// Casting to object forces a reference null check, bypassing any == operator that
			// LineString2D defines.
			if ( null != ( object )lineString )
			{
				QuadriLocationFreeShape locFreeShape = new QuadriLocationFreeShape( lineString, crs );

				// Currently use the NN, but may be Contains in the future
				locFreeShape.FreeShapeType = LocationFreeShapeType.NearestNeighbour;

				// Add to selection
				sel.FeatureQuery.LocationShapes.Add( locFreeShape );
			}

			// A null line string stores a selection with no shapes, which GetLineStringProperty
			// reads back as null.
			SetSelection( propDefinition, sel );
		}

		public void SetEnumProperty( TaskPropertyDefinition propDefinition, int value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( TaskPropertyType.Enum != propDefinition.Datatype )
			{
				throw new ArgumentException( "Property must be of type Enum", "propDefinition" );
			}

			// Codes outside LegalValues are rejected before anything is written, so a code stored
			// through this method is always legal.
			if ( !propDefinition.LegalValues.ContainsKey( value ) )
			{
				throw new ArgumentException( string.Format( "{0} is not among the legal enum values.", value ), "value" );
			}

			SetIntegerProperty( propDefinition, value );
		}
		public void SetEnumProperty( TaskPropertyDefinition propDefinition, TaskPropertyEnumValue value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( TaskPropertyType.Enum != propDefinition.Datatype )
			{
				throw new ArgumentException( "Property must be of type Enum", "propDefinition" );
			}

			bool changed = false;
			// A null enum value removes the stored code from each loaded helper.
			if ( null == value )
			{
				if ( null != m_TaskDefinitionProperties )
				{
					changed = m_TaskDefinitionProperties.RemoveProperty( propDefinition.Name );
				}
				if ( null != m_TaskExecProperties )
				{
					changed = m_TaskExecProperties.RemoveProperty( propDefinition.Name );
				}

				if ( changed )
				{
					NotifyChange();
				}
			}
			else
			{
				if ( !propDefinition.LegalValues.ContainsKey( value.Value ) )
				{
					throw new ArgumentException( string.Format( "{0} is not among the legal enum values.", value.Value ), "value" );
				}

				// The enum is stored as its integer code through SetIntegerProperty, which also
				// handles change notification.
				SetIntegerProperty( propDefinition, value.Value );
			}
		}

		public void SetStatisticalProperty( TaskPropertyDefinition propDefinition, QuadriStatisticalFeatureType value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			EnsureTaskPropertiesPresent();

			// The previous value is read first so the change check can compare feature type ids.
			QuadriStatisticalFeatureType currValue = GetStatisticalProperty( propDefinition );
			TaskPropertyHelper helper;

			helper = m_TaskDefinitionProperties;
			if ( null != helper )
			{
				helper.StatisticalProperties = value;
			}

			helper = m_TaskExecProperties;
			if ( null != helper )
			{
				helper.StatisticalProperties = value;
			}

			// Change is judged by FeatureTypeID only, so a new value with the same feature type id
			// does not notify.
			if ( currValue == null || currValue.FeatureTypeID != value.FeatureTypeID )
			{
				NotifyChange();
			}
		}

		/// <summary>
		/// Apply attachment to the current task 
		/// </summary>
		/// <param name="fullFileName">The full filename of the file to be applied</param>
		/// <param name="attachmentPropertyDefinition">The property definition of the attachment property</param>
		/// <param name="attachmentType">The type of the attachment</param>
		/// <exception cref="System.ArgumentException">If the parameter attachmentPropertyDefinition is not of type Attachment</exception>
		public void ApplyAttachment( string fullFileName, TaskPropertyDefinition attachmentPropertyDefinition, TypeOfAttachment attachmentType )
		{
			if ( null == attachmentPropertyDefinition )
			{
				// A null definition is logged and ignored rather than thrown, unlike in the
				// property setters.
				m_Log.Error( "Attachment Property Definition is null" );
				return;
			}

			if ( attachmentPropertyDefinition.Datatype != TaskPropertyType.Attachment )
			{
				throw new ArgumentException( "Is not an attachment property", "attachmentPropertyDefinition" );
			}

			// If the full file name is not empty, copy the attachment to the model directory and update the property value
			if ( !String.IsNullOrEmpty( fullFileName ) )
			{
				if ( fullFileName.Contains( "Ł" ) )
				{
					m_Log.DebugFormat( "Replacing Central Europe char 'Ł' in filename {0}", fullFileName );
					// The character is replaced throughout the path before the existence check and
					// the copy. Because FILENAMEFIELD_START_TOKEN begins with the replacement
					// character, a 'Ł{' sequence in the name then marks a field for
					// ApplyFileNameFields.
					fullFileName = fullFileName.Replace( 'Ł', '£' );
				}

				// A missing source file is logged, and the method returns without touching the
				// property.
				if ( !File.Exists( fullFileName ) )
				{
					m_Log.Error( string.Format( "The file '{0}' doesn't exists", fullFileName ) );
					return;
				}

				String targetFilename = Path.GetFileName( fullFileName );
				// Fields are expanded in the target name only: "£{TaskName}.txt" for a task named
				// Road becomes "Road.txt", while the source is still read under its own name.
				String targetFilenameFixed = ApplyFileNameFields( targetFilename );

				String targetFolder = GetAttachmentFolderPath();

				// A file already in the attachment folder is not copied again, and only its
				// expanded name is stored. The folder comparison ignores case.
				if ( !string.Equals( targetFolder, Path.GetDirectoryName( fullFileName ), StringComparison.CurrentCultureIgnoreCase ) )
				{
					// Create folder if not exists
					if ( !Directory.Exists( targetFolder ) )
					{
						// The attachment folder is created on first use.
						Directory.CreateDirectory( targetFolder );
					}
					string targetPath = Path.Combine( targetFolder, targetFilenameFixed );

					// Copy file
					File.Copy( fullFileName, targetPath, true );

					// Remove readonly
					FileAttributes fileAttr = File.GetAttributes( targetPath );

					// Change attributes
					if ( fileAttr.HasFlag( FileAttributes.ReadOnly ) )
					{
						// XOR clears ReadOnly because the flag is known to be set here, leaving
						// the other attributes as they were, so the copy in the attachment folder
						// stays writable.
						File.SetAttributes( targetPath, fileAttr ^ FileAttributes.ReadOnly );
					}

					// The copy itself counts as a change, so this notifies even when the stored
					// name below is unchanged.
					NotifyChange();
				}

				// Only the expanded file name is stored; GetFullPathOfAttachment later joins it to
				// the attachment folder.
				SetAttachmentProperty( attachmentPropertyDefinition, targetFilenameFixed, attachmentType );
			}
			else
			{
				// An empty or null file name clears the attachment by storing an empty string,
				// which GetFullPathOfAttachment reports as null.
				SetAttachmentProperty( attachmentPropertyDefinition, string.Empty, attachmentType );
			}
		}

		/// <summary>
		/// Apply attachment to the current task 
		/// </summary>
		/// <param name="fullFileName">The full filename of the file to be applied</param>
		/// <param name="attachmentPropertyDefinition">The property definition of the attachment property</param>
		/// <exception cref="System.ArgumentException">If the parameter attachmentPropertyDefinition is not of type Attachment</exception>
		public void ApplyAttachment( string fullFileName, TaskPropertyDefinition attachmentPropertyDefinition )
		{
			ApplyAttachment( fullFileName, attachmentPropertyDefinition, TypeOfAttachment.Normal );
		}

		/// <summary>
		/// Apply attachment list to the current task 
		/// </summary>
		/// <param name="fullFileNames">The array of full filenames of the files to be applied</param>
		/// <param name="basePath">Preserves directory structure within attachment collection</param>
		/// <param name="attachmentListPropertyDefinition">The property definition of the attachment list property</param>
		/// <exception cref="System.ArgumentException">If the parameter attachmentListPropertyDefinition is not of type Attachment</exception>
		public void ApplyAttachments( String[] fullFileNames, string basePath, TaskPropertyDefinition attachmentListPropertyDefinition )
		{
			if ( null == attachmentListPropertyDefinition )
			{
				m_Log.Error( "Attachment List Property Definition is null" );
				return;
			}

			if ( attachmentListPropertyDefinition.Datatype != TaskPropertyType.AttachmentList )
			{
				throw new ArgumentException( "Is not an attachment list property", "attachmentListPropertyDefinition" );
			}

			if ( null == fullFileNames )
			{
				// A null array removes the list property entirely.
				SetAttachmentListProperty( attachmentListPropertyDefinition, null );
				return;
			}

			// Holds one relative name for each input entry, in the same order.
			string[] targetFilenames = new string[fullFileNames.Length];

			// For each element in array
			for ( int idx = 0; idx < fullFileNames.Length; ++idx )
			{
				string fullFileName = fullFileNames[idx];
				if ( fullFileName.Contains( "Ł" ) )
				{
					m_Log.DebugFormat( "Replacing Central Europe char 'Ł' in filename {0}", fullFileName );
					fullFileName = fullFileName.Replace( 'Ł', '£' );
				}

				if ( !File.Exists( fullFileName ) )
				{
					m_Log.Error( string.Format( "The file '{0}' doesn't exists", fullFileName ) );
					// One missing file ends the whole operation: files already copied for earlier
					// entries stay in the folder, but the property is not updated.
					return;
				}

				string targetFilename = Path.GetFileName( fullFileName );
				string targetFilenameFixed = ApplyFileNameFields( targetFilename );
				String targetFilenameRelative = targetFilenameFixed;

				// The base attachment folder is recomputed for each entry, because a subfolder may
				// be appended below.
				String targetFolder = GetAttachmentFolderPath();
				String fileDirectory = Path.GetDirectoryName( fullFileName );

				// if you're preserving the directory structure, make adjustments
				if ( !string.IsNullOrWhiteSpace( basePath ) && fileDirectory.StartsWith( basePath, StringComparison.CurrentCultureIgnoreCase ) )
				{
					// edit out path to get to subfolder
					String subFolder = fileDirectory.Substring( basePath.Length ).TrimStart( Path.DirectorySeparatorChar );
					// For example, basePath C:\In and file C:\In\sub\a.txt give subFolder "sub",
					// so the copy goes to the attachment folder's sub subfolder and sub\a.txt is
					// stored. The prefix test is a plain case-insensitive string comparison.
					if ( subFolder != string.Empty )
					{
						targetFolder = Path.Combine( targetFolder, subFolder );
						targetFilenameRelative = Path.Combine( subFolder, targetFilenameFixed );
					}
				}

				// Files outside basePath, or any file when no basePath is given, are flattened
				// into the attachment folder under their expanded name.
				if ( !string.Equals( targetFolder, Path.GetDirectoryName( fullFileName ), StringComparison.CurrentCultureIgnoreCase ) )
				{
					// Create folder if not exists
					if ( !Directory.Exists( targetFolder ) )
					{
						Directory.CreateDirectory( targetFolder );
					}
					string targetPath = Path.Combine( targetFolder, targetFilenameFixed );

					// Copy file
					File.Copy( fullFileName, targetPath, true );

					// Remove readonly
					FileAttributes fileAttr = File.GetAttributes( targetPath );

					// Change attributes
					if ( fileAttr.HasFlag( FileAttributes.ReadOnly ) )
					{
						File.SetAttributes( targetPath, fileAttr ^ FileAttributes.ReadOnly );
					}
				}
				// Each entry stores the path relative to the attachment folder, which
				// GetFullPathOfAttachments joins back to a full path.
				targetFilenames[idx] = targetFilenameRelative;
			}

			// Update property
			SetAttachmentListProperty( attachmentListPropertyDefinition, targetFilenames );
		}

		/// <summary>
		/// Apply attachment list to the current task 
		/// </summary>
		/// <param name="fullFileNames">The array of full filenames of the files to be applied</param>
		/// <param name="attachmentListPropertyDefinition">The property definition of the attachment list property</param>
		/// <exception cref="System.ArgumentException">If the parameter attachmentListPropertyDefinition is not of type Attachment</exception>
		public void ApplyAttachments( String[] fullFileNames, TaskPropertyDefinition attachmentListPropertyDefinition )
		{
			ApplyAttachments( fullFileNames, null, attachmentListPropertyDefinition );
		}

		public void SetBlobAttachment( TaskAttachmentFile attachmentFile, TaskPropertyDefinition attachmentBlobPropertyDefinition )
		{
			if ( null == attachmentBlobPropertyDefinition )
			{
				throw new ArgumentNullException( "attachmentPropertyDefinition" );
			}

			if ( attachmentBlobPropertyDefinition.Datatype != TaskPropertyType.AttachmentBlob )
			{
				throw new ArgumentException( "Is not an attachment blob property", "attachmentBlobPropertyDefinition" );
			}

			// A null file removes the property from each loaded helper, without requiring loaded
			// properties and without calling NotifyChange.
			if ( null == attachmentFile )
			{
				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.RemoveProperty( attachmentBlobPropertyDefinition.Name );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.RemoveProperty( attachmentBlobPropertyDefinition.Name );
				}
			}
			else
			{
				EnsureTaskPropertiesPresent();

				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.set_BlobAttachmentProperties( attachmentBlobPropertyDefinition.Name, attachmentFile );
					// Blob attachments are always marked as Normal attachments.
					SetAttachmentType( m_TaskDefinitionProperties, attachmentBlobPropertyDefinition, TypeOfAttachment.Normal );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_BlobAttachmentProperties( attachmentBlobPropertyDefinition.Name, attachmentFile );
					SetAttachmentType( m_TaskExecProperties, attachmentBlobPropertyDefinition, TypeOfAttachment.Normal );
				}

				NotifyChange();
			}
		}

		public void SetBlobAttachments( TaskAttachmentFileList attachmentFiles, TaskPropertyDefinition attachmentBlobListPropertyDefinition )
		{
			if ( null == attachmentBlobListPropertyDefinition )
			{
				throw new ArgumentNullException( "attachmentPropertyDefinition" );
			}

			if ( attachmentBlobListPropertyDefinition.Datatype != TaskPropertyType.AttachmentBlobList )
			{
				throw new ArgumentException( "Is not an attachment blob property", "attachmentBlobPropertyDefinition" );
			}

			EnsureTaskPropertiesPresent();

			if ( null == attachmentFiles )
			{
				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.RemoveProperty( attachmentBlobListPropertyDefinition.Name );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.RemoveProperty( attachmentBlobListPropertyDefinition.Name );
				}
			}
			else
			{
				if ( null != m_TaskDefinitionProperties )
				{
					// The list writes its changes into each loaded helper under the property name
					// through PersistLocalChangesToBlob.
					attachmentFiles.PersistLocalChangesToBlob( m_TaskDefinitionProperties, attachmentBlobListPropertyDefinition.Name );
				}

				if ( null != m_TaskExecProperties )
				{
					attachmentFiles.PersistLocalChangesToBlob( m_TaskExecProperties, attachmentBlobListPropertyDefinition.Name );
				}
			}

			// Notifies unconditionally, for both removal and update.
			NotifyChange();
		}

		public void SetVersionProperty( TaskPropertyDefinition propDefinition, Version value )
		{
			if ( null == propDefinition )
			{
				throw new ArgumentNullException( "propDefinition" );
			}

			if ( propDefinition.Datatype != TaskPropertyType.Version )
			{
				throw new ArgumentException( "Property must be of a type Version", "propDefinition" );
			}

			// The version is stored as Version.ToString text, e.g. "2.1.0", which
			// GetVersionProperty parses back with Version.TryParse.
			string versionString = null != value ? value.ToString() : null;

			if ( SetStringPropertyValue( propDefinition.Name, versionString ) )
			{
				NotifyChange();
			}
		}

		public void SetReportDefinitionProperty( QuadriReportDefinition reportDefinition )
		{
			EnsureTaskPropertiesPresent();

			QuadriReportDefinition currReportDefinition = GetReportDefinitionProperty();
			TaskPropertyHelper helper;

			helper = m_TaskDefinitionProperties;
			if ( null != helper )
			{
				helper.ReportDefinitionProperty = reportDefinition;
			}

			helper = m_TaskExecProperties;
			if ( null != helper )
			{
				helper.ReportDefinitionProperty = reportDefinition;
			}

			// Change is judged by Equals on the old report definition, and having no old one
			// always notifies.
			if ( currReportDefinition == null || !currReportDefinition.Equals( reportDefinition ) )
			{
				NotifyChange();
			}
		}

		public void SetReportProperty( QuadriReport report )
		{
			EnsureTaskPropertiesPresent();

			QuadriReport currReport = GetReportProperty();
			TaskPropertyHelper helper;

			helper = m_TaskDefinitionProperties;
			if ( null != helper )
			{
				helper.ReportProperty = report;
			}

			helper = m_TaskExecProperties;
			if ( null != helper )
			{
				helper.ReportProperty = report;
			}

			// Same rule as for the report definition: compared with Equals, and notifies when no
			// report was stored before.
			if ( currReport == null || !currReport.Equals( report ) )
			{
				NotifyChange();
			}
		}
		#endregion // Simple standalone, non complex types (and selections as one) properties
		#endregion
		#endregion

		#region Protected
		/// <summary>
		/// Creates the task type definition that this serializer serves
		/// </summary>
		/// <returns>The task type definition</returns>
		protected abstract TaskTypeDefinition InitializeDefinition();

		protected TaskPropertyHelper TaskProperties   // READ ONLY
		{
			get
			{
				// Reads prefer the execution helper and fall back to the definition helper. The
				// result is null when nothing is loaded, which is why accessors call
				// EnsureTaskPropertiesPresent first.
				return m_TaskExecProperties ?? m_TaskDefinitionProperties;
			}
		}

		protected QuadriTaskDefinition CurrentTaskDefinition
		{
			get
			{
				return m_CurrentTaskDefinition;
			}
		}

		protected void EnsureTaskPropertiesPresent()
		{
			// Either helper satisfies this guard, which the accessors above call before touching
			// TaskProperties.
			if ( null == m_TaskExecProperties && null == m_TaskDefinitionProperties )
			{
				throw new InvalidOperationException( "No TaskProperties present on TaskSerializer" );
			}
		}

		protected void EnsureTaskExecPropertiesPresent()
		{
			// A stricter guard for derived classes that need execution properties specifically.
			if ( null == m_TaskExecProperties )
			{
				throw new InvalidOperationException( "No TaskExecution Properties present on TaskSerializer" );
			}

		}

		protected void EnsureCurrentTaskExecutionPresent()
		{
			// Guards derived-class code that needs the execution object itself, such as its model.
			if ( null == m_CurrentTaskExec )
			{
				throw new InvalidOperationException( "No Current Task execution present on TaskSerializer" );
			}

		}

		protected void EnsureCurrentTaskDefinitionPresent()
		{
			// Needed before using the GUID, attachment folder or predecessors of the current task.
			if ( null == m_CurrentTaskDefinition )
			{
				throw new InvalidOperationException( "No Current Task definition present on TaskSerializer" );
			}
		}	// EnsureCurrentTaskDefinitionPresent()
		#endregion // Protected

		#region --- Helper function ---
		/// <summary>
		/// Sets the attachment type
		/// </summary>
		/// <param name="propertyHelper">The property helper with the attachment</param>
		/// <param name="propDefinition">The property definition of the attachment property</param>
		/// <param name="attachmentType">The type of the attachment to be set</param>
		private void SetAttachmentType( TaskPropertyHelper propertyHelper, TaskPropertyDefinition propDefinition, TypeOfAttachment attachmentType )
		{
			// Every value other than Main and ConversionFile, including Normal, marks the
			// attachment as normal.
			switch ( attachmentType )
			{
				case TypeOfAttachment.Main:
					propertyHelper.MarkAsMainAttachmentProperty( propDefinition.Name );
					break;
				case TypeOfAttachment.ConversionFile:
					propertyHelper.MarkAsConversionFileAttachmentProperty( propDefinition.Name );
					break;
				default:
					propertyHelper.MarkAsNormalAttachmentProperty( propDefinition.Name );
					break;
			}
		}

		/// <summary>
		/// Sets up predecessors from Selections
		/// </summary>
		private void SetupPredecessors()
		{
			// The dictionary acts as a set of task ids referenced by the current queries; all its
			// values are null.
			Dictionary<int, QuadriTaskDefinition> predecessorIds = ExtractPredecessorsFromQueries();

			foreach ( QuadriTaskDefinition taskDef in m_CurrentTaskDefinition.Predecessors )
			{
				// An existing predecessor that is still referenced is taken out of the set, so it
				// is neither dropped nor added again; one no longer referenced is removed from the
				// task. For example, predecessors {3, 5} and query ids {5, 8}: 3 is removed, 5 is
				// kept and 8 is added below.
				if ( !predecessorIds.Remove( taskDef.TaskTypeID ) )
				{
					m_CurrentTaskDefinition.RemovePredecessor( taskDef );
				}
			}

			// For all tasks left in list, add them as predecessors
			foreach ( int predecessorId in predecessorIds.Keys )
			{
				// The remaining ids are looked up in the task index; an id with no matching task
				// is logged and skipped.
				QuadriTaskDefinition taskDef = m_CurrentTaskDefinition.TaskIndex.FindTaskDefinition( predecessorId );

				if ( null != taskDef )
				{
					m_CurrentTaskDefinition.AddPredecessor( taskDef );
				}
				else
				{
					m_Log.WarnFormat( "Task type id {0} referenced from a query in task {1} doesn't exists.", predecessorId, m_CurrentTaskDefinition.Name );
				}
			}
		}

		/// <summary>
		/// The result is marshalled as a one-byte boolean and tells callers whether to notify.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		private bool SetStringPropertyValue( string propertyName, String value )
		{
			if ( null == propertyName )
			{
				throw new ArgumentNullException( "propertyName" );
			}

			EnsureTaskPropertiesPresent();
			// The current value comes from the execution helper when one is loaded.
			String currentValue = GetStringPropertyValue( propertyName );

			if ( null == value )
			{
				// Removing a value that is not there does nothing and returns false.
				if ( null != currentValue )
				{
					if ( null != m_TaskDefinitionProperties )
					{
						m_TaskDefinitionProperties.RemoveProperty( propertyName );
					}

					if ( null != m_TaskExecProperties )
					{
						m_TaskExecProperties.RemoveProperty( propertyName );
					}
				}
			}
			else
			{
				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.set_StringProperties( propertyName, value );
				}
				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_StringProperties( propertyName, value );
				}
			}

			// String != compares by value, so writing the same text returns false and no
			// notification follows.
			return ( currentValue != value );
		}

		private String GetStringPropertyValue( string propertyName )
		{
			if ( null == propertyName )
			{
				throw new ArgumentNullException( "propertyName" );
			}

			EnsureTaskPropertiesPresent();

			if ( TaskProperties.ContainsStringProperty( propertyName ) )
			{
				return TaskProperties.get_StringProperties( propertyName );
			}
			else
			{
				return null;
			}
		}

		private int? GetIntPropertyValue( string propertyName )
		{
			if ( null == propertyName )
			{
				throw new ArgumentNullException( "propertyName" );
			}

			EnsureTaskPropertiesPresent();
			// Null means no integer slot exists under the name, which StringList code uses to tell
			// counted from delimited form.
			if ( TaskProperties.ContainsIntegerProperty( propertyName ) )
			{
				return TaskProperties.get_IntegerProperties( propertyName );
			}
			else
			{
				return null;
			}
		}

		[return: MarshalAs( UnmanagedType.U1 )]
		private bool SetIntPropertyValue( string propertyName, int? value )
		{
			if ( null == propertyName )
			{
				throw new ArgumentNullException( "propertyName" );
			}

			EnsureTaskPropertiesPresent();

			int? currentValue = GetIntPropertyValue( propertyName );

			if ( value.HasValue )
			{
				if ( null != m_TaskDefinitionProperties )
				{
					m_TaskDefinitionProperties.set_IntegerProperties( propertyName, value.Value );
				}

				if ( null != m_TaskExecProperties )
				{
					m_TaskExecProperties.set_IntegerProperties( propertyName, value.Value );
				}
			}
			else
			{
				// Clearing an absent integer does nothing and returns false.
				if ( currentValue.HasValue )
				{
					if ( null != m_TaskDefinitionProperties )
					{
						m_TaskDefinitionProperties.RemoveProperty( propertyName );
					}

					if ( null != m_TaskExecProperties )
					{
						m_TaskExecProperties.RemoveProperty( propertyName );
					}
				}
			}

			// This is a lifted comparison of nullable ints: null against null is unchanged, while
			// null against 0 is a change.
			return ( currentValue != value );
		}

		private string FindFileNameField( string fileName, out int startPos, out int fieldLength )
		{
			string fieldName = null;
			fieldLength = 0;
			// Finds the first start token and the first end token after it. For example,
			// "Report£{TaskName}.pdf" gives startPos 6, endNamePos 8, endPos 16, fieldLength 11
			// and fieldName "TaskName".
			startPos = fileName.IndexOf( FILENAMEFIELD_START_TOKEN, StringComparison.InvariantCulture );

			if ( startPos >= 0 )
			{
				int endNamePos = startPos + FILENAMEFIELD_START_TOKEN.Length;
				int endPos = fileName.IndexOf( FILENAMEFIELD_END_TOKEN, endNamePos, StringComparison.InvariantCulture );
				// A start token with no later end token yields no field, and the name is left
				// unchanged.
				if ( endPos >= 0 )
				{
					fieldLength = endPos - startPos + FILENAMEFIELD_END_TOKEN.Length;
					fieldName = fileName.Substring( endNamePos, endPos - endNamePos );
				}
			}

			return fieldName;
		}

		private string ApplyFileNameFields( string fileName )
		{
			if ( null == fileName )
			{
				throw new ArgumentNullException( "fileName" );
			}

			string retVal = fileName;
			int fieldStartPos;
			int fieldLength;
			string fieldName = FindFileNameField( fileName, out fieldStartPos, out fieldLength );

			if ( null != fieldName )
			{
				// A current task definition is needed only when the name actually contains a
				// field.
				if ( null == m_CurrentTaskDefinition )
				{
					throw new System.InvalidOperationException( "No current Task Definition" );
				}

				// An unknown field name expands to an empty string, dropping the token. The rest
				// after the field is expanded recursively, so "£{TaskName}_£{TaskGuid}.dwg"
				// becomes the task name, an underscore, the braced GUID and ".dwg".
				string strToInsert = string.Empty;
				if ( fieldName.Equals( FILENAMEFIELD_TASK_NAME, StringComparison.InvariantCultureIgnoreCase ) )
				{
					strToInsert = m_CurrentTaskDefinition.Name;
				}
				else if ( fieldName.Equals( FILENAMEFIELD_TASK_GUID, StringComparison.InvariantCultureIgnoreCase ) )
				{
					strToInsert = GetAttachmentFolderName( m_CurrentTaskDefinition );
				}

				// Build the filename
				retVal = fileName.Substring( 0, fieldStartPos ) + strToInsert + ApplyFileNameFields( fileName.Substring( fieldStartPos + fieldLength ) );
			}

			return retVal;
		}

		/// <summary>
		/// Gets all predecessors from all the task definition properties in a dictionary. Therefore no duplicate entries
		/// </summary>
		/// <returns>A dictionary with predecessors to current task definition. Where value the null reference</returns>
		private Dictionary<int, QuadriTaskDefinition> ExtractPredecessorsFromQueries()
		{
			// Scans every property of the task type, not only the one just set, so the result
			// reflects all predecessor-producing queries together.
			EnsureCurrentTaskDefinitionPresent();
			Dictionary<int, QuadriTaskDefinition> predecessorIds = new Dictionary<int, QuadriTaskDefinition>();
			foreach ( TaskPropertyDefinition taskPropDef in Definition.Properties )
			{
				if ( taskPropDef.IsPredecessorProducingQuery() )
				{
					// Reads the definition helper directly, so definition properties must be
					// loaded; SetSelection checks this before calling SetupPredecessors.
					QuadriSelection selection = m_TaskDefinitionProperties.GetSelection( taskPropDef.Name );

					if ( null != selection )
					{
						// Add id to list of predecessors
						foreach ( int taskId in selection.ChoosenTaskDefinitionIds )
						{
							// Assigning through the indexer collapses ids repeated across queries
							// into one entry.
							predecessorIds[taskId] = null;
						}
					}
				}
			}
			return predecessorIds;
		}


		/// <summary>
		/// Notifies that something changed
		/// </summary>
		private void NotifyChange()
		{
			// With an execution loaded, only the execution is refreshed; otherwise the
			// definition's model is told that this task type id changed. With neither, or with a
			// definition that has no model, nothing is notified.
			QuadriTaskExecution currentExec = m_CurrentTaskExec;
			if ( null != m_CurrentTaskExec )
			{
				currentExec.Refresh();
			}
			else
			{
				QuadriTaskDefinition currentModel = m_CurrentTaskDefinition;
				if ( null != currentModel )
				{
					QuadriModel model = currentModel.Model;
					if ( null != model )
					{
						model.NotifyTaskModelChanged( new int[1] { m_CurrentTaskDefinition.TaskTypeID } );
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Stored with each Attachment property through SetAttachmentType and read back by
		/// GetTypeOfAttachmentProperty.
		/// </summary>
		public enum TypeOfAttachment
		{
			Normal,
			Main,
			ConversionFile
		}

		#region private static fields ---

		/// <summary>
		/// Member log object
		/// </summary>
		private static ILog m_Log = LogManager.GetLogger( typeof( TaskSerializerBase ) );

		/// <summary>
		/// Name of the selection property the serializers share
		/// </summary>
		protected const string SELECTION = "SELECTION";

		/// <summary>
		/// The '~¤~' string list separator
		/// </summary>
		private const string STRINGLIST_SEPARATOR = "~¤~";

		/// <summary>
		/// The ';' integer list seperator
		/// </summary>
		private static char INTEGERLIST_SEPARATOR = ';';

		/// <summary>
		/// Opens a file name field that ApplyFileNameFields expands in attachment names;
		/// FILENAMEFIELD_END_TOKEN closes it.
		/// </summary>
		private const string FILENAMEFIELD_START_TOKEN = "£{";

		/// <summary>
		/// The first occurrence after the start token closes the field, so field names cannot
		/// contain it.
		/// </summary>
		private const string FILENAMEFIELD_END_TOKEN = "}";

		/// <summary>
		/// Field name that is replaced by the task definition's Name; it is matched ignoring case.
		/// </summary>
		private const string FILENAMEFIELD_TASK_NAME = "TaskName";

		/// <summary>
		/// Field name that is replaced by the braced task GUID from GetAttachmentFolderName; it is
		/// matched ignoring case.
		/// </summary>
		private const string FILENAMEFIELD_TASK_GUID = "TaskGuid";

		/// <summary>
		/// The task base path is a temporary base path used when using templates
		/// </summary>
		private String m_TaskBasePath;

		// Directory where the model is located
		private String m_ModelDirectory;

		/// <summary>
		/// The task type definition that this serializer can serve
		/// </summary>
		private TaskTypeDefinition m_Definition;

		/// <summary>
		/// The current task execution property helper
		/// </summary>
		private TaskPropertyHelper m_TaskExecProperties;

		/// <summary>
		/// Properties of the current task definition, null for a temporary execution; setters write
		/// here as well as to the execution helper when both are loaded.
		/// </summary>
		private TaskPropertyHelper m_TaskDefinitionProperties;

		/// <summary>
		/// The current task execution
		/// </summary>
		private QuadriTaskExecution m_CurrentTaskExec;

		/// <summary>
		/// Definition of the current task, set also when initializing from an execution; source of
		/// the GUID, model, name, task type id and predecessors.
		/// </summary>
		private QuadriTaskDefinition m_CurrentTaskDefinition;
		#endregion
	}
}
