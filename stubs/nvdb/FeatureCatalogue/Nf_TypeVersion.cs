// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// The identity of a registry: its id, its version and the date of that version (yyyymmdd).
    /// </summary>
    public class Nf_TypeVersion : Nf_Object
    {

        private string m_TypeRegistryVersion = "1.0";
        private int m_VersionDate;

        public string getTypeRegistryVersion() { return m_TypeRegistryVersion; }

        public void setTypeRegistryVersion(string version) { m_TypeRegistryVersion = version; }

        public int getVersionDate() { return m_VersionDate; }

        public void setVersionDate(int versionDate) { m_VersionDate = versionDate; }
    }
}
