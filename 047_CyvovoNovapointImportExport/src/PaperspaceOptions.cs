namespace Cyvovo.Novapoint.ImportExport {
    /// <summary>
    /// Holds whether paper space is read. It is off by default and after Reset.
    /// </summary>
    public class PaperspaceOptions {
        private bool m_ReadPaperspace = false;

        public PaperspaceOptions() {
            Reset();
        }

        /// <summary>
        /// Reset the options to the default state
        /// </summary>
        public void Reset() {
            m_ReadPaperspace = false;
        }

        /// <summary>
        /// Copies the set options to a new target
        /// </summary>
        /// <param name="other">The target to copy the options to.</param>
        public void Assign(PaperspaceOptions other) {
            // Copies from other into this instance. other must not be null.
            m_ReadPaperspace = other.m_ReadPaperspace;
        }

        /// <summary>
        /// Read PaperSpace Option Value.
        /// </summary>
        public bool ReadPaperspace {
            get {
                return m_ReadPaperspace;
            }
            set {
                m_ReadPaperspace = value;
            }
        }
    }
}
