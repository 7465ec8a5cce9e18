/*
 * Reads an integer material type from an XML element and keeps it in MaterialType.
 */
using System;
using System.Xml;


namespace Cyvovo.Novapoint.Service.Quadri
{
    public class TerrainMaterialTypeHandler
    {
        /// <summary>
        /// Only direct children named exactly MaterialType are read. If there are several, the last
        /// one wins, and if there are none, the stored value is unchanged (0 for a new object).
        /// Convert.ToInt32 throws on non-numeric text, so a bad value stops the read.
        /// </summary>
        public void ReadFromXML(XmlNode xmlNode)
        {
            foreach (XmlNode child in xmlNode.ChildNodes)
            {
                string key = child.Name;
                if ( 0 == key.CompareTo("MaterialType")  )
                {
                    int value = Convert.ToInt32(child.InnerText);
                    m_MaterialType = value;
                }
            }
        }

        public int MaterialType
        {
            get { return m_MaterialType; }
            set { m_MaterialType = value; }
        }
        private int m_MaterialType;
    }
}
