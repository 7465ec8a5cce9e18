namespace Cyvovo.Novapoint.ImportExport.GML
{
	/// <summary>
	/// Holds one feature instance's name, id, from and to profile and a net element flag.
	/// </summary>
	public class PreImportAlignment
	{
		string m_featureName= "";
		string m_featureId = "";
		double m_fromProfile = -1;
		double m_toProfile = -1;
		bool   m_isNetElement = false;

		public PreImportAlignment()
		{}

        /// <summary>
        /// Overwrites all five values, so only the last call is kept. Before any call, the getters
        /// return empty strings, -1 for both profiles and false.
        /// </summary>
        public void AddFeatureInstance(string featureName, string featureId, double fromProfile , double toProfile, bool isNetElement)
        {
            m_featureName = featureName;
            m_featureId = featureId;
            m_fromProfile = fromProfile;
            m_toProfile = toProfile;
            m_isNetElement = isNetElement;
        }

        public string GetName()
        {
            return m_featureName;
        }

        public string GetId()
        {
            return m_featureId;
        }

        public double GetFromProfile()
        {
            return m_fromProfile;
        }

        public double GetToProfile()
        {
            return  m_toProfile;
        }

        public bool IsNetElement()
        {
            return m_isNetElement;
        }
    }
}
