namespace Cyvovo.Novapoint.ImportExport {
    /// <summary>
    /// Holds which drawing entities the import skips: those on layer 0 and those in the origin.
    /// </summary>
    public class IgnoreFeaturesOptions {
        private bool m_IgnoreLayerZero;
        private bool m_IgnoreEntitiesInOrigin;

        /// <summary>
        /// Copies the set options to a new target
        /// </summary>
        /// <param name="other">The target to copy the options to.</param>
        public void Assign(IgnoreFeaturesOptions other) {
            // Copies from other into this instance. other must not be null.
            m_IgnoreLayerZero = other.m_IgnoreLayerZero;
            m_IgnoreEntitiesInOrigin = other.m_IgnoreEntitiesInOrigin;
        }

        /// <summary>
        /// Skip the entities on layer 0.
        /// </summary>
        public bool IgnoreLayerZero {
            get {
                return m_IgnoreLayerZero;
            }
            set {
                m_IgnoreLayerZero = value;
            }
        }

        /// <summary>
        /// Skip the entities that lie in the origin.
        /// </summary>
        public bool IgnoreEntitiesInOrigin {
            get {
                return m_IgnoreEntitiesInOrigin;
            }
            set {
                m_IgnoreEntitiesInOrigin = value;
            }
        }
    }
}
