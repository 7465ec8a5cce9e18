/*
 * Lazily creates one shared instance that hands out plugin objects by string id. Calculation and
 * presenter ids map to a new object on each call. Template lookups first check plugins registered
 * at runtime, stored by the type each plugin reports and then by its id, and fall back to built-in
 * template ids only if none is found. Clear discards the shared instance, so the next Instance
 * call starts with an empty registry. Ids that match nothing yield null.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
	public partial class PluginUtil : IDisposable
	{
		public static PluginUtil Instance()
		{
			if (null == _pluginUtil)
			{
				_pluginUtil = new PluginUtil();
			}

			return _pluginUtil;
		}

		/// <summary>
		/// After this, Instance builds a new object, and any plugins registered earlier are no
		/// longer reachable.
		/// </summary>
		public static void Clear()
		{
			if (null != _pluginUtil)
			{
				_pluginUtil.Destroy();
				_pluginUtil.Dispose();
			}

			_pluginUtil = null;
		}

		/// <summary>
		/// Ids are compared with case-sensitive string equality, and a null or unknown id returns
		/// null. Some pairs of ids give the same class: for example, "CrossSection2D" and
		/// "CrossSectionHorLength" both give CrossSectionHorLengthPlugin. Runtime registrations are
		/// not consulted here.
		/// </summary>
		public IPlugin GetCalculationPlugin(String id)
		{
			IPlugin plugin = null;
			plugin = null;
			if (id == "Area2D")
				plugin = new Area2DPlugin();
			else if (id == "Area3D")
				plugin = new Area3DPlugin();
			else if (id == "Length2D")
				plugin = new Length2DPlugin();
			else if (id == "Length3D")
				plugin = new Length3DPlugin();
			else if (id == "SegmentNo")
				plugin = new SegmentNumberPlugin();
			else if (id == "CorridorVolume")
				plugin = new CorridorVolumePlugin();
			else if (id == "PipeVolume")
				plugin = new PipeVolumePlugin();
			else if (id == "SegmentStart")
				plugin = new SegmentStartPlugin();
			else if (id == "SegmentEnd")
				plugin = new SegmentEndPlugin();
			else if (id == "SegmentName")
				plugin = new SegmentNamePlugin();
			else if (id == "ExcelFunc")
				plugin = new ExcelFuncPlugin();
			else if (id == "TrenchName")
				plugin = new TrenchNamePlugin();
			else if (id == "RoadBedArea")
				plugin = new RoadBedAreaPlugin();
			else if (id == "RockCutBreakDown")
				plugin = new RockCutBreakDownPlugin();
			else if (id == "TaskProp")
				plugin = new TaskPropPlugin();
			else if (id == "TinProblem")
				plugin = new TinProblemPlugin();
			else if (id == "CrossSection2D" ||
				id == "CrossSectionHorLength")
				plugin = new CrossSectionHorLengthPlugin();
			else if (id == "CrossSection3D" ||
				id == "CrossSectionTrueLength")
				plugin = new CrossSectionTrueLengthPlugin();
			else if (id == "CrossSectionVolume" ||
				id == "CrossSectionArea")
				plugin = new CrossSectionAreaPlugin();
			else if (id == "CrossSectionRockCut")
				plugin = new CrossSectionRockCutPlugin();

			return plugin;
		}

		public IPlugin GetPresenterPlugin(String id)
		{
			IPlugin plugin = null;
			plugin = null;
			if (id == "Excel")
				plugin = new ExcelReportPlugin();
			else if (id == "PDF")
				plugin = new PDFReportPlugin();

			return plugin;
		}

		/// <summary>
		/// A registered Template plugin with id "Excel" shadows ExcelTemplatePlugin. A registered
		/// plugin comes back as the same object on every call, while built-ins are created anew
		/// each time.
		/// </summary>
		public IPlugin GetTemplatePlugin(String id)
		{
			IPlugin plugin = null;
			plugin = null;
			plugin = GetPlugin(PluginType.Template, id);

			if (plugin != null)
				return plugin;

			if (id == "Excel")
				plugin = new ExcelTemplatePlugin();
			else if (id == "Manual")
				plugin = new ManualTemplatePlugin();

			return plugin;
		}

		/// <summary>
		/// Plugins are grouped by GetPluginType and then keyed by GetID. If that type and id are
		/// already present, the first registration stays and the new plugin is silently ignored. A
		/// null plugin throws at the first GetPluginType call.
		/// </summary>
		public void RegisterPlugin(IPlugin plugin)
		{
			Dictionary<String, IPlugin> pluginCollection = null;
			pluginCollection = null;
			if ((this.m_externalPlugin.ContainsKey(plugin.GetPluginType()) == true))
			{
				pluginCollection = (this.m_externalPlugin[plugin.GetPluginType()]);
			}
			else
			{
				pluginCollection = new Dictionary<String, IPlugin>();
				this.m_externalPlugin.Add(plugin.GetPluginType(), pluginCollection);
			}

			if ((pluginCollection.ContainsKey(plugin.GetID()) == false))
			{
				pluginCollection.Add(plugin.GetID(), plugin);
			}
		}

		private static PluginUtil _pluginUtil = null;

		/// <summary>
		/// Filled only by RegisterPlugin and read only by GetPlugin.
		/// </summary>
		private Dictionary<PluginType, Dictionary<String, IPlugin>> m_externalPlugin;

		private PluginUtil()
		{
			this.m_externalPlugin = new Dictionary<PluginType, Dictionary<String, IPlugin>>();
		}

		/// <summary>
		/// Returns null when no plugin of that type was ever registered or when the id is absent
		/// from that type's collection.
		/// </summary>
		private IPlugin GetPlugin(PluginType pluginType, String id)
		{
			Dictionary<String, IPlugin> pluginCollection = null;
			Dictionary<String, IPlugin> regTmp;

			if (m_externalPlugin.ContainsKey(pluginType))
				regTmp = m_externalPlugin[pluginType];
			else
				regTmp = null;

			pluginCollection = regTmp;
			if (((pluginCollection != null) &&
				(pluginCollection.ContainsKey(id) == true)))
			{
				return pluginCollection[id];
			}
			else
			{
				return null;
			}
		}


		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
		{
			// Work is done only when A_0 is true; a false call does nothing.
			if (A_0)
			{
				this.Destroy();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
