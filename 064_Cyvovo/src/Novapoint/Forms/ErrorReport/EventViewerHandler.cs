/*
 * Exports recent entries from the Windows Application event log to an XML file. It keeps only
 * entries from four crash-related sources that are younger than the given number of hours and
 * whose message contains the given text, newest first. Each match becomes a Log element with
 * Source, EntryType, TimeGenerated, Message and Data children under one Root. Any existing output
 * file is deleted before the new one is saved. The time taken to read and filter is logged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using log4net;

namespace Cyvovo.Novapoint.Forms.ErrorReport
{
  internal class EventViewerHandler
  {
    private static readonly ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    public static void ExportAsXml(string name, int hours, string outputFileName)
    {
      // HashSet's default comparer makes source matching exact and case-sensitive.
      var srcFilter = new System.Collections.Generic.HashSet<string>(new[] { ".NET Runtime", "Application Error", "Application Hang", "Windows Error Reporting" });

      m_Log.Info(string.Format("ExportAsXml(name:{0}, hours:{1}, outputFileName:{2}", name, hours, outputFileName));

      Stopwatch s = new Stopwatch();
      s.Start();

      EventLog log = new EventLog("Application");


      XElement root = new XElement("Root");

      // Age is measured against local DateTime.Now with a strict less-than, so with hours 24 an
      // entry 23.5 hours old is kept but one exactly 24 hours old is dropped.
      foreach (var entry in log.Entries.Cast<EventLogEntry>()
        .Select(entry => new { entry, diff = DateTime.Now.Subtract(entry.TimeGenerated) })
        .Where(a => a.diff.TotalHours < hours && srcFilter.Contains(a.entry.Source) && a.entry.Message.Contains(name))
        .OrderByDescending(a => a.entry.TimeGenerated)
        .Select(a => a.entry))
      {
        var logEntry = new XElement("Log",
                             new XElement("Source", entry.Source),
                             new XElement("EntryType", entry.EntryType.ToString()),
                             new XElement("TimeGenerated", entry.TimeGenerated),
                             GetMessage(entry),
                             new XElement("Data", entry.Data)
          );

        root.Add(logEntry);
      }

      m_Log.Debug(string.Format("Read and filtered Event Log in {0} ms.", s.ElapsedMilliseconds));


      if (File.Exists(outputFileName))
      {
        m_Log.Debug("ExportAsXml: Deleting old Event Log " + outputFileName);
        File.Delete(outputFileName);
      }

      m_Log.Debug("ExportAsXml: Saving Event Log to " + outputFileName);
      root.Save(outputFileName);
      m_Log.Debug("ExportAsXml: Event Log saved");
    }

    /// <summary>
    /// If reading the entry's message throws, the exception's own message is stored in the Message
    /// element instead.
    /// </summary>
    private static XElement GetMessage(EventLogEntry entry)
    {
      try
      {
        return new XElement("Message", entry.Message);
      }
      catch (Exception e)
      {
        return new XElement("Message", e.Message);
      }
    }
  }
}
