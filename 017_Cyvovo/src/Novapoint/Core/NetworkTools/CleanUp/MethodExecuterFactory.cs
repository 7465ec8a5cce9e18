/*
 * Converts a list of method executers to and from an XML string. SaveToXml writes a CleanupMethods
 * root with one Method element per executer. Each element's classId attribute holds "FullName,
 * AssemblyName", and the executer writes its own options into the element. LoadFromXml reverses
 * this: it creates each executer by reflection from classId through its parameterless constructor,
 * then calls RestoreOptions. Instances hold the Methods list and leave building the available set
 * to subclasses.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;


namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
  public abstract class MethodExecuterFactory
  {
    protected MethodExecuterFactory()
    {
    }

    public List<CleanupMethodInfo> Methods { get; set; }

    public abstract List<CleanupMethodInfo> CreateAvailableMethods();

    public static List<MethodExecuter> LoadFromXml(string methodList)
    {
      // Blank or whitespace-only input yields null, not an empty list.
      if (string.IsNullOrWhiteSpace(methodList))
      {
        return null;
      }
      
      // A null XmlResolver keeps parsing from fetching external resources such as DTDs.
      var optionsDoc = new XmlDocument { XmlResolver = null };
      optionsDoc.LoadXml(methodList);
      var optionsNode = optionsDoc.DocumentElement;

      if (optionsNode == null)
      {
        return null;
      }

      var optionsMethods = new List<MethodExecuter>();
      for (var optionsMethodNode = optionsNode.FirstChild; optionsMethodNode != null; optionsMethodNode = optionsMethodNode.NextSibling)
      {
        // Comments, whitespace and other non-element nodes are skipped.
        if (optionsMethodNode is XmlElement optionsMethodElement)
        {
          // Type.GetType returns null for a name it cannot resolve, which skips the element. An
          // object that is not a MethodExecuter is skipped as well.
          var obj = Type.GetType(optionsMethodElement.GetAttribute("classId"))
            ?.InvokeMember(null, BindingFlags.CreateInstance, null, null, null) as MethodExecuter;
          if (obj != null)
          {
            obj.RestoreOptions(optionsMethodElement);
            optionsMethods.Add(obj);
          }
        }
      }

      return optionsMethods;
    }

    public static string SaveToXml(List<MethodExecuter> methodExecuterList)
    {
      StringBuilder sb = new StringBuilder();

      var xmlWriterSettings = new XmlWriterSettings { Encoding = Encoding.UTF8 };
      using (var writer = XmlWriter.Create(sb, xmlWriterSettings))
      {
        writer.WriteStartDocument();
        writer.WriteStartElement(@"CleanupMethods");

        // A null list still writes an empty root element, which LoadFromXml reads back as an empty
        // list.
        if (methodExecuterList != null)
        {
          foreach (var cleanupMethod in methodExecuterList)
          {
            writer.WriteStartElement(@"Method");
            var type = cleanupMethod.GetType();
            // Assembly-qualified form, so Type.GetType in LoadFromXml can find the type outside
            // the calling assembly.
            writer.WriteAttributeString(@"classId", $"{type.FullName}, {type.Assembly.GetName().Name}");
            cleanupMethod.SaveOptions(writer);
            writer.WriteEndElement();
          }
        }

        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Close();
      }

      return sb.ToString();
    }
  }
}
