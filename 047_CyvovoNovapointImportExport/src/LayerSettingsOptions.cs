namespace Cyvovo.Novapoint.ImportExport {
    using System.Collections.Generic;
    /// <summary>
    /// Layer filters for the import. A null Layers list means no per-layer choice, and the surface
    /// page then shows a placeholder row.
    /// </summary>
    public class LayerSettingsOptions {
        private List<Layer> m_Layers = null;
        private bool m_IgnoreHiddenLayers = false;
        private bool m_IgnoreFrozenLayers = false;
        private bool m_IgnoreLockedLayers = false;

        public LayerSettingsOptions() {
            Reset();
        }

        /// <summary>
        /// Reset the options to the default state
        /// </summary>
        public void Reset() {
            // Back to null, so no layers are listed and nothing is ignored.
            m_Layers = null;
            m_IgnoreHiddenLayers = false;
            m_IgnoreFrozenLayers = false;
            m_IgnoreLockedLayers = false;
        }

        /// <summary>
        /// Copies the set options to a new target
        /// </summary>
        /// <param name="other">The target to copy the options to.</param>
        public void Assign(LayerSettingsOptions other) {
            // Copies the reference, so both instances share one list and the same Layer objects. A
            // change made through one shows in the other.
            m_Layers = other.m_Layers;
            m_IgnoreHiddenLayers = other.m_IgnoreHiddenLayers;
            m_IgnoreFrozenLayers = other.m_IgnoreFrozenLayers;
            m_IgnoreLockedLayers = other.m_IgnoreLockedLayers;
        }

        /// <summary>
        /// Collection of selected layers
        /// </summary>
        public List<Layer> Layers {
            get {
                return m_Layers;
            }
            set {
                m_Layers = value;
            }
        }

        /// <summary>
        /// Indicates if hidden layers should be ignored.
        /// </summary>
        public bool IgnoreHiddenLayers {
            get {
                return m_IgnoreHiddenLayers;
            }
            set {
                m_IgnoreHiddenLayers = value;
            }
        }

        /// <summary>
        /// Indicates if frozen layers should be ignored.
        /// </summary>
        public bool IgnoreFrozenLayers {
            get {
                return m_IgnoreFrozenLayers;
            }
            set {
                m_IgnoreFrozenLayers = value;
            }
        }

        /// <summary>
        /// Indicates if locked layers should be ignored.
        /// </summary>
        public bool IgnoreLockedLayers {
            get {
                return m_IgnoreLockedLayers;
            }
            set {
                m_IgnoreLockedLayers = value;
            }
        }
    }
}
