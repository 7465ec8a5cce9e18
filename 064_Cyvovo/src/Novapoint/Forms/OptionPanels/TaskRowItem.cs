/*
 * Holds one task read from an XML element's Name and TemplateFile attributes, tags it with a new
 * Guid, and can write it back as a Task element. Only the file name can change after construction,
 * and changing it raises PropertyChanged.
 */
using System;
using System.Xml;

namespace Cyvovo.Novapoint.Forms.OptionPanels
{
  internal class TaskRowItem
  {
    private readonly string m_Name;
    private string m_FileName;

    public event EventHandler PropertyChanged;

    private readonly Guid m_ID;
    public TaskRowItem(XmlNode item)
    {
      m_Name = GetAttr(item, "Name");
      m_FileName = GetAttr(item, "TemplateFile");
      // A new ID is made on every construction and is not written by CreateXmlNode, so reloading
      // the same node gives a different ID.
      m_ID = Guid.NewGuid();
    }

    public Guid ID
    {
      get
      {
        return m_ID;
      }
    }

    public string GetName()
    {
      return m_Name;
    }
    /// <summary>
    /// A null node, missing attribute collection or missing attribute all yield an empty string, so
    /// the fields are never null.
    /// </summary>
    private string GetAttr(XmlNode item, string attrName)
    {
      if (item != null && item.Attributes != null)
      {
        var value = item.Attributes[attrName]?.Value ?? string.Empty;
        return value;
      }
      return string.Empty;
    }

    public string GetFileName()
    {
      return m_FileName;
    }

    public XmlNode CreateXmlNode(XmlDocument doc)
    {
      // The element is created but not inserted; the caller must append it to the document.
      var node = doc.CreateElement("Task");
      var att1 = doc.CreateAttribute("Name");
      var att2 = doc.CreateAttribute("TemplateFile");

      att1.Value = m_Name;
      att2.Value = m_FileName;

      node.Attributes.Append(att1);
      node.Attributes.Append(att2);

      return node;
    }

    public void SetFileName(string value)
    {
      m_FileName = value;
      // Raised on every call, even when the value is unchanged.
      OnPropertyChanged(new EventArgs());
    }

    protected void OnPropertyChanged(EventArgs e)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, e);
      }
    }
  }
}
