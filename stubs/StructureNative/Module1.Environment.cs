// Stand-in for the native tunnel structure library: the Novapoint environment it reads (the
// program folder and the installation's language in the current user's registry), handed out as
// native wide strings that the caller frees with delete.
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>INovaPointEnviroment.NpEnGetAppPath: the program folder, without a trailing separator.</summary>
    public static char* hpz(CNovaPointEnviroment* @this) => NewString(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'));

    /// <summary>INovaPointEnviroment.NpEnGetLanguageCode: the installation's three-letter language code, "" when none is set.</summary>
    public static char* hqa(CNovaPointEnviroment* @this)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Brimeto\Novapoint\0.0\NP_Acad\Kernel Services"))
        {
            object language = key == null ? null : key.GetValue("Language");
            return NewString(language == null ? "" : language.ToString());
        }
    }

    /// <summary>Frees a native string handed out by this library.</summary>
    public static void delete(char* text, ulong size) => Marshal.FreeHGlobal((IntPtr)text);

    private static char* NewString(string text) => (char*)Marshal.StringToHGlobalUni(text);
}
