using System.Collections.Generic;
using System;
using Cyvovo.Core;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// OSG render plugin for GeoSuite
	/// </summary>
	public class GeoSuiteOSGRenderPlugin : IRenderPlugin
	{
		public GeoSuiteOSGRenderPlugin()
		{
			m_Factories = null;	// Factories are initialized only when they will be used.
		}

		/// <summary>
		/// Check, is this plug-in is applicable for a specified target.
		/// </summary>
		/// <param name="target">Target to check.</param>
		/// <returns>True if plugin is applicable, false otherwise.</returns>
		public virtual bool AppliesTo(IRenderTarget target)
		{
			// The check compares exact types, so a subclass of either OSG target does not match;
			// target must not be null.
			return ((target.GetType() == typeof(Osg2DRenderTarget)) || (target.GetType() == typeof(Osg3DRenderTarget)));
		}

		/// <summary>
		/// Return factory for specified type of renderhandler.
		/// </summary>
		/// <param name="renderHandlerType">RenderHandler type to get.</param>
		/// <returns>Returns null when factory is not found.</returns>
		public virtual IRenderHandlerFactory GetRenderHandlerFactoryForType(string renderHandlerType)
		{
			// Handlers are matched by exact, case-sensitive comparison on RenderHandlerType, and
			// the first matching factory in list order is returned.
			ensureFactoriesInitialized();

			foreach (IRenderHandlerFactory factory in m_Factories)
			{
				if (renderHandlerType == factory.RenderHandlerType)
					return factory;
			}

			return null;
		}

		/// <summary>
		/// Return types for renderhandlers supported by this plug-in.
		/// </summary>
		public virtual List<string> GetSupportedDrawingAttributesTypes()
		{
			List<string> types = new List<string>();

			ensureFactoriesInitialized();
			foreach (IRenderHandlerFactory factory in m_Factories)
			{
				types.Add(factory.RenderHandlerType);
			}

			return types;
		}

		/// <summary>
		/// Create a default DrawingAttributes for the type of renderhandler specified in the parameter.
		/// </summary>
		/// <param name="type">RenderHandler type to create DrawingAttributes for.</param>
		/// <returns>DrawingAttributes is returned. If no match was found, null is returned instead.</returns>
		public virtual DrawingAttributes CreateDefaultDrawingAttributesForType(string type)
		{
			// These names cover drawing attribute types and are matched separately from the
			// factory list, so adding a factory needs a case here as well. Three borehole names
			// share one attributes type.
			switch(type)
			{
				case "Borehole":
				case "BoreholeInvestigation":
				case "BoreholeSymbol":
					return new GeoSuiteBoreholeDrawingAttributes();
				case "LabData":
					return new GeoSuiteLabDataOSGDrawingAttributes();
				case "LimeCementPile":
					return new GeoSuiteLimeCementDrawingAttributes();
				case "Environment":
					return new GeoSuiteEnvironmentDrawingAttributes();
				case "BoreholeDiagram":
					return new GeoSuiteDiagramDrawingAttributes();
			}

			return null;	// No match found.
		}

		/// <summary>
		/// Get or set the owner of this plug-in.
		/// </summary>
		public virtual object Owner
		{
			get { return m_Owner; }
			set { m_Owner = value; }
		}

		/// <summary>
		/// Get or set the enabled property of the plug-in.
		/// </summary>
		public virtual bool Enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// <summary>
		/// Get or set the name of the plug-in.
		/// </summary>
		public virtual string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>
		/// Make sure that factories that are used for rendering are initialized.
		/// This method initializes the factories only when it is necessary (lazy
		/// initialization).
		/// </summary>
		private void ensureFactoriesInitialized()
		{
			// The list is built on first use and never rebuilt. The check is not locked, so two
			// threads calling at once could each build a list.
			if (null == m_Factories)
			{
				m_Factories = new List<IRenderHandlerFactory>();
				m_Factories.Add(new GeoSuiteOSGBoreholeHandlerFactory());
                m_Factories.Add(new GeoSuiteBoreholeSymbolHandlerFactory());
                m_Factories.Add(new GeoSuiteLabDataOSGHandlerFactory());
                m_Factories.Add(new GeoSuiteOSGLimeCementHandlerFactory());
                m_Factories.Add(new GeoSuiteOSGEnvironmentHandlerFactory());
                m_Factories.Add(new GeoSuiteSectionOSGDiagramHandlerFactory());
            }
		}

		private object m_Owner;
		private bool m_Enabled;
		private string m_Name;
		private	List<IRenderHandlerFactory> m_Factories;
		/// <summary>
		/// Provides access to internal resources.
		/// </summary>
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// The manager is created on first access and then reused for the lifetime of the
				// process.
				if( m_manager == null )
				{
					m_manager = new System.Resources.ResourceManager("Cyvovo.Novapoint.Core.UI.GeoSuiteRenderPlugin", System.Reflection.Assembly.GetExecutingAssembly());
				}
				return m_manager;
			}
		}

		/// <summary>
		/// Culture used for the resources.
		/// </summary>
		internal static System.Globalization.CultureInfo Culture
		{
			get{ return m_resourceCulture;}
			set{ m_resourceCulture = value;}
		}

		static System.Resources.ResourceManager m_manager = null;
		static System.Globalization.CultureInfo m_resourceCulture = null;

	}
}
