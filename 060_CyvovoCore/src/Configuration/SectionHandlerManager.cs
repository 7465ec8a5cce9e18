using System;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Base implementation of a section handler manager, to be used by configuration files.
    /// Subclass this object to implement your own properities, that will exposed to the 
    /// configuration handlers.
    /// </summary>
    public abstract class SectionHandlerManager
    {
        #region Declare

        private SectionHandlerCollection m_Sections;

        #endregion

        #region Construction

        //------------------------------------------------
        protected SectionHandlerManager()
        {
            InitializeInternalData();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initialize all internal data.
        /// </summary>
        private void InitializeInternalData()
        {
            // The collection is given this instance, so every handler added to it gets its Manager
            // set to this manager.
            m_Sections = new SectionHandlerCollection(this);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Check if the specified tag is supported by any of the sectionhandlers registered in this manager.
        /// </summary>		
        public bool IsTagSupported(string tag)
        {
            bool isTagSupported = false;

            foreach (SectionHandlerBase sect in m_Sections)
            {
                if (sect.IsTagSupported(tag))
                {
                    isTagSupported = true;
                    break;
                }
            }

            return isTagSupported;
        }

        /// <summary>
        /// Find the sectionhandler by specifying xml tag name.
        /// </summary>		
        public SectionHandlerBase FindHandlerForTag(string tag)
        {
            SectionHandlerBase rv = null;

            foreach (SectionHandlerBase sect in SectionHandlers)
            {
                if (sect.IsTagSupported(tag))
                {
                    rv = sect;
                    break;
                }
            }

            return rv;
        }

        /// <summary>
        /// Check if an objecttype is supported by any of the sectionhandlers registered in this manager.
        /// </summary>		
        public bool IsObjectTypeSupported(Type objectType)
        {
            bool isObjTypeSupported = false;

            foreach (SectionHandlerBase sect in m_Sections)
            {
                if (sect.IsObjectTypeSupported(objectType))
                {
                    isObjTypeSupported = true;
                    break;
                }
            }

            return isObjTypeSupported;
        }

        /// <summary>
        /// Find the sectionhandler by specifying the object type.
        /// </summary>		
        public SectionHandlerBase FindHandlerForObjectType(Type objectType)
        {
            SectionHandlerBase rv = null;

            foreach (SectionHandlerBase sect in SectionHandlers)
            {
                if (sect.IsObjectTypeSupported(objectType))
                {
                    rv = sect;
                    break;
                }
            }

            return rv;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Return a reference to all the sectionhandlers registered in this manager.
        /// </summary>
        public SectionHandlerCollection SectionHandlers
        {
            get { return m_Sections; }
        }
        #endregion
    }
}
