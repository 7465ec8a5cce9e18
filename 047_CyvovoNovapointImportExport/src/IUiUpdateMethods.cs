/*
 * Declares three getters returning lookup data: one string-to-string dictionary and two string
 * lists.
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
