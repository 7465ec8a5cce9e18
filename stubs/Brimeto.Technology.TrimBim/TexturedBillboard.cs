// Stand-in for Brimeto TrimBim: TexturedBillboard (Brimeto.Technology.TrimBim), written from what our callers use.
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// A textured rectangle that always faces the viewer, given by its corners and their texture coordinates.
    /// </summary>
    public class TexturedBillboard : IGeometryDefinition
    {
        public TexturedBillboard(Vector2 leftUp, Vector2 leftUpUV, Vector2 rightDown, Vector2 rightDownUV, bool isInWorldUnits)
        {
            LeftUp = leftUp;
            LeftUpUV = leftUpUV;
            RightDown = rightDown;
            RightDownUV = rightDownUV;
            IsInWorldUnits = isInWorldUnits;
        }

        public Vector2 LeftUp { get; private set; }

        public Vector2 LeftUpUV { get; private set; }

        public Vector2 RightDown { get; private set; }

        public Vector2 RightDownUV { get; private set; }

        public bool IsInWorldUnits { get; private set; }

        public string ToText()
        {
            return "billboard " + LeftUp + " uv" + LeftUpUV + " " + RightDown + " uv" + RightDownUV + " world=" + IsInWorldUnits;
        }
    }
}
