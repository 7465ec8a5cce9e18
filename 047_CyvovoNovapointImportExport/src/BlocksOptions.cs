namespace Cyvovo.Novapoint.ImportExport {
    /// <summary>
    /// Holds whether block references and external references (xrefs) are exploded on import.
    /// </summary>
    public class BlocksOptions {
        private bool m_Blocks;
        private bool m_ExplodeXrefs;

        /// <summary>
        /// Copies the set options to a new target
        /// </summary>
        /// <param name="other">The target to copy the options to.</param>
        public void Assign(BlocksOptions other) {
            // Copies from other into this instance. other must not be null.
            m_Blocks = other.m_Blocks;
            m_ExplodeXrefs = other.m_ExplodeXrefs;
        }

        /// <summary>
        /// Explode the block references.
        /// </summary>
        public bool Blocks {
            get {
                return m_Blocks;
            }
            set {
                m_Blocks = value;
            }
        }

        /// <summary>
        /// Explode the external references (xrefs).
        /// </summary>
        public bool ExplodeXrefs {
            get {
                return m_ExplodeXrefs;
            }
            set {
                m_ExplodeXrefs = value;
            }
        }
    }
}
