/*
 * Keeps a flat registry of data containers and answers which container handles a given tag name by
 * asking each one in turn. TemplateSectionHandler adds each container it creates here when its
 * ContainerManager property is set, so lookups cover containers from every template read since the
 * last Clear.
 */
namespace Cyvovo.Core.Templates
{
    public class DataContainerManager
    {
        private DataContainerCollection m_DataContainers;

        public DataContainerManager()
        {
            this.m_DataContainers = new DataContainerCollection();
        }

        /// <summary>
        /// Removes all previously read data
        /// </summary>
        public void Clear()
        {
            m_DataContainers.Clear();
        }

        /// <summary>
        /// Checks all DataContainers for the supplied tag
        /// </summary>
        /// <param name="tag">The name of a tag to track</param>
        /// <returns>True or false</returns>
        public bool IsTagSupported(string tag)
        {
            bool result = false;
            foreach (DataContainerBase container in DataContainers)
            {
                if (container.IsTagSupported(tag))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first container, in insertion order, whose section handler supports the tag,
        /// or null when none does; when several containers claim one tag, the earliest added wins.
        /// </summary>
        public DataContainerBase FindContainerForTag(string tag)
        {
            DataContainerBase result = null;
            foreach (DataContainerBase container in DataContainers)
            {
                if (container.IsTagSupported(tag))
                {
                    result = container;
                    break;
                }
            }
            return result;
        }
        public DataContainerCollection DataContainers
        {
            get { return m_DataContainers; }
        }   
    }
}
