// Stand-in for the profile core wrapper's CAbstractProfileWrapper: the base of the tunnel profile
// wrappers (inner tunnel profile, perimeter). A profile is a native element record of the tunnel
// structure stand-in, so a reference line holds it, copies it and writes it with its other elements.
using System;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace SciaCoreWrapperForItfs.Model
{
    public unsafe class CAbstractProfileWrapper : IDisposable
    {
        private IntPtr m_native;

        /// <summary>
        /// The native profile record the wrapper shows; a new wrapper makes one of its own when first
        /// read or written. A reference line sets it to the profile it holds.
        /// </summary>
        public IntPtr NativeProfile
        {
            get
            {
                if (m_native == IntPtr.Zero)
                    m_native = (IntPtr)NativeRecord.New<byte>();
                return m_native;
            }
            set { m_native = value; }
        }

        /// <summary>
        /// The native class of the profile, named after the wrapper ("CBaseInnerTunnelProfile" for
        /// BaseInnerTunnelProfile).
        /// </summary>
        public string ImplementationName
        {
            get { return "C" + GetType().Name; }
        }

        public virtual string Name
        {
            get { return NativeRecord.Get<string>((void*)NativeProfile, "Name") ?? ""; }
            set { NativeRecord.Set((void*)NativeProfile, "Name", value ?? ""); }
        }

        public double FromChainage
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "FromChainage"); }
            set { NativeRecord.Set((void*)NativeProfile, "FromChainage", value); }
        }

        public double ToChainage
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "ToChainage"); }
            set { NativeRecord.Set((void*)NativeProfile, "ToChainage", value); }
        }

        // The parameters of a parametric profile's shape, kept in its record (0 or false until set).

        /// <summary>Whether the walls are arcs (of WallRadius), not straight.</summary>
        public bool CurvedWalls
        {
            get { return NativeRecord.Get<bool>((void*)NativeProfile, "CurvedWalls"); }
            set { NativeRecord.Set((void*)NativeProfile, "CurvedWalls", value); }
        }

        /// <summary>Whether the roof is flat, not an arc (of RoofRadius).</summary>
        public bool FlatRoof
        {
            get { return NativeRecord.Get<bool>((void*)NativeProfile, "FlatRoof"); }
            set { NativeRecord.Set((void*)NativeProfile, "FlatRoof", value); }
        }

        /// <summary>Whether walls and roof meet in curves (of TransitionRadius).</summary>
        public bool TransitionCurves
        {
            get { return NativeRecord.Get<bool>((void*)NativeProfile, "TransitionCurves"); }
            set { NativeRecord.Set((void*)NativeProfile, "TransitionCurves", value); }
        }

        public double RoadWidth
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "RoadWidth"); }
            set { NativeRecord.Set((void*)NativeProfile, "RoadWidth", value); }
        }

        public double WallHeight
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "WallHeight"); }
            set { NativeRecord.Set((void*)NativeProfile, "WallHeight", value); }
        }

        public double WallRadius
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "WallRadius"); }
            set { NativeRecord.Set((void*)NativeProfile, "WallRadius", value); }
        }

        public double RoofRadius
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "RoofRadius"); }
            set { NativeRecord.Set((void*)NativeProfile, "RoofRadius", value); }
        }

        public double TransitionRadius
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "TransitionRadius"); }
            set { NativeRecord.Set((void*)NativeProfile, "TransitionRadius", value); }
        }

        public double ArcCenterHeight
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "ArcCenterHeight"); }
            set { NativeRecord.Set((void*)NativeProfile, "ArcCenterHeight", value); }
        }

        public double AngleAlpha
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "AngleAlpha"); }
            set { NativeRecord.Set((void*)NativeProfile, "AngleAlpha", value); }
        }

        public double DeltaAlpha
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "DeltaAlpha"); }
            set { NativeRecord.Set((void*)NativeProfile, "DeltaAlpha", value); }
        }

        /// <summary>How the profile turns with the road's crossfall (a tunnel rotation mode of the parameter editor).</summary>
        public int TunnelRotationMode
        {
            get { return NativeRecord.Get<int>((void*)NativeProfile, "TunnelRotationMode"); }
            set { NativeRecord.Set((void*)NativeProfile, "TunnelRotationMode", value); }
        }

        /// <summary>Which walls are straight (a wall type of the parameter editor).</summary>
        public int SelectionForStraightWalls
        {
            get { return NativeRecord.Get<int>((void*)NativeProfile, "SelectionForStraightWalls"); }
            set { NativeRecord.Set((void*)NativeProfile, "SelectionForStraightWalls", value); }
        }

        /// <summary>The number of the road surface point the profile's left side meets the road at.</summary>
        public double RoadConnectionLeftPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "RoadConnectionLeftPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "RoadConnectionLeftPoint", value); }
        }

        /// <summary>The number of the road surface point the profile's right side meets the road at.</summary>
        public double RoadConnectionRightPoint
        {
            get { return NativeRecord.Get<double>((void*)NativeProfile, "RoadConnectionRightPoint"); }
            set { NativeRecord.Set((void*)NativeProfile, "RoadConnectionRightPoint", value); }
        }

        /// <summary>
        /// Lets go of the native profile, which stays with the reference line that holds it.
        /// </summary>
        protected void WDispose(bool disposing)
        {
            m_native = IntPtr.Zero;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                WDispose(true);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
