using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Tasks
{
    /// <summary>
    /// Responsible for upgrade of a task from an older to a newer version.
    /// </summary>
    public class TaskUpgradeHelper
    {
        readonly QuadriTaskDefinition m_CurrentTaskDefinition;		

        /// <summary>
		/// Set up upgrading for a task.
		/// </summary>
        public TaskUpgradeHelper(QuadriTaskDefinition currentTaskDefinition)
		{
			m_CurrentTaskDefinition = currentTaskDefinition;	
		}

		/// <summary>
		/// Gets the version of the task that will be upgraded.
		/// </summary>		
		public string FromVersion
        {
			get
			{
                // A new serializer is built on every get, so each property read repeats the
                // creation and initialization; values are not cached between reads.
                GenericTaskSerializer serializer = GenericTaskSerializer.TryCreateAndInitialize(m_CurrentTaskDefinition);

                // Null from TryCreateAndInitialize means no serializer fits this task; the result
                // is then empty rather than an exception.
                return serializer == null ? string.Empty : string.Format("{0}", serializer.Version);
			}
		}

        /// <summary>
        /// Gets the version the task will be upgraded to, taken from the definition's current
        /// version.
        /// </summary>
        public string CurrentVersion
        {
            get
            {
                GenericTaskSerializer serializer = GenericTaskSerializer.TryCreateAndInitialize(m_CurrentTaskDefinition);

                return serializer == null ? string.Empty : string.Format("{0}", serializer.Definition.CurrentVersion);
            }
        }
        /// <summary>
        /// Returns the name of the task to be upgraded
        /// </summary>
        public string TaskName
        {
            get
            {
                GenericTaskSerializer serializer = GenericTaskSerializer.TryCreateAndInitialize(m_CurrentTaskDefinition);

                // A null Name is also mapped to empty, so callers never get null.
                return serializer == null ? string.Empty : serializer.Definition.Name ?? "";
            }
        }

        /// <summary>
        /// Falls back to base.ToString(), which gives the type name, not an empty string, when no
        /// serializer can be created, unlike the properties.
        /// </summary>
        public override string ToString()
        {
            GenericTaskSerializer serializer = GenericTaskSerializer.TryCreateAndInitialize(m_CurrentTaskDefinition);

            return serializer == null ? base.ToString() :
                string.Format("Upgrade task {0}. From {1} to {2}.", serializer.Definition.Name,
                    serializer.Version, serializer.Definition.CurrentVersion);
        }
	}
}
