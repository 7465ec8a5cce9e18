/*
 * Holds the list of quadri task definitions and a task type string that a template supplies for
 * quantity takeoff; the list starts empty and the type starts as an empty string.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class QuantityTakeoffTaskDefinitions
    {
        private List<QuadriTaskDefinition> m_TaskDefinitions;
        private string m_TaskType;

        public QuantityTakeoffTaskDefinitions() {
            m_TaskDefinitions = new List<QuadriTaskDefinition>();
            m_TaskType = "";
        }

        /// <summary>
        /// Returns the live list; the setter can replace it, and AddTaskDefinition and
        /// ClearTaskDefinitions act on whichever list is current.
        /// </summary>
        public List<QuadriTaskDefinition> TaskDefinitions
        {
            get { return m_TaskDefinitions; }
            set { m_TaskDefinitions = value; }
        }

        public string TaskType
        {
            get { return m_TaskType; }
            set { m_TaskType = value; }
        }

        public void AddTaskDefinition(QuadriTaskDefinition task) {
            m_TaskDefinitions.Add(task);
        }

        public void ClearTaskDefinitions() {
            m_TaskDefinitions.Clear();
        }

    }
}
