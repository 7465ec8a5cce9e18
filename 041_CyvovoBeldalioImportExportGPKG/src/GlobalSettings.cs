/*
 * Fixes the owner and producer that key this format's feature catalogs, and looks up the type
 * registries installed under that pair.
 */
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    internal static class GlobalSettings
    {
        public static string Owner => QuadriProjectCreateArgs.DefaultOwner;
        public static string Producer => "GPKG";
        public static List<FeatureCatalogueInfo> GetAvailableTypeRegistries() => QuadriModel.GetAvailableTypeRegistries(Owner, Producer);
    }
}
