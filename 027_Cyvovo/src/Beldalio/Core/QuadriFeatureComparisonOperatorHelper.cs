/*
 * Turns a comparison operator into display text by using its enum member name, such as Equal, as a
 * key in the assembly's Strings resources.
 */
using System.Reflection;
using System.Resources;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
  /// <summary>
  /// Summary description for QuadFeatureComparisonOperator
  /// </summary>
  public class QuadriFeatureComparisonOperatorHelper
  {
    public static string ToString(QuadriFeatureComparisonOperators op)
    {
      ResourceManager rm = new ResourceManager("Cyvovo.Beldalio.Core.Resources.Strings", Assembly.GetExecutingAssembly());
      // GetString uses the current UI culture and returns null when no resource has that key.
      return rm.GetString(op.ToString());
    }
  }
}
