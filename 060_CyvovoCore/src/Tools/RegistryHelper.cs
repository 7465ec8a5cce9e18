/*
 * Reads and writes string values under a subkey of the current user's registry hive. Saving
 * creates the subkey when it is missing before opening it for writing. Loading returns an empty
 * string whenever the subkey or the value is absent or the read throws.
 */
using Microsoft.Win32;

namespace Cyvovo.Core.Tools
{
    public class RegistryHelper
    {
        public static void SaveRegistryKey(string root, string keyString, string valueString)
        {
            // OpenSubKey returns null when the subkey is absent, so the subkey is created first
            // and the writable open below can then succeed.
            if (Registry.CurrentUser.OpenSubKey(root) == null)
                Registry.CurrentUser.CreateSubKey(root);
            RegistryKey rkey = Registry.CurrentUser.OpenSubKey(root, true);
            if (rkey != null)
            {
                rkey.SetValue(keyString, valueString);
                rkey.Close();
            }
        }

        public static string LoadRegistryKey(string root, string keyString)
        {
            string valueString = string.Empty;
            RegistryKey rkey = Registry.CurrentUser.OpenSubKey(root);

            if (null == rkey)
                return valueString;

            try
            {
                var value = rkey.GetValue(keyString);
                if (value != null)
                    valueString = value.ToString();
            }
            catch (System.Exception)
            {
                valueString = string.Empty;
            }
            finally
            {
                rkey.Close();
            }
            return valueString;
        }
    }
}
