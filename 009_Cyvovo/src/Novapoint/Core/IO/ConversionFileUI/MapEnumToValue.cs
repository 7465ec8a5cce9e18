using System;
using System.ComponentModel;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// The form used to set the mapping rule from the legal values of an enumerated attribute to
    /// values the user types in.
    /// </summary>
    /// <seealso cref="Cyvovo.Beldalio.Core.IO.ConversionFileUI.MapValueToEnum" />
    internal class MapEnumToValue : MapValueToEnum
    {
        private readonly BindingList<object> m_sourceEnums;

        /// <param name="mapValues">Collection to be populated by the user (source ids and destination values).</param>
        /// <param name="sourceEnums">The legal values of the source attribute.</param>
        public MapEnumToValue(BindingList<MapValue> mapValues, BindingList<object> sourceEnums)
            : base(mapValues, new BindingList<object>(), new BindingList<object>())
        {
            m_sourceEnums = sourceEnums;
            label1.Text = "Enumeration to Value Mapping";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            MapEnumToEnum.BindSourceEnums(gridMapValues, m_sourceEnums);
        }
    }
}
