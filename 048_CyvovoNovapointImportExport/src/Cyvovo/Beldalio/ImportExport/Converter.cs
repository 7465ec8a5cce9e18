/*
 * Moves import/export settings in and out of XML: insertion-point choices, global coordinate
 * offsets, file options and layer filters. The serialize methods write flat elements with en-US
 * number formatting. The deserialize methods are meant to be called with the reader on one
 * element. Each one runs a fixed chain of name checks that consumes matching elements one after
 * another, so the reader must see the elements in the order the serializers write them. Once the
 * settings are loaded, the two matrix helpers turn them into transformation matrices.
 */
using System;
using System.Globalization;
using System.Xml;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.CoordinateSelection;
using Cyvovo.Core.UI.CoordinateSelection.InsertionPointCalculations;
using Cyvovo.Core.UI.Filters;
using Layer = Cyvovo.Core.UI.Filters.Layer;

namespace Cyvovo.Beldalio.ImportExport
{
    /// <summary>
    /// Parses numbers from text, accepting either a comma or a dot as the decimal separator.
    /// </summary>
    internal static class Converter
    {
        private static CultureInfo invarial = CultureInfo.InvariantCulture;

        /// <summary>
        /// Returns defVal for null, empty or whitespace input, and for any text that is still not a
        /// valid float after commas are replaced. For example, "1,5" becomes "1.5" and returns 1.5,
        /// while "1,234.5" becomes "1.234.5", fails to parse and returns defVal.
        /// </summary>
        public static double ToDouble(string str, double defVal)
        {
            if (String.IsNullOrWhiteSpace(str)) return defVal;
            // Swaps a comma for a dot so the invariant culture can read decimals typed with a
            // comma separator.
            str = str.Replace(',', '.');
            if (Double.TryParse(str, NumberStyles.Float, invarial, out var val))
                return val;
            return defVal;
        }
    }

    /// <summary>
    /// Writes and reads the insertion-point selection and the global coordinate settings as XML,
    /// and builds the output matrices from them.
    /// </summary>
    internal class CoordinateOptionsHelper
    {
        /// <summary>
        /// Writes 19 elements in a fixed order: global point, local point, angle, three rotation
        /// flags, rotation point, rotation vector and scale factor. Deserialize depends on this
        /// order, because it reads each X, Y, Z group as consecutive elements.
        /// </summary>
        public static void Serialize(ref XmlWriter xmlWriter, InsertionPointControlUserSelection insertionPointControlUserSelection)
        {
            // The en-US culture writes doubles with a dot, which matches the culture used when the
            // values are parsed back.
            var invCulture = CultureInfo.CreateSpecificCulture("en-US");
            xmlWriter.WriteElementString("GlobalPointX", insertionPointControlUserSelection.GlobalPoint.X.ToString(invCulture));
            xmlWriter.WriteElementString("GlobalPointY", insertionPointControlUserSelection.GlobalPoint.Y.ToString(invCulture));
            xmlWriter.WriteElementString("GlobalPointZ", insertionPointControlUserSelection.GlobalPoint.Z.ToString(invCulture));
            xmlWriter.WriteElementString("LocalPointX", insertionPointControlUserSelection.LocalPoint.X.ToString(invCulture));
            xmlWriter.WriteElementString("LocalPointY", insertionPointControlUserSelection.LocalPoint.Y.ToString(invCulture));
            xmlWriter.WriteElementString("LocalPointZ", insertionPointControlUserSelection.LocalPoint.Z.ToString(invCulture));
            xmlWriter.WriteElementString("AngleToNorthDegrees", insertionPointControlUserSelection.AngleToNorth.Degrees.ToString(invCulture));
            // Booleans are written as "True" or "False", and Deserialize compares against exactly
            // "True".
            xmlWriter.WriteElementString("RotationPointFromDefinition", insertionPointControlUserSelection.RadRotUseDefine.ToString(invCulture));
            xmlWriter.WriteElementString("RotationPointFromGlobalInsertion", insertionPointControlUserSelection.RadRotUseGlobal.ToString(invCulture));
            xmlWriter.WriteElementString("RotationPointFromLocalInsertion", insertionPointControlUserSelection.RadRotUseLocal.ToString(invCulture));
            xmlWriter.WriteElementString("RotationPointX", insertionPointControlUserSelection.RotationPoint.X.ToString(invCulture));
            xmlWriter.WriteElementString("RotationPointY", insertionPointControlUserSelection.RotationPoint.Y.ToString(invCulture));
            xmlWriter.WriteElementString("RotationPointZ", insertionPointControlUserSelection.RotationPoint.Z.ToString(invCulture));
            xmlWriter.WriteElementString("RotationVectordX", insertionPointControlUserSelection.RotationVector.X.ToString(invCulture));
            xmlWriter.WriteElementString("RotationVectordY", insertionPointControlUserSelection.RotationVector.Y.ToString(invCulture));
            xmlWriter.WriteElementString("RotationVectordZ", insertionPointControlUserSelection.RotationVector.Z.ToString(invCulture));
            xmlWriter.WriteElementString("ScaleFactordX", insertionPointControlUserSelection.ScaleFactor.X.ToString(invCulture));
            xmlWriter.WriteElementString("ScaleFactordY", insertionPointControlUserSelection.ScaleFactor.Y.ToString(invCulture));
            xmlWriter.WriteElementString("ScaleFactordZ", insertionPointControlUserSelection.ScaleFactor.Z.ToString(invCulture));
        }

        /// <summary>
        /// Writes the offset, origin, true north, and the two enums as their integer values, in the
        /// same order DeserializeGlobalCRSOptions checks them.
        /// </summary>
        public static void SerializeGlobalCRSOptions(ref XmlWriter xmlWriter, SkpGlobalCoordinate skpGlobalCoordinate)
        {
            CultureInfo invCulture = CultureInfo.CreateSpecificCulture("en-US");
            xmlWriter.WriteElementString("DeltaX", skpGlobalCoordinate.DeltaX.ToString(invCulture));
            xmlWriter.WriteElementString("DeltaY", skpGlobalCoordinate.DeltaY.ToString(invCulture));
            xmlWriter.WriteElementString("DeltaZ", skpGlobalCoordinate.DeltaZ.ToString(invCulture));
            xmlWriter.WriteElementString("OriginX", skpGlobalCoordinate.SkpOriginalX.ToString(invCulture));
            xmlWriter.WriteElementString("OriginY", skpGlobalCoordinate.SkpOriginalY.ToString(invCulture));
            xmlWriter.WriteElementString("OriginZ", skpGlobalCoordinate.SkpOriginalZ.ToString(invCulture));
            xmlWriter.WriteElementString("TrueNorth", skpGlobalCoordinate.TrueNorth.ToString(invCulture));
            // The enum is stored as its underlying integer, so renumbering MovingMethodType would
            // change what older files mean when loaded.
            xmlWriter.WriteElementString("MovingMethod", ((int)skpGlobalCoordinate.MovingMethod).ToString(invCulture));
            xmlWriter.WriteElementString("Unit", ((int)skpGlobalCoordinate.SkpUnit).ToString(invCulture));
        }

        /// <summary>
        /// Starting at the reader's current element, each matching block calls ReadElementString,
        /// which advances the reader, so the next check sees the following element. If text does
        /// not parse, the target property keeps its previous value. An element that does not match
        /// the next expected name ends the chain for this call.
        /// </summary>
        public static void DeserializeGlobalCRSOptions(ref XmlReader xmlReader, ref SkpGlobalCoordinate skpGlobalCoordinate)
        {
            CultureInfo invCulture = CultureInfo.CreateSpecificCulture("en-US");
            if (xmlReader.Name == "DeltaX")
            {
                string str = xmlReader.ReadElementString();
                if (Double.TryParse(str, NumberStyles.Float, invCulture, out var val)) skpGlobalCoordinate.DeltaX = val;
            }
            if (xmlReader.Name == "DeltaY")
            {
                string str = xmlReader.ReadElementString();
                if (Double.TryParse(str, NumberStyles.Float, invCulture, out var val)) skpGlobalCoordinate.DeltaY = val;
            }
            if (xmlReader.Name == "DeltaZ")
            {
                string str = xmlReader.ReadElementString();
                if (Double.TryParse(str, NumberStyles.Float, invCulture, out var val)) skpGlobalCoordinate.DeltaZ = val;
            }
            if (xmlReader.Name == "OriginX")
            {
                string str = xmlReader.ReadElementString();
                if (Double.TryParse(str, NumberStyles.Float, invCulture, out var val)) skpGlobalCoordinate.SkpOriginalX = val;
            }
            if (xmlReader.Name == "OriginY")
            {
                string str = xmlReader.ReadElementString();
                if (Double.TryParse(str, NumberStyles.Float, invCulture, out var val)) skpGlobalCoordinate.SkpOriginalY = val;
            }
            if (xmlReader.Name == "OriginZ")
            {
                string str = xmlReader.ReadElementString();
                if (Double.TryParse(str, NumberStyles.Float, invCulture, out var val)) skpGlobalCoordinate.SkpOriginalZ = val;
            }
            if (xmlReader.Name == "TrueNorth")
            {
                string str = xmlReader.ReadElementString();
                if (Double.TryParse(str, NumberStyles.Float, invCulture, out var val)) skpGlobalCoordinate.TrueNorth = val;
            }
            if (xmlReader.Name == "MovingMethod")
            {
                string str = xmlReader.ReadElementString();
                // Any parsed integer is cast directly to the enum.
                if (Int32.TryParse(str, out var val)) skpGlobalCoordinate.MovingMethod = (SkpGlobalCoordinate.MovingMethodType)val;
            }
            if (xmlReader.Name == "Unit")
            {
                string str = xmlReader.ReadElementString();
                if (Int32.TryParse(str, out var val)) skpGlobalCoordinate.SkpUnit = (SKPUnit)val;
            }
        }

        /// <summary>
        /// Reads the insertion-point elements in the order Serialize writes them. The X and Y
        /// values are held in locals until the matching Z element arrives, and then the whole point
        /// or vector is assigned at once. Because these locals are reset on every call, the X, Y
        /// and Z of one point must all be consumed within a single call.
        /// </summary>
        public static void Deserialize(ref XmlReader xmlReader, ref InsertionPointControlUserSelection insertionPointControlUserSelection)
        {
            CultureInfo invCulture = CultureInfo.CreateSpecificCulture("en-US");
            NumberStyles style = NumberStyles.Float;
            // Starts each call with zeroed coordinates and cleared flags, so no partial point
            // carries over from an earlier call.
            ResetXy(out double tempX, out double tempY, out double tempZ, out bool hasX, out bool hasY);
            if (xmlReader.Name == "GlobalPointX")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempX))
                    hasX = true;
            }
            if (xmlReader.Name == "GlobalPointY")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempY))
                    hasY = true;
            }
            if (xmlReader.Name == "GlobalPointZ")
            {
                string angleStr = xmlReader.ReadElementString();
                // The global point is set only if X and Y were parsed earlier in this same call.
                // If the reader started on GlobalPointY, hasX is false and GlobalPoint stays
                // unchanged.
                if (Double.TryParse(angleStr, style, invCulture, out tempZ) && hasX && hasY)
                {
                    insertionPointControlUserSelection.GlobalPoint = new Cyvovo.Core.Math.Point3D(tempX, tempY, tempZ);
                    // Clears the values and flags so the next group (the local point) starts from
                    // zero.
                    ResetXy(out tempX, out tempY, out tempZ, out hasX, out hasY);
                }
            }
            if (xmlReader.Name == "LocalPointX")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempX))
                    hasX = true;
            }
            if (xmlReader.Name == "LocalPointY")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempY))
                    hasY = true;
            }
            if (xmlReader.Name == "LocalPointZ")
            {
                string angleStr = xmlReader.ReadElementString();
                // The local point is assigned as soon as Z parses, without checking the X and Y
                // flags, so an X or Y that was not read in this call is taken as 0.
                if (Double.TryParse(angleStr, style, invCulture, out tempZ))
                {
                    insertionPointControlUserSelection.LocalPoint = new Cyvovo.Core.Math.Point3D(tempX, tempY, tempZ);
                    ResetXy(out tempX, out tempY, out tempZ, out hasX, out hasY);
                }
            }
            if (xmlReader.Name == "AngleToNorthDegrees")
            {
                string angleStr = xmlReader.ReadElementString();
                double angle = 0;
                if (Double.TryParse(angleStr, style, invCulture, out angle))
                {
                    insertionPointControlUserSelection.AngleToNorth = new Cyvovo.Core.Math.Angle() { Degrees = angle };
                }
            }
            if (xmlReader.Name == "RotationPointFromDefinition")
            {
                string userOpts = xmlReader.ReadElementString();
                // Any text other than exactly "True" sets the flag to false, including "true" or
                // an empty element.
                insertionPointControlUserSelection.RadRotUseDefine = userOpts == "True";
            }
            if (xmlReader.Name == "RotationPointFromGlobalInsertion")
            {
                string userOpts = xmlReader.ReadElementString();
                insertionPointControlUserSelection.RadRotUseGlobal = userOpts == "True";
            }
            if (xmlReader.Name == "RotationPointFromLocalInsertion")
            {
                string userOpts = xmlReader.ReadElementString();
                insertionPointControlUserSelection.RadRotUseLocal = userOpts == "True";
            }

            if (xmlReader.Name == "RotationPointX")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempX))
                    hasX = true;
            }
            if (xmlReader.Name == "RotationPointY")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempY))
                    hasY = true;
            }
            if (xmlReader.Name == "RotationPointZ")
            {
                string angleStr = xmlReader.ReadElementString();
                // As with the global point, the rotation point is built only when X, Y and Z all
                // parsed in this call.
                if (Double.TryParse(angleStr, style, invCulture, out tempZ) && hasX && hasY)
                {
                    insertionPointControlUserSelection.RotationPoint = new Cyvovo.Core.Math.Point3D(tempX, tempY, tempZ);
                    ResetXy(out tempX, out tempY, out tempZ, out hasX, out hasY);
                }
            }

            if (xmlReader.Name == "RotationVectordX")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempX))
                    hasX = true;
            }
            if (xmlReader.Name == "RotationVectordY")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempY))
                    hasY = true;
            }
            if (xmlReader.Name == "RotationVectordZ")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempZ) && hasX && hasY)
                {
                    insertionPointControlUserSelection.RotationVector = new Vec3D(tempX, tempY, tempZ);
                    ResetXy(out tempX, out tempY, out tempZ, out hasX, out hasY);
                }
            }
            if (xmlReader.Name == "ScaleFactordX")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempX))
                    hasX = true;
            }
            if (xmlReader.Name == "ScaleFactordY")
            {
                string angleStr = xmlReader.ReadElementString();
                if (Double.TryParse(angleStr, style, invCulture, out tempY))
                    hasY = true;
            }
            if (xmlReader.Name == "ScaleFactordZ")
            {
                string angleStr = xmlReader.ReadElementString();
                // Like the local point, the scale factor is assigned once Z parses, and any X or Y
                // not read in this call counts as 0.
                if (Double.TryParse(angleStr, style, invCulture, out tempZ))
                {
                    insertionPointControlUserSelection.ScaleFactor = new Vec3D(tempX, tempY, tempZ);
                    ResetXy(out tempX, out tempY, out tempZ, out hasX, out hasY);
                }
            }
        }

        /// <summary>
        /// Puts the three pending coordinates back to 0 and clears both presence flags. Deserialize
        /// uses it at the start and after each completed point.
        /// </summary>
        private static void ResetXy(out double tempX, out double tempY, out double tempZ, out bool hasX, out bool hasY)
        {
            tempX = 0;
            tempY = 0;
            tempZ = 0;
            hasX = false;
            hasY = false;
        }

        /// <summary>
        /// Builds a MatrixTransformation from the selection's points, vectors, angle and flags,
        /// then stores the matrix for the selected TransMethod in OutputMatrix. The selection must
        /// already be filled in, for example by Deserialize, before this is called.
        /// </summary>
        public static void CalculateOutputMatrix(ref InsertionPointControlUserSelection insertionPointControlUserSelection)
        {
            MatrixTransformation matrixTransformation = new MatrixTransformation(insertionPointControlUserSelection.IsFromLocalToGlobal,
                insertionPointControlUserSelection.LocalPoint,
                insertionPointControlUserSelection.GlobalPoint,
                insertionPointControlUserSelection.RotationPoint,
                insertionPointControlUserSelection.RotationVector,
                insertionPointControlUserSelection.ScaleFactor,
                insertionPointControlUserSelection.AngleToNorth,
                insertionPointControlUserSelection.Is2DRotation);

            insertionPointControlUserSelection.OutputMatrix = matrixTransformation.GetMatrix(insertionPointControlUserSelection.TransMethod);
        }

        /// <summary>
        /// Combines a rotation about the Z axis, a uniform scale of 0.0254 and a translation by
        /// DeltaX, DeltaY, DeltaZ into outputMatrix. With a scale of 0.0254, for example, a length
        /// of 100 becomes 2.54.
        /// </summary>
        public static void CalculateCrsOutputMatrix(SkpGlobalCoordinate globalCRS, ref Matrix3D outputMatrix)
        {
            // matrix 1
            Matrix3D trans1 = new Matrix3D(Matrix3D.TranslateType.Move, -globalCRS.SkpOriginalX, -globalCRS.SkpOriginalY, -globalCRS.SkpOriginalZ);

            // matrix 2
            Matrix3D trans2 = new Matrix3D(Matrix3D.TranslateType.Move, globalCRS.SkpOriginalX, globalCRS.SkpOriginalY, globalCRS.SkpOriginalZ);

            // matrix 3
            Matrix3D trans3 = new Matrix3D(Matrix3D.TranslateType.Move, globalCRS.DeltaX, globalCRS.DeltaY, globalCRS.DeltaZ);

            // matrix 4
            Cyvovo.Core.Math.Angle angle = new Cyvovo.Core.Math.Angle();
            // Turns the true north angle into a clockwise rotation. For example, a TrueNorth of 30
            // gives an angle of 330 degrees, and a TrueNorth of 0 gives 360.
            angle.Degrees = 360 - globalCRS.TrueNorth; // rotate clock wise 
            Matrix3D rolate = new Matrix3D(Matrix3D.RotateType.AroundZAxis, 0, 0, 1, angle);

            // matrix 5 convert to m
            Matrix3D unitChg = new Matrix3D(Matrix3D.ScaleType.Scale, 0.0254);

            // Only the rotation, the unit scale and the delta translation go into the result; the
            // order of the product determines the order in which they apply.
            outputMatrix = rolate * unitChg * trans3;
        }
    }

    /// <summary>
    /// Holds the file version and length unit for export, plus the name of a config file that Reset
    /// can read the version from.
    /// </summary>
    public class FileInfoOption
    {
        /// <summary>
        /// The defaults are version 12, meters and an empty config file name, which makes Reset
        /// fall back to version 12.
        /// </summary>
        public FileInfoOption()
        {
            ConfigFileName = "";
            FileVersion = 12;
            LengthUnit = SKPLengthUnit.Meter;
        }

        public FileInfoOption(string configFileName)
        {
            ConfigFileName = configFileName;
            FileVersion = 12;
            LengthUnit = SKPLengthUnit.Meter;
        }

        /// <summary>
        /// With a config file name, the version comes from the file that SKPVersion resolves and
        /// reads; otherwise it returns to 12. The length unit always returns to meters.
        /// </summary>
        public void Reset()
        {
            if (ConfigFileName.Length > 0)
            {
                string fileName = SKPVersion.MakeConfigFilePath(ConfigFileName);
                FileVersion = (int)SKPVersion.ReadFromFile(fileName);
            }
            else
                FileVersion = 12;
            LengthUnit = SKPLengthUnit.Meter;
        }

        /// <summary>
        /// Copies only the version and length unit; ConfigFileName keeps its current value.
        /// </summary>
        public void Assign(FileInfoOption other)
        {
            FileVersion = other.FileVersion;
            LengthUnit = other.LengthUnit;
        }

        public int FileVersion { get; set; }
        public string ConfigFileName { get; set; }
        public SKPLengthUnit LengthUnit { get; set; }

        public void Serialize(ref XmlWriter xmlWriter)
        {
            var invCulture = CultureInfo.CreateSpecificCulture("en-US");
            xmlWriter.WriteElementString("FileVersion", FileVersion.ToString(invCulture));
            // The length unit is written as its integer value.
            xmlWriter.WriteElementString("LengthUnit", ((int)LengthUnit).ToString());
        }
        /// <summary>
        /// Returns true when the current element was FileVersion or LengthUnit, even if its text
        /// did not parse; in that case the property keeps its old value. If FileVersion is followed
        /// directly by LengthUnit, both are read in one call.
        /// </summary>
        public bool Deserialize(XmlReader xmlReader)
        {
            // AllowDecimalPoint lets text such as "12.0" parse as 12, but text with a nonzero
            // fraction, such as "12.5", fails, and a leading sign is rejected.
            NumberStyles style = System.Globalization.NumberStyles.AllowDecimalPoint;
            CultureInfo invCulture = CultureInfo.CreateSpecificCulture("en-US");
            bool readSucceeded = false;
            if (xmlReader.Name == "FileVersion")
            {
                string str = xmlReader.ReadElementString();
                if (Int32.TryParse(str, style, invCulture, out int val))
                {
                    FileVersion = val;
                }
                readSucceeded = true;
            }
            if (xmlReader.Name == "LengthUnit")
            {
                string str = xmlReader.ReadElementString();
                if (Int32.TryParse(str, style, invCulture, out int val))
                {
                    LengthUnit = (SKPLengthUnit)val;
                }
                readSucceeded = true;
            }
            return readSucceeded;
        }
    }

    /// <summary>
    /// Writes the layer filter list to XML and rebuilds it one layer at a time when reading.
    /// </summary>
    internal class LayerOptionsHelper
    {
        public static void Serialize(ref XmlWriter xmlWriter, LayerControlUserSelection layerControlUserSelection)
        {
            CultureInfo invCulture = CultureInfo.CreateSpecificCulture("en-US");
            // An empty or null list writes nothing, not even the Layers wrapper, so reading such a
            // file leaves Layers as it was.
            if (layerControlUserSelection.Layers == null || layerControlUserSelection.Layers.Count == 0) return;
            xmlWriter.WriteStartElement("Layers");
            foreach (Layer layer in layerControlUserSelection.Layers)
            {
                xmlWriter.WriteStartElement("Layer");
                xmlWriter.WriteElementString("LayerIsIncluded", layer.IncludeLayer.ToString(invCulture));
                xmlWriter.WriteElementString("LayerName", layer.LayerName);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Skips the wrapper elements and leaves it to the caller to move the reader past them.
        /// When LayerIsIncluded and LayerName are consumed in the same call, a layer with that flag
        /// is appended. A LayerName read on its own call is appended as not included.
        /// </summary>
        public static void Deserialize(ref XmlReader xmlReader, ref LayerControlUserSelection layerControlUserSelection)
        {
            // Local to each call, so the included flag only reaches the layer when both elements
            // are read together in order.
            bool included = false;
            CultureInfo invCulture = CultureInfo.CreateSpecificCulture("en-US");
            if (xmlReader.Name == "Layers")
                return;
            if (xmlReader.Name == "Layer")
                return;
            if (xmlReader.Name == "LayerIsIncluded")
            {
                string str = xmlReader.ReadElementString();
                included = (str == "True");
            }
            if (xmlReader.Name == "LayerName")
            {
                string str = xmlReader.ReadElementString();
                // The list is created the first time a layer name is read, so existing layers are
                // appended to rather than replaced.
                if (layerControlUserSelection.Layers == null)
                    layerControlUserSelection.Layers = new System.Collections.Generic.List<Core.UI.Filters.Layer>();
                layerControlUserSelection.Layers.Add(new Core.UI.Filters.Layer(included, str, "", false, false, false, 0x00, false, false));
            }
        }
    }

    /// <summary>
    /// Plain holder for a file's geolocation, translation, north angle, name, units and layers.
    /// </summary>
    public class SKPFileInfo
    {
        // SKP file basic information
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double TranslateX { get; set; }
        public double TranslateY { get; set; }
        public double TranslateZ { get; set; }
        public double NorthDirectionAngle { get; set; }
        public bool IsUseGeoReferenced { get; set; }
        public string Name { get; set; }
        public SKPUnit Units { get; set; }

        /// <summary>
        /// Stays null until a layer list is assigned.
        /// </summary>
        public System.Collections.Generic.List<Cyvovo.Core.UI.Filters.Layer> Layers { get; set; } = null;

        public SKPFileInfo()
        {
        }
    }

    /// <summary>
    /// Global coordinate settings: a delta offset, an origin, a true north angle, a moving method
    /// and a unit. CalculateCrsOutputMatrix reads these to build its matrix.
    /// </summary>
    public class SkpGlobalCoordinate
    {
        public enum MovingMethodType
        {
            ByOffset = 0,
            ToPoint = 1
        }

        /// <summary>
        /// Target coordinates that are set to zero by the constructor and Reset, and are not
        /// written by the XML helpers.
        /// </summary>
        public double ToX;
        public double ToY;
        public double ToZ;
        /// <summary>
        /// A new instance uses ToPoint with zero targets and meters.
        /// </summary>
        public SkpGlobalCoordinate()
        {
            MovingMethod = MovingMethodType.ToPoint;
            ToX = 0.0;
            ToY = 0.0;
            ToZ = 0.0;
            SkpUnit = SKPUnit.Meters;
        }

        public double DeltaX { get; set; }
        public double DeltaY { get; set; }
        public double DeltaZ { get; set; }
        public double SkpOriginalX { get; set; }
        public double SkpOriginalY { get; set; }
        public double SkpOriginalZ { get; set; }
        public double TrueNorth { get; set; }
        public MovingMethodType MovingMethod { get; set; }
        public SKPUnit SkpUnit { get; set; }

        /// <summary>
        /// Sets the method to ByOffset, unlike the constructor, and zeroes the targets. The delta,
        /// origin and true north values are left unchanged.
        /// </summary>
        public void Reset()
        {
            MovingMethod = MovingMethodType.ByOffset;
            ToX = 0.0;
            ToY = 0.0;
            ToZ = 0.0;
            SkpUnit = SKPUnit.Meters;
        }
    }

}
