/*
 * Provides one shared log4net logger, named after the Report class.
 */
using System.Reflection;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    internal class Report
    {
        public static log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
