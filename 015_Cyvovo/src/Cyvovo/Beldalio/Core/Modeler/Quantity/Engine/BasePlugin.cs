/*
 * Abstract plugin base that keeps the name and plugin type given to its constructor and returns
 * them as the plugin's ID and type; Dispose() runs Dispose(true) and then suppresses finalization.
 */
using System;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
	public abstract class BasePlugin : IPlugin, IDisposable
	{
		protected string _pluginName;

		protected PluginType _pluginType;

		public BasePlugin(string pluginName, PluginType pluginType, bool replaceOldPlugin)
		{
			_pluginName = pluginName;
			_pluginType = pluginType;
		}

		private void ReleaseResources()
		{
		}

		public virtual string GetID()
		{
			return _pluginName;
		}

		public virtual PluginType GetPluginType()
		{
			return _pluginType;
		}

		/// <summary>
		/// Subclasses that override this should call the base method so that ReleaseResources still
		/// runs when disposing is true.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
