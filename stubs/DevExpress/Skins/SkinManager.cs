// Stands in for DevExpress: the register of skins; it keeps the skin assemblies it is given.
using System.Collections.Generic;
using System.Reflection;

namespace DevExpress.Skins
{
    public class SkinManager
    {
        private readonly List<Assembly> m_assemblies = new List<Assembly>();

        public static SkinManager Default { get; } = new SkinManager();

        /// <summary>True once form skins are on.</summary>
        public static bool FormSkinsEnabled { get; private set; }

        public IList<Assembly> RegisteredAssemblies
        {
            get { return m_assemblies.AsReadOnly(); }
        }

        public static void EnableFormSkins()
        {
            FormSkinsEnabled = true;
        }

        public void RegisterAssembly(Assembly assembly)
        {
            if (!m_assemblies.Contains(assembly)) m_assemblies.Add(assembly);
        }
    }
}
