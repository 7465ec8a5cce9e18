/*
 * Lists, adds and removes the structure's cross connection profiles for the numbered-type dialog,
 * which calls these overrides and refills its list after each successful add or remove.
 */
namespace PriveLia.Forms
{
	/// <summary>
	/// Defines the structure's cross connection profiles, which its cross connections are made
	/// with.
	/// </summary>
	public class CrossConnProfileFormGeneric : NumberedTypeFormGeneric
	{
		private readonly structure.CrossConnProfileCollection m_profiles;

		public CrossConnProfileFormGeneric(structure.Structure structure) : base("Cross connection profiles")
		{
			m_profiles = structure.GetCrossConnProfileCollection();
		}

		protected override int Count
		{
			get { return m_profiles.GetCrossConnProfileCount(); }
		}

		protected override string TypeAt(int index)
		{
			structure.CrossConnProfile profile = m_profiles.GetCrossConnProfileAt(index);
			return profile.GetNo() + " " + profile.GetName();
		}

		protected override bool Add(int no, string name)
		{
			// False makes the dialog warn the user and keep the typed name.
			return m_profiles.AddCrossConnProfile(no, name);
		}

		protected override void RemoveAt(int index)
		{
			m_profiles.RemoveCrossConnProfileAt(index);
		}
	}
}
