namespace Cyvovo.Novapoint.ImportExport {
    /// <summary>
    /// Holds the measurement settings of the import. No setting of its own is read by the import, so Assign has nothing to copy.
    /// </summary>
    public class MeasurementOptions {
        /// <summary>
        /// Copies the set options to a new target
        /// </summary>
        /// <param name="other">The target to copy the options to.</param>
        public void Assign(MeasurementOptions other) {
        }
    }
}
