/*
 * Loads a report-category configuration from XML into plain objects. ReportCategories.ReadFile
 * reads three visibility flags from the root element, then builds a Category for each Category
 * element. Category.Parse in turn builds one Report per ReportItem child, keyed by its language. A
 * missing required attribute or child at any level throws out of ReadFile, and any categories
 * added before it stay in the list.
 */
using System.Collections.Generic;
using System.Xml;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
	class Report
	{
		public string Language;
		public string ReportFileName;
		public string SummaryReportFileName;
		public string QAReportFileName;

		public Report()
		{
			ReportFileName = "";
			SummaryReportFileName = "";
			Language = "";
		}

		public Report(string language, string reportFileName)
		{
			Language = language;
			ReportFileName = reportFileName;
			SummaryReportFileName = "";
		}

		/// <summary>
		/// The language attribute and the Report child are required. SummaryReport and QAReport are
		/// optional, and when absent they leave the current field values unchanged.
		/// </summary>
		public void Parse(XmlNode node)
		{
			Language = node.Attributes["language"].Value;
			ReportFileName = node.SelectSingleNode("Report").InnerText;
			XmlNode childnode = node.SelectSingleNode("SummaryReport");
			if (childnode != null)
				SummaryReportFileName = childnode.InnerText;
			XmlNode childnode1 = node.SelectSingleNode("QAReport");
			if (childnode1 != null)
				QAReportFileName = childnode1.InnerText;
		}
	}

	class Category
	{
		public string Name;
		public string StringID;
        public string LanguageSetAsDefault;
		public bool SummaryEnable;
        public bool ReportSectioningEnable;
		public Dictionary<string, Report> Reports;

		public Category()
		{
			Reports = new Dictionary<string, Report>();
		}

		public Category(string name, string stringId, bool summaryEnable)
		{
			Name = name;
			StringID = stringId;
			SummaryEnable = summaryEnable;
            LanguageSetAsDefault = "";

            Reports = new Dictionary<string, Report>();
		}

		/// <summary>
		/// Keys are the language text exactly as read, so a second report with the same language
		/// makes Dictionary.Add throw ArgumentException.
		/// </summary>
		public void AddReport(Report report)
		{
			Reports.Add(report.Language, report);
		}

		public void Parse(XmlNode node)
		{
			// TryParse accepts only "true" or "false", in any letter case, and yields false
			// otherwise, so "yes" turns summaries off.
			bool.TryParse(node.Attributes["summaryEnable"].Value, out SummaryEnable);
            bool.TryParse(node.Attributes["reportSectioningEnable"].Value, out ReportSectioningEnable);
		    // The optional setAsDefault is upper-cased, so "en" becomes "EN"; a missing or empty
		    // attribute ends up as "" rather than null.
		    LanguageSetAsDefault = node.Attributes["setAsDefault"]?.Value.ToUpper();
		    if (string.IsNullOrEmpty(LanguageSetAsDefault))
		        LanguageSetAsDefault = "";

            XmlNode nameNode = node.SelectSingleNode("Name");
			XmlNodeList nodeList = node.SelectNodes("ReportItem");
			// Parse name
			Name = nameNode.InnerText;
			StringID = nameNode.Attributes["stringID"].Value;

			foreach (XmlNode childnode in nodeList)
			{
				Report report = new Report();
				report.Parse(childnode);
				AddReport(report);
			}
		}
	}

	class ReportCategories
	{
		public bool SectionVisible;
		public bool ReportSectioningVisible;
		public bool SummaryModeVisible;
		public List<Category> Categories;

		public ReportCategories()
		{
			SectionVisible = true;
			ReportSectioningVisible = true;
			SummaryModeVisible = true;
			Categories = new List<Category>();
		}

		public void AddCategory(Category c)
		{
			Categories.Add(c);
		}

		public void ReadFile(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			// A null resolver stops the loader from fetching external DTDs or entities named in
			// the file.
			doc.XmlResolver = null;
			doc.Load(fileName);
			// GetAttribute returns "" for a missing attribute, and TryParse("") yields false, so
			// an absent flag replaces the constructor default of true with false.
			bool.TryParse(doc.DocumentElement.GetAttribute("sectionVisible"), out SectionVisible);
			bool.TryParse(doc.DocumentElement.GetAttribute("reportSectioningVisible"), out ReportSectioningVisible);
			bool.TryParse(doc.DocumentElement.GetAttribute("summaryModeVisible"), out SummaryModeVisible);

			// Matches Category elements at any depth, in document order; results are appended, so
			// reading a second file adds to the existing list.
			XmlNodeList nodeList = doc.DocumentElement.SelectNodes("//Category");
			foreach (XmlNode categoryNode in nodeList)
			{
				Category category = new Category();
				category.Parse(categoryNode);
				AddCategory(category);
			}
		}
	}
}
