using System.ComponentModel;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// The form used to set the mapping rule between two values (input by the user).
    /// </summary>
    /// <seealso cref="Cyvovo.Beldalio.Core.IO.ConversionFileUI.MapValueToEnum" />
    internal class MapValueToValue : MapValueToEnum
    {
        /// <summary>
        /// Initializes the component.
        /// </summary>
        /// <param name="mapValues">Collection to be populated by the user.</param>
        /// <param name="sourceEnums">Original values.</param>
        /// <param name="destinationEnums">Destination values.</param>
        public MapValueToValue(BindingList<MapValue> mapValues, BindingList<object> sourceEnums, BindingList<object> destinationEnums)
            : base(mapValues, sourceEnums, destinationEnums)
        {
            // Only the caption differs from the base dialog; the columns and bindings come
            // unchanged from MapValueToEnum.
            label1.Text = "Value to Value Mapping";
        }
    }
}
