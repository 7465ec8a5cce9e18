using System.Globalization;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Keys of the items of a string list property.
	/// </summary>
	public abstract partial class TaskSerializerBase
	{
		/// <summary>
		/// The key of item <paramref name="index"/> of the string list property <paramref name="name"/>; the integer
		/// under <paramref name="name"/> itself holds the number of items.
		/// </summary>
		private static string StringListPropertyIndexName( string name, int index )
		{
			return string.Format( CultureInfo.InvariantCulture, "{0}[{1}]", name, index );
		}
	}
}
