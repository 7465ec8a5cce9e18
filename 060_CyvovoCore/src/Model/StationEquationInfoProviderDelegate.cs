using System.Collections.Generic;

namespace Cyvovo.Core.Model
{
  /// <summary>
  /// Delegate for retrieval of station equation info for an object
  /// </summary>
  /// <param name="obj">The object to get the Info from.</param>
  public delegate List<object> StationEquationInfoProviderDelegate(object obj);
}
