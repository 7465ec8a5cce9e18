namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// A linear reference system of a project: positions along the roads told by the road references, the features
    /// of one feature type of its catalogue.
    /// </summary>
    public class LinearReferenceSystem
    {
        internal LinearReferenceSystem(QuadriProject project, QuadriFeatureTypeItem referenceType)
        {
            Project = project;
            ReferenceType = referenceType;
        }

        /// <summary>
        /// The project the system tells positions in.
        /// </summary>
        public QuadriProject Project { get; private set; }

        /// <summary>
        /// The feature type of the road references.
        /// </summary>
        public QuadriFeatureTypeItem ReferenceType { get; private set; }
    }
}
