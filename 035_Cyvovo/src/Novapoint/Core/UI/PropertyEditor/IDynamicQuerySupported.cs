using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor
{
    // A property control that implements this interface dynamically change the contents of the Selection property.
    public interface IDynamicQuerySupported
    {
        /// <summary>
        /// The property control changes this selection dynamically to match the current query.
        /// </summary>
        QuadriSelection Selection { get; set; }
    }
}
