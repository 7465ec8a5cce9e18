namespace Cyvovo.Core.Application
{
    /// <summary>
    /// The application environment to use.
    /// </summary>
    public enum Environments
    {
        /// <summary>
        /// The environment used when none is given: the end-user environment, shown without a name.
        /// </summary>
        Default,

        /// <summary>
        /// The application isn't under development and the user is expecting correct working software.
        /// </summary>
        Production,

        /// <summary>
        /// The application is under development but it should be very close to the final product.
        /// </summary>
        Staging,

        /// <summary>
        /// The application is under test before it reaches staging.
        /// </summary>
        QA,

        /// <summary>
        /// The application is under development and indeterminate counts of aspects have to be checked.
        /// </summary>
        Development,

        /// <summary>
        /// A (fixed) distinctive application environment.
        /// </summary>
        Custom,
    }

    /// <summary>
    /// Aplication category.
    /// This refines pro-ality of a product.
    /// </summary>
    public enum ApplicationCategory
    {
        /// <summary>
        /// Professional use.
        /// Suitable for end-user environment.
        /// </summary>
        Pro,

        /// <summary>
        /// Limited professionality, occasional, amateur use.
        /// Suitable for end-user environment.
        /// </summary>
        Lite,

        /// <summary>
        /// The viewer: looks at models and does not change them.
        /// </summary>
        Viewer,

        /// <summary>
        /// The professional program, signed in with a licence.
        /// </summary>
        Professional,

        /// <summary>
        /// The viewer of Quadri models; models are opened read-only.
        /// </summary>
        QuadriViewer,

        /// <summary>
        /// The Novapoint program.
        /// </summary>
        Novapoint
    }
}
