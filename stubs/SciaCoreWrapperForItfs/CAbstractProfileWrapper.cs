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
