
namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// The location attribute types tell what type of information that is stored in the corresponding location attribute
	/// </summary>
	public partial class QuadriLocationalAttributeType : QuadriBase
	{
		#region Data members
		/// <summary>
		/// The ID that locational attributes report through GetId.
		/// </summary>
		private int m_Id;
		private QuadriLocationalAttributeTypeSet m_QuadriLocationalAttributeTypeSet;
		private QuadriLocationalAttributeTypeSet m_SubLocationalAttributeTypes;
		#endregion //Data members

		#region Private functions
		#endregion

		#region Internal functions
		#endregion

		#region Public functions
		#endregion

		#region Properties
		/// <summary>
		/// Get the ID of this type
		/// </summary>
		public int Id
		{
			// Read-only here; there is no setter in this part of the class.
			get
			{
				return this.m_Id;
			}
		}
		#endregion

		#region Internal constructor/destructor
		#endregion

		#region Public constructor
		#endregion
	}
}
