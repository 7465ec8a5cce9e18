/*
 * Reads the render manager's configuration section and registers each configured plugin class. It
 * looks for "Plugins" elements under the section and "Plugin" elements beneath those. Each ClassID
 * is resolved to a Type and added to RenderManager.RenderPluginTypes. A bad entry is logged and
 * skipped, so the remaining plugins still load.
 */
using System;
using log4net;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Configuration;
using System.Xml;
using Cyvovo.Core.Plugins;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
  /// <summary>
  /// Reads the render manager plug-ins from the configuration.
  /// </summary>
  internal class RenderManagerSectionHandler : UIConfigurationSectionHandler
  {
    /// <summary>
    /// Non-element children and elements with other names are ignored, and several Plugins elements
    /// are all processed.
    /// </summary>
    public override void Read( XmlNode renderHandlerNode, string configurationContext )
    {
      if (renderHandlerNode == null)
      {
        return;
      }

      foreach( XmlNode childNode in renderHandlerNode.ChildNodes )
      {
        if( ( childNode is XmlElement ) && ( childNode.LocalName == "Plugins" ) )
        {
          ParseRenderManagerPlugins( childNode );
        }
      }
    }

    private void ParseRenderManagerPlugins( XmlNode pluginsNode )
    {
      foreach( XmlNode childNode in pluginsNode.ChildNodes )
      {
        if( ( childNode is XmlElement ) && ( childNode.LocalName == "Plugin" ) && ( childNode.Attributes != null ) )
        {
          XmlNode classAttrib = childNode.Attributes.GetNamedItem( "ClassID" );
          // A Plugin element without ClassID is warned about and skipped.
          if( classAttrib == null )
          {
            m_Log.WarnFormat( "Invalid window plugin element in config file: {0}", childNode.OuterXml );
            continue;
          }

          string pluginClassRef = classAttrib.Value;

          try
          {
            // Throws on an unknown type instead of returning null, and matches the name
            // case-insensitively. A failure lands in the catch below.
            Type pluginType = Type.GetType( pluginClassRef, true, true );

            RenderManager.RenderPluginTypes.Add( pluginType );
          }
          catch( Exception _e )
          {
            // The message goes to the application's user logger, while the full exception goes
            // only to this class's logger.
            string message = "Unable to load RenderManager plug-in '" + pluginClassRef + "'";
            ( (ILog)ApplicationBase.GetUserLogger( MethodBase.GetCurrentMethod().DeclaringType ) ).Error( message );
            m_Log.Error( message, _e );
          }
        }
      }
    }

    private static readonly ILog m_Log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
  }
}
