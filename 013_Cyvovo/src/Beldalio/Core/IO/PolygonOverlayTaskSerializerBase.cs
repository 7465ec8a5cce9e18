/*
 * Base for polygon overlay task types that share four settings: two polygon layer selections, the
 * boolean operation that combines them, and a single strong task relation for the feature the
 * result is stored on. Unlike the other serializers here, it builds its definition statically. The
 * constructor passes a tag and an icon to SetupDefinition and hands the result to the base
 * constructor, while InitializeDefinition throws. The four property definitions are static
 * readonly fields, so every instance and every tag shares the same definition objects; only the
 * tag and the icon differ.
 */
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Beldalio.Core.IO
{
    public class PolygonOverlayTaskSerializerBase : TaskSerializerBase
    {
        /// <summary>
        /// The tag and icon come from the caller, so several task types can be built from this
        /// class with the same properties. Their name and description are always the shared polygon
        /// overlay resources.
        /// </summary>
        public PolygonOverlayTaskSerializerBase(string tag, Image icon)
            : base(SetupDefinition(tag, icon))
        { }

        public QuadriSelection PolygonLayerA
        {
            get { return GetSelection(m_PolygonLayerAPropDef); }
            set { SetSelection(m_PolygonLayerAPropDef, value); }
        }

        public QuadriSelection PolygonLayerB
        {
            get { return GetSelection(m_PolygonLayerBPropDef);  }
            set { SetSelection(m_PolygonLayerBPropDef, value); }
        }

        public PolygonBooleanOperation BooleanOperation
        {
            get 
            {
                // When GetEnumProperty returns null, the getter falls back to
                // POLYGON_OPERATION_UNDEFINED. Otherwise it casts the stored integer back to the
                // enum: a stored (int)POLYGON_OPERATION_XOR returns POLYGON_OPERATION_XOR.
                TaskPropertyEnumValue operationValue = GetEnumProperty(m_BooleanOperationPropDef);
                if (operationValue!=null)
                    return (PolygonBooleanOperation)operationValue.Value;
                else
                    return PolygonBooleanOperation.POLYGON_OPERATION_UNDEFINED;
            }
            // Stores the integer form of the enum, which is what the getter casts back.
            set { SetEnumProperty(m_BooleanOperationPropDef, (int)value); }
        }
        
        public int StoredOnFeatureId
        {
            get
            {
                // Returns the value of the single task relation as an int through
                // GetSingleTaskRelationProperty.
                return GetSingleTaskRelationProperty(m_StoredOnFeatureIdPropDef);
            }
            set { SetSingleTaskRelationProperty(m_StoredOnFeatureIdPropDef, value); }
        }
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The definition is supplied through the constructor, and this override only throws,
            // so any call to it surfaces as an InvalidOperationException.
            throw new System.InvalidOperationException("InitializeDefinition should not be called on this class.");
        }

        private static TaskTypeDefinition SetupDefinition(string tag, Image icon)
        {
            // Static fields are initialized before the first instance constructor runs. They are
            // therefore non-null when the constructor calls this method, even though they are
            // declared at the end of the class.
            TaskPropertyDefinition[] propertyDefinitions =
            {   
                m_PolygonLayerAPropDef,
                m_PolygonLayerBPropDef, 
                m_BooleanOperationPropDef,
                m_StoredOnFeatureIdPropDef,
            };

            return new TaskTypeDefinition(tag, Cyvovo.Novapoint.Core.IO.Properties.Resources.PolygonOverlayTaskSerializer_NAME, Cyvovo.Novapoint.Core.IO.Properties.Resources.PolygonOverlayTaskSerializer_DESCRIPTION, icon, propertyDefinitions);
        }

        public static IEnumerable<TaskPropertyEnumValue> GetPolygonBooleanOperationEnumValues()
        {
            // Lists the seven operations with their localized captions, UNDEFINED first. This list
            // is the set of choices given to the BooleanOperation definition below.
            return new TaskPropertyEnumValue[]
            {   
                new TaskPropertyEnumValue((int)PolygonBooleanOperation.POLYGON_OPERATION_UNDEFINED, Cyvovo.Novapoint.Core.IO.Properties.Resources.BooleanOperation_EnumValue_UNDEFINED),
                new TaskPropertyEnumValue((int)PolygonBooleanOperation.POLYGON_OPERATION_UNION_A_OR_UNION_B, Cyvovo.Novapoint.Core.IO.Properties.Resources.BooleanOperation_EnumValue_UNION_A_OR_UNION_B),
                new TaskPropertyEnumValue((int)PolygonBooleanOperation.POLYGON_OPERATION_UNION, Cyvovo.Novapoint.Core.IO.Properties.Resources.BooleanOperation_EnumValue_UNION),
                new TaskPropertyEnumValue((int)PolygonBooleanOperation.POLYGON_OPERATION_A_NOT_B, Cyvovo.Novapoint.Core.IO.Properties.Resources.BooleanOperation_EnumValue_A_NOT_B),
                new TaskPropertyEnumValue((int)PolygonBooleanOperation.POLYGON_OPERATION_B_NOT_A, Cyvovo.Novapoint.Core.IO.Properties.Resources.BooleanOperation_EnumValue_B_NOT_A),
                new TaskPropertyEnumValue((int)PolygonBooleanOperation.POLYGON_OPERATION_INTERSECTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.BooleanOperation_EnumValue_INTERSECTION),
                new TaskPropertyEnumValue((int)PolygonBooleanOperation.POLYGON_OPERATION_XOR, Cyvovo.Novapoint.Core.IO.Properties.Resources.BooleanOperation_EnumValue_XOR)
            };
        }

        static private readonly TaskPropertyDefinition m_PolygonLayerAPropDef = new TaskPropertyDefinition("PolygonLayerA", Cyvovo.Novapoint.Core.IO.Properties.Resources.PolygonLayerA_PropertyCaption,
                                                                                                     Cyvovo.Novapoint.Core.IO.Properties.Resources.PolygonLayerA_PropertyDescription, TaskPropertyType.NormalInputQuery);
        static private readonly TaskPropertyDefinition m_PolygonLayerBPropDef = new TaskPropertyDefinition("PolygonLayerB", Cyvovo.Novapoint.Core.IO.Properties.Resources.PolygonLayerB_PropertyCaption,
                                                                                                     Cyvovo.Novapoint.Core.IO.Properties.Resources.PolygonLayerB_PropertyDescription, TaskPropertyType.NormalInputQuery);
        /// <summary>
        /// Built as an enum property from GetPolygonBooleanOperationEnumValues, which is static and
        /// reads no fields, so its place in the initializer order does not matter.
        /// </summary>
        static private readonly TaskPropertyDefinition m_BooleanOperationPropDef = new TaskPropertyDefinition("BooleanOperation", Cyvovo.Novapoint.Core.IO.Properties.Resources.BooleanOperationCaption,
                                                                                                     Cyvovo.Novapoint.Core.IO.Properties.Resources.BooleanOperationDescription, GetPolygonBooleanOperationEnumValues(), true);
        static private readonly TaskPropertyDefinition m_StoredOnFeatureIdPropDef = new TaskPropertyDefinition("StoredOnFeatureId", Cyvovo.Novapoint.Core.IO.Properties.Resources.StoredOnFeatureCaption,
                                                                                                     Cyvovo.Novapoint.Core.IO.Properties.Resources.StoredOnFeatureDescription, TaskPropertyType.TaskRelationStrongSingle, true);
    }
}
