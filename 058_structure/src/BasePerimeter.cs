/*
 * Wraps a native perimeter record in the same way as the inner tunnel profile wrapper. ID and
 * Description read named fields of the record behind NativeProfile, chainages and name go through
 * the base wrapper, and Dispose(true) runs mev before the base dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using SciaCoreWrapperForItfs.Model;

namespace structure
{
    partial class BasePerimeter : CAbstractProfileWrapper, IBasePerimeterWrapper, IRefLineEditorObject
    {

        /// <summary>
        /// Runs the wrapper cleanup with false and suppresses finalization, so the object is not
        /// disposed again by its finalizer.
        /// </summary>
        private void mev()
        {
            this.WDispose(false);
            GC.SuppressFinalize(this);
        }

        #region PerimeterWrapper implementation

        /// <summary>
        /// Always 0; the value is not read from the record.
        /// </summary>
        public virtual int Type
        {
            get
            {
                int num = 0;
                return (num);
            }
        }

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
            // Read as an int from the record and widened to long.
            get { return CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Get<int>((void*)NativeProfile, "ID"); }
        }

        /// <summary>
        /// Aliases: StartChainage and EndChainage read and set FromChainage and ToChainage.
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
            // A null from the record becomes an empty string; the setter stores nothing.
            get { unsafe { return CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Get<string>((void*)NativeProfile, "ElementDescription") ?? ""; } }
            set
            {
            }
        }
        public override String Name
        {
            get { return base.Name; }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// mev sits in try so that base.Dispose(true) runs even if mev throws; a finalizer call
        /// (off false) goes straight to the base.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool off)
        {
            if (off)
            {
                try
                {
                    mev();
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
