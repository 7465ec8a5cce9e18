using CyvoVo.Novapoint.DomainSupport.Structure;
using SciaCoreWrapperForItfs.Model;

namespace structure
{
    /// <summary>
    /// A profile of a profile library: a native profile record (name, type and the parameters of
    /// its shape) that the library holds once added.
    /// </summary>
    public class LibraryProfile : CAbstractProfileWrapper, ILibraryProfileWrapper
    {
        public unsafe ProfileTypeDefs.ProfileTypes_e ProfileType
        {
            get { return (ProfileTypeDefs.ProfileTypes_e)NativeRecord.Get<int>((void*)NativeProfile, "ProfileType"); }
            set { NativeRecord.Set((void*)NativeProfile, "ProfileType", (int)value); }
        }

        public bool FreeUnmanagedResources { get; set; }

        protected override unsafe void Dispose(bool disposing)
        {
            if (disposing && FreeUnmanagedResources)
                NativeHeap.Delete((void*)NativeProfile);
            base.Dispose(disposing);
        }

        /// <summary>
        /// A copy of the profile of its own, on no library.
        /// </summary>
        public unsafe ILibraryProfileWrapper CloneElement()
        {
            LibraryProfile copy = new LibraryProfile();
            copy.NativeProfile = (System.IntPtr)NativeRecord.Clone((byte*)NativeProfile);
            return copy;
        }
    }
}
