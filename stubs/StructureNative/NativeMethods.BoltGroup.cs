// Stand-in for the native tunnel structure library: a group of bolts (its number, where its bolts
// are placed from and how they are directed, and the bolts themselves), as the BaseBoltGroup
// wrapper in 058_structure calls it. The group owns copies of the bolts added to it.
using System;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>
        /// What the group's bolts are placed from (a BoltLocalizationType_e value).
        /// </summary>
        public static int BBG_GetLocalizationType(CBaseBoltGroup* group) => NativeRecord.Get<int>(group, "LocalizationType");

        /// <summary>
        /// How the group's bolts are directed (a BoltDirectionType_e value).
        /// </summary>
        public static int BBG_GetDirectionType(CBaseBoltGroup* group) => NativeRecord.Get<int>(group, "DirectionType");

        public static double BBG_GetGroupNo(CBaseBoltGroup* group) => NativeRecord.Get<int>(group, "GroupNo");

        public static void BBG_SetGroupNo(CBaseBoltGroup* group, int groupNo) => NativeRecord.Set(group, "GroupNo", groupNo);

        /// <summary>
        /// Puts a copy of the bolt at the end of the group.
        /// </summary>
        public static void BBG_AddBolt(CBaseBoltGroup* group, CBaseBolt* bolt)
        {
            Bolts(group).Add((IntPtr)NativeRecord.Clone(bolt));
        }

        /// <summary>
        /// Takes the bolt at the index out of the group and frees it; false if there is none there.
        /// </summary>
        public static bool BBG_RemoveBolt(CBaseBoltGroup* group, int index)
        {
            List<IntPtr> bolts = Bolts(group);
            if (index < 0 || index >= bolts.Count)
                return false;
            NativeHeap.Delete((void*)bolts[index]);
            bolts.RemoveAt(index);
            return true;
        }

        public static int BBG_GetBoltCount(CBaseBoltGroup* group) => Bolts(group).Count;

        private static List<IntPtr> Bolts(CBaseBoltGroup* group)
        {
            if (!NativeRecord.Has(group, "Bolts"))
                NativeRecord.Set(group, "Bolts", new List<IntPtr>());
            return NativeRecord.Get<List<IntPtr>>(group, "Bolts");
        }
    }
}
