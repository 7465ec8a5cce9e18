// Stand-in for the native DWG writer's cross-section render target (CrossSectionRenderTarget, C++/CLI over the
// Teigha DWG database): the sections of a cross-section drawing laid out in a grid, written as plain text.
using System;
using System.Globalization;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// The DWG render target of the cross sections along a base line. No section model is built here from a task (the
    /// section render models are not in the program); a section window hands its own.
    /// </summary>
    public class CrossSectionRenderTarget : DWGRenderTarget, ISectionRenderTarget
    {
        private static readonly log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(CrossSectionRenderTarget));

        public virtual BaseLineObjectItem BaseLineItem { get; set; }

        public virtual ISectionModel SectionModel { get; set; }

        public virtual int CurrentSectionIndex { get; set; }

        /// <summary>Whether the render pass only measures the sections' height range.</summary>
        public bool CalculateBox { get; set; }

        /// <summary>Whether every section is drawn, not only the current one.</summary>
        public bool DrawAllSection { get; set; }

        public double MinY { get; set; } = double.MaxValue;

        public double MaxY { get; set; } = double.MinValue;

        /// <summary>
        /// Widens the height range by a point while the box is measured.
        /// </summary>
        public bool updateBox(double x, double y, double z)
        {
            if (!CalculateBox)
                return false;
            MinY = Math.Min(MinY, y);
            MaxY = Math.Max(MaxY, y);
            return true;
        }

        /// <summary>
        /// Writes the grid the sections are laid out in: one cell a section, as high as the range measured.
        /// </summary>
        public void renderGrid()
        {
            uint sections = SectionModel != null ? SectionModel.NumSections() : 0;
            int columns = (int)Math.Ceiling(Math.Sqrt(sections));
            Entities.Add(string.Format(CultureInfo.InvariantCulture, "GRID {0} {1} {2:0.###} {3:0.###}", sections, columns,
                MinY == double.MaxValue ? 0 : MinY, MaxY == double.MinValue ? 0 : MaxY));
        }

        /// <summary>
        /// Takes the task's base line; its section model cannot be built here.
        /// </summary>
        public bool initSectionModel(QuadriTaskDefinition taskDef, CrossSectionTaskSerializer taskSz)
        {
            m_log.WarnFormat("No cross-section model can be built for task {0}", taskDef != null ? taskDef.Name : string.Empty);
            return SectionModel != null;
        }
    }
}
