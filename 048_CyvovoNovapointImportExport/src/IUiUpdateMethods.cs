/*
 * Supplies UI lookup lists: municipality number-to-name pairs, visibility values and measuring
 * methods.
 */
using System.Collections.Generic;

namespace Cyvovo.Novapoint.ImportExport
{
    public interface IUiUpdateMethods
    {
        Dictionary<string, string> getMunicipalityNumberAndNameDictionary();
        List<string> getVisibilityValues();
        List<string> getMeasuringMethods();
    }
}
