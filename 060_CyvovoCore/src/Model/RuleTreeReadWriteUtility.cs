/*
 * Reads and writes rule-tree XML documents whose root element must match a tag given at
 * construction. RuleTreeFileHelper loads a file or string with DTD validation and checks the root
 * tag. It keeps the root's Text description, model infos, Resources section and DTD system id as
 * instance state. A later write on the same instance reuses that state to emit the doctype, root
 * attributes, model infos and Resources before serializing each root node, so reading first on one
 * helper carries those parts through. The read and write argument classes supply alias-to-path
 * lookup, string translation and a loading timer, and RuleTreeXmlTags holds shared names and the
 * class-id writer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;

using log4net;

using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.Model
{
  internal class RuleTreeFileHelper
  {
    private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Set only when a read finds a Resources child; while it stays null, both writers emit no
    /// Resources section.
    /// </summary>
    private ResourcesSectionHandler m_resSectionHandler;

    public RuleTreeFileHelper(string rootTag)
    {
      m_RootTag = rootTag;
      ModelInfos = new List<ModelInfo>();
    }

    /// <summary>
    /// Replaced by every successful read; both write methods serialize it after the root's Text
    /// attribute.
    /// </summary>
    public List<ModelInfo> ModelInfos { get; set; }
    public string Description { get; set; }

    private readonly string m_RootTag;
    /// <summary>
    /// DTD system id of the last read document; while it is empty, the writers emit no doctype.
    /// </summary>
    private string m_DocType = "";

    /// <summary>
    /// The resolver points at the configured DTD folder when the application instance and its
    /// configuration exist, otherwise it is null; fileInfo only labels log messages.
    /// </summary>
    private XmlReaderSettings InitiateReaderSettings(string fileInfo)
    {
      var xmlResolver = ApplicationBase.Instance != null && ApplicationBase.Instance.Configuration != null ? new Cyvovo.Core.Configuration.XmlResolver(ApplicationBase.Instance.Configuration.DtdFolder) : null;
      var xrs = new XmlReaderSettings
      {
        ValidationType = ValidationType.DTD,
        DtdProcessing = DtdProcessing.Parse,
        XmlResolver = xmlResolver,
        CloseInput = true
      };

      // Captured by the handler, so the count is shared by every validation event for these
      // settings. The first 15 counted events are logged, the 16th logs one overflow notice, and
      // later ones are dropped silently.
      int nErrors = 0;
      const int MaxErrors = 15;
      xrs.ValidationEventHandler += (sender, e) =>
      {
        if (nErrors < MaxErrors)
        {
          // Ignore missing DTD warning for DTD's with local URI's
          if (e.Message.StartsWith("No DTD found."))
            return;
          var msg = $"{e.Message} Line {e.Exception.LineNumber}, pos {e.Exception.LinePosition} in {fileInfo}";

          switch (e.Severity)
          {
            case XmlSeverityType.Error:
              m_Log.Error(msg);
              break;
            case XmlSeverityType.Warning:
              m_Log.Warn(msg);
              break;
          }
        }
        else if (nErrors == MaxErrors)
        {
          m_Log.Warn($"Only the first {nErrors} errors and warnings in {fileInfo} are listed. There are more!");
        }
        // Reached only for events that were not ignored, so missing-DTD messages never use up the
        // limit.
        nErrors++;
      };
      return xrs;
    }

    /// <summary>
    /// Loads and validates a rule-tree file and returns its root element after capturing the
    /// description, model infos, resources and doctype for later writes; throws ArgumentException
    /// when the root name differs from the configured tag.
    /// </summary>
    public XmlElement ReadFromXML(string filename, RuleTreeReadArgsBase readArgs)
    {
      if (readArgs == null) throw new ArgumentNullException("readArgs");
      // Stopped just before the successful return.
      readArgs.LoadingTimer.Start();

      m_Log.Debug("Loading RuleTree " + filename);
      var xrs = InitiateReaderSettings(Path.GetFileName(filename));
      // CloseInput is set in the settings, so disposing the reader also closes the file.
      using (var reader = XmlReader.Create(filename, xrs))
      {
        var doc = new XmlDocument();
        doc.Load(reader);
        var dtd = doc.DocumentType;
        if (dtd != null)
        {
          // Remembered so the writers can emit the same doctype again.
          m_DocType = dtd.SystemId;
        }
        var eRoot = doc.DocumentElement;

        // Compares LocalName, so a prefixed root element still matches.
        if (eRoot != null && eRoot.LocalName.Equals(m_RootTag))
        {
          Description = eRoot.GetAttribute("Text");
          ModelInfos = ModelInfo.CreateMultipleFromXml(eRoot, true);

          var resNode = eRoot.SelectSingleNode("Resources");
          if (resNode != null)
          {
            // A fresh map on each read; handing it to readArgs lets later string lookups use it.
            // Description is translated only when a Resources section exists.
            m_resSectionHandler = new ResourcesSectionHandler { ResourceAssemblyMap = new ResourceAssemblyMap() };
            m_resSectionHandler.Read(resNode, filename);
            readArgs.ResourceAssemblyMap = m_resSectionHandler.ResourceAssemblyMap;
            Description = readArgs.TranslateString(Description);
          }
          readArgs.LoadingTimer.Stop();
          return eRoot;
        }
        else
        {
          throw new ArgumentException("Invalid Rule Tree XML. Root tag '" + m_RootTag + "' not found in '" + filename + "'");
        }
      }
    }

    /// <summary>
    /// Parses an in-memory string the same way as ReadFromXML, but labels resources as "FromXML"
    /// and does not touch the loading timer; readArgs is used only when a Resources section exists.
    /// </summary>
    public XmlElement ReadFromXMLString(string xmlString, RuleTreeReadArgsBase readArgs)
    {
      m_Log.Debug("Loading RuleTree from xmlString");
      
      var xrs = InitiateReaderSettings("");
     
      XmlReader reader = null;
      try
      {
        // Because the settings set CloseInput, closing the reader in the finally block also closes
        // this stream.
        byte[] bytes = Encoding.UTF8.GetBytes(xmlString);
        Stream stream = new MemoryStream(bytes);
        reader = XmlReader.Create(stream, xrs);
        
        var doc = new XmlDocument();
        doc.Load(reader);
        var dtd = doc.DocumentType;
        if (dtd != null)
        {
          m_DocType = dtd.SystemId;
        }
        var eRoot = doc.DocumentElement;

        if (eRoot != null && eRoot.LocalName.Equals(m_RootTag))
        {
          Description = eRoot.GetAttribute("Text");
          ModelInfos = ModelInfo.CreateMultipleFromXml(eRoot, true);

          var resNode = eRoot.SelectSingleNode("Resources");
          if (resNode != null)
          {
            m_resSectionHandler = new ResourcesSectionHandler { ResourceAssemblyMap = new ResourceAssemblyMap() };
            m_resSectionHandler.Read(resNode, "FromXML");
            readArgs.ResourceAssemblyMap = m_resSectionHandler.ResourceAssemblyMap;
            Description = readArgs.TranslateString(Description);
          }

          return eRoot;
        }
        else
        {
          // The error message includes the whole XML string.
          throw new ArgumentException("Invalid Rule Tree XML. Root tag '" + m_RootTag + "' not found in '" + xmlString + "'");
        }
      }
      finally
      {
        reader?.Close();
      }
    }

    /// <summary>
    /// Builds the same document as WriteToXML into an indented UTF-8 string, but it writes no
    /// per-node comment lines.
    /// </summary>
    public string WriteToXMLString(IEnumerable<IRuleNode> rootNodes, RuleTreeWriteArgsBase writeArgs)
    {
      if (rootNodes == null) throw new ArgumentNullException("rootNodes");
      var writerSettings = new XmlWriterSettings
      {
        ConformanceLevel = ConformanceLevel.Document,
        Encoding = Encoding.UTF8,
        Indent = true,
        IndentChars = "  "
      };

      // CloseOutput keeps its default of false, so closing the writer flushes it but leaves this
      // stream open for StreamToString.
      Stream stream = new MemoryStream();
      XmlWriter writer = XmlWriter.Create(stream, writerSettings);
      try
      {
        // A doctype is written only if a previous read recorded a system id.
        if (!string.IsNullOrEmpty(m_DocType))
        {
          writer.WriteDocType(m_RootTag, null, m_DocType, null);
        }

        writer.WriteStartElement(m_RootTag);
        writer.WriteAttributeString("Text", Description);
        ModelInfo.WriteMultipleToXml(writer, ModelInfos);

        if (m_resSectionHandler != null)
        {
          writer.WriteStartElement("Resources");
          m_resSectionHandler.Write(writer);
          writer.WriteEndElement();
        }

        // The helper opens and closes the element named by each node's XmlTag, and the node writes
        // only its content inside it.
        foreach (IRuleNode node in rootNodes)
        {
          writer.WriteStartElement(node.XmlTag);
          node.WriteToXML(writer, writeArgs);
          writer.WriteEndElement();
        }

        writer.WriteEndElement();
      }
      finally
      {
        writer.Close();
      }
      return StreamToString(stream);
    }

    private static string StreamToString(Stream stream)
    {
      // Rewinds because writing left the position at the end. StreamReader's byte-order-mark
      // detection consumes the UTF-8 BOM, so the returned text does not start with it.
      stream.Position = 0;
      using (var sr = new StreamReader(stream, Encoding.UTF8))
      {
        return sr.ReadToEnd();
      }
    }
    
    /// <summary>
    /// Writes the same layout straight to a file. Null root nodes are skipped, and each of a node's
    /// Comment strings becomes an XML comment just before its element.
    /// </summary>
    public void WriteToXML(IEnumerable<IRuleNode> rootNodes, string filename, RuleTreeWriteArgsBase writeArgs)
    {
      if (rootNodes == null) throw new ArgumentNullException("rootNodes");
      if (filename == null) throw new ArgumentNullException("filename");

      var writerSettings = new XmlWriterSettings()
      {
        ConformanceLevel = ConformanceLevel.Document,
        Encoding = Encoding.UTF8,
        Indent = true,
        IndentChars = "  "
      };

      // The writer owns the file, so Close in the finally block flushes and releases it even when
      // a node write throws.
      XmlWriter writer = XmlWriter.Create(filename, writerSettings);
      try
      {
        if (!string.IsNullOrEmpty(m_DocType))
        {
          writer.WriteDocType(m_RootTag, null, m_DocType, null);
        }

        writer.WriteStartElement(m_RootTag);
        writer.WriteAttributeString("Text", Description);
        ModelInfo.WriteMultipleToXml(writer, ModelInfos);

        if (m_resSectionHandler != null)
        {
          writer.WriteStartElement("Resources");
          m_resSectionHandler.Write(writer);
          writer.WriteEndElement();
        }

        foreach (IRuleNode node in rootNodes)
        {
          if (node != null)
          {
            if ((node.Comment != null) && (node.Comment.Count > 0))
            {
              foreach (string oneComment in node.Comment)
              {
                writer.WriteComment(oneComment);
              }
            }

            writer.WriteStartElement(node.XmlTag);
            node.WriteToXML(writer, writeArgs);
            writer.WriteEndElement();
          }
        }

        writer.WriteEndElement();
      }
      finally
      {
        writer.Close();
      }
    }

    /// <summary>
    /// Reads only the root's Text attribute and translates it through the first Resources element,
    /// without loading the whole document. Returns null when the content holds no element. On an
    /// XmlException it logs the error and returns whatever description was read so far, which may
    /// be empty.
    /// </summary>
    public static string ReadDescriptionFromFile(string filePath)
    {
      string description = "";
      if (filePath == null) throw new ArgumentNullException("filePath");

      try
      {
        using (XmlTextReader textReader = new XmlTextReader(filePath))
        {
          // Ignoring the DOCTYPE means no DTD file has to be found.
          textReader.DtdProcessing = DtdProcessing.Ignore;
          textReader.EntityHandling = EntityHandling.ExpandCharEntities;
          // Move to xml element (node), then move to document element (Root tag)
          if (textReader.MoveToContent() != XmlNodeType.Element)
            return null;

          description = textReader.GetAttribute("Text");
          // Finds the first Resources element at any depth below the root, whereas the full reads
          // look only at direct children.
          if (textReader.ReadToDescendant("Resources"))
          {
            // ReadSubtree limits the DOM load to the Resources element alone.
            using (XmlReader subReader = textReader.ReadSubtree())
            {
              XmlDocument doc = new XmlDocument();
              doc.Load(subReader);
              var resNode = doc.DocumentElement;
              if (resNode != null)
              {
                ResourcesSectionHandler resSectionHandler = new ResourcesSectionHandler { ResourceAssemblyMap = new ResourceAssemblyMap() };
                resSectionHandler.Read(resNode, "FromXML");
                description = resSectionHandler.ResourceAssemblyMap.TranslateString(description);
              }
            }
          }
          return description;
        }
      }
      catch (XmlException ex)
      {
        m_Log.Error("Error reading description", ex);
      }
      return description;
    }
  }

  /// <summary>
  /// Options passed through a read: a caller-supplied delegate that turns branch file aliases into
  /// paths, the resource map installed by RuleTreeFileHelper for translation, a theme cache and the
  /// loading timer.
  /// </summary>
  public class RuleTreeReadArgsBase

    {
        public delegate string BuildFilePathMethod(string fileAlias);

        public BuildFilePathMethod BranchFilePathProvider { get; set; }

        /// <summary>
        /// Rejects null or whitespace aliases and returns null when no provider is set.
        /// </summary>
        public virtual string FindThemeFile(string fileAlias)
        {
            if (fileAlias == null) throw new ArgumentNullException("fileAlias");
            if (string.IsNullOrWhiteSpace(fileAlias)) throw new ArgumentException("Can not be blank", "fileAlias");

            return BranchFilePathProvider?.Invoke(fileAlias);
        }

        public ResourceAssemblyMap ResourceAssemblyMap { get; set; }

        public string TranslateString(string text)
        {
            // Returns the text unchanged when no resource map is installed or translations are
            // switched off.
            if (this == null || ResourceAssemblyMap == null || !UseTranslations) return text;

            return ResourceAssemblyMap.TranslateString(text);
        }

        public Stopwatch LoadingTimer { get; } = new Stopwatch();

        public ThemeCache ThemeCache { get; } = new ThemeCache();

        /// <summary>
        /// A single shared instance, so its timer, theme cache and resource map are common to every
        /// caller that uses Default.
        /// </summary>
        public static readonly RuleTreeReadArgsBase Default = new RuleTreeReadArgsBase();

        public bool UseTranslations { get; set; } = true;
    }

  /// <summary>
  /// Write-side counterpart holding the EmbedBranches flag and the same alias-to-path delegate,
  /// with identical checks on the alias.
  /// </summary>
  public class RuleTreeWriteArgsBase
  {
    public delegate string BuildFilePathMethod(string fileAlias);

    public bool EmbedBranches { get; set; }
    public BuildFilePathMethod BranchFilePathProvider { get; set; }

    public virtual string GetThemeFileNameAndPathUserSave(string fileAlias)
    {
      if (fileAlias == null) throw new ArgumentNullException("fileAlias");
      if (string.IsNullOrWhiteSpace(fileAlias)) throw new ArgumentException("Can not be blank", "fileAlias");
      
      return BranchFilePathProvider?.Invoke(fileAlias);
    }
  }

  internal static class RuleTreeXmlTags
  {
    public const string NAMESPACE_RULETREE = "Cyvovo.Core.Model.RuleTree";
    public const string TAG_RULETREE = "RuleTree";
    public const string TAG_RULETREE_THEME = "RuleTreeTheme";
    public const string TAG_RESOURCES = "Resources";
    public const string TAG_RULENODE = "RuleNode";
    public const string TAG_SWITCHRULENODE = "SwitchRuleNode";
    public const string TAG_RULETHEME = "RuleTheme";
    public const string TAG_CONDITION = "Condition";
    public const string TAG_CHILDREN = "Children";
    public const string TAG_OPERATOR = "Operator";
    public const string TAG_SUBCONDITIONS = "SubConditions";
    public const string TAG_MODELID = "ModelId";
    public const string TAG_MODELTYPE = "ModelType";
    public const string TAG_OBJECTITEMTYPE = "ObjectItemType";

    public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
    public const string TAG_ATTRIBUTE_EXCLUSIVE = "Exclusive";
    public const string TAG_ATTRIBUTE_VALID_AS_RESULT = "ValidAsResult";
    public const string TAG_ATTRIBUTE_TEXT = "Text";
    public const string TAG_ATTRIBUTE_FILE_ALIAS = "FileAlias";

    /// <summary>
    /// Writes the ClassID attribute as the type's full name, a comma and a space, then the
    /// assembly's simple name; for a type Ns.Foo in assembly Lib this gives "Ns.Foo, Lib". obj must
    /// not be null.
    /// </summary>
    public static void WriteClassID(object obj, XmlWriter xmlWriter)
    {
      var type = obj.GetType();
      var assemblyName = type.Assembly.GetName();
      xmlWriter.WriteAttributeString(TAG_ATTRIBUTE_CLASSID, type.FullName + ", " + assemblyName.Name);
    }
  }
}
