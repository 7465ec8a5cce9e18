using System.Collections.Generic;

namespace Cyvovo.Core.Model
{
  /// <summary>
  /// Delegate for retrieval of station values at a given interval for an object.
  /// </summary>
  /// <param name="obj">The object to get the stations from.</param>
  /// <param name="interval">The interval between the stations.</param>
  public delegate List<double> StationEquationIntervalProviderDelegate(object obj, double interval);
}
