// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A catalogue item: its persistent id (its id in the saved registry) and its name.
    /// </summary>
    public abstract class Nf_Object
    {

        private int m_PersistentID;
        private string m_Name = string.Empty;

        public int getPersistentID() { return m_PersistentID; }

        public void setPersistentID(int persistentID) { m_PersistentID = persistentID; }

        public string getName() { return m_Name; }

        public void setName(string name) { m_Name = name ?? string.Empty; }
    }
}
