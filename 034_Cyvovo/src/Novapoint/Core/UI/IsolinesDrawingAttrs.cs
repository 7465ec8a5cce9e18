/*
 * Holds the line dash style and weight for isolines on top of the common settings handled by
 * DrawingAttrsBase. Assign, Reset, WriteToXML and ReadFromXML each call the base class's Common
 * variant first and then handle only LineType and LineWeight.
 */
namespace Cyvovo.Novapoint.Core.UI
{
	using System;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Xml;
	using SmartPropertyGrid;
	using Cyvovo.Core.Configuration;
	using Cyvovo.Core.UI.ObjectRenderSystem;


	public class IsolinesDrawingAttrs : DrawingAttrsBase
	{
		public IsolinesDrawingAttrs()
		{

		}


        /// <summary>
        /// Copies the common part, then LineType and LineWeight only when the source is also an
        /// IsolinesDrawingAttrs; other sources leave these two unchanged.
        /// </summary>
        public override void Assign( DrawingAttributes source)
        {
            base.AssignCommon( source);

            IsolinesDrawingAttrs contourLinesDrawingAttrs = source as IsolinesDrawingAttrs;
            if (null != contourLinesDrawingAttrs)
            {
                LineType = contourLinesDrawingAttrs.LineType;
                LineWeight = contourLinesDrawingAttrs.LineWeight;
            }
        }




        /// <summary>
        /// Sets Color, which comes from the base class, to gray after the common reset.
        /// </summary>
        public override void Reset()
        {
            base.ResetCommon();
            Color = Color.Gray;
            LineType = DashStyle.Solid;
            LineWeight = 1;
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            base.WriteToXMLCommon(xmlWriter);

            DrawingAttrsBase.WriteLineType( xmlWriter, "LineType", LineType);
            DrawingAttrsBase.WriteDouble( xmlWriter, "LineWeight", LineWeight);
        }                        
                
		/// <summary>
		/// Reads the common part, then scans the children for LineType and LineWeight by exact
		/// name. A missing element keeps the current value, and a later duplicate overwrites an
		/// earlier one.
		/// </summary>
		public override void ReadFromXML(XmlNode xmlNode)
		{
            base.ReadFromXMLCommon(xmlNode);
			foreach(XmlNode node in xmlNode.ChildNodes)
			{
				string childName = node.Name;

                if (0 == childName.CompareTo("LineType"))
                {
                    LineType = DrawingAttrsBase.ReadLineType( node);

                }
                else if (0 == childName.CompareTo("LineWeight"))
                {
                    // Passes the current weight as the second argument to ReadDouble.
                    LineWeight = DrawingAttrsBase.ReadDouble( node, LineWeight);
                }
			}
        }





        #region LineWeight

		[LocalizableDisplayName("LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription("Desc_LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public double LineWeight
        {
            get
            {
                return m_LineWeight;
            }

            set
            {
                m_LineWeight = value;
            }
        }


        #endregion  // LineWeight

        #region LineType

		[LocalizableDisplayName("LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		[LocalizableDescription("Desc_LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
		public System.Drawing.Drawing2D.DashStyle LineType
		{
			get
			{
				return m_LineType;
			}

			set
			{
				m_LineType = value;
			}
		}

        #endregion  // LineType
        private double m_LineWeight;
        private System.Drawing.Drawing2D.DashStyle m_LineType;
	}
}
