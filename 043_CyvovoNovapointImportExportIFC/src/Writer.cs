/*
 * Holds the IFC export settings, saves them to an XML string and reads them back, and runs the IFC
 * export of the active model. WriteOptions keeps most settings in one IfcExportOptionsWrapper.
 * Reset fills that wrapper with defaults, and Serialize and Deserialize write it to and read it
 * from XML. Its field-code part reads the stored codes back and turns them into an
 * ObjectCodeIndexWrapper against the active model's task tree, so reading codes needs an active
 * QuadriModel. Writer.OnWrite takes those options, adds the model's extents and CRS ids to the
 * same wrapper, and passes everything with the project's complete feature set to
 * IfcExporterWrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Novapoint.UserControls;
using Cyvovo.Novapoint.Annotations;
using Cyvovo.Beldalio.ImExBeldalio;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.UserControls;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.ImExNovapoint;
using System.Collections.Concurrent;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
    /// <summary>
    /// Only the rotation origin, the field code list and the field code switch are kept in this
    /// class. Every other setting lives in the wrapped export options, and Serialize and
    /// Deserialize carry all of them in an XML string rooted at StartIfcWriterOptions.
    /// </summary>
    public class WriteOptions : ImExNovapointWriterOptions, IFieldCodeOptions
    {
        /// <summary>
        /// Created once and never replaced, so IfcExportOptions always returns this same instance.
        /// Reset, Deserialize and OnWrite all change it in place.
        /// </summary>
        private readonly IfcExportOptionsWrapper m_exportOptions = new IfcExportOptionsWrapper();
        /// <summary>
        /// Built by BuildFieldCodeIndex and null when no codes are set. FieldCodeIndex hides it
        /// while EnableFieldCodes is false.
        /// </summary>
        private ObjectCodeIndexWrapper m_fieldCodeIndex = null;

        public WriteOptions()
        {
            // Only this constructor assigns the list, because the setter is private; callers can
            // still add to it.
            SupportedVersions = new List<string>();

            EnableFieldCodes = false;
        }

        /// <summary>
        /// Restores defaults: no CRS ids, a user-defined insertion point at the origin, zero north
        /// rotation around a user-defined centre, a zero reference location, and placeholder
        /// identity and address texts. Codes, EnableFieldCodes and the schema version are left as
        /// they are.
        /// </summary>
        public override void Reset()
        {
            m_exportOptions.EPSG_PrjCrsID = 0;
            m_exportOptions.Vertical_EPSG_PrjCrsID = 0;
            m_exportOptions.InsType = IfcExportOptionsWrapper.InsertPositionType.ipt_userdefine;
            m_exportOptions.InsX = 0.0;
            m_exportOptions.InsY = 0.0;
            m_exportOptions.InsZ = 0.0;
            m_exportOptions.TrueNorth = 0.0;
            // The rotation origin kind is stored in this class rather than in the wrapper, so it
            // is reset here next to the wrapper's rotation centre.
            m_originOfRotation = OriginOfRotationEnum.UserDefine;
            m_exportOptions.RotAtX = 0.0;
            m_exportOptions.RotAtY = 0.0;
            m_exportOptions.RefLocX = 0.0;
            m_exportOptions.RefLocY = 0.0;
            m_exportOptions.RefLocZ = 0.0;
            // Looks for the executable in the current working directory first, then in the
            // application's startup folder. If it is in neither, PreprocessorVersion keeps
            // whatever value it already had.
            string softCubeExe = System.IO.Directory.GetCurrentDirectory() + @"\Quadri.exe";
            bool fileFound = true; 
            if (!System.IO.File.Exists(softCubeExe))
            {
                softCubeExe = System.Windows.Forms.Application.StartupPath + @"\Quadri.exe";
                if (!System.IO.File.Exists(softCubeExe))
                    fileFound = false;
            }

            if (fileFound)
            {
                var info = System.Diagnostics.FileVersionInfo.GetVersionInfo(softCubeExe);
                m_exportOptions.PreprocessorVersion = "Quadri Version " + info.FileVersion;
            }

            // These placeholder texts stay in effect until the user or a stored settings string
            // read by Deserialize replaces them.
            m_exportOptions.ProjectName = "Default Project";
            m_exportOptions.SiteName = "Default Site";
            m_exportOptions.BuildingName = "Default Building";
            m_exportOptions.AuthorName = "Quadri";
            m_exportOptions.OrganizationName = "Example Solutions AS";
            m_exportOptions.OriginatingSystem = "Example Solutions AS";
            m_exportOptions.AuthorizationName = "Example Solutions AS";
            m_exportOptions.Desc = "";
            m_exportOptions.AddressType = "Office";
            m_exportOptions.InternalLocaltion = "";
            m_exportOptions.Address = "Example Street 1";
            m_exportOptions.PostalBox = "";
            m_exportOptions.Town = "Exampletown";
            m_exportOptions.Region = "";
            m_exportOptions.PostalCode = "N-0000";
            m_exportOptions.Country = "Norway";
        }

        public List<string> SupportedVersions { get; private set; }

        /// <summary>
        /// Returns the live wrapper, not a copy, so changes made through it are what Serialize
        /// writes and what OnWrite exports.
        /// </summary>
        public IfcExportOptionsWrapper IfcExportOptions { get { return m_exportOptions; } }

        public override void Dispose()
        {
            
        }

        /// <summary>
        /// Says where the true-north rotation is centred. It is stored by member name in the
        /// originOfRot attribute of the TrueNorth element.
        /// </summary>
        public enum OriginOfRotationEnum
        {
            UseGlobalInsertionPoint,
            UseLocalInsertionPoint,
            UserDefine,
        }

        private OriginOfRotationEnum m_originOfRotation;
        /// <summary>
        /// A plain pass-through; Deserialize writes the backing field directly.
        /// </summary>
        public OriginOfRotationEnum OriginOfRotation
        { 
            get { return m_originOfRotation; }
            set { m_originOfRotation = value; } 
        }

        #region Field Codes
        /// <summary>
        /// Gates only FieldCodeIndex. Codes and the built index are still kept and serialized while
        /// this is false.
        /// </summary>
        public bool EnableFieldCodes { get; set; }

        /// <summary>
        /// Returns null while field codes are disabled, and also when they are enabled but no index
        /// was built, so callers must handle null in both cases.
        /// </summary>
        public ObjectCodeIndexWrapper FieldCodeIndex 
        { 
            get 
            {
                if(EnableFieldCodes)
                    return m_fieldCodeIndex; 
                else
                    return null;
            }
        }

        /// <summary>
        /// Each composite is an ordered list of elements, and each element holds a prefix, a
        /// postfix and a task property. Deserialize sets this to null when no usable code is read.
        /// </summary>
        public List<FieldCodeComposite> Codes { get; set; }

        /// <summary>
        /// Turns each composite into one index entry: a list of (task, property keyword) pairs plus
        /// a format template whose numbered placeholders follow the element order. It throws when
        /// there is no active model, even if Codes is empty; with no codes, the previous index is
        /// dropped.
        /// </summary>
        public void BuildFieldCodeIndex()
        {
            var model = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if(model == null)
                throw new System.InvalidOperationException("No active QuadriModel");

            if(Codes == null || Codes.Count == 0)
            {
                m_fieldCodeIndex = null;
                return;
            }

            // A fresh index replaces the old one, so entries are never merged across calls.
            m_fieldCodeIndex = new ObjectCodeIndexWrapper();
            foreach(var code in Codes)
            {
                // The Code property maps to the keyword CODE and any other property maps to
                // CODEDESCRIPTION. Each task must be a QuadriTaskDefinition, or the cast throws.
                var tasks = new List<Tuple<QuadriTaskDefinition, string>>( 
                    code.Elements.Select(e => Tuple.Create((QuadriTaskDefinition)e.FieldCodeValue.Task, 
                                                           e.FieldCodeValue.FieldCodeProperty == FieldCodeProperty.Code ? "CODE" : "CODEDESCRIPTION")));

                // Example: elements ("A-", x, "") and ("", y, "/1") give the template
                // "A-{0}{1}/1", where {0} and {1} match the first and second tuple in tasks.
                var texBuilder = new System.Text.StringBuilder();
                int taskIndex = 0;
                foreach(var el in code.Elements)
                    texBuilder.Append(el.Prefix + "{"+ taskIndex++ +"}" + el.Postfix);

                m_fieldCodeIndex.AddToIndex(model, tasks, texBuilder.ToString());
            }
        }

        /// <summary>
        /// Writes nothing when there are no codes, so a missing FieldCodes element means no codes.
        /// Each element is written as its prefix, postfix, task GUID and property enum name, under
        /// the same names DeserializeElement reads.
        /// </summary>
        private void SerializeFieldCodes(System.Xml.XmlWriter writer)
        {
            if(Codes == null || Codes.Count == 0)
                return;

            writer.WriteStartElement("FieldCodes");
            foreach(var code in Codes)
            {
                writer.WriteStartElement("Code");
                foreach(var el in code.Elements)
                {
                    writer.WriteStartElement("Element");

                    writer.WriteElementString("Prefix", el.Prefix);

                    writer.WriteElementString("Postfix", el.Postfix);

                    var fcValue = el.FieldCodeValue;

                    // Only the GUID is stored, so reading the element back needs a task with that
                    // GUID in the active model's task tree.
                    writer.WriteElementString("TaskGUID", ((QuadriTaskDefinition)fcValue.Task).GUID.ToString());

                    writer.WriteElementString("Property", fcValue.FieldCodeProperty.ToString());

                    writer.WriteEndElement(); // end Element

                }

                writer.WriteEndElement(); // end Code
            }
            writer.WriteEndElement(); // end FieldCodes
        }

        /// <summary>
        /// Finds every Code element in the given subtree and rebuilds each one against the active
        /// model's task index. Codes with no valid element are dropped, an empty result becomes
        /// null rather than an empty list, and it throws when there is no active model.
        /// </summary>
        private List<FieldCodeComposite> DeserializeFieldCodes(System.Xml.XmlReader reader)
        {
            var model = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if(model == null)
                throw new System.InvalidOperationException("No active QuadriModel");

            var taskIndex = model.TaskTree.TaskIndex;
            var codes = new List<FieldCodeComposite>();
            while(reader.ReadToFollowing("Code"))
            {

                // Each Code is passed on through its own subtree reader, so the search for Element
                // nodes stays inside that code.
                var code = DeserializeCode(reader.ReadSubtree(), taskIndex);
                if(code != null)
                    codes.Add(code);
            }

            return codes.Count > 0 ? codes : null;
        }

        /// <summary>
        /// Creates the composite only when the first element resolves, so a code whose elements all
        /// fail returns null. Empty Element tags have no children and are skipped.
        /// </summary>
        private FieldCodeComposite DeserializeCode(System.Xml.XmlReader reader, ITaskIndex taskIndex)
        {
            FieldCodeComposite code = null;
            while(reader.ReadToFollowing("Element"))
            {
                if(reader.IsEmptyElement)
                    continue;

                var el = DeserializeElement(reader.ReadSubtree(), taskIndex);
                if(el == null)
                    continue;
                if(code == null)
                    code = new FieldCodeComposite();
                code.Add(el);
            }

            return code;
        }

        /// <summary>
        /// Collects the four child texts in any order and ignores unknown or empty children; a
        /// missing prefix or postfix becomes an empty string. Returns null when the GUID is missing
        /// or unparsable, when it finds no composite task definition, or when the property text is
        /// missing or does not parse.
        /// </summary>
        private FieldCodeElement DeserializeElement(System.Xml.XmlReader reader, ITaskIndex taskIndex)
        {
            string strTaskGUID = null;
            string prefix = "";
            string postfix = "";
            string strProperty = null;

            while(reader.Read())
            {
                // IsStartElement moves past whitespace first. Empty tags are skipped, so
                // ReadString is only called on elements that can hold text.
                if(!reader.IsStartElement() || reader.IsEmptyElement)
                    continue;

                switch(reader.Name)
                {
                    case "Prefix":
                        prefix = reader.ReadString();
                        break;
                    case "Postfix":
                        postfix = reader.ReadString();
                        break;
                    case "TaskGUID":
                        strTaskGUID = reader.ReadString();
                        break;
                    case "Property":
                        strProperty = reader.ReadString();
                        break;
                }                
            }

            if(strTaskGUID == null)
                return null;

            Guid taskGUID; 

            if(!Guid.TryParse(strTaskGUID, out taskGUID))
                return null;

            // Only composite task definitions are accepted; a GUID that resolves to any other kind
            // of definition drops the element.
            var qtd = taskIndex.FindTaskDefinition(taskGUID) as QuadriCompositeTaskDefinition;
            if(qtd == null)
                return null;

            FieldCodeProperty prop; 

            // Enum.TryParse fails on null and also accepts numeric strings.
            if(!Enum.TryParse(strProperty, out prop))
                return null;

            var fcValue = new FieldCodeValue(qtd, prop);

            return new FieldCodeElement(prefix, postfix, fcValue);
        }
        #endregion

        /// <summary>
        /// Reads a string written by Serialize and overwrites only the settings whose element is
        /// present; every other setting keeps its current value. Returns false only for blank input
        /// and true otherwise, while malformed XML throws from the reader.
        /// </summary>
        public override bool Deserialize(string s)
        {
            {
                if (string.IsNullOrWhiteSpace(s))
                    return false;

                using (var sr = new System.IO.StringReader(s))
                using (var reader = System.Xml.XmlReader.Create(sr))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType != System.Xml.XmlNodeType.Element)
                            continue;

                        // The branches are checked in the same order Serialize writes the
                        // elements. After ReadElementString the reader already stands on the next
                        // node, so a later branch can take that node in the same pass.
                        if (reader.Name == "Version")
                        {
                            // The schema version goes into both SelectedVersion and the wrapper,
                            // and Serialize writes it back from the wrapper.
                            SelectedVersion = reader.ReadElementString();
                            m_exportOptions.SchemaVersion = SelectedVersion;
                        }

                        if (reader.Name == "EnableFieldCodes")
                        {
                            string strEnable = reader.ReadElementString();
                            bool enable;
                            // Any text that is not a boolean turns field codes off instead of
                            // keeping the previous setting.
                            if (bool.TryParse(strEnable, out enable))
                                EnableFieldCodes = enable;
                            else
                                EnableFieldCodes = false;
                        }

                        if (reader.Name == "ProjectName")
                        {
                            m_exportOptions.ProjectName = reader.ReadElementString();
                        }
                        if (reader.Name == "SiteName")
                        {
                            m_exportOptions.SiteName = reader.ReadElementString();
                        }
                        if (reader.Name == "BuildingName")
                        {
                            m_exportOptions.BuildingName = reader.ReadElementString();
                        }

                        if (reader.Name == "AuthorName")
                        {
                            m_exportOptions.AuthorName = reader.ReadElementString();
                        }
                        if (reader.Name == "OrganizationName")
                        {
                            m_exportOptions.OrganizationName = reader.ReadElementString();
                        }
                        if (reader.Name == "PreprocessorVersion")
                        {
                            m_exportOptions.PreprocessorVersion = reader.ReadElementString();
                        }
                        if (reader.Name == "OriginatingSystem")
                        {
                            m_exportOptions.OriginatingSystem = reader.ReadElementString();
                        }
                        if (reader.Name == "AuthorizationName")
                        {
                            m_exportOptions.AuthorizationName = reader.ReadElementString();
                        }
                        if (reader.Name == "Desc")
                        {
                            m_exportOptions.Desc = reader.ReadElementString();
                        }
                        if (reader.Name == "AddressType")
                        {
                            m_exportOptions.AddressType = reader.ReadElementString();
                        }
                        if (reader.Name == "InternalLocaltion")
                        {
                            m_exportOptions.InternalLocaltion = reader.ReadElementString();
                        }
                        if (reader.Name == "Address")
                        {
                            m_exportOptions.Address = reader.ReadElementString();
                        }
                        if (reader.Name == "PostalBox")
                        {
                            m_exportOptions.PostalBox = reader.ReadElementString();
                        }
                        if (reader.Name == "Town")
                        {
                            m_exportOptions.Town = reader.ReadElementString();
                        }
                        if (reader.Name == "Region")
                        {
                            m_exportOptions.Region = reader.ReadElementString();
                        }
                        if (reader.Name == "PostalCode")
                        {
                            m_exportOptions.PostalCode = reader.ReadElementString();
                        }
                        if (reader.Name == "Country")
                        {
                            m_exportOptions.Country = reader.ReadElementString();
                        }

                        if (reader.Name == "BaseOptions")
                        {
                            // The base class settings come as escaped text inside this element and
                            // go to the base class's own Deserialize.
                            base.Deserialize(reader.ReadElementString());
                        }
                        // Each attribute is reached with MoveToAttribute, and a value that does
                        // not parse leaves the current setting unchanged. Numbers are parsed in
                        // the invariant culture, as Serialize writes them, so a decimal point is
                        // expected whatever the machine's locale.
                        if (reader.Name == "Insertion")
                        {
                            reader.MoveToAttribute("insType");
                            IfcExportOptionsWrapper.InsertPositionType insArg;
                            bool res = Enum.TryParse<IfcExportOptionsWrapper.InsertPositionType>(reader.Value, out insArg);
                            if (res)
                                m_exportOptions.InsType = insArg;

                            double dArg;
                            reader.MoveToAttribute("insX");
                            if (Double.TryParse(reader.Value,
                                                  System.Globalization.NumberStyles.Float,
                                                  System.Globalization.CultureInfo.InvariantCulture,
                                                  out dArg))
                                m_exportOptions.InsX = dArg;
                            reader.MoveToAttribute("insY");
                            if (Double.TryParse(reader.Value,
                                                  System.Globalization.NumberStyles.Float,
                                                  System.Globalization.CultureInfo.InvariantCulture,
                                                  out dArg))
                                m_exportOptions.InsY = dArg;
                            reader.MoveToAttribute("insZ");
                            if (Double.TryParse(reader.Value,
                                                  System.Globalization.NumberStyles.Float,
                                                  System.Globalization.CultureInfo.InvariantCulture,
                                                  out dArg))
                                m_exportOptions.InsZ = dArg;

                            reader.MoveToAttribute("refX");
                            if (Double.TryParse(reader.Value,
                                                  System.Globalization.NumberStyles.Float,
                                                  System.Globalization.CultureInfo.InvariantCulture,
                                                  out dArg))
                                m_exportOptions.RefLocX = dArg;
                            reader.MoveToAttribute("refY");
                            if (Double.TryParse(reader.Value,
                                                  System.Globalization.NumberStyles.Float,
                                                  System.Globalization.CultureInfo.InvariantCulture,
                                                  out dArg))
                                m_exportOptions.RefLocY = dArg;
                            reader.MoveToAttribute("refZ");
                            if (Double.TryParse(reader.Value,
                                                  System.Globalization.NumberStyles.Float,
                                                  System.Globalization.CultureInfo.InvariantCulture,
                                                  out dArg))
                                m_exportOptions.RefLocZ = dArg;

                            // Moves the reader from the attributes back to the element, so the
                            // loop's next Read continues after it.
                            reader.MoveToElement();
                        }

                        // Same pattern as Insertion, covering the rotation angle, the rotation
                        // origin kind and the X and Y of the rotation centre.
                        if (reader.Name == "TrueNorth")
                        {
                            reader.MoveToAttribute("rotAngle");
                            double angle;
                            if (Double.TryParse(reader.Value,
                                                System.Globalization.NumberStyles.Float, 
                                                System.Globalization.CultureInfo.InvariantCulture, 
                                                out angle))
                                m_exportOptions.TrueNorth = angle;

                            reader.MoveToAttribute("originOfRot");
                            OriginOfRotationEnum orgEnum;
                            if(Enum.TryParse<OriginOfRotationEnum>(reader.Value, out orgEnum))
                                m_originOfRotation = orgEnum;

                            reader.MoveToAttribute("orgX");
                            double cx;
                            if (Double.TryParse(reader.Value,
                                                System.Globalization.NumberStyles.Float,
                                                System.Globalization.CultureInfo.InvariantCulture,
                                                out cx))
                                m_exportOptions.RotAtX = cx;
                            reader.MoveToAttribute("orgY");
                            double cy;
                            if (Double.TryParse(reader.Value, 
                                                System.Globalization.NumberStyles.Float,
                                                System.Globalization.CultureInfo.InvariantCulture, 
                                                out cy))
                                m_exportOptions.RotAtY = cy;

                            reader.MoveToElement();
                        }

                        // Replaces Codes and then rebuilds the index at once, which needs an
                        // active QuadriModel; without one, this throws InvalidOperationException.
                        // When the string has no FieldCodes element, Codes and the index stay as
                        // they were.
                        if(reader.Name == "FieldCodes")
                        {
                            Codes = DeserializeFieldCodes(reader.ReadSubtree());

                            BuildFieldCodeIndex();
                        }
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// Writes one root element holding the schema version, the field code switch, the identity
        /// and address texts, the Insertion and TrueNorth attribute groups, the base settings as
        /// escaped text, and the field codes if any exist. Deserialize relies on this element order
        /// when it reads one element after another.
        /// </summary>
        public override string Serialize()
        {
            using (var sw = new System.IO.StringWriter())
            {
                using (var writer = System.Xml.XmlWriter.Create(sw))
                {
                    writer.WriteStartElement("StartIfcWriterOptions");

                    // The version is taken from the wrapper, not from SelectedVersion; Deserialize
                    // sets both from this element.
                    writer.WriteElementString("Version", m_exportOptions.SchemaVersion);

                    // bool.ToString gives True or False, which bool.TryParse reads back.
                    writer.WriteElementString("EnableFieldCodes", EnableFieldCodes.ToString());

                    writer.WriteElementString("ProjectName", m_exportOptions.ProjectName);
                    writer.WriteElementString("SiteName", m_exportOptions.SiteName);
                    writer.WriteElementString("BuildingName", m_exportOptions.BuildingName);

                    writer.WriteElementString("AuthorName", m_exportOptions.AuthorName);
                    writer.WriteElementString("OrganizationName", m_exportOptions.OrganizationName);
                    writer.WriteElementString("PreprocessorVersion", m_exportOptions.PreprocessorVersion);
                    writer.WriteElementString("OriginatingSystem", m_exportOptions.OriginatingSystem);
                    writer.WriteElementString("AuthorizationName", m_exportOptions.AuthorizationName);

                    writer.WriteElementString("Desc", m_exportOptions.Desc);
                    writer.WriteElementString("AddressType", m_exportOptions.AddressType);
                    writer.WriteElementString("InternalLocaltion", m_exportOptions.InternalLocaltion);
                    writer.WriteElementString("Address", m_exportOptions.Address);
                    writer.WriteElementString("PostalBox", m_exportOptions.PostalBox);
                    writer.WriteElementString("Town", m_exportOptions.Town);
                    writer.WriteElementString("Region", m_exportOptions.Region);
                    writer.WriteElementString("PostalCode", m_exportOptions.PostalCode);
                    writer.WriteElementString("Country", m_exportOptions.Country);

                    // Numbers are written in the invariant culture, so a machine using a decimal
                    // comma still writes 1234.5 and not 1234,5.
                    writer.WriteStartElement("Insertion"); {
                        writer.WriteAttributeString("insType", m_exportOptions.InsType.ToString());
                        writer.WriteAttributeString("insX", 
                                                    m_exportOptions.InsX.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("insY", 
                                                    m_exportOptions.InsY.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("insZ",
                                                    m_exportOptions.InsZ.ToString(System.Globalization.CultureInfo.InvariantCulture));

                        writer.WriteAttributeString("refX",
                                                                    m_exportOptions.RefLocX.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("refY",
                                                                    m_exportOptions.RefLocY.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("refZ",
                                                                    m_exportOptions.RefLocZ.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    writer.WriteEndElement();

                    
                    writer.WriteStartElement("TrueNorth"); {
                        writer.WriteAttributeString("rotAngle",
                                                    m_exportOptions.TrueNorth.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        // Written by enum member name and read back with Enum.TryParse, so
                        // renaming a member makes older stored strings fall back to the current
                        // value.
                        writer.WriteAttributeString("originOfRot", m_originOfRotation.ToString());
                        writer.WriteAttributeString("orgX",
                                                    m_exportOptions.RotAtX.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("orgY",
                                                    m_exportOptions.RotAtY.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    writer.WriteEndElement();

                    writer.WriteElementString("BaseOptions", base.Serialize());

                    SerializeFieldCodes(writer);

                    writer.WriteEndElement();

                    // Closing the writer flushes the buffered XML into the string writer before
                    // ToString reads it.
                    writer.Close();
                    sw.Flush();

                    var str = sw.ToString();
                    return str;
                }
            }
        }


    }

    /// <summary>
    /// Exports the active model to an IFC file using the settings in a WriteOptions instance.
    /// </summary>
    public class Writer :
        ImExFormatWriterBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        public override void Dispose()
        {
           
        }
        /// <summary>
        /// Throws on null options, and logs a warning and returns false when the model is not a
        /// QuadriModel. Otherwise it fills the wrapper's extents from the bounding box and the CRS
        /// ids from the project, exports the project's complete feature set to the options' file
        /// path, and returns true once the exporter returns.
        /// </summary>
        public override bool OnWrite([NotNull]ImExFormatAdapterOptionsBase options)
        {
            if (options == null)
                throw new ArgumentNullException("options", "The writer options cannot be null.");
            var model = Model as QuadriModel;
            if (model == null)
            {
                m_Log.Warn("Model is nuller return from export!");
                return false;
            }
            // The options must be a WriteOptions, or this cast throws. The extents and CRS ids
            // written below stay in the caller's options after the export.
            WriteOptions writerOptions = (WriteOptions)options;
            QuadriFeatureSet fs = model.Project.GetCompleteFeatureSet();
            BoundingBox3D bbox = model.BoundingBox;
            // With no bounding box, the wrapper keeps whatever extents it had before.
            if (bbox != null)
            {
                writerOptions.IfcExportOptions.MinX = bbox.MinPoint.X;
                writerOptions.IfcExportOptions.MinY = bbox.MinPoint.Y;
                writerOptions.IfcExportOptions.MinZ = bbox.MinPoint.Z;
                writerOptions.IfcExportOptions.MaxX = bbox.MaxPoint.X;
                writerOptions.IfcExportOptions.MaxY = bbox.MaxPoint.Y;
                writerOptions.IfcExportOptions.MaxZ = bbox.MaxPoint.Z;
            }
            // The exporter is disposed as soon as Export returns or throws.
            using(var ifcExporter = new IfcExporterWrapper())
            {
                writerOptions.IfcExportOptions.EPSG_PrjCrsID = model.Project.CRS.ProjectedCrsId;
                writerOptions.IfcExportOptions.Vertical_EPSG_PrjCrsID = model.Project.CRS.VerticalCrsId;
                // A logger for the runtime writer type is passed in, separate from the static
                // m_Log; progress is reported through the options' progress item.
                ifcExporter.Export(fs, options.FileInfo.FullName, writerOptions.IfcExportOptions, 
                    LogManager.GetLogger(GetType()),
                    options.ProgressItem);
            }
            return true;
        }
    }
}
