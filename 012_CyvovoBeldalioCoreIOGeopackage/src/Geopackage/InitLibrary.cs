using System;

namespace Cyvovo.Beldalio.Core.IO.Geopackage
{
    /// <summary>
    /// Sets up the GeoPackage library once a process: the SQLite provider GeoPackage files are read and written
    /// through (Microsoft.Data.Sqlite). It takes the place of the decompiled C++/CLI class of
    /// Beldalio.Core.IO.Geopackage.cs, which set up GDAL/OGR.
    /// </summary>
    public class InitLibrary : IDisposable
    {
        protected static InitLibrary m_ins;

        protected InitLibrary()
        {
            SQLitePCL.Batteries_V2.Init();
        }

        /// <summary>
        /// Only the first call sets the library up; later calls reuse it.
        /// </summary>
        public static void EnsureInit()
        {
            if (null == m_ins)
            {
                m_ins = new InitLibrary();
            }
        }

        public void Dispose()
        {
        }
    }
}
