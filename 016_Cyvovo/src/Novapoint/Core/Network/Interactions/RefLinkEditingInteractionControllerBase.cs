using System.Linq;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    /// <summary>
    /// Base of the controllers whose state machine edits one ref link: it holds the link, the date
    /// the edit is made at and the geometry limits that <see cref="RefLinkEditingFSMInteractionHandlerBase"/>
    /// hands to the machine.
    /// </summary>
    public abstract class RefLinkEditingInteractionControllerBase : ModelBasedInteractionControllerBase
    {
        private readonly bool m_refLinkRequired;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="refLinkRequired">True when the edit starts on a ref link chosen beforehand (the
        /// selected one); false when the machine picks its link itself.</param>
        protected RefLinkEditingInteractionControllerBase(bool refLinkRequired)
        {
            m_refLinkRequired = refLinkRequired;
            AllowRingCurve = true;
        }

        /// <summary>
        /// Gets or sets the ref link to edit.
        /// </summary>
        public QuadriRefLink CurrentRefLink { get; set; }

        /// <summary>
        /// Gets or sets the date the edit is made at.
        /// </summary>
        public QuadriDateTime CurrentDate { get; set; }

        /// <summary>
        /// Gets or sets the shortest geometry a link may get.
        /// </summary>
        public double MinGeometricLength { get; set; }

        /// <summary>
        /// Gets or sets whether a link may become a ring curve.
        /// </summary>
        public bool AllowRingCurve { get; set; }

        /// <summary>
        /// Takes the selected ref link (or the link of a selected part) as the one to edit; the
        /// controller can start once it has a model and, where one is required, a link.
        /// </summary>
        public override bool CanActivate()
        {
            QuadriRefLink selected = SelectManager.Instance.CurrentSelection.AllObjectItems
                .Select(item => item as QuadriRefLink ?? (item as QuadriRefLinkPart)?.RefLink)
                .FirstOrDefault(refLink => refLink != null);
            if (selected != null)
                CurrentRefLink = selected;

            return base.CanActivate() && (!m_refLinkRequired || CurrentRefLink != null);
        }
    }
}
