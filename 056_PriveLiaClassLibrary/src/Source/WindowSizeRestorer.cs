using Microsoft.Win32;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Source {
    /// <summary>
    /// Stores settings under HKEY_CURRENT_USER, so each Windows user keeps separate window
    /// settings.
    /// </summary>
    public static class WindowSizeRestorer {
        /// <summary>
        /// Convert string to size.
        /// </summary>
        /// <param name="sizeText"></param>
        /// <returns></returns>
        private static Size FromString(string sizeText) {
            // Accepts "800x600" or "800X600"; any other shape, or a part that is not a number,
            // yields an empty size of 0x0.
            string[] size = sizeText.Split('x', 'X');
            if (size.GetLength(0) == 2 && int.TryParse(size[0], out int width) && int.TryParse(size[1], out int height)) {
                return new Size(width, height);
            } else {
                // A 0x0 size is rejected by the width and height checks in RestoreWindowSize, so
                // the window keeps its current size.
                return new Size();
            }
        }

        /// <summary>
        /// Convert size to string.
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private static string ToString(Size size) {
            // Produces the "WIDTHxHEIGHT" text that FromString reads back, for example 1024x768
            // becomes "1024x768".
            return string.Format("{0}x{1}", size.Width, size.Height);
        }

        /// <summary>
        /// Save window state to registry.
        /// </summary>
        /// <param name="window"></param>
        /// <param name="registryKeyName">registry folder where the window state should be stored</param>
        /// <param name="registryValueName">report name that should be used to store the setting inside the registry folder</param>
        public static void SaveWindowState(Form window, string registryKeyName, string registryValueName) {
            // State is stored as one letter: "X" maximized, "I" minimized, "N" normal.
            string windowState = window.WindowState == FormWindowState.Maximized ? "X" : (window.WindowState == FormWindowState.Minimized ? "I" : "N");

            // Opened writable; the key is created on first save.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyName, true);
            if (key == null) {
                key = Registry.CurrentUser.CreateSubKey(registryKeyName);
            }

            // If neither opening nor creating gives a key, the value is not saved and no error is
            // raised.
            if (key != null) {
                key.SetValue(registryValueName, windowState);
            }
        }

        /// <summary>
        /// Restore window state from registry.
        /// </summary>
        /// <param name="window"></param>
        /// <param name="registryKeyName">registry folder where the window state should be stored</param>
        /// <param name="registryValueName">report name that should be used to store the setting inside the registry folder</param>
        public static void RestoreWindowState(Form window, string registryKeyName, string registryValueName) {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyName);
            if (key == null) {
                return;
            }

            // A missing value or a non-string value both end up as no restore.
            string value = key.GetValue(registryValueName, "") as string;
            if (value == "") {
                return;
            }
            // Any unknown letter restores as Normal.
            FormWindowState windowState = value == "X" ? FormWindowState.Maximized : (value == "I" ? FormWindowState.Minimized : FormWindowState.Normal);

            window.WindowState = windowState;
        }

        /// <summary>
        /// Save window size to registry.
        /// </summary>
        /// <param name="window"></param>
        /// <param name="registryKeyName">registry folder where the window size should be stored</param>
        /// <param name="registryValueName">report name that should be used to store the setting inside the registry folder</param>
        public static void SaveWindowSize(Form window, string registryKeyName, string registryValueName) {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyName, true);
            if (key == null) {
                key = Registry.CurrentUser.CreateSubKey(registryKeyName);
            }

            if (key != null) {
                // This stores the current Size, so a maximized window saves its maximized size.
                key.SetValue(registryValueName, ToString(window.Size));
            }
        }

        /// <summary>
        /// Restore window size from registry.
        /// </summary>
        /// <param name="window"></param>
        /// <param name="registryKeyName">registry folder where the window size should be stored</param>
        /// <param name="registryValueName">report name that should be used to store the setting inside the registry folder</param>
        /// <param name="iDefaultWid">default window size width if nothing stored inside the registry</param>
        /// <param name="iDefaultHgt">default window size height if nothing stored inside the registry</param>
        public static void RestoreWindowSize(Form window, string registryKeyName, string registryValueName, int iDefaultWid, int iDefaultHgt) {
            // The defaults apply only if no stored value exists; a stored value that fails to
            // parse becomes 0x0 and is then rejected below.
            Size size = new Size(iDefaultWid, iDefaultHgt);

            RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyName);
            if (key != null) {
                string value = key.GetValue(registryValueName, "") as string;
                if (value != "") {
                    size = FromString(value);
                }
            }

            // The size is applied only if both sides are positive and fit the primary screen;
            // otherwise the window keeps its current size.
            if (size.Width > 0) {
                if (size.Width <= Screen.PrimaryScreen.Bounds.Width) {
                    if (size.Height > 0) {
                        if (size.Height <= Screen.PrimaryScreen.Bounds.Height) {
                            window.Size = size;
                        }
                    }
                }
            }
        }
    }
}
