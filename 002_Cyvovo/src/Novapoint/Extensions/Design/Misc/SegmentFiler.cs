/*
 * Saves and loads a list of named ranges as an XML file, each range being a From and To number
 * with a Name, with one Segment element per range under a Segments root. Write produces the layout
 * that Read expects. Numbers are formatted and parsed with the current culture, so a file
 * round-trips only when the number formats match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Cyvovo.Novapoint.Extensions.Design.Misc
{
	class SegmentFiler
	{
		public static List<SegmentInfo> Read(string fileName)
		{
			List<SegmentInfo> segList = new List<SegmentInfo>();
			
			string content = "";
			// A missing or empty file gives an empty list rather than an error.
			if (File.Exists(fileName))
			{	
				content = File.ReadAllText(fileName);
			}
			if (content.Length == 0) return segList;
			
			XmlDocument doc = new XmlDocument();
			// A null resolver stops LoadXml from fetching external DTDs or entities.
			doc.XmlResolver = null;
			doc.LoadXml(content);
			
			//read entries
			XmlElement workEl = doc.DocumentElement;
			foreach (XmlNode node in workEl.ChildNodes) 
			{
				XmlAttributeCollection lwAC = node.Attributes;
				
				SegmentInfo segInfo = new SegmentInfo();
				// Every child node must carry From, To and Name. If one is missing, the indexer
				// returns null and .Value throws.
				segInfo.From = Double.Parse(lwAC["From"].Value);
				segInfo.To = Double.Parse(lwAC["To"].Value);
				segInfo.Name = lwAC["Name"].Value;
				segList.Add(segInfo);
			}
			return segList;
		}
		
		public static void Write(List<SegmentInfo> segments, string fileName)
		{
			// Null input returns without creating or touching the file.
			if (segments == null) return;
			
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;

			XmlWriter writer = XmlWriter.Create(fileName, settings);
			writer.WriteStartDocument();
			
			// Start section that represents collection.
			writer.WriteStartElement("Segments");
			
			//write the lines
			foreach (SegmentInfo ent in segments)
			{
				// Start section that represents entry.
				writer.WriteStartElement("Segment");
				
				writer.WriteAttributeString("From", ent.From.ToString());
				writer.WriteAttributeString("To", ent.To.ToString());
				
				writer.WriteAttributeString("Name", ent.Name);
				
				// End of single Segment element.
				writer.WriteEndElement();	
			}
			
			// End of Segments collection.
			writer.WriteEndElement();	
			// End of docement.
    		writer.WriteEndDocument();
			
			writer.Flush();
			writer.Close();
		}
	}
	
	public class SegmentInfo
	{
		public SegmentInfo()
		{
			From = 0.0;
			To = 0.0;
			Name = "";
		}
		
		public SegmentInfo(double from, double to, string name)
		{
			From = from;
			To = to;
			Name = name;
		}
		
		public double From
		{ get; set ; }

		public double To
		{ get; set ; }
		
		public string Name
		{ get; set ; }
	}
}
