/*
 * Adds nothing to DrawPointsVisitorBase; PointRenderHandlerBase registers an instance under this
 * class's name.
 */
using System.Xml.Serialization;

using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;


namespace Cyvovo.Novapoint.Core.UI
{
	public class QuadriDrawPointsNVDBVisitor : DrawPointsVisitorBase
	{
		public QuadriDrawPointsNVDBVisitor() : base()
		{
		}

	}
}
