/*
 * Holds the options of a water and sewer tool: trench task ids, an XML document with existing
 * project information, two PriorityControlOptions groups (Basis and Trench), generic attribute
 * options, and medium and phase values. Reset clears or resets each of these inside
 * BeginUpdate/EndUpdate, then sets medium and phase defaults.
 */
using System.Collections.ObjectModel;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.Tools;
using System.Xml;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Tools;




namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    public class WaterSewerToolOptions : AttachedProjectAndConversionFileToolOptions
    {
        private ReadOnlyCollection<int> m_TrenchTaskIds;
        public WaterSewerToolOptions()
        {
            Basis = new PriorityControlOptions();
            Trench = new PriorityControlOptions();
        }

        private GenericAttributeOptions m_GenericAttributeOption = new GenericAttributeOptions();
        public GenericAttributeOptions GenericAttributeOption => m_GenericAttributeOption;

        /// <summary>
        /// The comparison is by reference, so assigning a new collection with the same ids still
        /// counts as a change and calls NotifyChange.
        /// </summary>
        public ReadOnlyCollection<int> TrenchTaskIds
        {
            get { return m_TrenchTaskIds; }
            set
            {
                if (value == m_TrenchTaskIds)
                    return;

                m_TrenchTaskIds = value;
                NotifyChange();
            }
        }

        public XmlDocument ExistingWsProjectInfo { get; set; }

        /// <summary>
        /// Both priority groups are created once in the constructor and have no setter, so Reset
        /// resets them in place.
        /// </summary>
        public PriorityControlOptions Basis { get; }

        public PriorityControlOptions Trench { get; }
        #region Overrides

        public override void Reset()
        {
            BeginUpdate();

            base.Reset();

            // Going through the property means a non-null list raises a change, batched by the
            // surrounding update.
            TrenchTaskIds = null;

            ExistingWsProjectInfo = null;

            if (Basis != null)
               Basis.Reset();

            if (Trench != null)
                Trench.Reset();

            // Recreates the generic attribute options if missing, so the Reset call below always
            // has an object to act on.
            if (m_GenericAttributeOption == null)
            {
                m_GenericAttributeOption = new GenericAttributeOptions();
            }
            m_GenericAttributeOption.Reset();

            EndUpdate();

            // These defaults are set after EndUpdate through auto-properties, which raise no
            // notifications; Medium 3 goes with the text "Underground[3]", and Phase holds the
            // description string of the Planned enum value.
            Medium = 3;
            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Planned);
            MediumText = "Underground[3]";
        }
        public string MediumText { get; set; }
        public int Medium { get; set; }
        public string Phase { get; set; }
        #endregion
    }
}
