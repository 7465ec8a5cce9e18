/*
 * Provides distance unit conversion and unit-text helpers that share one lazily created Units
 * object, plus the markup annotation tool. The tool gets its options from
 * MarkupAnnotationToolOptions. When it enters its mode, it hands control to a
 * MarkupAnnotationToolInteractionController, which reports results back through
 * OnInteractionResult.
 */
using System;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.IO;
using Cyvovo.Core.Settings;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// UnitHelper
    /// </summary>
    static class UnitHelper
    {
        /// <summary>
        /// Shared by every helper below. Each method creates it on first use if it is still null,
        /// so callers need no setup call beforehand.
        /// </summary>
        private static Cyvovo.Core.UnitTransformationWrapper.Units m_units;

        /// <summary>
        /// Get current display distance text
        /// </summary>
        public static string GetCurrentDisplayDistanceText()
        {
            if (m_units == null)
                m_units = new Cyvovo.Core.UnitTransformationWrapper.Units();

            // Returns the unit text for DistanceType.DISTANCE, the same lookup
            // GetCurrentDisplayDistanceUnit performs.
            return m_units.Distance.GetUnitText(DistanceType.DISTANCE);
        }

        /// <summary>
        /// Get default distance text
        /// </summary>
        public static string GetDefaultDistanceText()
        {
            if (m_units == null)
                m_units = new Cyvovo.Core.UnitTransformationWrapper.Units();

            // Same lookup as above but for DistanceType.DIGIT, the type the storage conversions
            // convert into.
            return m_units.Distance.GetUnitText(DistanceType.DIGIT);
        }



        /// <summary>
        /// Extension method that converts a value from the DISTANCE unit into the DIGIT unit;
        /// ConvertDistanceToSaveUnit performs the same conversion.
        /// </summary>
        public static double ConvertDistanceToStorageValue(this double num)
        {
            if (m_units == null)
                m_units = new Cyvovo.Core.UnitTransformationWrapper.Units();

            DistanceType from = DistanceType.DISTANCE;

            double value2 = m_units.Distance.Convert(from, num, DistanceType.DIGIT);

            return value2;
        }

      
        /// <summary>
        /// Reverse direction of ConvertDistanceToStorageValue: it converts a DIGIT value into the
        /// DISTANCE unit for display.
        /// </summary>
        public static double ConvertDistanceToDispalyValue(this double num)
        {
            if (m_units == null)
                m_units = new Cyvovo.Core.UnitTransformationWrapper.Units();

            DistanceType from = DistanceType.DISTANCE;

            if (from == DistanceType.DISTANCE_SHORT)
                from = DistanceType.COORD_ADMIN;
            double value2 = m_units.Distance.Convert(DistanceType.DIGIT, num, from);
            return value2;
        }

           /// <summary>
        /// Get distance unit
        /// </summary>
        public static string GetCurrentDisplayDistanceUnit()
        {
            if (m_units == null)
                m_units = new Cyvovo.Core.UnitTransformationWrapper.Units();
                return m_units.Distance.GetUnitText(DistanceType.DISTANCE);
        }

        /// <summary>
        /// Convert distance to save percision
        /// </summary>
        public static double ConvertDistanceToSaveUnit(this Double num)
        {
            if (m_units == null)
                m_units = new Cyvovo.Core.UnitTransformationWrapper.Units();

            DistanceType from = DistanceType.DISTANCE;

            if (from == DistanceType.DISTANCE_SHORT)
                from = DistanceType.COORD_ADMIN;

            double value2 = m_units.Distance.Convert(from, num, DistanceType.DIGIT);

            return value2;
        }
    }
    #region MarkupAnnotationToolOptions

    /// <summary>
    /// Adds nothing to MarkupToolOptionsBase; it is the options type the annotation tool passes to
    /// its base constructor.
    /// </summary>
    public class MarkupAnnotationToolOptions : MarkupToolOptionsBase
    {
   

        #region ctor

        public MarkupAnnotationToolOptions()
            : base()
        {
            
        }

        #endregion

       

      
    }

    #endregion
    
    #region MarkupAnnotationTool

    public class MarkupAnnotationTool : MarkupToolBase
    {
        #region ctor

        /// <summary>
        /// Passes true as isSubTool and a new MarkupAnnotationToolOptions, which derives from
        /// MarkupToolOptionsBase, so the cast in MarkupToolBase.Options succeeds for this tool.
        /// </summary>
        public MarkupAnnotationTool()
            : base(true, new MarkupAnnotationToolOptions())
        {
        }

        #endregion


        #region Mode

        protected override void Enter()
        {
            base.Enter();
            // Called after base.Enter, so the controller is installed only once the base class has
            // entered the mode.
            ActivateCreateController();
        }

        protected override void Exit()
        {
            base.Exit();
        }
      
        #endregion


        #region Control events

        /// <summary>
        /// Callback handed to the interaction controller; its body is empty, so results cause no
        /// action in this class.
        /// </summary>
        private void OnInteractionResult(InteractionResult interactionResult)
        {
        }
        #endregion

        #region MarkupInteractionController
        private bool ActivateCreateController()
        {
            // A new controller is created on each activation and bound to OnInteractionResult.
            ActivateInteractionController(new MarkupAnnotationToolInteractionController(OnInteractionResult));
            

            return true;
        }
        #endregion
    }

    #endregion
}
