/*
 * Shared base for alignment-based task serializers. Before the subclass's task type definition
 * reaches the base class, it adds seven property definitions to it. It then exposes each one as a
 * typed property that reads and writes through the base class's Get/Set helpers. The definitions
 * are static, so every instance and every subclass definition uses the same objects. Getters
 * supply fallbacks for absent values: a P99 phase description, an empty order string, or false.
 * The reference line condition is stored as an XML string and converted on every read and write.
 */
using System;
using System.Reflection;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public abstract class AlignmentBasedTaskSerializerBase : AttachedProjectAndConversionFileTaskSerializerBase,  IPrioritationBasisTask, IGenericAttribute, IPhase
    {
        private static readonly TaskPropertyDefinition m_DesignCurvesPropDef = new TaskPropertyDefinition("DESIGNCURVES", Resources.DESIGNCURVES_PROPERTY_CAPTION, Resources.DESIGNCURVES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery, true);
        private static readonly TaskPropertyDefinition m_ReferenceAlignmentPropDef = new TaskPropertyDefinition("REFERENCEALIGNMENT", Resources.REFERENCEALIGNMENT_PROPERTY_CAPTION, Resources.REFERENCEALIGNMENT_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrongSingle, true);
        private static readonly TaskPropertyDefinition m_Phase = new TaskPropertyDefinition("PHASE", Resources.PHASE_PROPERTY_CAPTION, Resources.PHASE_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);
        private static readonly TaskPropertyDefinition m_GenericProperties = new TaskPropertyDefinition("GenericProperties", Resources.GENERIC_PROPERTY_CAPTION, Resources.GENERIC_PROPERTY_DESCRIPTION, TaskPropertyType.String);
        private static readonly TaskPropertyDefinition m_UserDefinedOrderForOverlappingTaskBasis = new TaskPropertyDefinition("USERDEFINEDORDERFOROVERLAPPINGTASKSBASIS", Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION, Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION, TaskPropertyType.String, false);
        private static readonly TaskPropertyDefinition m_RepriotizeFeatureListPropertyBasisTaskDefinition = new TaskPropertyDefinition("EDITLIST_BASE_TASK_PROPERTY", Resources.EditList_PROPERTY_CAPTION_BASIS_TASK, Resources.EditList_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        //Stores a condition serialized as xml that will be used for filtering valid alignments for reference line. 
        private static readonly TaskPropertyDefinition m_ReferenceLineConditionPropDef = new TaskPropertyDefinition("REFERENCE_LINE_CONDITION",
            "Reference Line Condition",
            "Stores a condition serialized as xml that will be used for filtering valid alignments for reference line.",
            TaskPropertyType.String, false,true);

        /// <summary>
        /// SetupDefinition runs as part of the constructor initializer, before the base constructor
        /// body. The base therefore receives a definition with all seven properties already added.
        /// A null definition throws ArgumentNullException here instead of reaching the base.
        /// </summary>
        protected AlignmentBasedTaskSerializerBase(TaskTypeDefinition definition) : base(SetupDefinition(definition), true)
        {
        }


        public string Phase
        {
            get
            {
                var basePhase = base.GetStringProperty(m_Phase);
                // An unset phase reads as the description of QuadriPhaseAttributeEnumType.P99.
                // Nothing is written back, so the property stays absent until a value is assigned.
                return basePhase ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.P99);
            }

            set
            {
                base.SetStringProperty(m_Phase, value);
            }
        }

        public string UserDefinedOrderForOverlappingTaskBasis
        {
            get
            {
                var userDefinedOrderString = base.GetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis);

                // A missing value is turned into an empty string, so callers of this getter never
                // receive null.
                if (userDefinedOrderString == null)
                {
                    userDefinedOrderString = "" ;
                }
                return userDefinedOrderString;
            }
            set
            {
                base.SetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis, value);
            }
        }

        public bool RepriotizeFeatureListTaskBasis
        {
            get
            {
                var repriotize = base.GetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition);
                // A missing boolean property (null) counts as false.
                return repriotize != null && repriotize.Value;
            }
            set
            {
                base.SetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition, value);
            }
        }

        public string GenericProperties
        {
            get { return base.GetStringProperty(m_GenericProperties); }
            set { base.SetStringProperty(m_GenericProperties, value); }
        }

        public int ReferenceAlignmentTaskId
        {
            get { return base.GetSingleTaskRelationProperty(m_ReferenceAlignmentPropDef); }
            set { base.SetSingleTaskRelationProperty(m_ReferenceAlignmentPropDef, value); }
        }

        public QuadriSelection DesignCurveSelection
        {
            get { return base.GetSelection(m_DesignCurvesPropDef); }
            set { base.SetSelection(m_DesignCurvesPropDef, value); }
        }


        public ICondition ReferenceLineCondition
        {
            get
            {
                // The condition is rebuilt from the stored XML on every read, so each call returns
                // a newly parsed object. Changes to it are not saved until it is assigned back
                // through the setter.
                var xml = base.GetStringProperty(m_ReferenceLineConditionPropDef);
                var condition = BaseCondition.TryCreateFromXml(xml);
                // The null-conditional keeps this debug line from throwing when the XML yields no
                // condition; the raw XML is logged alongside it.
                m_Log.Debug("ReferenceLineCondition read. [Condition:'" + condition?.Description + "', xml:" + xml + "]");

                return condition;
            }
            set
            {
                // Assigning null deletes the property instead of storing an empty string, so a
                // later read finds no XML at all.
                if (value != null)
                {
                    var xml = BaseCondition.ConditionToXmlString(value);
                    base.SetStringProperty(m_ReferenceLineConditionPropDef, xml);
                }
                else
                {
                    base.RemoveProperty(m_ReferenceLineConditionPropDef);
                }
            }
        }

        /// <summary>
        /// Mutates the passed definition and returns that same instance, which lets it be used
        /// inside the constructor initializer.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
        {
            if (definition == null)
            {
                throw new ArgumentNullException("definition");
            }

            definition.AddProperty(m_ReferenceAlignmentPropDef);
            definition.AddProperty(m_DesignCurvesPropDef);
            definition.AddProperty(m_Phase);
            definition.AddProperty(m_GenericProperties);
            definition.AddProperty(m_UserDefinedOrderForOverlappingTaskBasis);
            definition.AddProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition);
            definition.AddProperty(m_ReferenceLineConditionPropDef);
            return definition;
        }

        /// <summary>
        /// Used only by the ReferenceLineCondition getter. Static field initializers all run before
        /// any instance exists, so its position at the end of the class does not matter.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
