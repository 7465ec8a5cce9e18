namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Takes the sections an object is cut into: each section's index, then the section item it stands for.
	/// </summary>
	public interface IDrawSectionPrimitive
	{
		/// <summary>
		/// Pass the current section index; true when the section is to be visited
		/// </summary>
		bool sectionIndex( uint sectionIndex );

		/// <summary>
		/// Pass the current section item
		/// </summary>
		void currentSectionItem( ISectionItemWrapper sectionItem );
	}
}
