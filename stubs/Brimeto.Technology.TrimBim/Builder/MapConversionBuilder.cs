// Stand-in for Brimeto TrimBim: MapConversionBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;

namespace Brimeto.Technology.TrimBim.Builder
{
    public class MapConversionBuilder
    {
        internal readonly List<MapConversion> Conversions = new List<MapConversion>();

        public void Add(MapConversion conversion)
        {
            Conversions.Add(conversion);
        }
    }
}
