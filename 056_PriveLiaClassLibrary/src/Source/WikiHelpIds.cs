/*
 * Holds integer help identifiers as named constants for the application's help topics, all in the
 * 150000 range, with top-level topics mostly spaced 50 apart.
 */
namespace PriveLiaClassLibrary.Source {

    /// <summary>
    /// Wiki help ids.
    /// </summary>
    public class WikiHelpIds {
        /// <summary>
        /// Being const, these values are compiled into every caller, so other assemblies must be
        /// rebuilt to see a changed number.
        /// </summary>
        public const int Start = 150000;
        public const int ProjectSettings = 150050;

        /// <summary>
        /// The entries from here to Design_ImportPointCloud_Editor fill gaps between 150100 and
        /// 150142, including some without the Design_ prefix; all values in the class are currently
        /// distinct.
        /// </summary>
        public const int Design = 150100;
        public const int Design_ProfileLibrary = 150105;
        public const int Design_NewProfileLibrary = 150106;
        public const int Design_CrossTunnelProfileDefinition = 150107;
        public const int NicheTypeDefinition = 150108;
        public const int CrossSectionAreaCalculation = 150109;
        public const int Design_InnerProfile = 150110;
        public const int Design_Perimeter = 150115;
        public const int Design_Pavement = 150120;
        public const int Design_FreeSpace = 150125;
        public const int Design_ScannedData = 150126;
        public const int Design_DesignBase = 150130;
        public const int Design_CrossTunnel = 150131;
        public const int NicheDefinition = 150132;
        public const int Design_Bolts = 150135;
        public const int Design_ScannerData = 150140;
        public const int Design_ImportPointCloud = 150141;
        public const int Design_ImportPointCloud_Editor = 150142;

        public const int RoadCrossSectionView = 150150;
        public const int DrawLongitudinalProfile = 150200;
        public const int DrawTunnelCrossSections = 150250;
        public const int DrawPlanDrawing = 150300;
        public const int Draw3DModel = 150350;
        public const int Triangulation = 150400;
        public const int ExportGeometryLinesToXml = 150450;
        public const int ExportToSurveyEquipment = 150500;
        public const int Toolbar = 150550;
        /// <summary>
        /// RockSupport is followed by closely numbered entries such as 150620 and 150621 rather
        /// than the 50 step.
        /// </summary>
        public const int RockSupport = 150600;
        public const int GraphicalGeology = 150620;
        public const int TubeFaceConfig = 150621;
        public const int LandXMLOverlays = 150645;
    }
}
