using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace PriveLiaClassLibrary
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	[CompilerGenerated]
	internal class NPClassLibResources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal NPClassLibResources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("PriveLiaClassLibrary.NPClassLibResources", typeof (NPClassLibResources).Assembly);
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get => resourceCulture;
			set => resourceCulture = value;
		}

		internal static string Vips_Minus1 => ResourceManager.GetString(nameof (Vips_Minus1), resourceCulture);

		internal static string Vips_Minus2 => ResourceManager.GetString(nameof (Vips_Minus2), resourceCulture);

		internal static string Vips_Minus3 => ResourceManager.GetString(nameof (Vips_Minus3), resourceCulture);

		internal static string Vips_Minus4 => ResourceManager.GetString(nameof (Vips_Minus4), resourceCulture);

		internal static string Vips_Minus5 => ResourceManager.GetString(nameof (Vips_Minus5), resourceCulture);

		internal static string Vips_Minus6 => ResourceManager.GetString(nameof (Vips_Minus6), resourceCulture);

		internal static string Vips_Minus7 => ResourceManager.GetString(nameof (Vips_Minus7), resourceCulture);

		internal static string Vips_Minus8 => ResourceManager.GetString(nameof (Vips_Minus8), resourceCulture);
	}
}
