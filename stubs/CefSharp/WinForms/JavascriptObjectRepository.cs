// Stand-in for CefSharp, the Chromium browser engine: JavascriptObjectRepository (CefSharp.WinForms), written from what our callers use.
using System;
using System.Collections.Generic;

namespace CefSharp.WinForms
{
    /// <summary>
    /// The objects a browser control binds for scripts, by name.
    /// </summary>
    internal class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly Dictionary<string, object> m_Objects = new Dictionary<string, object>();
        private readonly JavascriptBindingSettings m_Settings = new JavascriptBindingSettings();

        public event EventHandler<JavascriptBindingEventArgs> ResolveObject;

        public JavascriptBindingSettings Settings { get { return m_Settings; } }

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            if (m_Objects.ContainsKey(name))
                throw new ArgumentException("An object is already bound under the name " + name + ".", "name");
            m_Objects[name] = objectToBind;
        }

        public bool IsBound(string name)
        {
            return m_Objects.ContainsKey(name);
        }

        public void UnRegisterAll()
        {
            m_Objects.Clear();
        }
    }
}
