using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// The definition of a design curve converter task serializer.
    /// </summary>
    public class DesignCurveConverterTaskSerializerBase : TaskSerializerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DesignCurveConverterTaskSerializerBase"/> class.<br/>
        /// This method is the normal constructor.
        /// </summary>
        /// <param name="taskTag">The task tag.</param>
        /// <param name="icon">The icon.</param>
        public DesignCurveConverterTaskSerializerBase(string taskTag, Image icon)
            : base(SetupDefinition(taskTag, icon))
        {
        }
        #region Task Property
        #region Design Curves

#pragma warning disable S4487
        /// <summary>
        /// The key strings such as "DESIGNCURVES" are the names under which values are stored, so
        /// renaming one orphans values already saved under the old name.
        /// </summary>
        private static readonly TaskPropertyDefinition m_DesignCurvesPropDef =
            new TaskPropertyDefinition(
                "DESIGNCURVES",
                Resources.SELECTED_ALIGNMENTS_PROPERTY_CAPTION,
                Resources.SELECTED_ALIGNMENTS_PROPERTY_CAPTION,
                TaskPropertyType.NormalInputQuery,
                true
                );

        /// <summary>
        /// Stored as a double with no range check here; an unset value reads back as 0 through
        /// ConversionDistance.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConversionDistancePropDef =
            new TaskPropertyDefinition(
                "POINTDISTANCE",
                Resources.POINT_DISTANCE_PROPERTY_CAPTION,
                Resources.POINT_DISTANCE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Double,
                true
                );

        /// <summary>
        /// The allowed values come from GetConversionMethodEnumValues, so an enum member missing
        /// from that list cannot be offered as a choice.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConversionMethodPropDef =
            new TaskPropertyDefinition(
                "CONVERSIONMETHOD",
                Resources.CONVERSION_METHOD_PROPERTY_CAPTION,
                Resources.CONVERSION_METHOD_PROPERTY_DESCRIPTION,
                GetConversionMethodEnumValues(),
                true
                );

        /// <summary>
        /// An unset value reads back as true, unlike the 2D and 3D alignment counts, which fall
        /// back to 0.
        /// </summary>
        private static readonly TaskPropertyDefinition m_IncludeElevationPropDef =
            new TaskPropertyDefinition(
                "INCLUDEELEVATION",
                Resources.INCLUDE_ELEVATION_PROPERTY_CAPTION,
                Resources.INCLUDE_ELEVATION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean,
                true
                );

        /// <summary>
        /// The count is stored as a plain integer; nothing here keeps it in step with the curves
        /// actually selected.
        /// </summary>
        private static readonly TaskPropertyDefinition m_NoOf2DAlignmentsPropDef =
            new TaskPropertyDefinition(
                "NOOF2DALIGNMENTS",
                Resources.NO_OF_2D_ALIGNMENTS_PROPERTY_CAPTION,
                Resources.NO_OF_2D_ALIGNMENTS_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                true
                );

        private static readonly TaskPropertyDefinition m_NoOf3DAlignmentsPropDef =
            new TaskPropertyDefinition(
                "NOOF3DALIGNMENTS",
                Resources.NO_OF_3D_ALIGNMENTS_PROPERTY_CAPTION,
                Resources.NO_OF_3D_ALIGNMENTS_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer,
                true
                );

        /// <summary>
        /// An unset chord height reads back as 0, so callers cannot tell "not set" from an explicit
        /// zero.
        /// </summary>
        private static readonly TaskPropertyDefinition m_HorizontalChordHeightPropDef =
            new TaskPropertyDefinition(
                "HORIZONTALCHORDHEIGHT",
                Resources.HORIZONTAL_CHORD_HEIGHT_PROPERTY_CAPTION,
                Resources.HORIZONTAL_CHORD_HEIGHT_PROPERTY_DESCRIPTION,
                TaskPropertyType.Double,
                true
                );

        private static readonly TaskPropertyDefinition m_VerticalChordHeightPropDef =
            new TaskPropertyDefinition(
                "VERTICALCHORDHEIGHT",
                Resources.VERTICAL_CHORD_HEIGHT_PROPERTY_CAPTION,
                Resources.VERTICAL_CHORD_HEIGHT_PROPERTY_DESCRIPTION,
                TaskPropertyType.Double,
                true
                );

        /// <summary>
        /// An unset value reads back as true, so the curve points are included unless the flag is
        /// explicitly stored as false.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AlwaysIncludeCurvePointsHorizontalHeightPropDef =
            new TaskPropertyDefinition(
                "INCLUDECURVEPOINTSHORIZONTAL",
                Resources.INCLUDE_CURVE_POINTS_HORIZONTAL_PROPERTY_CAPTION,
                Resources.INCLUDE_CURVE_POINTS_HORIZONTAL_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean,
                true
                );

        private static readonly TaskPropertyDefinition m_AlwaysIncludeCurvePointsVerticalHeightPropDef =
            new TaskPropertyDefinition(
                "INCLUDECURVEPOINTSVERTICAL",
                Resources.INCLUDE_CURVE_POINTS_VERTICAL_PROPERTY_CAPTION,
                Resources.INCLUDE_CURVE_POINTS_VERTICAL_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean,
                true
                );
#pragma warning restore S4487

        /// <summary>
        /// Gets or sets the design curve selection.
        /// </summary>
        /// <value>The design curve selection.</value>
        public QuadriSelection DesignCurveSelection
        {
            // Returns whatever the base class holds for the key; no default selection is supplied
            // here.
            get
            {
                return GetSelection(m_DesignCurvesPropDef);
            }
            set
            {
                SetSelection(m_DesignCurvesPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the conversion method.
        /// </summary>
        /// <value>The conversion method.</value>
        public DesignCurveConversionMethods ConversionMethod
        {
            get
            {
                // A missing stored enum value comes back as null and maps to Undefined rather than
                // throwing.
                TaskPropertyEnumValue enumValue = GetEnumProperty(m_ConversionMethodPropDef);
                // The stored int is cast without a range check, so a value outside
                // DesignCurveConversionMethods comes through as an undeclared enum value.
                return enumValue != null ? (DesignCurveConversionMethods)enumValue.Value : DesignCurveConversionMethods.Undefined;
            }
            set
            {
                // Stored as the underlying int, so renumbering DesignCurveConversionMethods
                // changes the meaning of saved tasks.
                SetEnumProperty(m_ConversionMethodPropDef, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets the conversion distance.
        /// </summary>
        /// <value>The conversion distance.</value>
        public double ConversionDistance
        {
            get
            {
                double? distance = GetDoubleProperty(m_ConversionDistancePropDef);
                // An unset distance is reported as 0.
                return distance.HasValue ? distance.Value : 0;
            }
            set
            {
                SetDoubleProperty(m_ConversionDistancePropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether elevation should be included in the result.
        /// </summary>
        /// <value>True if elevation should be included in the result.</value>
        public bool IncludeElevation
        {
            get
            {
                bool? value = GetBooleanProperty(m_IncludeElevationPropDef);
                // Null counts as true, so a task saved before this setting existed behaves as if
                // elevation is included.
                return value == null || value.Value;
            }
            set
            {
                SetBooleanProperty(m_IncludeElevationPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the no of 2D alignments.
        /// </summary>
        /// <value>The no of 2D alignments.</value>
        public int NoOf2DAlignments
        {
            get
            {
                int? noOfAlignments = GetIntegerProperty(m_NoOf2DAlignmentsPropDef);
                // An unset count reads as 0.
                return noOfAlignments.HasValue ? noOfAlignments.Value : 0;
            }
            set
            {
                SetIntegerProperty(m_NoOf2DAlignmentsPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the no of 3D alignments.
        /// </summary>
        /// <value>The no of 3D alignments.</value>
        public int NoOf3DAlignments
        {
            get
            {
                int? noOfAlignments = GetIntegerProperty(m_NoOf3DAlignmentsPropDef);
                return noOfAlignments.HasValue ? noOfAlignments.Value : 0;
            }
            set
            {
                SetIntegerProperty(m_NoOf3DAlignmentsPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the horizontal chord height.
        /// </summary>
        /// <value>The horizontal chord height.</value>
        public double HorizontalChordHeight
        {
            get
            {
                double? chordHeight = GetDoubleProperty(m_HorizontalChordHeightPropDef);
                return chordHeight.HasValue ? chordHeight.Value : 0;
            }
            set
            {
                SetDoubleProperty(m_HorizontalChordHeightPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the vertical chord height.
        /// </summary>
        /// <value>The vertical chord height.</value>
        public double VerticalChordHeight
        {
            get
            {
                double? chordHeight = GetDoubleProperty(m_VerticalChordHeightPropDef);
                return chordHeight.HasValue ? chordHeight.Value : 0;
            }
            set
            {
                SetDoubleProperty(m_VerticalChordHeightPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether points should always be included when horizontal chord height is large. 
        /// This would ignore existing alignment point if points are less than "Site distance" apart.
        /// </summary>
        /// <value>
        /// True if points should be included when horizontal chord height is large.
        /// </value>
        public bool AlwaysIncludeCurvePointsHorizontalHeight
        {
            get
            {
                bool? value = GetBooleanProperty(m_AlwaysIncludeCurvePointsHorizontalHeightPropDef);
                // Null counts as true, matching IncludeElevation.
                return value == null || value.Value;
            }
            set
            {
                SetBooleanProperty(m_AlwaysIncludeCurvePointsHorizontalHeightPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether points should always be included when vertical chord height is large. 
        /// This would ignore existing alignment point if points are less than "Site Distance" apart.
        /// </summary>
        /// <value>
        /// True if points should be included when vertical chord height is large.
        /// </value>
        public bool AlwaysIncludeCurvePointsVerticalHeight
        {
            get
            {
                bool? value = GetBooleanProperty(m_AlwaysIncludeCurvePointsVerticalHeightPropDef);
                // Null counts as true, matching the horizontal flag.
                return value == null || value.Value;
            }
            set
            {
                SetBooleanProperty(m_AlwaysIncludeCurvePointsVerticalHeightPropDef, value);
            }
        }

        #endregion

        #region Initialize Task Type

        /// <summary>
        /// Called when initializing the task definition on first access.
        /// </summary>
        /// <returns>The task type definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The definition is always built through the constructor via SetupDefinition, so this
            // lazy path must never be reached.
            throw new InvalidOperationException("InitializeDefinition should not be called on this class.");
        }

        #endregion

        #region Definition

        /// <summary>
        /// Setups the definition.
        /// </summary>
        /// <returns></returns>
        private static TaskTypeDefinition SetupDefinition(string taskTag, Image icon)
        {
            // The order of this array is the order in which the properties are registered on the
            // task type.
            TaskPropertyDefinition[] definitions =
            {
                m_DesignCurvesPropDef,
                m_ConversionMethodPropDef,
                m_ConversionDistancePropDef,
                m_IncludeElevationPropDef,
                m_NoOf2DAlignmentsPropDef,
                m_NoOf3DAlignmentsPropDef,
                m_HorizontalChordHeightPropDef,
                m_VerticalChordHeightPropDef,
                m_AlwaysIncludeCurvePointsHorizontalHeightPropDef,
                m_AlwaysIncludeCurvePointsVerticalHeightPropDef
            };

            // Name and description are the same for every derived type; only the tag and icon
            // vary.
            return new TaskTypeDefinition(taskTag, Resources.DesignCurveConverterTaskSerializer_NAME, Resources.DesignCurveConverterTaskSerializer_DESCRIPTION, icon, definitions);
        }

        /// <summary>
        /// Undefined gets no description text, unlike Automatic and Distance.
        /// </summary>
        private static IEnumerable<TaskPropertyEnumValue> GetConversionMethodEnumValues()
        {
            // Each entry pairs an int code with its display text, and this code is what
            // SetEnumProperty stores.
            TaskPropertyEnumValue[] enumValues =
            {
                new TaskPropertyEnumValue((int)DesignCurveConversionMethods.Undefined, Resources.CONVERSIONMETHOD_EnumValue_Undefined),
                new TaskPropertyEnumValue((int)DesignCurveConversionMethods.Automatic,
                                          Resources.CONVERSIONMETHOD_EnumValue_Automatic,
                                          Resources.CONVERSIONMETHOD_EnumValueDescription_Automatic),
                new TaskPropertyEnumValue((int)DesignCurveConversionMethods.Distance, Resources.CONVERSIONMETHOD_EnumValue_Distance, Resources.CONVERSIONMETHOD_EnumValueDescription_Distance)
            };

            return enumValues;
        }

        #endregion
        #endregion
    }
}
