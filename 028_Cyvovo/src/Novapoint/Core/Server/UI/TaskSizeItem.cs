/*
 * Presents one QuadriTaskType as a row of the object size window, with its name, a fixed task
 * category and type name, the task as its model object, and a size that the caller sets afterwards
 * through SetSize. The Status text is worked out from the task's flags on first read and cached.
 * ContainsWords lets the window's search box filter rows.
 */
using System;
using System.Collections.Generic;
using QuadriBIMClientAPI.Model;
using Cyvovo.Beldalio.Forms.ObjectSizeWindow;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Forms.ObjectSizeWindow;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// A class for return on storage use of an item in a QuadriModel.
    /// </summary>
    public class TaskSizeItem : IObjectSizeItem
    {
        /// <summary>
        /// The wrapped task; Name, Status and Object all read from it.
        /// </summary>
        readonly QuadriTaskType m_TaskType;
        Forms.ObjectSizeWindow.MemorySize m_Size;
        /// <summary>
        /// Null until Status is first read; after that it holds the cached result.
        /// </summary>
        QuadriItemServerState? m_Status;

        /// <summary>
        /// Creates a new instance of TaskSizeItem.
        /// </summary>
        /// <param name="taskType">The task type.</param>
        public TaskSizeItem(QuadriTaskType taskType)
        {
            m_TaskType = taskType;
            // The row Id comes from the task type's TaskTypeID.
            Id = new SpecialInteger(taskType.TaskTypeID);
        }

        /// <inheritdoc />
        public string CategoryName
        {
            get
            {
                return Resource1.TasksCategory;
            }
        }

        /// <inheritdoc />
        public SpecialInteger Id { get; set; }

        /// <inheritdoc />
        public string Name
        {
            get
            {
                return m_TaskType.Name;
            }
        }

        /// <inheritdoc />
        public Forms.ObjectSizeWindow.MemorySize Size
        {
            get
            {
                return m_Size;
            }
        }

        /// <inheritdoc />
        public void SetSize(ulong size)
        {
            m_Size.Value = size;
        }

        /// <inheritdoc />
        public string Status
        {
            get
            {
                // Computed once; flag changes on the task after the first read are not reflected
                // in later reads.
                if (!m_Status.HasValue)
                {
                    // The order of checks sets precedence: a task flagged both new and updated
                    // reports New, and deleted is only checked when neither new nor updated
                    // applies.
                    if (m_TaskType.IsNew)
                    {
                        m_Status = QuadriItemServerState.New;
                    }
                    else if (m_TaskType.IsUpdated)
                    {
                        m_Status = QuadriItemServerState.Updated;
                    }
                    else if (m_TaskType.IsDeleted)
                    {
                        m_Status = QuadriItemServerState.Deleted;
                    }
                    else if (m_TaskType.IsBranchReadOnly)
                    {
                        m_Status = QuadriItemServerState.BranchReadOnly;
                    }
                    else
                    {
                        // With no flag set, only a task definition with new or modified executions
                        // counts as Updated; every other task type falls through to Normal.
                        QuadriTaskDefinition definition = m_TaskType as QuadriTaskDefinition;
                        if (definition != null && ObjectSizeUtilities.HasNewOrModifiedTaskExecutions(definition))
                        {
                            m_Status = QuadriItemServerState.Updated;
                        }
                        else
                        {
                            m_Status = QuadriItemServerState.Normal;
                        }
                    }
                }

                // The status appears as the enum member name, such as "Updated".
                return m_Status.ToString();
            }
        }

        /// <inheritdoc />
        public string TypeName
        {
            get
            {
                return Resource1.TaskTypeName;
            }
        }

        /// <inheritdoc />
        public IObjectBase Object
        {
            get
            {
                return m_TaskType;
            }
        }

        /// <summary>
        /// Whether every word is in the name or the type name, in any case.
        /// </summary>
        public bool ContainsWords(IEnumerable<string> words)
        {
            foreach (string word in words)
            {
                // Every word has to occur in Name or TypeName, ignoring case; the words "pipe" and
                // "main" match a task named "Main Pipe", and an empty word list matches any row.
                if (Name.IndexOf(word, StringComparison.InvariantCultureIgnoreCase) == -1 && TypeName.IndexOf(word, StringComparison.InvariantCultureIgnoreCase) == -1)
                    return false;
            }
            return true;
        }
    }
}
