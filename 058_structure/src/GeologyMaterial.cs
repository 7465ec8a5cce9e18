/*
 * Wraps a native geology material record in a managed class. Most properties come as Get, Set, Has
 * and Clear calls, each passing m_native to one Module1 function, while the colour is written
 * through NativeMethods and read through Module1.fub. The weakness-zone flag has only Is and Set
 * calls. The wrapper is built only around an existing pointer, and WDispose deletes the record
 * through hlx only when this wrapper owns it, then clears the pointer.
 */
using System;

using System.Runtime.InteropServices;

using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public class GeologyMaterial : IDisposable
    {
        /// <summary>
        /// Passed unchecked to every accessor, so it has to stay valid until WDispose clears it.
        /// </summary>
        private unsafe CGeologyMaterial* m_native;
        /// <summary>
        /// Decides in WDispose whether the record is deleted or only let go.
        /// </summary>
        private bool m_deleteNative;

        /// <summary>
        /// Deletes only when owned and the pointer is not null, then sets the pointer to null, so a
        /// repeated call deletes nothing.
        /// </summary>
        unsafe public void WDispose()
        {
            if (m_deleteNative)
            {
                CGeologyMaterial* native = m_native;

                if (native != null)
                {
                    Module1.hlx(native, 1u);

                }
            }

            m_native = null;
        }

        unsafe public CGeologyMaterial* GetNative()
        {

            CGeologyMaterial* returnValue = m_native;

            return returnValue;
        }

        /// <summary>
        /// This int-returning method hides Object.GetType, so a call through a GeologyMaterial
        /// reference gets the material type, while a call through an object reference still gets
        /// the System.Type.
        /// </summary>
        unsafe public int GetType()
        {
            int returnValue = Module1.lam(m_native);

            return returnValue;
        }

        unsafe public void SetType(int type)
        {
            Module1.lal(m_native, type);
        }

        /// <summary>
        /// Reports through lak on the record; like every bool here it is marked as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasType()
        {
            bool returnValue = Module1.lak(m_native);

            return returnValue;
        }

        unsafe public void ClearType()
        {
            Module1.laj(m_native);
        }

        /// <summary>
        /// The entity colour is kept as a uint, apart from the text colour that GetColor and
        /// SetColor handle.
        /// </summary>
        unsafe public uint GetEntityColor()
        {
            uint returnValue = Module1.lai(m_native);

            return returnValue;
        }

        unsafe public void SetEntityColor(uint color)
        {
            Module1.lah(m_native, color);
        }

        unsafe public string GetColor()
        {
            // Module1.fub turns what lag returns into a managed string.
            string returnValue = Module1.fub(Module1.lag(m_native));

            return returnValue;
        }

        unsafe public void SetColor(string color)
        {
            // The managed string goes to NativeMethods, while the read above comes back through
            // Module1.fub.
            NativeMethods.CGeologyMaterial_SetColor(m_native, color);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasColor()
        {
            bool returnValue = Module1.lae(m_native);

            return returnValue;
        }

        unsafe public void ClearColor()
        {
            Module1.lad(m_native);
        }

        unsafe public int GetStructure()
        {
            int returnValue = Module1.lac(m_native);

            return returnValue;
        }

        unsafe public void SetStructure(int structure)
        {
            Module1.lab(m_native, structure);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasStructure()
        {
            bool returnValue = Module1.laa(m_native);

            return returnValue;
        }

        unsafe public void ClearStructure()
        {
            Module1.kzz(m_native);
        }

        unsafe public int GetTexture()
        {
            int returnValue = Module1.kzy(m_native);

            return returnValue;
        }

        unsafe public void SetTexture(int texture)
        {
            Module1.kzx(m_native, texture);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasTexture()
        {
            bool returnValue = Module1.kzw(m_native);

            return returnValue;
        }

        unsafe public void ClearTexture()
        {
            Module1.kzv(m_native);
        }

        unsafe public int GetGrainSize()
        {
            int returnValue = Module1.kzu(m_native);

            return returnValue;
        }

        unsafe public void SetGrainSize(int grainSize)
        {
            Module1.kzt(m_native, grainSize);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasGrainSize()
        {
            bool returnValue = Module1.kzs(m_native);

            return returnValue;
        }

        unsafe public void ClearGrainSize()
        {
            Module1.kzr(m_native);
        }

        unsafe public int GetCompressionStrength()
        {
            int returnValue = Module1.kzp(m_native);

            return returnValue;
        }

        unsafe public void SetCompressionStrength(int compressionStrength)
        {
            Module1.kzq(m_native, compressionStrength);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasCompressionStrength()
        {
            bool returnValue = Module1.kzo(m_native);

            return returnValue;
        }

        unsafe public void ClearCompressionStrength()
        {
            Module1.kzn(m_native);
        }

        unsafe public int GetWeatheringDegree()
        {
            int returnValue = Module1.kzm(m_native);

            return returnValue;
        }

        unsafe public void SetWeatheringDegree(int weatheringDegree)
        {
            Module1.kzl(m_native, weatheringDegree);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool HasWeatheringDegree()
        {
            bool returnValue = Module1.kzk(m_native);

            return returnValue;
        }

        unsafe public void ClearWeatheringDegree()
        {
            Module1.kzj(m_native);
        }

        /// <summary>
        /// The weakness-zone flag has only these two calls and no Has or Clear pair.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool IsWeaknessZone()
        {
            bool returnValue = Module1.kzi(m_native);

            return returnValue;
        }

        unsafe public void SetWeaknessZone([MarshalAs(UnmanagedType.U1)] bool b)
        {
            Module1.kzh(m_native, b);
        }

        /// <summary>
        /// The only constructor, so every GeologyMaterial wraps a record made elsewhere, and the
        /// flag says whether this wrapper owns it.
        /// </summary>
        unsafe public GeologyMaterial(CGeologyMaterial* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
        {
            m_native = native;
            m_deleteNative = deleteNative;
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing runs, so the record is released only through an
            // explicit Dispose.
            if (disposing)
            {
                WDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
