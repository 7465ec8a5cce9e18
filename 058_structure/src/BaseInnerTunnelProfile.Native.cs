using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseInnerTunnelProfile
    {
        /// <summary>
        /// The name of the free-form template a free-form profile is made from; "" for another type.
        /// </summary>
        public unsafe string ProfileProperName
        {
            get { return NativeRecord.Get<string>((void*)NativeProfile, "ProfileProperName") ?? ""; }
            set { NativeRecord.Set((void*)NativeProfile, "ProfileProperName", value ?? ""); }
        }

        /// <summary>
        /// The text the profile is listed with among the line's elements; "" when it has none.
        /// </summary>
        public unsafe string ElementDescription
        {
            get { return NativeRecord.Get<string>((void*)NativeProfile, "ElementDescription") ?? ""; }
        }

        /// <summary>The number of the reference line the profile is on.</summary>
        public unsafe int RefLineNo
        {
            get { return NativeRecord.Get<int>((void*)NativeProfile, "RefLineNo"); }
            set { NativeRecord.Set((void*)NativeProfile, "RefLineNo", value); }
        }

        /// <summary>The road surface point the profile's left side turns about with the crossfall.</summary>
        public unsafe double TunnelRotationLeftPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "TunnelRotationLeftPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "TunnelRotationLeftPoint", value); }
        }

        /// <summary>The road surface point the profile's right side turns about with the crossfall.</summary>
        public unsafe double TunnelRotationRightPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "TunnelRotationRightPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "TunnelRotationRightPoint", value); }
        }

        /// <summary>The road surface point that stays in place when the profile turns (the road model's reference surface point for a new profile).</summary>
        public unsafe double NeutralContractionPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "NeutralContractionPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "NeutralContractionPoint", value); }
        }

        /// <summary>The road surface point whose elevation the profile's base line takes.</summary>
        public unsafe double BaseLineRoadPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "BaseLineRoadPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "BaseLineRoadPoint", value); }
        }

        /// <summary>How the left wall turns: 0 not, 1 with the profile.</summary>
        public unsafe int LeftWallRotationMode
        {
            get { return NativeRecord.Get<int>((void*)NativeProfile, "LeftWallRotationMode"); }
            set { NativeRecord.Set((void*)NativeProfile, "LeftWallRotationMode", value); }
        }

        /// <summary>How the right wall turns: 0 not, 1 with the profile.</summary>
        public unsafe int RightWallRotationMode
        {
            get { return NativeRecord.Get<int>((void*)NativeProfile, "RightWallRotationMode"); }
            set { NativeRecord.Set((void*)NativeProfile, "RightWallRotationMode", value); }
        }

        /// <summary>A road surface point an independently turned wall turns about (wall, then side).</summary>
        public unsafe double LeftWallRotationLeftPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "LeftWallRotationLeftPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "LeftWallRotationLeftPoint", value); }
        }

        /// <summary>A road surface point an independently turned wall turns about (wall, then side).</summary>
        public unsafe double LeftWallRotationRightPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "LeftWallRotationRightPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "LeftWallRotationRightPoint", value); }
        }

        /// <summary>A road surface point an independently turned wall turns about (wall, then side).</summary>
        public unsafe double RightWallRotationLeftPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "RightWallRotationLeftPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "RightWallRotationLeftPoint", value); }
        }

        /// <summary>A road surface point an independently turned wall turns about (wall, then side).</summary>
        public unsafe double RightWallRotationRightPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "RightWallRotationRightPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "RightWallRotationRightPoint", value); }
        }

        /// <summary>
        /// The named values a free-form profile's template is worked out with, in their order.
        /// </summary>
        public unsafe List<KeyValuePair<string, string>> UserParameters
        {
            get
            {
                var parameters = new List<KeyValuePair<string, string>>();
                foreach (string text in NativeRecord.Get<List<string>>((void*)NativeProfile, "UserParameters") ?? new List<string>())
                {
                    int split = text.IndexOf('=');
                    parameters.Add(new KeyValuePair<string, string>(text.Substring(0, split), text.Substring(split + 1)));
                }
                return parameters;
            }
            set { NativeRecord.Set((void*)NativeProfile, "UserParameters", value.ConvertAll(parameter => parameter.Key + "=" + parameter.Value)); }
        }

        /// <summary>
        /// The native profile stays with the reference line that holds it: the wrapper frees
        /// nothing either way.
        /// </summary>
        public bool FreeUnmanagedResources
        {
            set { }
        }

        /// <summary>
        /// The profile's outline as a polyline (its own): empty until the profile's shape is worked
        /// out into it.
        /// </summary>
        public unsafe BasePolyLine GetInnerTunnelProfilePolyLine()
        {
            return new BasePolyLine(NativeRecord.Part<CBasePolyLine>((void*)NativeProfile, "PolyLine"));
        }

        /// <summary>
        /// A copy of the profile with all its values, on no line yet.
        /// </summary>
        public unsafe IBaseInnerTunnelProfileWrapper CloneElement()
        {
            BaseInnerTunnelProfile copy = new BaseInnerTunnelProfile();
            copy.NativeProfile = (System.IntPtr)NativeRecord.Clone((byte*)NativeProfile);
            return copy;
        }
    }
}
