/*
 * Holds the Sketchup writer options as three parts: insertion point and coordinate transform
 * settings, method settings and file information. Reset fills in defaults and then computes the
 * transform's output matrix from them. Deserialize rebuilds all three parts from XML and
 * recomputes that matrix. Serialize writes the same three parts in order under one root element.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.CoordinateSelection;
using Cyvovo.Novapoint.ImExNovapoint;

namespace Cyvovo.Novapoint.ImportExport
{
    public class WriteOptions : ImExNovapointWriterOptions
    {
        public WriteOptions()
        {
            ConfigFileName = "";
            Reset();
        }

        public WriteOptions(string configFileName)
        {
            ConfigFileName = configFileName;
            Reset();

        }
        public WriteOptions(WriteOptions other)
        {
            Assign(other);
        }

        public override void Reset()
        {
            // Parts are created only when missing. Existing objects are kept and reset in place,
            // so other holders of them see the reset.
            if (InsertionPointControlUserSelection == null)
            {
                InsertionPointControlUserSelection = new InsertionPointControlUserSelection();
                // Inches per meter, 1 / 0.0254, so a coordinate of 2 m is scaled to about 78.74.
                double meterToInch = 39.37007874015748;
                InsertionPointControlUserSelection.ScaleFactor = new Vec3D(meterToInch, meterToInch, meterToInch);
                // Rotation about the vertical Z axis.
                InsertionPointControlUserSelection.RotationVector = new Vec3D(0, 0, 1);
                InsertionPointControlUserSelection.TransMethod = InsertionPointCalculations.TransformationMethod.RotateOriginScale;
            }
            if (MethodOption == null)
            {
                MethodOption = new MethodOption();
            }
            if (FileInfoOption == null)
            {
                FileInfoOption = new FileInfoOption(ConfigFileName);
                FileInfoOption.LengthUnit = SKPLengthUnit.Meter;
            }
            MethodOption.Reset();
            FileInfoOption.Reset();
            
            // Base defaults are applied after the parts are reset. The matrix below is computed
            // last so it reflects all of them.
            base.Reset();

            var coordinateOptions = InsertionPointControlUserSelection;
            CoordinateOptionsHelper.CalculateOutputMatrix(ref coordinateOptions);
            InsertionPointControlUserSelection.Assign(coordinateOptions);
        }

        public void Assign(WriteOptions other)
        {
            // ConfigFileName is not copied; only the three option parts are.
            InsertionPointControlUserSelection.Assign(other.InsertionPointControlUserSelection);
            MethodOption.Assign(other.MethodOption);
            FileInfoOption.Assign(other.FileInfoOption);
        }
        
        public InsertionPointControlUserSelection InsertionPointControlUserSelection { get; set; }
        public MethodOption MethodOption { get; set; }
        public FileInfoOption FileInfoOption { get; set; }
        
        public string ConfigFileName { get; set; }
        
        public override void Dispose()
        {
        }

        public override string Serialize()
        {
            CultureInfo usCulture = CultureInfo.CreateSpecificCulture("en-US");

            StringWriter stringWriter = new StringWriter();
            XmlWriter xmlWriter = XmlWriter.Create(stringWriter);
            
            // The root element text equals SkpXmlTags.SKETCHUP_ADAPTER_OPTIONS.
            xmlWriter.WriteStartElement("SketchupAdapterOptions");

            MethodOption.Serialize(ref xmlWriter);
            CoordinateOptionsHelper.Serialize(ref xmlWriter, this.InsertionPointControlUserSelection);
            FileInfoOption.Serialize(ref xmlWriter);

            xmlWriter.WriteEndElement();

            xmlWriter.Flush();
            // The writer is closed before the text is read, so all buffered XML is in the string.
            xmlWriter.Close();

            stringWriter.Flush();
            string xmlString = stringWriter.ToString();
            return xmlString;
        }

        public override bool Deserialize(string serializedAdapterSpecificOptions)
        {
            // Empty or blank input returns false and leaves the current options unchanged.
            if (String.IsNullOrWhiteSpace(serializedAdapterSpecificOptions))
                return false;

            XmlReader reader = XmlReader.Create(new StringReader(SerializedAdapterSpecificOptions));

            InsertionPointControlUserSelection infoCo = new InsertionPointControlUserSelection();
            MethodOption infoMethod = new MethodOption();
            FileInfoOption infoFileInfo = new FileInfoOption();

            while (reader.Read())
            {
                // Every element node is offered to all three part readers in turn.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    infoMethod.Deserialize(reader);
                    CoordinateOptionsHelper.Deserialize(ref reader, ref infoCo);
                    infoFileInfo.Deserialize(reader);
                }
            }

            // The output matrix is recomputed from the values just read, before the new parts
            // replace the old ones.
            CoordinateOptionsHelper.CalculateOutputMatrix(ref infoCo);
            InsertionPointControlUserSelection = infoCo;
            MethodOption = infoMethod;
            FileInfoOption = infoFileInfo;
            return true;
        }

        public void SaveConfigVersion(string configFileName)
        {
            string filePath = SKPVersion.MakeConfigFilePath(configFileName);
            // Only the file version is written, to a path built from the given config file name.
            SKPVersion.WriteToFile(filePath, this.FileInfoOption.FileVersion);
        }
    }
}
