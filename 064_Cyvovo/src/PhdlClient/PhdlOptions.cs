using System;
using System.Runtime.InteropServices;

namespace PhdlClient
{
    /// <summary>
    /// Options handed to the native PHDL library: Phdl.IO fills in its defaults, the caller sets the
    /// product, the server urls and the credentials, and Phdl.IC starts the client with them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PhdlOptions
    {
        /// <summary>
        /// Name of the reporting product.
        /// </summary>
        public string ProductName;

        /// <summary>
        /// Version of the reporting product.
        /// </summary>
        public string ProductVersion;

        /// <summary>
        /// Number of entries in ArrayOfServerUrls.
        /// </summary>
        public IntPtr NumberOfServerUrls;

        /// <summary>
        /// Native array of wide string pointers, one per server url (see Phdl.StringArrayToIntPtr).
        /// </summary>
        public IntPtr ArrayOfServerUrls;

        /// <summary>
        /// User name for the report server.
        /// </summary>
        public string Username;

        /// <summary>
        /// Password for the report server.
        /// </summary>
        public string Password;

        /// <summary>
        /// Native copy of the key the library decrypts its configuration with; allocated with
        /// AllocHGlobal by the caller.
        /// </summary>
        public IntPtr EncryptionKey;
    }
}
