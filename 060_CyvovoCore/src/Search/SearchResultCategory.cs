namespace Cyvovo.Core.Search
{
	/// <summary>
	/// What a search result stands for, by which the results of a search are grouped: its name is
	/// the heading of the group.
	/// </summary>
	public class SearchResultCategory
	{
		public SearchResultCategory(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public override string ToString()
		{
			return Name;
		}
	}
}
