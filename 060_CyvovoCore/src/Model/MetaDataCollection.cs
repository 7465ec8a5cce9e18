using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// The metadata of a model, at most one of each kind looked up by its type.
    /// </summary>
    public class MetaDataCollection : Collection<MetaDataBase>
    {
        /// <summary>Finds the metadata of a type; null when the model has none.</summary>
        /// <param name="metaDataType">The metadata type.</param>
        public MetaDataBase FindOfType(Type metaDataType)
        {
            return this.FirstOrDefault(metaData => metaDataType.IsInstanceOfType(metaData));
        }
    }
}
