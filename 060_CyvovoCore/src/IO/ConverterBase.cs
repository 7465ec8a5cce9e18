/*
 * Abstract base types for converters that map a source object model into a destination model, with
 * an abstract argument type that carries converter-specific settings into Convert.
 */
using Cyvovo.Core.Model;

namespace Cyvovo.Core.IO
{
    public abstract class ConverterArgs : System.EventArgs
    {
        protected ConverterArgs() { }
    }

    public abstract class ConverterBase : IService
    {
        public abstract void Convert(ObjectModel sourceModel, ObjectModel destinationModel, ConverterArgs args);

        #region Attributes
        public virtual string Description => "Description of the converter. How and what does it do?";
        #endregion

        protected ConverterBase() {}
    }
}
