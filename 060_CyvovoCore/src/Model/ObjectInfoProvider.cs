namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Gives the names objects are shown by in messages and lists.
    /// </summary>
    public class ObjectInfoProvider
    {
        /// <summary>Gets the name an object is shown by; empty for no object.</summary>
        /// <param name="obj">The object.</param>
        public string GetObjectName(object obj)
        {
            return obj == null ? string.Empty : obj.ToString();
        }
    }
}
