namespace PriveLia.Forms
{
	/// <summary>
	/// Defines the structure's niche types, which the niches of its reference lines are of.
	/// </summary>
	public class NicheTypeFormGeneric : NumberedTypeFormGeneric
	{
		private readonly structure.NicheTypeCollection m_types;

		public NicheTypeFormGeneric(structure.Structure structure) : base("Niche types")
		{
			m_types = structure.GetNicheTypeCollection();
		}

		protected override int Count
		{
			get { return m_types.GetNicheTypeCount(); }
		}

		protected override string TypeAt(int index)
		{
			return m_types.GetNicheTypeAt(index).NicheTypeString;
		}

		protected override bool Add(int no, string name)
		{
			return m_types.AddNicheType(no, name);
		}

		protected override void RemoveAt(int index)
		{
			m_types.RemoveNicheTypeAt(index);
		}
	}
}
