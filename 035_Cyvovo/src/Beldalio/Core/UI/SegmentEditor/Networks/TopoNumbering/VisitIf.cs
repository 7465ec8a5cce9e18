/*
 * Decides whether a feature met on a branch is visited. SingleAttrVisitIf answers from whether the
 * feature carries one attribute type, and the answer is inverted when ShouldExist is false.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
   public abstract class VisitIf
    {
        public abstract bool Visit(NetworkTree.Branch newBranch, QuadriFeatureItem feature);
    }
    public class SingleAttrVisitIf : VisitIf
    {
        public bool ShouldExist = true;
        public int AttrTypeId ;
        public override bool Visit(NetworkTree.Branch newBranch, QuadriFeatureItem feature)
        {
            QuadriBaseAttribute v;
            if (feature.Attributes.TryGetAttribute(AttrTypeId, out v))
                return ShouldExist;
            return !ShouldExist;
        }

    }
}
