namespace structure
{
    /// <summary>
    /// A stretch of road surface along a reference line, governed by one road profile, as the
    /// reference line editor shows it.
    /// </summary>
    public class RefLineSurface : IRefLineEditorObject
    {
        private readonly long m_ID;

        public RefLineSurface(long id, double startChainage, double endChainage)
        {
            m_ID = id;
            StartChainage = startChainage;
            EndChainage = endChainage;
            Name = "Surface " + id;
            Description = Name + ": " + startChainage.ToString("F3") + " - " + endChainage.ToString("F3");
            CrucialParameters = string.Empty;
        }

        public int Type
        {
            get { return 0; }
        }

        public string DetailedImplementationName
        {
            get { return "CBaseRoadProfile"; }
        }

        public long ID
        {
            get { return m_ID; }
        }

        public double StartChainage { get; set; }

        public double EndChainage { get; set; }

        public string CrucialParameters { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }
    }
}
