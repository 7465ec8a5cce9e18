using System.Windows.Forms;
using System.Drawing;

namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Interface for items to be shown in a list.
	/// </summary>
	public interface IListItem
	{
		/// <summary>
		/// Get the title of the list item.
		/// </summary>
		string Title { get; }
		/// <summary>
		/// Description (subtitle) of the list item.
		/// </summary>
		string Description { get; }
		/// <summary>
		/// The icon to be shown in the ListView.
		/// </summary>
		Image Icon { get; }

	}
}
