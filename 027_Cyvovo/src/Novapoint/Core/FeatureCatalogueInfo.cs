using System;
using System.Collections.Generic;
using Cyvovo.Core.Model;
using System.Diagnostics;
using System.Collections.ObjectModel;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>   Information describing the feature catalogue of a single model. </summary>

    public class FeatureCatalogueInfo
    {
        /// <summary>   Gets the immutable numeric identifier for the model. </summary>
        /// <value> The immutable numeric identifier for the model. </value>
        public int PersistentId { [DebuggerStepThrough] get { return m_PersistentId; } }

        /// <summary>   Gets the name of the model. </summary>
        /// <value> The name of the model. </value>
        public string Name { [DebuggerStepThrough] get { return m_Name; } }

        /// <summary>   Gets the standard of the model. </summary>
        /// <value> The standard of the model. </value>
        public string Standard { [DebuggerStepThrough] get { return m_Standard; } }

        /// <summary>   Gets the version of the model. </summary>
        /// <value> The version of the model. </value>
        public string Version { [DebuggerStepThrough] get { return m_VersionStr; } }

        /// <summary>   Gets the parsed version of the model, same as the version string. </summary>
        public Version Ver { [DebuggerStepThrough] get { return m_Version; } }

        /// <summary>   Gets the date of the model when it was last edited. </summary>
        /// <value> The date of the model. </value>
        public DateTime Date { [DebuggerStepThrough] get { return m_Date; } }

        /// <summary>   Gets the owner of the model. </summary>
        /// <value> The owner of the model. </value>
        public string Owner { [DebuggerStepThrough] get { return m_Owner; } }

        /// <summary>   Gets the producer of the model. </summary>
        /// <value> The producer of the model. </value>
        public string Producer { [DebuggerStepThrough] get { return m_Producer; } }

        /// <summary>   Convert this object into a human-readable string. </summary>
        /// <returns> A string that represents this object. </returns>
        public override string ToString()
        {
            // Example: id 12 with name "Road" gives "12 - Road".
            return ((int)this.m_PersistentId).ToString() + " - " + this.m_Name;
        }

        /// <summary>   Gets a read only collection of standards that the model is based on.</summary>
        public ReadOnlyCollection<ModelInfo> BasedOn { get { return m_BasedOnCollection; } }

        /// <summary>   Gets a read only collection of all standards that the model is based on,
        ///             including the model's own.</summary>
        public ReadOnlyCollection<ModelInfo> AllStandards { get { return m_AllStandardsCollection; } }

        /// <summary>   Gets the model information. </summary>
        /// <returns>   The model information. </returns>
        public ModelInfo GetModelInfo()
        {
            return ModelInfo.CreateNew(m_Standard, m_Version, ModelInfo.CompatibilityFlags.Open | ModelInfo.CompatibilityFlags.Merge);
        }

        /// <summary>
        /// The path to the kxp file making up the feature catalogue of the project
        /// </summary>
        public string FileName
        {
            get { return kxp; }
            set { kxp = value; }
        }

        /// <summary>   Constructor. </summary>
        /// <param name="persistentId"> Immutable numeric identifier for the model. </param>
        /// <param name="name">         The name of the model. </param>
        /// <param name="standard">     The nvdb standard that the model is based on. </param>
        /// <param name="version">      The version of the model. </param>
        /// <param name="date">         The date of the model, i.e.the date the model was last edited. </param>
        /// <param name="owner">        The owner of the model. </param>
        /// <param name="producer">     The producer of the model. </param>
        public FeatureCatalogueInfo(int persistentId, string name, string standard, string version, DateTime date, string owner, string producer)
        {
            this.m_PersistentId = persistentId;
            this.m_Name = name;
            this.m_VersionStr = version;
            m_Version = null;
            this.m_Date = date;
            this.m_Owner = owner;
            this.m_Producer = producer;

            // A version that cannot be parsed becomes 0.0 instead of throwing, while the Version
            // string keeps the raw text.
            if (!System.Version.TryParse(version, out m_Version))
            {
                m_Version = new Version();
            }

            // An empty standard defaults to "NVDB"; otherwise only the part before the first '|'
            // is kept.
            if (String.IsNullOrWhiteSpace(standard))
            {
                this.m_Standard = "NVDB";
            }
            else
            {
                // Example: "NVDB|other" keeps "NVDB".
                this.m_Standard = standard.Split(new char[] { '|' })[0];
            }

            // The full unsplit standard string goes to the conformance lookup, not only its first
            // part.
            ReadOnlyCollection<ModelInfo> basedOnCollection = new ReadOnlyCollection<ModelInfo>(QuadriModelUtils.GetConformsTo(standard));
            m_BasedOnCollection = basedOnCollection;
            List<ModelInfo> allStandardsList = new List<ModelInfo>(basedOnCollection.Count + 1);
            // The model's own info is always first, followed by the standards it is based on.
            allStandardsList.Add(GetModelInfo());
            allStandardsList.AddRange(m_BasedOnCollection);
            m_AllStandardsCollection = new ReadOnlyCollection<ModelInfo>(allStandardsList);
        }


        /// <summary>   Persistent id. </summary>
        private int m_PersistentId;

        private string m_Name;
        private string m_Standard;
        private string m_VersionStr;
        
        /// <summary>   The version. </summary>
        private Version m_Version;

        /// <summary>   The date. </summary>
        private DateTime m_Date;

        private string m_Owner;
        private string m_Producer;
        private ReadOnlyCollection<ModelInfo> m_BasedOnCollection;
        private ReadOnlyCollection<ModelInfo> m_AllStandardsCollection;

        private string kxp;
    }
}
