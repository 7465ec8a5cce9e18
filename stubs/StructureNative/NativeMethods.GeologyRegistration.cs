// Stand-in for the native tunnel structure library: what a geology registration keeps besides its
// points (its kind, text rotation, how its points are read, and the geology material, Q parameter,
// strike/dip and rock burst records it holds), as the GeologyRegistration wrapper in 058_structure
// calls it. A held record counts as given once any of its values is.
using System;
using System.Collections.Generic;
using System.Linq;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        public static CGeologyRegistration* CGeologyRegistration_New(int type)
        {
            CGeologyRegistration* registration = NativeRecord.New<CGeologyRegistration>();
            NativeRecord.Set(registration, "Type", type);
            return registration;
        }

        public static int CGeologyRegistration_GetType(CGeologyRegistration* registration) => NativeRecord.Get<int>(registration, "Type");

        public static void CGeologyRegistration_SetType(CGeologyRegistration* registration, int type) => NativeRecord.Set(registration, "Type", type);

        public static double CGeologyRegistration_GetTextRotation(CGeologyRegistration* registration) => NativeRecord.Get<double>(registration, "TextRotation");

        public static void CGeologyRegistration_SetTextRotation(CGeologyRegistration* registration, double rotation) => NativeRecord.Set(registration, "TextRotation", rotation);

        public static short CGeologyRegistration_GetGeoLocationType(CGeologyRegistration* registration) => NativeRecord.Get<short>(registration, "GeoLocationType");

        public static void CGeologyRegistration_SetGeoLocationType(CGeologyRegistration* registration, short type) => NativeRecord.Set(registration, "GeoLocationType", type);

        private static List<IntPtr> GeoPoints(CGeologyRegistration* registration)
        {
            List<IntPtr> points = NativeRecord.Get<List<IntPtr>>(registration, "GeoPoints");
            if (points == null)
                NativeRecord.Set(registration, "GeoPoints", points = new List<IntPtr>());
            return points;
        }

        /// <summary>
        /// The registration's points (kept by it).
        /// </summary>
        public static IntPtr[] CGeologyRegistration_GetGeoPoints(CGeologyRegistration* registration) => GeoPoints(registration).ToArray();

        /// <summary>
        /// Adds a copy of the point after the others.
        /// </summary>
        public static void CGeologyRegistration_AddGeoPoint(CGeologyRegistration* registration, CGeoPoint* point) => GeoPoints(registration).Add((IntPtr)NativeRecord.Clone(point));

        public static void CGeologyRegistration_RemoveAllGeoPoints(CGeologyRegistration* registration)
        {
            foreach (IntPtr point in GeoPoints(registration))
                NativeHeap.Delete((void*)point);
            GeoPoints(registration).Clear();
        }

        /// <summary>
        /// Whether the registration has the points its location type needs: one for a point, two
        /// for a line, three for an area; an interval is placed by its chainages.
        /// </summary>
        public static bool CGeologyRegistration_IsValidGeoLocation(CGeologyRegistration* registration)
        {
            int count = GeoPoints(registration).Count;
            switch (CGeologyRegistration_GetGeoLocationType(registration))
            {
                case 1: return count >= 1;
                case 2: return count >= 2;
                case 3: return count >= 3;
                case 4: return true;
                default: return false;
            }
        }

        /// <summary>
        /// A record held by the registration (made when first asked for).
        /// </summary>
        public static T* CGeologyRegistration_GetPart<T>(CGeologyRegistration* registration, string name) where T : unmanaged => NativeRecord.Part<T>(registration, name);

        /// <summary>
        /// Whether any value of the held record has been given.
        /// </summary>
        public static bool CGeologyRegistration_HasPart(CGeologyRegistration* registration, string name) =>
            NativeHeap.Get<NativeRecord>(NativeRecord.Part<byte>(registration, name)).Values.Any();

        /// <summary>
        /// Takes every value off the held record.
        /// </summary>
        public static void CGeologyRegistration_ClearPart(CGeologyRegistration* registration, string name)
        {
            byte* part = NativeRecord.Part<byte>(registration, name);
            foreach (string value in NativeHeap.Get<NativeRecord>(part).Values.Select(v => v.Key).ToList())
                NativeRecord.Clear(part, value);
        }

        public static void CGeologyMaterial_SetColor(CGeologyMaterial* material, string color) => NativeRecord.Set(material, "Color", color ?? "");

        /// <summary>
        /// The direction of the line's axis at the chainage, in radians from north: the stand-in's
        /// line runs along the x axis (east), as its chainages do.
        /// </summary>
        public static double CBaseRefLine_GetAxisDirectionAtChainage(CBaseRefLine* line, double chainage) => Math.PI / 2;
    }
}
