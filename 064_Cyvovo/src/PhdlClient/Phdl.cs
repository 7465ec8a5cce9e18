using System;
using System.Runtime.InteropServices;

namespace PhdlClient
{
    #region Wrapper

    /// <summary>
    /// C# wrapper for PHDL library
    /// </summary>
    public class Phdl
    {
        //PHDL return values
        public const int PHDL_ERR_NOT_INITIALIZED = -1;
        /// <summary>
        /// Return codes from the native library. PHDL_ERR_NOT_IMPLEMENTED is also returned by this
        /// wrapper itself, before any native call, on Windows versions below 6.
        /// </summary>
        public const int PHDL_SUCCESS = 0; 
        public const int PHDL_ERR_MEM_ALLOC_FAILED = 1;
        public const int PHDL_ERR_NULL_PARAMETER = 2;
        public const int PHDL_ERR_GATHER_FAILED = 3;
        public const int PHDL_ERR_SEND_FAILED = 4;
        public const int PHDL_ERR_SEND_IN_PROGRESS = 5;
        public const int PHDL_ERR_CAPTURE_CONFIG_EMPTY = 6;
        public const int PHDL_ERR_UNKNOWN_TYPE = 7;
        public const int PHDL_ERR_INVALID_INFO_FIELD_VALUE = 8;
        public const int PHDL_ERR_INVALID_DATA_SEND_OPTION = 9;
        public const int PHDL_ERR_NOT_IMPLEMENTED = 10000;
        public const int PHDL_ERR_NULL_SERVER_URLS = 100;
        public const int PHDL_ERR_SERVER_URLS_CONTAINS_NULL = 101;
        public const int PHDL_ERR_INVALID_NUMBER_OF_URLS = 102 ;
        public const int PHDL_ERR_INVALID_PRODUCT_NAME = 106;
        public const int PHDL_ERR_INVALID_PRODUCT_VERSION = 107;

        /// <summary>
        /// delegate for SDOTF callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SDOTFACallback(int success,IntPtr param);

        #region PhdlDLL
        // Import API functions
        [DllImport("PhdlLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Phdl_IOW(ref PhdlOptions options);
        [DllImport("PhdlLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Phdl_ICW(ref PhdlOptions options);
        [DllImport("PhdlLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Phdl_SDOTF();
        [DllImport("PhdlLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Phdl_SDOTFAC(SDOTFACallback f, IntPtr param);
        [DllImport("PhdlLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Phdl_NRDS();
        [DllImport("PhdlLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Phdl_PIC();
        [DllImport("PhdlLibrary.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Phdl_SIFW(EnumPhdlInfoField infoField, IntPtr value);
        #endregion

        /// <summary>
        /// Convert string array to Native type IntPtr
        /// </summary>
        public static IntPtr StringArrayToIntPtr(string[] InputStrArray) {
            // A null array throws here. An empty array gives a zero-byte block.
            int iLength = InputStrArray.Length;
            IntPtr[] MarshaledValue = new IntPtr[iLength];
            // One native pointer per string. Example: 3 strings in a 64-bit process take 8 * 3 =
            // 24 bytes.
            int TotalSize = IntPtr.Size * iLength;
            IntPtr Output = Marshal.AllocCoTaskMem(TotalSize);
            for (int i = 0; i < iLength; i++)
            {
                // Each string is copied as UTF-16 into its own CoTaskMem block. The caller owns
                // these blocks and the pointer block, and frees each with Marshal.FreeCoTaskMem.
                MarshaledValue[i] = Marshal.StringToCoTaskMemUni(InputStrArray[i]);
            }
            // Writes the string pointers into the native block, so the result can be passed as a
            // wchar_t** style array.
            Marshal.Copy(MarshaledValue, 0, Output, iLength);
            return Output;
        }

        /// <summary>
        /// Init PHDL Options.
        /// </summary>
        /// <param>
        /// reference parameter PhdlOptions struct.
        /// </param>
        /// <returns>
        /// PHDL_SUCCESS, PHDL_ERR_NULL_PARAMETER, PHDL_ERR_NULL_SERVER_URLS, PHDL_ERR_SERVER_URLS_CONTAINS_NULL.
        /// </returns>
        public static int IO(ref PhdlOptions options)
        {
            // Every wrapper makes this check: below major version 6 the native library is never
            // called, and the caller gets PHDL_ERR_NOT_IMPLEMENTED instead.
            if (Environment.OSVersion.Version.Major < 6)
            {
                return PHDL_ERR_NOT_IMPLEMENTED;
            }

            return Phdl_IOW(ref options);
        }

        /// <summary>
        /// Initialize the PhdlClient and create a default SQlite DB and start discover worker thread.
        /// </summary>
        /// <param>
        /// reference parameter PhdlOptions struct.
        /// </param>
        /// <returns>
        /// PHDL_SUCCESS, PHDL_ERR_NULL_PARAMETER, PHDL_ERR_MEM_ALLOC_FAILED.
        /// </returns>
        public static int IC(ref PhdlOptions options)
        {
            if (Environment.OSVersion.Version.Major < 6)
            {
                return PHDL_ERR_NOT_IMPLEMENTED;
            }

            return Phdl_ICW(ref options);
        }

        /// <summary>
        /// Send On The Fly Sync. If OptionReadFrequency is set to OnTheFly, send data to configured server. 
        /// This will lock the main thread until send is successful.
        /// </summary>
        /// <returns>
        /// PHDL_SUCCESS.
        /// </returns>
        public static int SDOTF()
        {
            if (Environment.OSVersion.Version.Major < 6)
            {
                return PHDL_ERR_NOT_IMPLEMENTED;
            }

            return Phdl_SDOTF();
        }

        /// <summary>
        /// Send On The Fly ASync. If OptionReadFrequency is set to OnTheFly, send data to configured server. 
        /// This is a non-blocking function.
        /// </summary>
        /// <param>
        /// Call - reference to callback function.
        /// </param>
        /// <returns>
        /// PHDL_SUCCESS, PHDL_ERR_NOT_INITIALIZED, PHDL_ERR_SEND_IN_PROGRESS.
        /// </returns>
        public static int SDOTFAC(SDOTFACallback Call,IntPtr param)
        {
            if (Environment.OSVersion.Version.Major < 6)
            {
                return PHDL_ERR_NOT_IMPLEMENTED;
            }

            // The delegate is handed to native code. The caller must keep a reference to it until
            // the callback has run, or the garbage collector may reclaim it while native code
            // still holds the pointer.
            return Phdl_SDOTFAC(Call,param);
        }

        /// <summary>
        /// Send Capture Data Set. If OptionReadFrequency is set to custom interval, 
        /// send data to configured server. This function can be called only after 
        /// the interval call back happended. This will lock the main thread until send is successful.
        /// </summary>
        /// <returns>
        /// PHDL_SUCCESS, PHDL_ERR_SEND_FAILED.
        /// </returns>
        public static int NRDS()
        {
            if (Environment.OSVersion.Version.Major < 6)
            {
                return PHDL_ERR_NOT_IMPLEMENTED;
            }

            return Phdl_NRDS();
        }

        /// <summary>
        /// Parse Local Config . This function need to be called immediately after Phdl_IO.
        /// </summary>
        /// <returns>
        /// PHDL_SUCCESS.
        /// </returns>
        public static int PIC()
        {
            if (Environment.OSVersion.Version.Major < 6)
            {
                return PHDL_ERR_NOT_IMPLEMENTED;
            }

            return Phdl_PIC();
        }

        /// <summary>
        /// Set info field enum.
        /// </summary>
        /// <param>
        /// field - info field enum.
        /// value - info field enum value.
        /// </param>
        public static int SIF(EnumPhdlInfoField infoField, object value)
        {
            if (Environment.OSVersion.Version.Major < 6)
            {
                return PHDL_ERR_NOT_IMPLEMENTED;
            }
            int iSDoTF;
            // These three fields take an integer, and all others take a string. The value must be
            // a boxed int or a string to match, or the cast below throws InvalidCastException.
            if ((infoField == EnumPhdlInfoField.EventType) ||
                (infoField == EnumPhdlInfoField.CurrentConnectionSessions) ||
                (infoField == EnumPhdlInfoField.MaxCurrentConnectionSessions))
            {
                int iFreq = (int)value;
                // The boxed int is pinned so the garbage collector cannot move it while native
                // code reads through the pointer.
                GCHandle pinnedFreq = GCHandle.Alloc(iFreq, GCHandleType.Pinned);
                IntPtr pFreq = pinnedFreq.AddrOfPinnedObject();
                iSDoTF = Phdl_SIFW(infoField, pFreq);
                // The pin is released as soon as the call returns, so native code must not keep
                // the pointer afterwards.
                pinnedFreq.Free();
            }
            else
            {
                string sValue = (string)value;
                IntPtr pValue = Marshal.StringToCoTaskMemUni(sValue);
                iSDoTF = Phdl_SIFW(infoField, pValue);
                // The string copy is freed right after the call, so native code must copy the
                // value if it needs it later.
                Marshal.FreeCoTaskMem(pValue);
            }
            return iSDoTF;
        }

    }

    #endregion
}
