namespace Cyvovo.Core.Templates
{
    /// <summary>
    /// Apply a data object onto some object
    /// </summary>
    public abstract class DataApplier
    {
        /// <summary>
        /// Apply data onto some object
        /// </summary>
        /// <remarks>There is no guarantee that IsValid has been called before</remarks>
        public abstract void Apply(object data, object receiver);

        /// <summary>
        /// Determine if the provided data object contains valid data.
        /// </summary>
        public virtual bool IsValid(object data) { return true; }
    }
}
