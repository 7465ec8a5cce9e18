/*
 * Plugs IFC import and export into the Novapoint format adapter base: it reports the "ifc;ifcXML"
 * extensions, builds reader and writer option objects and shows their settings editors. Reader
 * options round-trip through an XML string. ReadOption2XmlString writes the global coordinate,
 * association and alignment data when the user saves from the reader editor. XmlString2ReadOption,
 * with LoadGlobalCoor and LoadAlignmentInfoList, parses that string back each time
 * CreateReaderOptions runs. Both CreateWriterOptions overloads and ShowWriterUserInterface share
 * one cached writer options instance, and the m_bShowingReaderUI flag stops a second reader editor
 * from opening while one is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.ImportExport.IFC;

using log4net;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
	//Implement ImExNovapointFormatAdapterBase
	public class Adapter : Cyvovo.Novapoint.ImExNovapoint.ImExNovapointFormatAdapterBase
	{
        /// <summary>
        /// Shared logger: CreateReader passes it to the import factory, and XmlString2ReadOption
        /// logs parse failures to it.
        /// </summary>
        public static ILog m_debugLog = log4net.LogManager.GetLogger(typeof(IFC.Adapter));

        /// <summary>
        /// Element and attribute names of the reader options XML; ReadOption2XmlString and
        /// XmlString2ReadOption must use the same names, so renaming one stops settings stored
        /// earlier from being read back.
        /// </summary>
        protected const string READER_OPTIONS = "IfcReaderOption";
		protected const string ORTHER_OPTIONS = "OrtherOptions";

		protected const string GLOBAL_COOR = "AssignGlobalCoor";
		protected const string GLOBAL_COOR_ORGX = "orgX";
		protected const string GLOBAL_COOR_ORGY = "orgY";
		protected const string GLOBAL_COOR_ORGZ = "orgZ";
		protected const string GLOBAL_COOR_DX = "dx";
		protected const string GLOBAL_COOR_DY = "dy";
		protected const string GLOBAL_COOR_DZ = "dz";
		protected const string GLOBAL_COOR_TRUENORTH = "trueNorth";
		protected const string GLOBAL_COOR_MOVINGMETHOD = "movingMethod";
		protected const string GLOBAL_COOR_2X = "toX";
		protected const string GLOBAL_COOR_2Y = "toY";
		protected const string GLOBAL_COOR_2Z = "toZ";

		
		protected const string ALIGNMENT_TASK_TEMPLATE = "AlignmentTaskTemplate";
		protected const string ALIGNMENT_INFO_LIST = "AlignmentInfoList";
		protected const string ALIGNMENT_INFO = "AlignmentInfo";

		protected const string MAKE_ASSOCIATION = "MakeAssociation";

		#region Create reader and writer options		
		/// <summary>
		/// Options come from the passed string when it has non-whitespace text, else from the
		/// settings last stored for "IFC"; in both cases the XML is then parsed into the typed
		/// import options.
		/// </summary>
		public override Cyvovo.Core.IO.ImExFormatAdapterOptionsBase CreateReaderOptions(string serializedAdapterOptions = "")
		{
			ReadOptions roptions = new ReadOptions();	
			if (!string.IsNullOrWhiteSpace(serializedAdapterOptions))
				roptions.SerializedAdapterSpecificOptions = serializedAdapterOptions;
			else
				roptions.GetLastReaderSettings(SupportedFormatName);
			
			// Without this parse the typed import fields keep their defaults even though the
			// serialized string is set.
			XmlString2ReadOption(roptions);

			return roptions;
		}

		/// <summary>
		/// Single writer options instance reused across calls, so values edited in the writer
		/// editor carry over to later exports through this adapter.
		/// </summary>
		WriteOptions m_writerOptions;

		/// <summary>
		/// Creates the cached instance on the first call only and sets SelectedVersion to the
		/// export schema version then; later calls return the same object with only OptionsFileName
		/// refreshed.
		/// </summary>
		public override Cyvovo.Novapoint.ImExNovapoint.ImExNovapointWriterOptions CreateWriterOptions()
		{
			if (m_writerOptions == null)
			{ // no Writer options created yet?
				m_writerOptions = new WriteOptions();
				m_writerOptions.SelectedVersion = m_writerOptions.IfcExportOptions.SchemaVersion;
            }
			m_writerOptions.OptionsFileName = OptionsFileName;
            return m_writerOptions;
		}

		/// <summary>
		/// Unlike the parameterless overload, an existing instance is Reset and then rebuilt from
		/// the given string, so earlier edits do not leak into the new options.
		/// </summary>
		public override Cyvovo.Novapoint.ImExNovapoint.ImExNovapointWriterOptions CreateWriterOptions(string serializedAdapterOptions)
		{
			if (m_writerOptions == null)
			{ // no Writer options created yet?
				m_writerOptions = new WriteOptions();
			}
			else
			{
                m_writerOptions.Reset();
            }

            m_writerOptions.SelectedVersion = m_writerOptions.IfcExportOptions.SchemaVersion;
			m_writerOptions.SerializedAdapterSpecificOptions = serializedAdapterOptions;
			m_writerOptions.Deserialize(serializedAdapterOptions);
			m_writerOptions.OptionsFileName = OptionsFileName;

            return m_writerOptions;
		}

        #endregion

        #region Basic Properties

        public override List<string> SupportedExtensions
		{
			get { return FormatExtensionsString("ifc;ifcXML"); }
		}
		public override string SupportedFormatName
		{
			get { return "IFC"; }
		}
		public override bool HasWriterUserInterface()
		{
			return true;
		}

		public override bool HasReaderUserInterface()
		{
			return true;
		}

		public override bool AllowSwitchXY()
		{
			return true;
		}

		public override bool CanPreReadCrs()
		{
			return true;
		}

		public override bool DoCollectTaskStructure()
		{
			return true;
		}

		#endregion

		#region User Interfaces

		/// <summary>
		/// Fills the option's version list from SupportedWriterVersions only when it is empty, so
		/// repeated calls add no duplicates; on acceptance the options are reserialized so the
		/// stored string matches the edited values.
		/// </summary>
		public override bool ShowWriterUserInterface(Cyvovo.Novapoint.ImExNovapoint.ImExNovapointWriterOptions imExOptions)
		{
			WriteOptions writeOption = (WriteOptions)imExOptions;
			if (writeOption.SupportedVersions.Count <= 0)
			{
				for (int i = 0; i < this.SupportedWriterVersions.Count; i++)
				{
					writeOption.SupportedVersions.Add(this.SupportedWriterVersions[i]);
				}
			}

			bool res = base.ShowWriterUserInterface(imExOptions);

			if (res)
			{
                // Serializes the cached m_writerOptions; it is the same object as imExOptions when
                // the options came from CreateWriterOptions.
                m_writerOptions.SerializedAdapterSpecificOptions = m_writerOptions.Serialize();
             	m_bShowingReaderUI = false;
			}

			return res;
		}

		protected override Tools.ImExSettingsEditor GetImportExportSettingsEditor(Cyvovo.Novapoint.ImExNovapoint.ImExNovapointWriterOptions options)
		{
			return new IFCWriterSettingsEditor((WriteOptions)options);
		}

		bool m_bShowingReaderUI = false;
		/// <summary>
		/// Shows a modeless reader settings editor and pumps messages until it is done, returning
		/// true only when the user chose to save; a call made while the editor is already open
		/// returns false at once.
		/// </summary>
		public override bool ShowReaderUserInterface(Cyvovo.Core.IO.ImExFormatAdapterOptionsBase options)
		{
			if (m_bShowingReaderUI) return false;
			m_bShowingReaderUI = true;

			Tools.ShapeAttributeValueLists shapeValueLists = base.readValueLists();

			ReadOptions readOptions = options as ReadOptions;
			IfcFileInforWrapper ifcInfo = ExtractFileInfo(readOptions);
			
			// With no stored options, the IFC origin defaults to the first site's coordinates from
			// the file, or, when there is no site, to the merged X0, Y0, Z0 across the selected
			// files.
			if (string.IsNullOrWhiteSpace(readOptions.SerializedAdapterSpecificOptions))
			{
				ifcInfo = ExtractFileInfo(readOptions);
				var sites = ifcInfo.Sites;
				if (sites.Count > 0)
				{
					var site = sites[0];
					readOptions.IfcImportOptions.GlobalCoor.IfcOrgX = site.Item2;
					readOptions.IfcImportOptions.GlobalCoor.IfcOrgY = site.Item3;
					readOptions.IfcImportOptions.GlobalCoor.IfcOrgZ = site.Item4;
				}
				else
				{
					readOptions.IfcImportOptions.GlobalCoor.IfcOrgX = ifcInfo.X0;
					readOptions.IfcImportOptions.GlobalCoor.IfcOrgY = ifcInfo.Y0;
					readOptions.IfcImportOptions.GlobalCoor.IfcOrgZ = ifcInfo.Z0;
				}
			}

			ApplicationBase theApp = ApplicationBase.Instance;

			var settingsEditor = new IFCReaderSettingsEditor(readOptions, ifcInfo, shapeValueLists);
            // The editor is modeless and the main form is disabled, so the loop below keeps the UI
            // responsive through DoEvents while blocking other input.
            settingsEditor.Show(theApp.UI.MainForm);
            theApp.MainForm.Enabled = false;
            while (!settingsEditor.Done)
            {
                var tool = theApp.ToolManager.ActiveComprehensiveTool;
                // Besides the editor finishing, the loop also ends, treated as a cancel, when no
                // comprehensive tool is active anymore.
                if (tool == null) //user had press Esc Key to cancell the change
                {
                	settingsEditor.Hide();
                	m_bShowingReaderUI = false;
                	return false;
                }
                System.Windows.Forms.Application.DoEvents();
            }

            theApp.MainForm.Enabled = true;

            // On save, the editor's alignments replace the options' list, the file name is
            // recorded, and the options are serialized and stored under "IFC", so the next
            // CreateReaderOptions without a string picks them up.
            if (settingsEditor.SaveToTaskClicked)
            {
            	if (settingsEditor.AlignmentTaskListPage != null)
            	{
            		readOptions.AlignmentInfoList = settingsEditor.AlignmentTaskListPage.Alignments;
            	}

				readOptions.IfcImportOptions.FileName = readOptions.FileInfo.Name;
            	readOptions.SerializedAdapterSpecificOptions = ReadOption2XmlString(readOptions);
				
            	readOptions.StoreReaderSettings(SupportedFormatName);

            	m_bShowingReaderUI = false;
            	return true;
            }
            else
            {
            	m_bShowingReaderUI = false;
            	return false;
            }
				
		}

		/// <summary>
		/// Keeps the first file's info object and lowers its X0, Y0, Z0 to the per-axis minimum
		/// over all files; for example, origins (10,5,2) and (8,7,1) give (8,5,1). Other fields
		/// come from the first file only, and the result is null when there are no files.
		/// </summary>
		private IfcFileInforWrapper ExtractFileInfo(ReadOptions readOptions)
		{
		    ImporterType importType = Reader.ImportType;

		    IfcFileInforWrapper ifcInfo = null;
		    foreach (FileInfo file in readOptions.Files)
		    {
		        var info = ImportFactory.GetFileInfo(file.FullName, importType);
		        if (ifcInfo == null)
		            ifcInfo = info;
		        else
		        {
		            ifcInfo.X0 = Math.Min(ifcInfo.X0, info.X0);
		            ifcInfo.Z0 = Math.Min(ifcInfo.Z0, info.Z0);
		            ifcInfo.Y0 = Math.Min(ifcInfo.Y0, info.Y0);
		        }
		    }

		    return ifcInfo;
		}

		public static void CreateReader(ImporterType importType)
		{
			ImportFactory.CreateReader(importType, m_debugLog);
		}

		#endregion

		#region Version control

		public override bool CanPreReadVersion()
		{
			return true;
		}
		public override bool HasSupportedReaderVersions()
		{
			return true;
		}

		/// <summary>
		/// Writes a root element holding the global coordinate element with each value as an
		/// attribute, then the other-options element with the association flag, and, only when
		/// alignments exist, the template name and one child per alignment.
		/// </summary>
		private string ReadOption2XmlString(ReadOptions roptions)
		{
			StringWriter output = new StringWriter();	
			//Write the root element
			XmlWriter xmlWriter = XmlWriter.Create(output);
			// Invariant culture keeps the decimal point fixed, so 1234.5 is written "1234.5" on
			// any locale, which matches the parse in LoadGlobalCoor.
			CultureInfo culture = CultureInfo.InvariantCulture;	

			xmlWriter.WriteStartElement(READER_OPTIONS);		

			IfcGlobalCoordinateWrapper gc = roptions.IfcImportOptions.GlobalCoor;
			xmlWriter.WriteStartElement(GLOBAL_COOR);
			xmlWriter.WriteAttributeString(GLOBAL_COOR_ORGX, gc.IfcOrgX.ToString(culture));
			xmlWriter.WriteAttributeString(GLOBAL_COOR_ORGY, gc.IfcOrgY.ToString(culture));
			xmlWriter.WriteAttributeString(GLOBAL_COOR_ORGZ, gc.IfcOrgZ.ToString(culture));
			xmlWriter.WriteAttributeString(GLOBAL_COOR_DX, gc.DeltaX.ToString(culture));
			xmlWriter.WriteAttributeString(GLOBAL_COOR_DY, gc.DeltaY.ToString(culture));
			xmlWriter.WriteAttributeString(GLOBAL_COOR_DZ, gc.DeltaZ.ToString(culture));
			xmlWriter.WriteAttributeString(GLOBAL_COOR_2X, gc.ToX.ToString(culture));
			xmlWriter.WriteAttributeString(GLOBAL_COOR_2Y, gc.ToY.ToString(culture));
			xmlWriter.WriteAttributeString(GLOBAL_COOR_2Z, gc.ToZ.ToString(culture));
			xmlWriter.WriteAttributeString(GLOBAL_COOR_TRUENORTH, gc.TrueNorth.ToString(culture));
			// MovingMethod is written as its enum name, which LoadGlobalCoor reads back with
			// Enum.TryParse.
			xmlWriter.WriteAttributeString(GLOBAL_COOR_MOVINGMETHOD, gc.MovingMethod.ToString());			
			xmlWriter.WriteEndElement();
			
			xmlWriter.WriteStartElement(ORTHER_OPTIONS);
			xmlWriter.WriteAttributeString(MAKE_ASSOCIATION, roptions.IfcImportOptions.MakeAssociation.ToString());	
			xmlWriter.WriteEndElement();

			if (roptions.AlignmentInfoList != null && roptions.AlignmentInfoList.Count > 0)
			{
				xmlWriter.WriteElementString(ALIGNMENT_TASK_TEMPLATE, roptions.IfcImportOptions.SelectedAlignmentTaskTemplate);
				xmlWriter.WriteStartElement(ALIGNMENT_INFO_LIST);
				foreach (Tools.AlignmentInfo info in roptions.AlignmentInfoList)
					info.Serialize(xmlWriter);

				xmlWriter.WriteEndElement();
			}

			xmlWriter.WriteEndElement();			

			// Closing the writer flushes pending output into the StringWriter; reading output
			// before this could return incomplete XML.
			xmlWriter.Close();
			output.Close();

			string strRoptions = output.ToString();

			return strRoptions;
		}

		/// <summary>
		/// An empty string leaves the options untouched, and unknown element names are ignored. Any
		/// parse or conversion error is logged and stops the remaining elements, while values
		/// already applied are kept.
		/// </summary>
		private void XmlString2ReadOption(ReadOptions roptions)
		{
			if (string.IsNullOrWhiteSpace(roptions.SerializedAdapterSpecificOptions)) return;

			XmlDocument xmlDoc = new XmlDocument();
			CultureInfo culture = CultureInfo.InvariantCulture;	

            try
            {
            	xmlDoc.LoadXml(roptions.SerializedAdapterSpecificOptions);
            	
            	foreach (var childNode in xmlDoc.DocumentElement.ChildNodes.OfType<XmlElement>())
            	{
            		string name = childNode.LocalName;
            		switch (name)
            		{
            			case GLOBAL_COOR:
                				LoadGlobalCoor(roptions.IfcImportOptions.GlobalCoor, childNode, culture);
            				break;
            			case ALIGNMENT_TASK_TEMPLATE:
            					roptions.IfcImportOptions.SelectedAlignmentTaskTemplate = childNode.InnerText;
            				break;
            			case ALIGNMENT_INFO_LIST:
            					roptions.AlignmentInfoList = LoadAlignmentInfoList(childNode);
								// The same list reference is set on both the options and their
								// import options.
								roptions.IfcImportOptions.AlignmentInfoList = roptions.AlignmentInfoList;
            				break;
            			case ORTHER_OPTIONS:
            				{
								string strVal = childNode.GetAttribute(MAKE_ASSOCIATION);
								if (strVal != null)
								{
									roptions.IfcImportOptions.MakeAssociation = System.Convert.ToBoolean(strVal);				
								}
							}
            				break;
            		}
            	}
            }
            catch (Exception ex)
            {
                m_debugLog.Error("Error occur while loading IFC Reader Option", ex);
            }				
		}

		/// <summary>
		/// Each attribute overwrites its field only when present and non-blank, so missing
		/// attributes keep the current values; a moving method name that does not parse is ignored,
		/// while a malformed number throws to the caller's catch.
		/// </summary>
		private void LoadGlobalCoor(IfcGlobalCoordinateWrapper gc, XmlElement el, CultureInfo culture)
		{

			string strVal = el.GetAttribute(GLOBAL_COOR_MOVINGMETHOD);
			if (!string.IsNullOrWhiteSpace(strVal))
			{
				if (Enum.TryParse(strVal, out IfcGlobalCoordinateWrapper.MovingMethodType movingMethod))
					gc.MovingMethod = movingMethod;					
			}		

			strVal = el.GetAttribute(GLOBAL_COOR_ORGX);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.IfcOrgX = System.Convert.ToDouble(strVal, culture);
			
			strVal = el.GetAttribute(GLOBAL_COOR_ORGY);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.IfcOrgY= System.Convert.ToDouble(strVal, culture);

			strVal = el.GetAttribute(GLOBAL_COOR_ORGZ);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.IfcOrgZ= System.Convert.ToDouble(strVal, culture);

			strVal = el.GetAttribute(GLOBAL_COOR_DX);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.DeltaX = System.Convert.ToDouble(strVal, culture);

			strVal = el.GetAttribute(GLOBAL_COOR_DY);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.DeltaY = System.Convert.ToDouble(strVal, culture);

			strVal = el.GetAttribute(GLOBAL_COOR_DZ);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.DeltaZ = System.Convert.ToDouble(strVal, culture);

			strVal = el.GetAttribute(GLOBAL_COOR_2X);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.ToX = System.Convert.ToDouble(strVal, culture);

			strVal = el.GetAttribute(GLOBAL_COOR_2Y);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.ToY= System.Convert.ToDouble(strVal, culture);

			strVal = el.GetAttribute(GLOBAL_COOR_2Z);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.ToZ= System.Convert.ToDouble(strVal, culture);

			strVal = el.GetAttribute(GLOBAL_COOR_TRUENORTH);
			if (!string.IsNullOrWhiteSpace(strVal))
				gc.TrueNorth= System.Convert.ToDouble(strVal, culture);
		}

		/// <summary>
		/// Builds one AlignmentInfo per AlignmentInfo child element, in document order; a list
		/// element with no such children yields an empty list.
		/// </summary>
		private List<Tools.AlignmentInfo> LoadAlignmentInfoList(XmlElement el)
		{
			List<Tools.AlignmentInfo> alignmentInfoList = new List<Tools.AlignmentInfo>();

			var childNodes = el.SelectNodes(ALIGNMENT_INFO).OfType<XmlElement>();
			foreach (XmlElement childNode in childNodes)
			{
				Tools.AlignmentInfo alignmentInfo = new Tools.AlignmentInfo(childNode);
				alignmentInfoList.Add(alignmentInfo);
			}			

			return alignmentInfoList;
		}

		#endregion

		/// <summary>
		/// Positive ids pass through unchanged, and zero or negative ids map to 0; for example, -1
		/// gives 0.
		/// </summary>
		public override int GetProjectedEpsgId(int horizontalCrsId)
		{
			if (horizontalCrsId > 0)
				return horizontalCrsId;
			else
				return 0;
		}
		public override int GetVerticalEpsgId(int verticalCrsId)
		{
			if (verticalCrsId > 0)
				return verticalCrsId;
			else
				return 0;
		}

		public override bool HasSupportedWriterVersions()
		{
			return true;
		}
	}
}
