/*
 * Named area holding a CrsData and a LineString2D, each created per instance and exposed without
 * setters, so callers change them in place.
 */
namespace Cyvovo.Novapoint.Wizard
{
	using Cyvovo.Core.Math;
	using Cyvovo.Novapoint.Core;

    public class AreaDefinition
    {
        public string Name { get => m_Name; set => m_Name = value; }

        public CrsData CRS => m_CRS;

        public LineString2D Area => m_Area;

        private string m_Name = "";
        private CrsData m_CRS = new CrsData();
        private LineString2D m_Area = new LineString2D();
    }
}
