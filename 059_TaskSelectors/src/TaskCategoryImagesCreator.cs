/*
 * Maps task categories to PNG icons and fills caller-owned dictionaries of BitmapImage on demand.
 * A static constructor builds the category-to-base-name table once. AddBitmapImage then adds an
 * entry only for categories not yet in the caller's dictionary, resolving the file through
 * Utils.ImageUtil with a _16.png suffix. A category missing from the table, or one whose image
 * cannot be loaded, falls back to the image named by the UNDEFINED entry.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;

namespace TaskSelectors
{
    static class TaskCategoryImagesCreator
    {
        static TaskCategoryImagesCreator()
        {
            m_imageFileNames = CreateImageFileNames();
        }


        /// <summary>
        /// The caller owns the dictionary. A category already present is left untouched, so each
        /// category is loaded at most once per dictionary.
        /// </summary>
        public static void AddBitmapImage( QTask.TaskCategories taskCategory, Dictionary<QTask.TaskCategories, BitmapImage> images ) 
        {
            if ( !images.ContainsKey( taskCategory ) )
            {
                AddToImageList( taskCategory, images, m_imageFileNames );
            }
        }


        /// <summary>
        /// Values are base names without the suffix and extension that TryGetImage appends; for
        /// example, ROAD maps to TaskCategory_Road and is loaded as TaskCategory_Road_16.png.
        /// </summary>
        private static Dictionary<QTask.TaskCategories, string> CreateImageFileNames()
        {
            string imageNamePrefix = "TaskCategory_";
            Dictionary<QTask.TaskCategories, string> imageFileNames = new Dictionary<QTask.TaskCategories, string>()
            {
                { QTask.TaskCategories.UNDEFINED,             imageNamePrefix + "Default" },
                { QTask.TaskCategories.ALIGNMENT,             imageNamePrefix + "Alignment" },
                { QTask.TaskCategories.ROAD,                  imageNamePrefix + "Road" },
                { QTask.TaskCategories.WATERSEWER,            imageNamePrefix + "WaterSewer" },
                { QTask.TaskCategories.SLOPESURFACE,          imageNamePrefix + "SlopeSurface" },
                { QTask.TaskCategories.BRIDGEDESIGN,          imageNamePrefix + "BridgeDesign" },
                { QTask.TaskCategories.HOUSEDESIGN,           imageNamePrefix + "HouseDesign" },
                { QTask.TaskCategories.TERRAINDESIGN,         imageNamePrefix + "TerrainDesign" },
                { QTask.TaskCategories.PLANPRESENTERDESIGN,   imageNamePrefix + "PlanPresenterDesign" },
                { QTask.TaskCategories.RAILWAYDESIGN,         imageNamePrefix + "RailwayDesign" },
                { QTask.TaskCategories.A3DPRESENTERDESIGN,    imageNamePrefix + "VR" },
                { QTask.TaskCategories.TUNNELDESIGN,          imageNamePrefix + "TunnelDesign" },
                { QTask.TaskCategories.WATERSHEDDESIGN,       imageNamePrefix + "WatershedDesign" },
                { QTask.TaskCategories.TRENCH,                imageNamePrefix + "Trench" },
                { QTask.TaskCategories.LANDUSEPLANNING,       imageNamePrefix + "Landuseplanning" },
                { QTask.TaskCategories.LONGSECTION,           imageNamePrefix + "LongSection" },
                { QTask.TaskCategories.CROSSSECTION,          imageNamePrefix + "CrossSection" },
                { QTask.TaskCategories.LANDSCAPE,             imageNamePrefix + "Landscape" },
                { QTask.TaskCategories.GROUNDSURFACE,         imageNamePrefix + "Groundsurface" },
                { QTask.TaskCategories.SUBSURFACELAYERS,      imageNamePrefix + "SubSurfaceLayers" },
                { QTask.TaskCategories.ROADMARKING,           imageNamePrefix + "RoadMarking" },
                { QTask.TaskCategories.TUNNEL_SCANNERDATASET, imageNamePrefix + "Tunnel_ScannerDataset" },
                { QTask.TaskCategories.TUNNEL_GEOLOGYANDROCKSUPPORT, imageNamePrefix + "Tunnel_GeologyAndRockSupport" },
                { QTask.TaskCategories.DISTRICTHEATINGDESIGN, imageNamePrefix + "DistrictHeatingDesign" },
                { QTask.TaskCategories.AIRPORTMARKING, imageNamePrefix + "AirportMarking" },
                { QTask.TaskCategories.NOISE_CALCULATION,     imageNamePrefix + "Nois_Calculation" },
                { QTask.TaskCategories.TERRAIN_SHAPING,       imageNamePrefix + "TerrainShaping" },
                { QTask.TaskCategories.WATERWAY,              imageNamePrefix + "Waterway" },
                { QTask.TaskCategories.ROADSIGN,              imageNamePrefix + "RoadSign" },
            };
            return imageFileNames;
        }

        private static bool TryGetImage( out BitmapImage bitmapImage, string imageFileName )
        {
            // The suffix is added here, so table entries hold only base names and the table never
            // repeats the file suffix.
            return Utils.ImageUtil.TryGetBitmapImage( out bitmapImage, imageFileName + "_16.png" );
        }


        /// <summary>
        /// There are two fallbacks: a category absent from the table uses the UNDEFINED name, and a
        /// name whose image fails to load is retried with the UNDEFINED name. If that retry also
        /// fails, the result is whatever TryGetBitmapImage left in its out parameter.
        /// </summary>
        private static BitmapImage GetImage( QTask.TaskCategories taskCategory, Dictionary<QTask.TaskCategories, string> imageFileNames )
        {
            string imageFileName = string.Empty;
            // For example, a category with no row in the table resolves to TaskCategory_Default.
            if ( !imageFileNames.TryGetValue( taskCategory, out imageFileName ) )
            {
                imageFileNames.TryGetValue( QTask.TaskCategories.UNDEFINED, out imageFileName );
            }

            BitmapImage bitmapImage;
            if (!TryGetImage( out bitmapImage, imageFileName ) )
            {
                 imageFileNames.TryGetValue( QTask.TaskCategories.UNDEFINED, out imageFileName );
                 TryGetImage( out bitmapImage, imageFileName );
            }

            return bitmapImage;
        }


        private static void AddToImageList( QTask.TaskCategories taskCategory, Dictionary<QTask.TaskCategories, BitmapImage> images, Dictionary<QTask.TaskCategories, string> imageFileNames )
        {
            // Dictionary.Add throws on a duplicate key, which AddBitmapImage prevents by checking
            // ContainsKey first.
            images.Add( taskCategory, GetImage( taskCategory, imageFileNames ) );
        }


        /// <summary>
        /// Built once by the static constructor and only read afterwards.
        /// </summary>
        private static Dictionary<QTask.TaskCategories, string> m_imageFileNames;
    }
}
