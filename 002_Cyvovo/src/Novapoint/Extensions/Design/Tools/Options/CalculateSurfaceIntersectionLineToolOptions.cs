/*
 * Holds the settings for a tool that intersects two surface selections. For each of the two inputs
 * it keeps a selection and a priority options object, and it also holds generic attributes,
 * medium, phase and the output feature type. The constructor creates empty selections, generic
 * attribute options and priority options. It leaves Medium, Phase, MediumText and
 * SelectedFeatureType at their type defaults, and Reset later rebuilds the objects and fills those
 * values in.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.Options
{
    public class CalculateSurfaceIntersectionLineToolOptions : AttachedProjectFileToolOptions, IFeatureTypeToolOptions
    {
        private QuadriSelection m_FirstInputSurfaceSelection;
        private QuadriSelection m_SecondInputSurfaceSelection;

        public CalculateSurfaceIntersectionLineToolOptions()
        {
            //SurfaceInformation
            m_FirstInputSurfaceSelection = new QuadriSelection();
            m_SecondInputSurfaceSelection = new QuadriSelection();

            //Generic attributes options
            GenericAttributeOptions = new GenericAttributeOptions();

            //Input Priority
            FirstInputPriorityOptions = new PriorityControlOptions();
            SecondInputPriorityOptions = new PriorityControlOptions();
        }

        public ICollection<int> PossibleFeatureTypeIds
        {
            // Reading this property always throws NotSupportedException, so callers must not ask
            // these options for a list of possible feature types.
            get { throw new NotSupportedException(); }
        }

        public override void Reset()
        {
            //SurfaceInformation
            m_FirstInputSurfaceSelection = new QuadriSelection();
            m_SecondInputSurfaceSelection = new QuadriSelection();

            //Generic attributes options
            Medium = 3;
            // Phase holds the description text of the enum value, not the enum value itself.
            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.PEEF_U);
            // This is built after Medium is set, so with Medium at 3 the text reads
            // "Underground[3]". Changing Medium later does not update the text.
            MediumText = $"Underground[{Medium}]";
            GenericAttributeOptions = new GenericAttributeOptions();

            //Input Priority
            FirstInputPriorityOptions = new PriorityControlOptions();
            SecondInputPriorityOptions = new PriorityControlOptions();

            //Output FeatureType
            SelectedFeatureType = 1111001;
        }

        /// <summary>
        /// Input First Surface Selection to compare via intersection
        /// </summary>
        public QuadriSelection FirstInputSurfaceSelection
        {
            get => m_FirstInputSurfaceSelection;
            set => m_FirstInputSurfaceSelection = value;
        }

        /// <summary>
        /// Input Second Surface Selection to compare via intersection
        /// </summary>
        public QuadriSelection SecondInputSurfaceSelection
        {
            get => m_SecondInputSurfaceSelection;
            set => m_SecondInputSurfaceSelection = value;
        }

        public int SelectedFeatureType { get; set; }

        public QuadriModel CurrentModel { get; set; }

        public ICollection<int> RecentlyUsedFeatureTypeIds { get; set; }

        public GenericAttributeOptions GenericAttributeOptions { get; set; }

        public bool ReadOnly { get; set; }

        public string EmptyText => string.Empty;

        public string MediumText { get; set; }
        public int Medium { get; set; }
        public string Phase { get; set; }
        public PriorityControlOptions FirstInputPriorityOptions { get; set; }

        public PriorityControlOptions SecondInputPriorityOptions { get; set; }
        /// <summary>
        /// Neither the constructor nor Reset creates the PriorityControl values, so they stay null
        /// until a caller assigns them.
        /// </summary>
        public PriorityControl FirstInputPriorityControl { get; set; }

        public PriorityControl SecondInputPriorityControl { get; set; }
    }
}
