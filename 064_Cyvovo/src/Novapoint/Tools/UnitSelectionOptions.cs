/*
 * Turns an adapter's table of allowed units, keyed by measurement type and holding boxed enum
 * values, into typed lists of distance and angular units, and keeps the currently selected units
 * beside them. Only the Distance and Angle keys are read; the others are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.UnitTransformationWrapper;

namespace Cyvovo.Novapoint.Tools
{
    public class UnitSelectionOptions
    {
        public List<DistanceType> SupportedDistanceUnits;
        public List<AngularType> SupportedAngularUnits;
        public Dictionary<MeasurementType, System.ValueType> SelectedAdapterUnits;
        /// <summary>
        /// adapterUnitSettings must not be null, because the foreach would throw. A key whose list
        /// is null or empty leaves the matching Supported list null rather than empty.
        /// </summary>
        public UnitSelectionOptions(Dictionary<MeasurementType, List<System.ValueType>> adapterUnitSettings, Dictionary<MeasurementType, System.ValueType> selectedUnitSettings)
        {

            foreach (KeyValuePair<MeasurementType, List<System.ValueType>> pair in adapterUnitSettings)
            {
                var value = pair.Value;
                switch (pair.Key)
                {
                    case MeasurementType.Distance:
                        if (value != null && value.Any())
                        {
                            var supportedDistanceTypes = new List<DistanceType>();
                            foreach (var type in value)
                            {
                                // Each element is unboxed to DistanceType; an element of an
                                // unrelated value type makes the cast throw.
                                supportedDistanceTypes.Add((DistanceType)type);
                            }
                            SupportedDistanceUnits = supportedDistanceTypes;
                        }
                        break;
                    case MeasurementType.Angle:
                        if (value != null && value.Any())
                        {
                            var supportedAngularTypes = new List<AngularType>();
                            foreach (var type in value)
                            {
                                supportedAngularTypes.Add((AngularType)type);
                            }
                            SupportedAngularUnits = supportedAngularTypes;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Stores the caller's dictionary itself, so later changes through either reference are
            // seen by both; a null argument leaves the field null.
            if (selectedUnitSettings != null)
                SelectedAdapterUnits = selectedUnitSettings;

        }
    }
}
