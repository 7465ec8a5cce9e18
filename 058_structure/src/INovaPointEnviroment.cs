/*
 * Gives one shared object for asking the native environment for the application path and language
 * code. GetInstance creates it on first use, and the private constructor allocates the native
 * record with NativeRecord.New. Dispose(true) passes that record to NativeHeap.Delete through mov
 * and clears the pointer. Both getters follow the same steps: fetch a native character buffer,
 * build a managed string from it with Module1.fub, then free the buffer with Module1.delete.
 */
using System;
using System.Runtime.InteropServices;
using structure;
using CyvoVo.Novapoint.DomainSupport.Structure;
namespace structure
{
   public partial class INovaPointEnviroment : IDisposable
   {
            private unsafe CNovaPointEnviroment* m_pImpl;
            /// <summary>
            /// Created by the first GetInstance call and returned by every later one.
            /// </summary>
            private static INovaPointEnviroment _Instance = null;

            public static INovaPointEnviroment GetInstance()
            {
                if (_Instance == null)
                {
                    _Instance = new INovaPointEnviroment();
                }
                return _Instance;
            }

            private unsafe INovaPointEnviroment()
            {
                m_pImpl = CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.New<CNovaPointEnviroment>();
            }

            private unsafe void mov()
            {
                CyvoVo.Novapoint.DomainSupport.Structure.NativeHeap.Delete(m_pImpl);
                m_pImpl = null;
            }

            /// <summary>
            /// Returns the path of the current application.
            /// </summary>
            public unsafe string NpEnGetAppPath()
            {
                char* appPath;
                string str = null;
                appPath = Module1.hpz(m_pImpl);
                // The string must be built before the buffer is deleted below, because it is read
                // from that buffer.
                str = Module1.fub(appPath);
                Module1.delete(appPath, 2ul);
                appPath = null;
                return str;
            }

            /// <summary>
            /// Returns the language code of the current application.
            /// </summary>
            public unsafe string NpEnGetLanguageCode()
            {
                char* language;
                string str = null;
                language = Module1.hqa(m_pImpl);
                str = Module1.fub(language);
                Module1.delete(language, 2ul);
                language = null;
                return str;
            }

            public void Dispose(){
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    this.mov();
                }
            }
   }
}
