/*
 * Registers a cross-section plugin under the name "CrossSectionArea", adding nothing to its base
 * class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    class CrossSectionAreaPlugin: CrossSectionPlugin
    {
        public CrossSectionAreaPlugin():base("CrossSectionArea")
        {
            
        }
    }
}
