/*
 * Wraps a native CGeologyZone pointer and exposes its zone type, width and frequency as get/set
 * pairs. The constructor casts the pointer to the registration type and hands it, with the
 * deleteNative flag, to GeologyRegistration, which holds it. Every accessor passes the pointer
 * from GetNative to a Module1 function. Getters return that function's result unchanged; setters
 * forward their argument unchanged. Disposal follows the base pattern: explicit disposal runs
 * WDispose and then base Dispose(true).
 */
using System;

namespace structure
{
    public partial class GeologyZone : structure.GeologyRegistration, IDisposable
    {
        /// <summary>
        /// deleteNative is passed straight to the base class.
        /// </summary>
        public unsafe GeologyZone(CyvoVo.Novapoint.DomainSupport.Structure.CGeologyZone* native, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deleteNative) : base((CyvoVo.Novapoint.DomainSupport.Structure.CGeologyRegistration*)(native), deleteNative)
        {
        }

        #region Dispose

        private void DisposeWrapper()
        {
            this.WDispose();
        }

        /// <summary>
        /// Dispose method, do not override!
        /// </summary>
        public void WDispose()
        {
            base.WDispose();
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    // If WDispose throws, the finally block still runs base.Dispose(true).
                    this.DisposeWrapper();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Zone type.
        /// </summary>
        public unsafe int GetZoneType()
        {
            // The value comes from Module1.lbf and is returned without range checks.
            int num = Module1.lbf(this.GetNative());
          
            return num;
        }

        /// <summary>
        /// The int is forwarded to Module1.lbe as given, with no validation on the managed side.
        /// </summary>
        public unsafe void SetZoneType(int zoneType)
        {
            Module1.lbe(this.GetNative(), zoneType);
        }

        /// <summary>
        /// Width is an int, while frequency below is a double.
        /// </summary>
        public unsafe int GetWidth()
        {
            int num = Module1.lbd(this.GetNative());
          
            return num;
        }

        public unsafe void SetWidth(int width)
        {
            Module1.lbc(this.GetNative(), width);
        }

        public unsafe double GetFrequency()
        {
            double num = Module1.lba(this.GetNative());
          
            return num;
        }

        public unsafe void SetFrequency(double frequency)
        {
            Module1.lbb(this.GetNative(), frequency);
        }
        #endregion
    }
}
