// Stand-in for the native DWG writer's render target file (DWGRenderTarget.cs, C++/CLI over the Teigha DWG
// database): the sampling settings the DWG options hold.
namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Sampling settings of arcs and curves: segments a curve, step length and tessellation.
    /// </summary>
    public class SamplingParameter
    {
        public uint NumSeg = 30;

        public double Step = 1;

        public uint Tessellation = 50;
    }
}

namespace Cyvovo.Novapoint.Core.PresentAs
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using Cyvovo.Core.Math;
    using Cyvovo.Core.UI.ObjectRenderSystem;
    using Cyvovo.Novapoint.Core.UI;

    /// <summary>
    /// The render target of a DWG section drawing: what section render handlers draw into it is written, as plain
    /// text, to its file on <see cref="Close"/>.
    /// </summary>
    public class DWGRenderTarget : IRenderTarget
    {
        private CancelRendering m_CancelRendering;
        private string m_file;

        /// <summary>The options of the drawing.</summary>
        public PresentAsDwgOptions Options;

        /// <summary>The lines written to the file after its header.</summary>
        protected readonly List<string> Entities = new List<string>();

        /// <summary>
        /// Starts the drawing of the file.
        /// </summary>
        public bool Initialize(string dwgFile, PresentAsDwgOptions options)
        {
            if (string.IsNullOrWhiteSpace(dwgFile))
                return false;
            m_file = dwgFile;
            Options = options ?? new PresentAsDwgOptions();
            Entities.Clear();
            return true;
        }

        /// <summary>
        /// Writes the file.
        /// </summary>
        public void Close()
        {
            var text = new StringBuilder("dwg-text 1\n");
            foreach (string entity in Entities)
                text.Append(entity).Append('\n');
            File.WriteAllText(m_file, text.ToString(), Encoding.UTF8);
        }

        public virtual CancelRendering CancelRendering
        {
            get { return m_CancelRendering ?? (m_CancelRendering = new DefaultCancelRenderingImpl()); }
        }

        public virtual ViewportBase Viewport { get; set; }

        public virtual DrawingArea DrawingArea { get; set; }

        public IDrawingCache DrawingCacheRegister => null;

        public virtual void BeginRendering()
        {
        }

        public virtual void EndRendering()
        {
        }
    }

    /// <summary>
    /// The DWG render target of a long section along a base line. No section model is built here (the section render
    /// models are not in the program), so a base line gives none.
    /// </summary>
    public class LongSectionRenderTarget : DWGRenderTarget
    {
        private static readonly log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(LongSectionRenderTarget));

        public virtual BaseLineObjectItem BaseLineItem { get; set; }

        public virtual ISectionModel SectionModel { get; set; }

        /// <summary>
        /// Takes the base line; its section model cannot be built here.
        /// </summary>
        public bool initSectionModel(LongSectionBaseLine baseLine)
        {
            BaseLineItem = baseLine;
            if (SectionModel == null)
                m_log.WarnFormat("No long section model can be built for base line {0}", baseLine != null ? baseLine.Identifier : 0);
            return SectionModel != null;
        }

        /// <summary>
        /// A base line of the task's model for the long section of the task.
        /// </summary>
        public static LongSectionBaseLine createOrFindSectionBaselineInModel(QuadriTaskDefinition taskDef, IO.LongSectionTaskSerializer taskSz)
        {
            return new LongSectionBaseLine(taskDef.Model as QuadriModel);
        }
    }
}
