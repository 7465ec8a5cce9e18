// Stand-in for Brimeto TrimBim: EntityInformation (Brimeto.Technology.TrimBim), written from what our callers use.
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// An entity of the model: its identity, class and placement.
    /// </summary>
    public class EntityInformation
    {
        public EntityInformation(GuidIdentifier identifier, string className, AffineTransform3 placement)
        {
            Identifier = identifier;
            ClassName = className;
            Placement = placement;
        }

        public GuidIdentifier Identifier { get; private set; }

        public string ClassName { get; private set; }

        public AffineTransform3 Placement { get; private set; }
    }
}
