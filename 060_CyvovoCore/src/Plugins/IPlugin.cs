namespace Cyvovo.Core.Plugins
{
  /// <summary>
  /// Interface to be implemented by plugin classes.
  /// </summary>
  public interface IPlugin
  {
    /// <summary>
    /// The object that owns the plugin, typically the owner is a plugin itself.
    /// Setting the owner also registers the plugin to the owner.
    /// </summary>
    object Owner { set; }

    /// <summary>
    /// Tells weather the plugin is activated.
    /// </summary>
    bool Enabled { get; set; }
    /// <summary>
    /// A human readable name for the plugin.
    /// </summary>
    string Name { get; set; }
  }
}
