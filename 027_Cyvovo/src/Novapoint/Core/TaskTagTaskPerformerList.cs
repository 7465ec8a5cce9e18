using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// TaskTagTaskPerformerList maintains relationship between verb and respective TaskPerformers in a list.
	/// Assumes one verb can hold only one task performer. Therefore if two tasks are present with the same verb, 
	/// the second one is not added.
	/// </summary>
	public class TaskTagTaskPerformerList
	{
		/// <summary>
		/// Keyed by verb, so each verb maps to at most one performer.
		/// </summary>
		Dictionary<TaskPerformerVerb, ITaskPerformer> m_Entries;
		TaskTypeDefinition m_Definition;

		/// <summary>
		/// Constructor -  Initializes m_Entries to new instance of Dictionary and adds taskperformer to dictionary
		/// </summary>
		/// <param name="taskPerformer">The task performer added to TaskTagTaskPerformerList</param>
		public TaskTagTaskPerformerList(ITaskPerformer taskPerformer)
		{
			m_Entries = new Dictionary<TaskPerformerVerb, ITaskPerformer>();

			m_Definition = null;

			// A null performer gives an empty list whose definition is not yet fixed.
			if (null != taskPerformer)
				Add(taskPerformer.Verb, taskPerformer);
		}

		/// <summary>
		/// Constructor - Initializes m_Entries to new instance of Dictionary
		/// </summary>
		/// <param name="taskTypeDefinition">The task type definition</param>
		public TaskTagTaskPerformerList(TaskTypeDefinition taskTypeDefinition)
		{
			m_Entries = new Dictionary<TaskPerformerVerb, ITaskPerformer>();

			m_Definition = taskTypeDefinition;

			// The field is assigned before the check, but the throw still stops construction.
			if (null == taskTypeDefinition)
				throw new ArgumentNullException("taskTypeDefinition");
		}

		/// <summary>
		/// Constructor - Initializes m_Entries and definition to new instance of Dictionary and null respectively 
		/// </summary>
		public TaskTagTaskPerformerList()
		{
			m_Entries = new Dictionary<TaskPerformerVerb, ITaskPerformer>();

			m_Definition = null;
		}

		/// <summary>
		/// Gets a count indicating total task performers available into the dictionary
		/// </summary>
		public int Count
		{
			get { return m_Entries.Count; }
		}

		/// <summary>
		/// This method add the details(DisplayTaskPerformer and TaskTypeDefinition) of the task 
		/// </summary>
		/// <param name="verb">task perfomer verb</param>
		/// <param name="taskPerformer">task performer to add</param>
		/// <returns> Status of the task performer addition  </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		bool Add(TaskPerformerVerb verb, ITaskPerformer taskPerformer)
		{
			bool status = false;
			// Performers with no tag or no definition are silently rejected; Dictionary.Add throws
			// on a duplicate verb, so callers check for the verb first.
			if ((null != taskPerformer.Tag) && (null != taskPerformer.Definition))
			{
				m_Entries.Add(verb, taskPerformer);
				// The first accepted performer fixes the definition for the list; later ones must
				// match it.
				m_Definition = taskPerformer.Definition;
				status = true;
			}
			return status;
		}

		/// <summary>
		/// Checks whether the taskPerformer is already exists in Dictionary
		/// </summary>
		/// <param name="taskPerformer">taskPerformer to be added</param>
		/// <returns>True if task not present, else False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Add(ITaskPerformer taskPerformer)
		{
			// A duplicate verb returns false and keeps the existing performer.
			if (!m_Entries.ContainsKey(taskPerformer.Verb))
			{
				if (m_Definition != null)
				{
					// Performers of a different task type definition are refused, so the list
					// never mixes definitions.
					if (m_Definition.Equals(taskPerformer.Definition))
					{
						Add(taskPerformer.Verb, taskPerformer);
					}
					else
					{
						return false;
					}
				}
				else
				{
					Add(taskPerformer.Verb, taskPerformer);
				}
				// Also returns true when the private Add rejected a performer with no tag or
				// definition, so true does not prove the performer was added.
				return true;
			}
			return false;

		}

		/// <summary>
		/// Removes the task performer from the dictionary based on the task performer name
		/// </summary>
		/// <param name="taskPerformer"> task performer to remove </param>
		/// <returns> Status of the task performer removal </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Remove(ITaskPerformer taskPerformer)
		{
			// Removal is by verb only, so this removes any performer registered under the same
			// verb, not necessarily this instance.
			return m_Entries.Remove(taskPerformer.Verb);
		}

		/// <summary>
		/// Finds the task performer corresponding to task performer verb
		/// </summary>
		/// <param name="verb">Task performer verb</param>
		/// <returns> Task performer details </returns>
		public ITaskPerformer FindTaskPerformer(TaskPerformerVerb verb)
		{
			ITaskPerformer taskPerformer = null;
			if (m_Entries.TryGetValue(verb, out taskPerformer))
				return taskPerformer;
			return null;
		}

		/// <summary>
		/// Returns Collection of TaskPerformers
		/// </summary>
		/// <returns>collection of all task performers from the dictionary</returns>
		public IEnumerable<ITaskPerformer> TaskPerformers
		{
			get { return m_Entries.Values; }
		}

		/// <summary>
		/// Gets the Task Performer task definition.
		/// </summary>
		public TaskTypeDefinition Definition
		{
			get
			{
				var _local = m_Definition;
				if (_local != null)
					return _local;
				return null;
			}
		}
	}
}
