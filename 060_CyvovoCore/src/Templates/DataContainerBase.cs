using System;
using System.Collections.ObjectModel;
using System.Xml;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.Templates
{
    /// <summary>
    /// Holds one section's data together with the handler that reads and writes it and the applier
    /// that validates and applies it.
    /// </summary>
    public abstract class DataContainerBase
    {

        private object m_Data;

        /// <summary>
        /// This function makes an instance of the data object that is required by the SectionHandler.
        /// I.E, it is used when there is no previous data available for this DataContainer instance, 
        /// which also means that the set of read documents does not have any information covered by 
        /// this DataContainer instance.
        /// </summary>
        protected abstract object CreateDefaultData();


        protected DataContainerBase(SectionHandlerBase sectionHandler, DataApplier applier)
        {
            if (sectionHandler == null)
                throw new ArgumentNullException(nameof(sectionHandler));
            if (applier == null)
                throw new ArgumentNullException(nameof(applier));

            SectionHandler = sectionHandler;
            Applier = applier;
            // Data stays null until Read or EnsureValidData is called.
            m_Data = null;
        }

        /// <summary>
        /// Make sure there IS some data for this DataContainer.
        /// If no data has been read, we'll need to create a default instance
        /// </summary>
        public void EnsureValidData()
        {
            if (m_Data == null)
                m_Data = CreateDefaultData();

            // A CreateDefaultData override that returns null makes this throw, so callers can rely
            // on Data being non-null afterwards.
            if (m_Data == null)
                throw new System.InvalidOperationException("No valid data available");
        }

        /// <summary>
        /// Returns a collection of tags that this DataContainers section handler supports.
        /// </summary>
        public ReadOnlyCollection<string> SupportedTags
        {
            get { return SectionHandler.SupportedTags; }
        }

        /// <summary>
        /// Checks the section handler if it supports the specified tags
        /// </summary>
        /// <param name="tag">The name of a tag to check</param>
        /// <returns>True or false</returns>
        public bool IsTagSupported(string tag)
        {
            // SectionHandler is never null once constructed, so this check only guards against
            // derived-class misuse.
            return (SectionHandler != null && SectionHandler.IsTagSupported(tag));
        }

        /// <summary>
        /// Reads data using the DataContainers section handler.
        /// The XML node passed in to this function is supposed to contain
        /// all the information required by the section handler to read it's
        /// data.
        /// </summary>
        public void Read(XmlNode xNode)
        {
            // Replaces any existing data, including defaults from EnsureValidData. A handler that
            // returns null leaves Data null again.
            m_Data = SectionHandler.Read(xNode);
        }

        /// <summary>
        /// Applies the data to a specifi reveiver.
        /// </summary>
        public void Apply(object receiver)
        {
            // Data may still be null here if neither Read nor EnsureValidData has been called.
            Applier?.Apply(Data, receiver);
        }

        /// <summary>
        /// Checks if the data in this container is valid by delegation
        /// to the DataContainers DataApplier instance.
        /// </summary>
        /// <returns>True if valid or false if invalid</returns>
        public bool IsValid()
        {
            if (Applier == null)
                return false;

            return Applier.IsValid(Data);
        }

        /// <summary>
        /// Gets data
        /// </summary>
        public object Data
        {
            get { return m_Data; }
        }

        /// <summary>
        /// Reference to the SectionHandler for this DataContainer instance
        /// </summary>
        public SectionHandlerBase SectionHandler { get; private set; }

        /// <summary>
        /// Reference to the DataApplier instance
        /// </summary>
        public DataApplier Applier { get; private set; }
    }
}
