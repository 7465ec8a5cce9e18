using System;

using log4net;
using log4net.Config;

using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.QuadriModel;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Rendering of GeoSuite environment data in OSG.
	/// </summary>
	public class GeoSuiteOSGEnvironmentHandler : OSGRenderHandlerBase
	{
		/// <summary>
		/// The base constructor takes the handler name and the key of its description.
		/// </summary>
		public GeoSuiteOSGEnvironmentHandler()
			: base("GeoSuiteOSGEnvironmentHandler", "Desc_GeoSuiteOSGEnvironmentHandler")
		{
			m_LineAttributes = null;
			m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
			dEPSILON = 1E-10;
		}

		/// <summary>
		/// 	Gets or sets the <c>DrawingAttributes</c> that define how the geometry will be rendered.
		/// </summary>
		/// <value>
		/// 	The <c>DrawingAttributes</c> for the render handler.
		/// </value>
		/// <remarks>
		/// 	Default <c>DrawingAttributes</c> is a new instance of GeoSuiteEnvironmentDrawingAttributes.
		/// </remarks>
		public override DrawingAttributes DrawingAttributes
		{
			// When no attributes have been set, a default GeoSuiteEnvironmentDrawingAttributes is
			// created on first read, so the getter never returns null.
			get
			{
				if (null == m_LineAttributes)
				{
					m_LineAttributes = new GeoSuiteEnvironmentDrawingAttributes();
				}
				return m_LineAttributes;
			}
			set
			{
				// A value of any other type becomes null through the cast, and the next read then
				// replaces it with a fresh default.
				m_LineAttributes = value as GeoSuiteEnvironmentDrawingAttributes;
			}
		}

		/// <summary>
		/// Determines whether the renderhandler can render the object
		/// </summary>
		/// <param name="objectItem">The object being asked about</param>
		/// <returns>true if the renderhandler can render the objectItem, otherwise false</returns>
		public override bool CanRender(IObjectItem objectItem)
		{
			// This handler accepts every object item, unlike the lime-cement handler, which
			// accepts only Quadri features.
			return true;
		}

		/// <summary>
		/// Sets up the scene graph for the item.
		/// </summary>
		/// <param name="objectItem">The item to draw</param>
		public override void SetUpSceneGraph(IObjectItem objectItem)
		{
		}
		#region IDisposable Members

		/// <summary>
		/// In the disposing path, the return inside try still runs base.Dispose(true) in the
		/// finally block, so the unmanaged-only path below runs only when disposing is false.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseManagedResources();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			try
			{
				ReleaseUnmanagedResources();
			}
			finally
			{
				base.Dispose(false);
			}
		}
		private void ReleaseManagedResources()
		{
			ReleaseUnmanagedResources();

		}
		private void ReleaseUnmanagedResources()
		{
		}
		#endregion
		#region Member Variables

		GeoSuiteEnvironmentDrawingAttributes m_LineAttributes = null;
		private ILog m_Log;
		private double dEPSILON;

		#endregion
	}
}
