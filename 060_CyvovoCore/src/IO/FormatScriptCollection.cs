using System;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.IO
{
  /// <summary>
  /// Collection of FormatScripts.
  /// </summary>
  public class FormatScriptCollection : Collection<FormatScript>
  {
    /// <summary>
    /// This event is raised when the collection has been modified.
    /// </summary>
    public event EventHandler Changed;

    /// <summary>
    /// Initialize.
    /// </summary>
    public FormatScriptCollection()
      : base()
    {
    }

    /// <summary>
    /// Notifies subscribers of this collection that it has been changed.
    /// </summary>
    private void NotifyChanged()
    {
      // Notify subscribers that the collection has been changed.
      if (this.Changed != null)
      {
        this.Changed(this, new EventArgs());
      }
    }

    /// <summary>
    /// Method for clearing collection.
    /// </summary>
    protected override void ClearItems()
    {
      // A clear raises Changed once, not once for each removed script.
      base.ClearItems();
      NotifyChanged();
    }

    /// <summary>
    /// Method for adding an item to the collection.
    /// </summary>
    /// <param name="index">index for new items placement in collection</param>
    /// <param name="item">item to insert</param>
    protected override void InsertItem(int index, FormatScript item)
    {
      // Add and Insert both end up here, and Changed is raised after the item is in place. Edits
      // inside a script raise only that script's own Changed event, not this one.
      base.InsertItem(index, item);
      NotifyChanged();
    }

    /// <summary>
    /// Method for removing an item from the collection.
    /// </summary>
    /// <param name="index">index for item to remove</param>
    protected override void RemoveItem(int index)
    {
      base.RemoveItem(index);
      NotifyChanged();
    }

    /// <summary>
    /// Method for setting an item in the collection.
    /// </summary>
    /// <param name="index">index to set item in</param>
    /// <param name="item">item to add</param>
    protected override void SetItem(int index, FormatScript item)
    {
      // Replacing by index raises Changed even when the same script is set again.
      base.SetItem(index, item);
      NotifyChanged();
    }
  }
}
