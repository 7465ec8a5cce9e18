// Stand-in for CefSharp, the Chromium browser engine: Cef (CefSharp), written from what our callers use.

namespace CefSharp
{
    /// <summary>
    /// The browser engine's process-wide state: started once with its settings, shut down once.
    /// </summary>
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The settings the engine was started with.
        /// </summary>
        public static CefSettingsBase Settings { get; private set; }

        public static bool Initialize(CefSettingsBase settings)
        {
            if (IsInitialized)
                return false;
            Settings = settings;
            IsInitialized = true;
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }
}
