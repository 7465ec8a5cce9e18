/*
 * Wraps a native inner tunnel profile record for the structure model. Most properties read or
 * write named fields of the record behind NativeProfile through NativeRecord, while name and
 * chainages go through the base wrapper. CopyParameters takes the values of another wrapper's
 * record but writes this profile's own name and chainage range back afterwards. Dispose(true) runs
 * the wrapper cleanup and suppresses finalization before the base dispose.
 */
namespace structure {
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using SciaCoreWrapperForItfs.Model;

    public partial class BaseInnerTunnelProfile : CAbstractProfileWrapper, IBaseInnerTunnelProfileWrapper, IRefLineEditorObject
    {

        /// <summary>
        /// Runs the wrapper's own cleanup with false, then suppresses finalization so the finalizer
        /// does not dispose this object a second time; only Dispose(true) calls it.
        /// </summary>
        private void met()
        {
            WDispose(false);
            GC.SuppressFinalize(this);
        }

        #region IBaseInnerTunnelProfileWrapper implementation

        /// <summary>
        /// Always 0 for this base kind; the getter builds the value itself and does not read the
        /// native record.
        /// </summary>
        public virtual int Type
        {
            get
            {
                int num = 0;
                return (num);
            }
        }

        /// <summary>
        /// The angle the profile is turned by (its tunnel rotation), as the structure keeps it; 0
        /// for a profile not turned.
        /// </summary>
        public virtual double RotAngle
        {
            get
            {
                unsafe { return CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Get<double>((void*)NativeProfile, "RotAngle"); }
            }
        }

        /// <summary>
        /// Kept in the record as an int named ProfileType; the getter casts whatever int is stored,
        /// so a number outside ProfileTypes_e comes back as an unnamed enum value.
        /// </summary>
        public virtual ProfileTypeDefs.ProfileTypes_e ProfileType
        {
            get { unsafe { return (ProfileTypeDefs.ProfileTypes_e)CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Get<int>((void*)NativeProfile, "ProfileType"); } }
            set { unsafe { CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Set((void*)NativeProfile, "ProfileType", (int)value); } }
        }

        /// <summary>
        /// Takes the shape of the other profile: its type and parameters; the profile keeps its
        /// own name and chainage range.
        /// </summary>
        public virtual void CopyParameters(IAbstractProfileWrapper from)
        {
            // A null wrapper, or one not derived from CAbstractProfileWrapper, has no native
            // record to copy from, so the call returns with nothing changed.
            CAbstractProfileWrapper source = from as CAbstractProfileWrapper;
            if (source == null)
                return;
            // Saved before CopyValues and written back after it, so that a source spanning, say,
            // chainages 100 to 250 gives its shape but not its name or range to this profile.
            string name = Name;
            double fromChainage = FromChainage, toChainage = ToChainage;
            unsafe { CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.CopyValues((void*)source.NativeProfile, (void*)NativeProfile); }
            Name = name;
            FromChainage = fromChainage;
            ToChainage = toChainage;
        }

        /// <summary>
        /// Returns ImplementationName unchanged.
        /// </summary>
        public virtual String DetailedImplementationName
        {
            get
            {
                string text = ImplementationName;
                return (text);
            }
        }

        /// <summary>
        /// The element's number on its reference line, given by the line when it lists its elements.
        /// </summary>
        public unsafe long ID
        {
            // The record holds the number as an int; it is widened to long here.
            get { return CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Get<int>((void*)NativeProfile, "ID"); }
        }

        /// <summary>
        /// StartChainage and EndChainage are other names for FromChainage and ToChainage: setting
        /// either one changes the same value.
        /// </summary>
        public double StartChainage
        {
            get { return FromChainage; }
            set { FromChainage = value; }
        }

        public double EndChainage
        {
            get { return ToChainage; }
            set { ToChainage = value; }
        }

        public virtual String CrucialParameters
        {
            // the base kinds signal and require nothing of the others: no crucial parameters.
            get { return string.Empty; }
            set
            {
            }
        }

        public virtual String Description
        {
            // A null read from the record is returned as an empty string; assignments are not
            // stored.
            get { unsafe { return CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Get<string>((void*)NativeProfile, "ElementDescription") ?? ""; } }
            set
            {
            }
        }


        public override string Name
        {
            get { return base.Name; }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// With off true, met runs inside try so base.Dispose(true) still runs if it throws; with
        /// off false only the base dispose runs. The attribute marks the method as handling
        /// corrupted-state exceptions raised from native code.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool off)
        {
            if (off)
            {
                try
                {
                    met();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #endregion
    }
}
