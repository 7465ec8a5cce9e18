using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    partial class BasePerimeter
    {
        public unsafe ProfileTypeDefs.ProfileTypes_e ProfileType
        {
            get { return (ProfileTypeDefs.ProfileTypes_e)NativeRecord.Get<int>((void*)NativeProfile, "ProfileType"); }
            set { NativeRecord.Set((void*)NativeProfile, "ProfileType", (int)value); }
        }

        /// <summary>
        /// Whether the perimeter is a distance out from the inner tunnel profile or a parametric
        /// profile of its own; a new perimeter is a distance.
        /// </summary>
        public unsafe PerimeterTypeDefs.PerimeterTypes_e PerimeterType
        {
            get
            {
                PerimeterTypeDefs.PerimeterTypes_e type = NativeRecord.Get<PerimeterTypeDefs.PerimeterTypes_e>((void*)NativeProfile, "PerimeterType");
                return type == PerimeterTypeDefs.PerimeterTypes_e.TYPE_PERIMETER_INVALID_VALUE ? PerimeterTypeDefs.PerimeterTypes_e.perimeterDistance : type;
            }
            set { NativeRecord.Set((void*)NativeProfile, "PerimeterType", value); }
        }

        /// <summary>
        /// How far out from the inner tunnel profile a distance perimeter lies.
        /// </summary>
        public unsafe double Distance
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "Distance"); }
            set { NativeRecord.Set((void*)NativeProfile, "Distance", value); }
        }

        /// <summary>
        /// Whether a distance perimeter keeps the left wall straight instead of following the inner
        /// profile.
        /// </summary>
        public unsafe bool OffsetStraightWallLeft
        {
            get { return NativeRecord.Get<bool>((void*)NativeProfile, "OffsetStraightWallLeft"); }
            set { NativeRecord.Set((void*)NativeProfile, "OffsetStraightWallLeft", value); }
        }

        public unsafe bool OffsetStraightWallRight
        {
            get { return NativeRecord.Get<bool>((void*)NativeProfile, "OffsetStraightWallRight"); }
            set { NativeRecord.Set((void*)NativeProfile, "OffsetStraightWallRight", value); }
        }

        public unsafe int RefLineNo
        {
            get { return NativeRecord.Get<int>((void*)NativeProfile, "RefLineNo"); }
            set { NativeRecord.Set((void*)NativeProfile, "RefLineNo", value); }
        }

        /// <summary>
        /// The text the perimeter is listed with among the line's elements; "" when it has none.
        /// </summary>
        public unsafe string ElementDescription
        {
            get { return NativeRecord.Get<string>((void*)NativeProfile, "ElementDescription") ?? ""; }
        }

        /// <summary>
        /// The native perimeter stays with the reference line that holds it: the wrapper frees
        /// nothing either way.
        /// </summary>
        public bool FreeUnmanagedResources
        {
            set { }
        }

        /// <summary>
        /// Takes the shape of the other profile: its type and parameters; the perimeter keeps its
        /// own name, chainage range, line and kind.
        /// </summary>
        public unsafe void CopyParameters(IAbstractProfileWrapper from)
        {
            SciaCoreWrapperForItfs.Model.CAbstractProfileWrapper source = from as SciaCoreWrapperForItfs.Model.CAbstractProfileWrapper;
            if (source == null || source == this)
                return;
            string name = Name;
            double fromChainage = FromChainage, toChainage = ToChainage, distance = Distance;
            int refLineNo = RefLineNo;
            PerimeterTypeDefs.PerimeterTypes_e type = PerimeterType;
            NativeRecord.CopyValues((void*)source.NativeProfile, (void*)NativeProfile);
            Name = name;
            FromChainage = fromChainage;
            ToChainage = toChainage;
            Distance = distance;
            RefLineNo = refLineNo;
            PerimeterType = type;
        }

        /// <summary>
        /// A copy of the perimeter with all its values, on no line yet.
        /// </summary>
        public unsafe IBasePerimeterWrapper CloneElement()
        {
            BasePerimeter copy = new BasePerimeter();
            copy.NativeProfile = (System.IntPtr)NativeRecord.Clone((byte*)NativeProfile);
            return copy;
        }
    }
}
