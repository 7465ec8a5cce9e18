/*
 * Holds the color, weight and dash style used to draw an edge, exposed as three ordered, localized
 * properties for a property grid, and turns them into a LineDrawingAttrs on request. The
 * properties are plain wrappers over backing fields, so AsLineDrawingAttrs reads whatever values
 * were last set.
 */
using System;

using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// The TypeConverter attribute hands conversion of this object to SubItemConverter, and the
    /// SortedProperty numbers fix the order of its three properties.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(Cyvovo.Core.UI.ObjectRenderSystem.SubItemConverter))]
    public class EdgeAttributes
    {

        /// <summary>
        /// Until it is set, this is the default Color value, Color.Empty.
        /// </summary>
        private System.Drawing.Color fColor;
        /// <summary>
        /// Stored as given and, per the property summary, in millimetres; no range is checked, so
        /// zero or negative values pass through to LineDrawingAttrs.
        /// </summary>
        private double fWeight;
        private System.Drawing.Drawing2D.DashStyle fStyle;

        #region Public Properties
        /// <summary>
        /// Color of the active Edge
        /// </summary>
        [VisualHint.SmartPropertyGrid.SortedProperty(1)]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("EdgeColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_EdgeColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public System.Drawing.Color EdgeColor
        {
            get { return fColor; }
            set { fColor = value; }
        }

        /// <summary>
        /// The line weight, in mm
        /// </summary>
        [VisualHint.SmartPropertyGrid.SortedProperty(2)]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LineWeight", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double LineWeight
        {
            get { return fWeight; }
            set { fWeight = value; }
        }

        /// <summary>
        /// What style the lines should have
        /// </summary>
        [VisualHint.SmartPropertyGrid.SortedProperty(3)]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_LineType", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public System.Drawing.Drawing2D.DashStyle LineType
        {
            get { return fStyle; }
            set { fStyle = value; }
        }
        #endregion

        /// <summary>
        /// Returns an emty string
        /// </summary>
        /// <returns>An empty string</returns>
        public override string ToString()
        {
            // Overrides the default ToString, which would return the type name, so any text shown
            // for this object is empty.
            return "";
        }



        /// <summary>
        /// Convert the attributes to a LineDrawingAttrs.
        /// </summary>
        /// <returns>This object as LineDrawingAttrs</returns>
        public LineDrawingAttrs AsLineDrawingAttrs()
        {
            // Each call builds a new LineDrawingAttrs from the current field values, so later
            // changes to these properties do not reach one already returned.
            LineDrawingAttrs lnData = new LineDrawingAttrs();
            System.Drawing.Color clrOverride = this.fColor;
            lnData.Color = clrOverride;
            lnData.LineWeight = this.fWeight;
            lnData.LineType = this.fStyle;
            return lnData;
        }
    }
}
