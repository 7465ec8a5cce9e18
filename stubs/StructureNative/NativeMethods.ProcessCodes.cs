// Stand-in for the native tunnel structure library: the process code check of rock support elements
// on a reference line. A process code stands for one kind of work, so every element of the line
// under the same code must carry the same process data: its values but where, when, by whom and how
// much (chainages, sectors, dates, surveyor, comment, ids, areas, quantities and counts) and its
// process codes.
using System;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        private static readonly HashSet<string> s_notProcessData = new HashSet<string>
        {
            "Comment", "DCMFeatureID", "DateTime", "FromChainage", "ToChainage", "Chainage", "LeftSectorBoundary",
            "RightSectorBoundary", "ObjectId", "Selected", "Surveyor", "TextPos", "Area", "Quantity", "TotalLength",
            "QuantityOfDryMass", "NumberOfBolts", "NumberOfSprayedRibs", "NumberOfSteelStraps", "NumberOfDrillHoles"
        };

        /// <summary>
        /// False when another element of the line has the element's code (under codeName) with other
        /// process data; the data being the values of the part named, when one is.
        /// </summary>
        public static bool CBaseRefLine_IsProcessCodeConsistent(CBaseRefLine* line, void* element, string codeName, string partName)
        {
            string code = NativeRecord.Get<string>(element, codeName);
            if (string.IsNullOrEmpty(code))
                return true;
            string data = ProcessData(element, partName);
            foreach (List<IntPtr> kind in Elements(line).Values)
                foreach (IntPtr other in kind)
                    if ((void*)other != element && NativeRecord.Get<string>((void*)other, codeName) == code && ProcessData((void*)other, partName) != data)
                        return false;
            return true;
        }

        private static string ProcessData(void* element, string partName)
        {
            void* holder = partName == null ? element : NativeRecord.Part<byte>(element, partName);
            SortedDictionary<string, string> data = new SortedDictionary<string, string>();
            foreach (KeyValuePair<string, object> value in NativeHeap.Get<NativeRecord>(holder).Values)
                if (!s_notProcessData.Contains(value.Key) && !value.Key.StartsWith("ProcessCode") && value.Value != null &&
                    (value.Value.GetType().IsPrimitive || value.Value is string || value.Value is Enum))
                    data[value.Key] = Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture);
            return string.Join(";", data);
        }
    }
}
