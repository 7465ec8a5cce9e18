/*
 * Polygon-drawing visitor that adds nothing to DrawPolygonVisitorBase; its constructor just calls
 * the base constructor.
 */
using System.Xml.Serialization;

using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;


namespace Cyvovo.Novapoint.Core.UI
{
    public class QuadriDrawPolygonNVDBVisitor : DrawPolygonVisitorBase
    {
        public QuadriDrawPolygonNVDBVisitor() : base()
        {
        }
    }
}
