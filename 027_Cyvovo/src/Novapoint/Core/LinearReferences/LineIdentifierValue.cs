namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// A value a line identifier attribute must have.
    /// </summary>
    public abstract class LineIdentifierValue
    {
        /// <summary>
        /// True when the attribute's value (as the model gives it) is this value.
        /// </summary>
        public abstract bool Matches(object attributeValue);
    }
}
