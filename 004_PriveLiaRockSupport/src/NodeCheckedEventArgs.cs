/*
 * NodeCheckedEventArgs is event data for a checked or unchecked node. It records the checked
 * state, which category of entity the node stands for, and that entity's specific subtype. Each
 * entity setter stores its value and also overwrites the shared m_eType, so the setter called last
 * decides which Is* type property is true. The Is...Node flags are separate and are set directly
 * by callers.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using PriveLiaClassLibrary.Source;

namespace PriveLia.RockSupport
{
    internal class NodeCheckedEventArgs: EventArgs
    {
        /// <summary>
        /// Values kept in m_eType; the Is* properties without the "Node" suffix compare against it.
        /// </summary>
        public enum EntityType
        {
            eUndefined = 0,
            eSupport = 1,
            eGeology = 2,
            eDocument = 3,
            eLeakage = 4,
            eAnnotation = 5,
            eWaterFrost = 6,
            eBgndImage = 7,
            eBlast = 8
        }
        /// <summary>
        /// Starts at RSI_COLLARAREA_SPOT, so SupportType has a value even before it is set.
        /// </summary>
        private structure.RockSupportIndex m_SupportType = structure.RockSupportIndex.RSI_COLLARAREA_SPOT;
        private structure.GeologyEntity m_GeologyType;
        private structure.GeologySubEntity m_GeologySubType;
        private structure.DocumentEntity m_DocumentType;
        private structure.RockSupportIndex m_LeakageType;
        private structure.DrawingAnnotationEntity m_AnnotationType;
        private structure.BackgroundImageEntity m_BgndImageType;
        /// <summary>
        /// Stays eUndefined until an entity setter runs, so until then every Is* type check is
        /// false.
        /// </summary>
        private EntityType m_eType = EntityType.eUndefined;
        private Boolean m_bChecked = false;
        private Boolean m_bIsSupportNode = false; //True if node type selected by user is a RockSupport category node
        private Boolean m_bIsGeologyNode = false; //True if node type selected by user is a Geology category node
        private Boolean m_bIsDocumentNode = false; //True if node type selected by user is a Document category node
        private Boolean m_bIsLeakageNode = false; //True if node type selected by user is a Leakage category node
        private Boolean m_bIsBlastNode = false; //True if node type selected by user is a Blast category node
        private Boolean m_bIsWaterFrostNode = false; //True if node type selected by user is a WaterFrost category node
        private Boolean m_bIsAnnotationNode = false; 
        private Boolean m_bIsBgndImageNode = false;

        public Boolean Checked
        {
            get { return m_bChecked; }
            set { m_bChecked = value; }
        }

        /// <summary>
        /// Only the kind is tested. After setting SupportType and then GeologyEntity, IsSupport is
        /// false, while SupportType still returns its stored value.
        /// </summary>
        public Boolean IsSupport
        {
            get { return m_eType == EntityType.eSupport;}
        }

        public Boolean IsGeology
        {
            get { return m_eType == EntityType.eGeology;}
        }

        public Boolean IsDocument
        {
            get { return m_eType == EntityType.eDocument;}
        }

        public Boolean IsBackgroundImage
        {
            get { return m_eType == EntityType.eBgndImage; }
        }

        public Boolean IsLeakage
        {
            get { return m_eType == EntityType.eLeakage; }
        }

        public Boolean IsAnnotation
        {
            get { return m_eType == EntityType.eAnnotation; }
        }

        public Boolean IsSupportNode
        {
            get { return m_bIsSupportNode; }
            set { m_bIsSupportNode = value; }
        }

        public Boolean IsGeologyNode
        {
            get { return m_bIsGeologyNode; }
            set { m_bIsGeologyNode = value; }
        }

        public Boolean IsDocumentNode
        {
            get { return m_bIsDocumentNode; }
            set { m_bIsDocumentNode = value; }
        }

        public Boolean IsBgndImageNode
        {
            get { return m_bIsBgndImageNode; }
            set { m_bIsBgndImageNode = value; }
        }

        public Boolean IsLeakageNode
        {
            get { return m_bIsLeakageNode; }
            set { m_bIsLeakageNode = value; }
        }

        /// <summary>
        /// Water or Frost node
        /// </summary>
        public Boolean IsWaterFrost
        {
            // Returns its own flag, not a test of m_eType as the other Is* properties without
            // "Node" do.
            get { return m_bIsWaterFrostNode; }
            set { m_bIsWaterFrostNode = value; }
        }

        public Boolean IsBlastNode
        {
            get { return m_bIsBlastNode; }
            set { m_bIsBlastNode = value; }
        }

        public Boolean IsAnnotationNode
        {
            get { return m_bIsAnnotationNode; }
            set { m_bIsAnnotationNode = value; }
        }

        public structure.RockSupportIndex SupportType
        {
            get { return m_SupportType; }
            set
            {
                m_eType = EntityType.eSupport;
                m_SupportType = value;
            }
        }

        public structure.GeologyEntity GeologyEntity
        {
            get { return m_GeologyType; }
            set
            {
                // GeologyEntity and GeologySubEntity both set the kind to eGeology, so either one
                // makes IsGeology true.
                m_eType = EntityType.eGeology;
                m_GeologyType = value;
            }
        }

        public structure.DocumentEntity DocumentEntity
        {
            get { return m_DocumentType; }
            set
            {
                m_eType = EntityType.eDocument;
                m_DocumentType = value;
            }
        }

        public structure.RockSupportIndex LeakageEntity
        {
            get { return m_LeakageType; }
            set
            {
                m_eType = EntityType.eLeakage;
                m_LeakageType = value;
            }
        }

        public structure.DrawingAnnotationEntity AnnotationEntity
        {
            get { return m_AnnotationType; }
            set
            {
                m_eType = EntityType.eAnnotation;
                m_AnnotationType = value;
            }
        }

        public structure.GeologySubEntity GeologySubEntity
        {
            get { return m_GeologySubType; }
            set
            {
                m_eType = EntityType.eGeology;
                m_GeologySubType = value;
            }
        }

        public structure.BackgroundImageEntity BgndImageEntity
        {
            get { return m_BgndImageType; }
            set
            {
                m_eType = EntityType.eBgndImage;
                m_BgndImageType = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default, including kind eUndefined and Checked false.
        /// </summary>
        public NodeCheckedEventArgs()
        {
        }

        /// <summary>
        /// Stores the support type without changing m_eType, so IsSupport stays false unless the
        /// SupportType setter is used.
        /// </summary>
        public NodeCheckedEventArgs(structure.RockSupportIndex type)
        {
            m_SupportType = type;
        }
    }
}
