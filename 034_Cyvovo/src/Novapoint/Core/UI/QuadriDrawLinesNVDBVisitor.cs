/*
 * Draw-lines visitor that adds nothing to DrawLinesVisitorBase; its constructor only calls the
 * base constructor.
 */
using System.Xml.Serialization;

using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;


namespace Cyvovo.Novapoint.Core.UI
{
    public class QuadriDrawLinesNVDBVisitor : DrawLinesVisitorBase
    {
        public QuadriDrawLinesNVDBVisitor()
            : base()
        {
        }
    }
}
