/*
 * Ordered, index-addressable list of data containers with no added behavior.
 */
using System.Collections.ObjectModel;

namespace Cyvovo.Core.Templates
{
    public class DataContainerCollection : Collection<DataContainerBase>
    {
        public DataContainerCollection() { }

    }
}
