/*
 * Options for a terrain definition tool: the current model, a priority control options object
 * created once in the constructor, and three surface flags where only BestQuality starts true.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class TerrainDefinitionOptions : ToolOptions
    {
        public TerrainDefinitionOptions()
        {
            PriorityControlOptions = new PriorityControlOptions();
        }

        #region Overrides of ToolOptions

        public override void Reset()
        {
            BeginUpdate();
            try
            {
                // The finally block makes sure EndUpdate runs even if the nested Reset throws.
                // Only the priority options are reset; the flags and CurrentModel keep their
                // values.
                PriorityControlOptions?.Reset();
            }
            finally { EndUpdate(); }
        }

        #endregion

        #region Properties

        public QuadriModel CurrentModel { get; set; }

        public PriorityControlOptions PriorityControlOptions { get; }

        private bool m_HighestSurface = false;

        public bool HighestSurface
        {
            get => m_HighestSurface;
            set => m_HighestSurface = value;
        }

        private bool m_LowestSurface = false;
        public bool LowestSurface
        {
            get => m_LowestSurface;
            set => m_LowestSurface = value;
        }

        private bool m_BestQuality = true;
        public bool BestQuality
        {
            get => m_BestQuality;
            set => m_BestQuality = value;
        }

        #endregion

    }
}
