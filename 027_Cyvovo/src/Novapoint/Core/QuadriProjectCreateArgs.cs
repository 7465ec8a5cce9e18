using System;
using Cyvovo.Core.CoordinateOperations;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Holds settings applied when a project is created.
    /// </summary>
    public class QuadriProjectCreateArgs : IQuadriProjectConfiguration
    {
        /// <summary>
        /// Constructor with extented parameters
        /// </summary>
        /// <param name="crs">CRS, coordinate reference system</param>
        /// <param name="typeRegistryId">Id for the feature type registry (use model config if 0)</param>
        /// <param name="typeRegistryOwner">Owner name for the feature type registry </param>
        /// <param name="typeRegistryProducer">Producer name for the feature type registry</param>
        public QuadriProjectCreateArgs(ICrsData crs, int typeRegistryId, string typeRegistryOwner, string typeRegistryProducer)
        {
            CRS = crs;
            TypeRegistryId = typeRegistryId;
            Owner = typeRegistryOwner;
            Producer = typeRegistryProducer;
        }

        /// <summary>
        /// Default constructor with no arguments, to create project with default arguments
        /// </summary>
        public QuadriProjectCreateArgs()
        {
            CRS = null;
            TypeRegistryId = 0;
            // The static defaults are read when the object is constructed; changing them later
            // does not affect existing instances.
            Owner = m_DefaultOwner;
            Producer = m_DefaultProducer;
            // Null means no reflink part attribute types are imported. The four-argument
            // constructor never sets this list or TypeRegistryFileName, so both stay null there.
            RefLinkPartAttributeTypeIds = null;
        }

        /// <summary>
        /// Coordinate reference system
        /// </summary>
        public ICrsData CRS { get; set; }

        /// <summary>
        /// Unit system the model is shown in
        /// </summary>
        public Cyvovo.Core.UnitConfiguration.UnitSystem ModelUnitSystem { get; set; }

        /// <summary>
        /// ID for the type registry (feature types), zero will be converted to a hardcoded undocumented value
        /// </summary>
        public Int32 TypeRegistryId { get; set; }

        /// <summary>
        /// Owner string for the feature registry (typically "Qg4")
        /// </summary>
        public String Owner { get; set; }

        /// <summary>
        /// Producer to the type registry, or get the model config value if null
        /// </summary>
        public String Producer { get; set; }

        /// <summary>
        /// Default owner for newly created projects
        /// </summary>
        public static String DefaultOwner
        {
            get { return m_DefaultOwner; }
            // These setters are static and change the defaults for every later default-constructed
            // instance in the process.
            set { m_DefaultOwner = value; }
        }

        /// <summary>
        /// Default producer for newly created projects
        /// </summary>
        public static String DefaultProducer
        {
            get { return m_DefaultProducer; }
            set { m_DefaultProducer = value; }
        }

        /// <summary>
        /// Default type registry ID value (non zero indicates a hardcoded integrated import registry)
        /// </summary>
        public static Int32 DefaultTypeRegistryId
        {
            get { return m_DefaultTypeRegistryId; }
            set { m_DefaultTypeRegistryId = value; }
        }

        /// <summary>
        /// Custom file location of HeiTypeRegistry.xsd, or null to use default location
        /// </summary>
        public String TypeRegistryFileName { get; set; }

        private static String m_DefaultOwner = "Qg4";
        private static String m_DefaultProducer = "Novapoint";
        private static Int32 m_DefaultTypeRegistryId = 0;

        /// <summary>
        /// List of RefLinkPartAttributeType ids to import as attribute on reflinks
        /// </summary>
        public virtual HashSet<int> RefLinkPartAttributeTypeIds { get; set; }
    }
}
