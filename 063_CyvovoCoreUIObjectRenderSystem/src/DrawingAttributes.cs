using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Configuration;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
    /// <summary>
    /// Base class for drawing attributes
    /// </summary>
    public abstract class DrawingAttributes
    {
        public const Int32 THUMBNAIL_SIZE = 24;
        public const Int32 PREVIEW_HEIGHT = 48;

        private DrawingAttributes m_DerivedAttributes;
        private HashSet<string> m_OverriddenProperties = new HashSet<string>();

        #region Constructor
        
        /// <summary>
        /// Constructor
        /// </summary>
        protected DrawingAttributes()
        {
        }

        #endregion Constructor

        #region Abstract methods

        /// <summary>
        /// Assigns a source array to the current one
        /// </summary>
        /// <param name="source">Attributes array to assign from</param>
        public abstract void Assign(DrawingAttributes source);
        

        /// <summary>
        /// Reset the drawing attributes array to default values
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Writes drawing attributes out to strem as xml
        /// </summary>
        /// <param name="xmlWriter">Xml stream to write to</param>
        public abstract void WriteToXML(XmlWriter xmlWriter);

        /// <summary>
        /// Reads drawing attributes array contained in the xml node
        /// </summary>
        /// <param name="xmlNode">Xml node to read from</param>
        public abstract void ReadFromXML(XmlNode xmlNode);

        #endregion // Abstract methods

        #region Public methods

        /// <summary>
        /// Reset the drawing attributes array to the provided derived attributes
        /// </summary>
        /// <param name="derivedAttributes">Drawing attributes to copy from in all cases</param>
        public void Reset(DrawingAttributes derivedAttributes)
        {
            // Only the exact same runtime type is accepted, not a base or derived type.
            if (derivedAttributes.GetType() != GetType())
            {
                throw new System.ArgumentException("Drawing Attributes is of invalid type", "derivedAttributes");
            }

            // Every override flag is dropped, so after this call no property counts as overridden.
            m_DerivedAttributes = derivedAttributes;
            m_OverriddenProperties.Clear();
        }


        /// <summary>
        /// Render a thumbnail for the current attributes
        /// </summary>
        /// <param name="graphics">Graphics object to paint into</param>
        public virtual void PaintThumbnail(Graphics graphics)
        {          
        }

        /// <summary>
        /// Render a larger preview for the current attributes
        /// </summary>
        /// <param name="graphics">Graphics object to read from</param>
        public virtual void PaintPreview(Graphics graphics)
        {           
        }
        #endregion // Public methods

        #region Protected Methods

        /// <summary>
        /// Set the overridden state of a property
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="overridden">Overridden state (Enabled/Disabled)</param>
        protected void SetPropertyOverriddenState(String propertyName, bool overridden)
        {
            if (overridden)
            {
                // The names form a set, so marking a name twice has no extra effect and one unmark
                // clears it.
                m_OverriddenProperties.Add(propertyName);
            }
            else
            {
                m_OverriddenProperties.Remove(propertyName);
            }
        }

        /// <summary>
        /// Test to se if a property is overridden
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        /// <returns>True if property is overridden</returns>
        public bool IsPropertyOverridden(String propertyName)
        {
            return m_OverriddenProperties.Contains(propertyName);
        }

        #endregion // Protected methods

        public override string ToString()
        {
            return "";
        }

        /// <summary>
        /// Releases what the attributes hold; the attributes of a style loaded from its notation
        /// release their style here.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Produce a new drawingattribute object with the same content.
        /// </summary>
        /// <returns></returns>
        public virtual DrawingAttributes Clone()
        {
            // The runtime type must have a public parameterless constructor, or this call throws.
            DrawingAttributes clone = (DrawingAttributes)GetType().InvokeMember(null, BindingFlags.CreateInstance, null, null, null);
            clone.Assign(this);
            // The copy shares the tree node reference rather than a copy of it.
            clone.TreeNode = TreeNode;
            return clone;
        }

        /// <summary>
        /// The drawing rule tree node these attributes belong to
        /// </summary>
        [Browsable(false)]
        public DrawingRuleTreeNode TreeNode { get; internal set; }

        /// <summary>
        /// Blends the given color through the drawing rule tree node, if there is one
        /// </summary>
        /// <param name="c">The color to blend</param>
        /// <returns>The blended color</returns>
        public Color GetBlendedColor(Color c)
        {
            if (TreeNode != null)
            {
                return TreeNode.ComputeBlendedColor(c);
            }
            return c;
        }

        /// <summary>
        /// Helper class for Material
        /// Required to display as subnode in grid control
        /// </summary>
        [TypeConverter(typeof(SubItemConverter))]
        public class Material
        {
            public const string TAG_AMBIENT_COLOR = "AmbientColor";
            public const string TAG_EMISSIVE_COLOR = "EmissiveColor";
            public const string TAG_SPECULAR_COLOR = "SpecularColor";
            public const string TAG_SHININESS = "Shininess";

            /// <summary>
            /// The ambient color of the material
            /// </summary>
            [SortedProperty(0),
            LocalizableDisplayName("AmbientColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_AmbientColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public Color AmbientColor { get; set; }

            /// <summary>
            /// The specular color of the material
            /// </summary>
            [SortedProperty(1),
            LocalizableDisplayName("SpecularColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_SpecularColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public Color SpecularColor { get; set; }

            /// <summary>
            /// The emissive color of the material
            /// </summary>
            [SortedProperty(2),
            LocalizableDisplayName("EmissiveColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_EmissiveColor", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public Color EmissiveColor { get; set; }

            /// <summary>
            /// The shininess of the material
            /// </summary>
            [SortedProperty(3),
            LocalizableDisplayName("Shininess", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_Shininess", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public float
                Shininess
            {
                get;
                set;
            }

            public Material()
            {
                Shininess = 30.0f;
            }

            public override string ToString()
            {
                return "";
            }
        }

        /// <summary>
        /// Defines on what part of a line text should be placed on
        /// The default is the start position (ie if Start, End and MidPoint are set) only Start will be used
        /// Setting EveryXDistance to true will place text at the given Distance
        /// </summary>
        [TypeConverter(typeof(SubItemConverter))]
        public class TextAlongLine
        {
            public enum RotationMode
            {
                ABSOLUTE,
                RELATIVE_TO_INSERTION_POINT
            }

            public const string TAG_START               = "Start";
            public const string TAG_END                 = "End";
            public const string TAG_MIDPOINT            = "Midpoint";
            public const string TAG_EVERY_X_DISTANCE    = "EveryXDistance";
            public const string TAG_DISTANCE            = "Distance";
            public const string TAG_ROTATION            = "Rotation";
            public const string TAG_ROTATION_MODE       = "RotationMode";

            /// <summary>
            /// If true draw text on Start of line
            /// </summary>
            [SortedProperty(0),
            LocalizableDisplayName("PlacementAlongLineStart", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_PlacementAlongStart", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public bool Start { get; set; }

            /// <summary>
            /// If true draw text on End of line
            /// </summary>
            [SortedProperty(1),
            LocalizableDisplayName("PlacementAlongLineEnd", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_PlacementAlongLineEnd", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public bool End { get; set; }

            /// <summary>
            /// If true draw text on MidPoint (center) of line
            /// </summary>
            [SortedProperty(2),
            LocalizableDisplayName("PlacementAlongLineMidPoint", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_PlacementAlongLineMidPoint", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public bool MidPoint { get; set; }

            /// <summary>
            /// Draw text at given Distance along the line
            /// </summary>
            [SortedProperty(3),
            LocalizableDisplayName("PlacementAlongLineEveryXDistance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_PlacementAlongLineEveryXDistance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public bool EveryXDistance { get; set; }

            /// <summary>
            /// The distance to draw the text at
            /// </summary>
            [SortedProperty(4),
            LocalizableDisplayName("Distance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_Distance", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public double Distance { get; set; }

            /// <summary>
            /// The rotaion mode.
            /// </summary>
            [SortedProperty(5),
            LocalizableDisplayName("RotationMode", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
            LocalizableDescription("Desc_RotationMode", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
            public RotationMode RotMode { get; set; }

            public TextAlongLine()
            {
                Start = true;
                End = false;
                MidPoint = false;
                EveryXDistance = false;
                Distance = 10;
                RotMode = RotationMode.ABSOLUTE;
            }

            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// Copies all values from the other TextAlongLine object to this one
            /// </summary>
            /// <param name="other">The other TextAlongLine object</param>
            public void Assign(DrawingAttributes.TextAlongLine other)
            {
                // Distance is assigned twice; the second assignment has the same effect.
                Distance = other.Distance;
                Start = other.Start;
                End = other.End;
                MidPoint = other.MidPoint;
                EveryXDistance = other.EveryXDistance;
                Distance = other.Distance;
                RotMode = other.RotMode;
            }


            /// <summary>
            /// Reads the TextAlongLine from xml
            /// </summary>
            /// <param name="xmlNode">The node containg the data</param>
            public void ReadFromXML(XmlNode xmlNode)
            {
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    string nodeName = node.Name;
                    if (nodeName.Equals(TAG_START))
                    {
                        // These defaults apply only when the text fails to parse; a missing
                        // element leaves the current value.
                        Start = DrawingAttrsBase.ReadBool(node, true);
                    }
                    else if (nodeName.Equals(TAG_END))
                    {
                        End = DrawingAttrsBase.ReadBool(node, false);
                    }
                    else if (nodeName.Equals(TAG_MIDPOINT))
                    {
                        MidPoint = DrawingAttrsBase.ReadBool(node, false);
                    }
                    else if (nodeName.Equals(TAG_EVERY_X_DISTANCE))
                    {
                        EveryXDistance = DrawingAttrsBase.ReadBool(node, false);
                    }
                    else if (nodeName.Equals(TAG_DISTANCE))
                    {
                        Distance = DrawingAttrsBase.ReadDouble(node, 10); 
                    }
                    else if (nodeName.Equals(TAG_ROTATION_MODE))
                    {
                        DrawingAttributes.TextAlongLine.RotationMode rm;
                        // Text that does not parse makes rm the first value, ABSOLUTE, so bad text
                        // resets the mode rather than keeping it.
                        Enum.TryParse(node.InnerText, out rm);
                        RotMode = rm;
                    }
                }
            }

            /// <summary>
            /// Writes the TextAlongLine to xml
            /// </summary>
            /// <param name="xmlWriter">The XmlWriter</param>
            public void WriteToXML(XmlWriter xmlWriter)
            {
                DrawingAttrsBase.WriteBool(xmlWriter, TextAlongLine.TAG_START,            Start);
                DrawingAttrsBase.WriteBool(xmlWriter, TextAlongLine.TAG_END,              End);
                DrawingAttrsBase.WriteBool(xmlWriter, TextAlongLine.TAG_MIDPOINT,         MidPoint);
                DrawingAttrsBase.WriteBool(xmlWriter, TextAlongLine.TAG_EVERY_X_DISTANCE, EveryXDistance);
                DrawingAttrsBase.WriteDouble(xmlWriter,TextAlongLine.TAG_DISTANCE,        Distance);
                // Written as the enum name, e.g. "RELATIVE_TO_INSERTION_POINT", which the TryParse
                // in ReadFromXML reads back.
                DrawingAttrsBase.WriteString(xmlWriter, TextAlongLine.TAG_ROTATION_MODE, Enum.GetName(typeof(DrawingAttributes.TextAlongLine.RotationMode), RotMode));
            }
        }
}
}
