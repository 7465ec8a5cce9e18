/*
 * Reads an optional XML file under the application's startup folder to choose the feature type and
 * the from and to attribute type ids of a kilometric reference item, and falls back to built-in
 * ids when the file, the node or any of the three attributes is missing or fails to parse. It
 * registers the item with KilometricSystemWrapper, hands it to the name provider, configures
 * station zones and registers two station-equation callbacks, which the finalizer removes again.
 * Both callbacks forward to the name provider. Because KmRefItem is static, each new instance
 * replaces the shared item.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint
{
	public class ConfigureSLRS
	{
		public static KilometricReferenceItemWrapper KmRefItem = null;

		public ConfigureSLRS()
		{
			// Cleared first so the null check after the config block can tell whether the config
			// path registered an item.
			KmRefItem = null;


			// Defaults kept when the config file cannot supply all three ids.
			int fromAttributeId = 1002007;
			int toAttributeId = 1002016;
			int kmLinearFeatureTypeId = 1002002;


			XmlNamespaceManager msMgr;
			var configDoc = LoadConfigFile(out msMgr);
			if (configDoc != null)
			{
				var node = configDoc.SelectSingleNode("/Config/SLRSFeature", msMgr) as XmlElement;
				// All three attributes must be present and parse as int; if any one fails, none of
				// the config values are used.
				if (node != null && node.HasAttribute("featureTypeId") && int.TryParse(node.GetAttribute("featureTypeId"), out var id) &&
					node.HasAttribute("fromAttrTypeId") && int.TryParse(node.GetAttribute("fromAttrTypeId"), out var fromAttr) &&
					node.HasAttribute("toAttrTypeId") && int.TryParse(node.GetAttribute("toAttrTypeId"), out var toAttr))
				{
					kmLinearFeatureTypeId = id;
					fromAttributeId = fromAttr;
					toAttributeId = toAttr;
					KmRefItem = KilometricSystemWrapper.AddReferenceItem(kmLinearFeatureTypeId, fromAttributeId, toAttributeId, 0, 0, 0);
					m_nameProvider.KmRefItem = KmRefItem;

					// Optional: a non-numeric value or one outside 0 to 65535 is ignored and the
					// provider keeps its current value.
					if (node.HasAttribute("numberOfLeadingZero"))
					{
						ushort numberOfLeadingZero = 0;
						if (ushort.TryParse(node.GetAttribute("numberOfLeadingZero"), out numberOfLeadingZero))
						{
							m_nameProvider.NumberOfLeadingZero = numberOfLeadingZero;
						}
					}
					m_nameProvider.PrefixKmAttributeTypeId = 0;
				}
			}

			// Also taken when the config path called AddReferenceItem but got null back, which
			// registers the same ids a second time.
			if (KmRefItem == null)
			{
				KmRefItem = KilometricSystemWrapper.AddReferenceItem(kmLinearFeatureTypeId, fromAttributeId, toAttributeId, 0, 0, 0);
				m_nameProvider.KmRefItem = KmRefItem;
			}

			Configuration.ConfigStationZoneTypeId(kmLinearFeatureTypeId, fromAttributeId, toAttributeId);

			ApplicationBase.Instance.StationEquationProvider.AddStationEquationIntervalProvider(ComputeStationsFromStaEquaInterval);
			ApplicationBase.Instance.StationEquationProvider.AddStationEquationProvider(GetStationEquations);

		}


		/// <summary>
		/// Runs only when the garbage collector finalizes the instance, so the callbacks stay
		/// registered until then.
		/// </summary>
		~ConfigureSLRS()
		{
			ApplicationBase.Instance.StationEquationProvider.RemoveStationEquationIntervalProvider(ComputeStationsFromStaEquaInterval);
			ApplicationBase.Instance.StationEquationProvider.RemoveStationEquationProvider(GetStationEquations);
		}

		private XmlDocument LoadConfigFile(out XmlNamespaceManager msMgr)
		{
			msMgr = null;

			var configFile = Path.Combine(System.Windows.Forms.Application.StartupPath, "Configuration", "Default", "StationEquationConfigration.xml");

			if (File.Exists(configFile))
			{
				try
				{
					XmlDocument result = new XmlDocument();
					// With no resolver, external DTDs and entities referenced by the file are not
					// fetched.
					result.XmlResolver = null;
					result.Load(configFile);
					msMgr = new XmlNamespaceManager(result.NameTable);
					msMgr.AddNamespace("", result.NamespaceURI);
					return result;
				}
				catch (Exception e)
				{
					// A load or parse error is logged and null is returned, so the constructor
					// falls back to the default ids.
					m_log.Error("Load SLRS Config Error", e);
				}
			}

			return null;
		}
		protected List<double> ComputeStationsFromStaEquaInterval(object obj, double interval)
		{
			// Any target that is not a QuadriRefLink reaches the name provider as null.
			var line = obj as QuadriRefLink;
			return m_nameProvider.ComputeStationsFromStaEquaInterval(line, interval);
		}

		protected List<object> GetStationEquations(object obj)
		{
			var line = obj as QuadriRefLink;
			return (m_nameProvider.GetStationEquations(line));
		}

		private KilometricObjectNameProvider m_nameProvider = new KilometricObjectNameProvider(new KmNameAttrExt());
		/// <summary> Logger for trace/debug/error logging </summary>
		private static ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
