namespace Cyvovo.Novapoint.ImportExport {
    /// <summary>
    /// Holds the triangulation settings of the import. No setting of its own is read by the import, so Assign has nothing to copy.
    /// </summary>
    public class TriangulationOptions {
        /// <summary>
        /// Copies the set options to a new target
        /// </summary>
        /// <param name="other">The target to copy the options to.</param>
        public void Assign(TriangulationOptions other) {
        }
    }
}
