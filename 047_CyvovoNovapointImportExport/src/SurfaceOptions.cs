namespace Cyvovo.Novapoint.ImportExport {
    #region Usings


    #endregion

    /// <summary>
    /// Surface options for the import: whether closed polylines become surfaces, and how faces are
    /// merged. The defaults come from Reset.
    /// </summary>
    public class SurfaceOptions {
        public enum MergeFaceOptions {
            MFO_None,
            MFO_To_Surface,
            MFO_To_Solid,
            MFO_Auto_Detect
        };

        private bool m_ClosedPolylines = false;
        private MergeFaceOptions m_MergeFaces = MergeFaceOptions.MFO_Auto_Detect;

        public SurfaceOptions() {
            Reset();
        }

        /// <summary>
        /// Reset the options to the default state
        /// </summary>
        public void Reset() {
            m_ClosedPolylines = false;
            m_MergeFaces = MergeFaceOptions.MFO_Auto_Detect;
        }

        /// <summary>
        /// Copies the set options to a new target
        /// </summary>
        /// <param name="other">The target to copy the options to.</param>
        public void Assign(SurfaceOptions other) {
            // Copies from other into this instance. other must not be null.
            m_ClosedPolylines = other.m_ClosedPolylines;
            m_MergeFaces = other.m_MergeFaces;
        }

        /// <summary>
        /// Read closed polylines as a surface
        /// </summary>
        public bool ClosedPolylines {
            get {
                return m_ClosedPolylines;
            }
            set {
                m_ClosedPolylines = value;
            }
        }

        /// <summary>
        /// Should faces be merged?
        /// </summary>
        public MergeFaceOptions MergeFaces {
            get {
                return m_MergeFaces;
            }
            set {
                m_MergeFaces = value;
            }
        }
    }
}
