namespace Cyvovo.Novapoint.ImportExport {
    /// <summary>
    /// Holds how the drawing's user coordinate system (UCS) is treated on import.
    /// </summary>
    public class UcsOptions {
        private bool m_IgnoreUcs;
        private bool m_PromptUcs;

        /// <summary>
        /// Copies the set options to a new target
        /// </summary>
        /// <param name="other">The target to copy the options to.</param>
        public void Assign(UcsOptions other) {
            // Copies from other into this instance. other must not be null.
            m_IgnoreUcs = other.m_IgnoreUcs;
            m_PromptUcs = other.m_PromptUcs;
        }

        /// <summary>
        /// Ignore the user coordinate system of the drawing.
        /// </summary>
        public bool IgnoreUcs {
            get {
                return m_IgnoreUcs;
            }
            set {
                m_IgnoreUcs = value;
            }
        }

        /// <summary>
        /// Ask for the user coordinate system on import.
        /// </summary>
        public bool PromptUcs {
            get {
                return m_PromptUcs;
            }
            set {
                m_PromptUcs = value;
            }
        }
    }
}
