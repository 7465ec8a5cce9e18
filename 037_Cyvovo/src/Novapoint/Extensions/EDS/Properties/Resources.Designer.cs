namespace Cyvovo.Novapoint.Extensions.EDS.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Extensions.EDS.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Accessible {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Accessible", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap BrimetoConnect_32 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("BrimetoConnect_32", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect.
        /// </summary>
        internal static string BrimetoConnect_Button {
            get {
                return ResourceManager.GetString("BrimetoConnect_Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect.
        /// </summary>
        internal static string BrimetoConnect_ButtonToolTip {
            get {
                return ResourceManager.GetString("BrimetoConnect_ButtonToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose a file from a Connect project as the reference model..
        /// </summary>
        internal static string BrimetoConnect_ButtonToolTipDescription {
            get {
                return ResourceManager.GetString("BrimetoConnect_ButtonToolTipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cache options.
        /// </summary>
        internal static string CacheOptionsHeader {
            get {
                return ResourceManager.GetString("CacheOptionsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap cloud_hollow_32 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("cloud_hollow_32", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected folder.
        /// </summary>
        internal static string ConnectedFolderPath_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ConnectedFolderPath_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The folder of the connected project the file is read from..
        /// </summary>
        internal static string ConnectedFolderPath_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ConnectedFolderPath_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected project.
        /// </summary>
        internal static string ConnectedProject_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ConnectedProject_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The connected project the file is read from..
        /// </summary>
        internal static string ConnectedProject_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ConnectedProject_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected service.
        /// </summary>
        internal static string ConnectedServiceProvider_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ConnectedServiceProvider_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The service that holds the connected project..
        /// </summary>
        internal static string ConnectedServiceProvider_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ConnectedServiceProvider_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connections.
        /// </summary>
        internal static string Connections_Button {
            get {
                return ResourceManager.GetString("Connections_Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connections.
        /// </summary>
        internal static string ConnectionsButton_ToolTip {
            get {
                return ResourceManager.GetString("ConnectionsButton_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose where the reference model is read from..
        /// </summary>
        internal static string ConnectionsButton_ToolTipDescription {
            get {
                return ResourceManager.GetString("ConnectionsButton_ToolTipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connections.
        /// </summary>
        internal static string ConnectionsGallery {
            get {
                return ResourceManager.GetString("ConnectionsGallery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The path {0} is already in the list..
        /// </summary>
        internal static string DuplicateSearchPathText {
            get {
                return ResourceManager.GetString("DuplicateSearchPathText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The compound coordinate system of the file..
        /// </summary>
        internal static string FileCompoundCrsId_DESCRIPTION {
            get {
                return ResourceManager.GetString("FileCompoundCrsId_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compound CRS.
        /// </summary>
        internal static string FileCompoundCrsId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FileCompoundCrsId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file {0} already exists..
        /// </summary>
        internal static string FileExists {
            get {
                return ResourceManager.GetString("FileExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file {0} is in use..
        /// </summary>
        internal static string FileInUse {
            get {
                return ResourceManager.GetString("FileInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The projected coordinate system of the file..
        /// </summary>
        internal static string FileProjectedCrsId_DESCRIPTION {
            get {
                return ResourceManager.GetString("FileProjectedCrsId_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Projected CRS.
        /// </summary>
        internal static string FileProjectedCrsId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FileProjectedCrsId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file {0} was read into a model to be transformed..
        /// </summary>
        internal static string FileReadIntoModelForTransformation {
            get {
                return ResourceManager.GetString("FileReadIntoModelForTransformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file {0} was read into the reference model..
        /// </summary>
        internal static string FileReadIntoReferenceModel {
            get {
                return ResourceManager.GetString("FileReadIntoReferenceModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The vertical coordinate system of the file..
        /// </summary>
        internal static string FileVerticalCrsId_DESCRIPTION {
            get {
                return ResourceManager.GetString("FileVerticalCrsId_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertical CRS.
        /// </summary>
        internal static string FileVerticalCrsId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("FileVerticalCrsId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whether the file is read from a connected project..
        /// </summary>
        internal static string ImportFromConnect_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ImportFromConnect_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import from connection.
        /// </summary>
        internal static string ImportFromConnections_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ImportFromConnections_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input file.
        /// </summary>
        internal static string INPUTFILE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("INPUTFILE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file read into the reference model..
        /// </summary>
        internal static string INPUTFILE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("INPUTFILE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid URL.
        /// </summary>
        internal static string InvalidUrl {
            get {
                return ResourceManager.GetString("InvalidUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whether the file was transformed into the model's coordinate system..
        /// </summary>
        internal static string IsTransformed_DESCRIPTION {
            get {
                return ResourceManager.GetString("IsTransformed_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transformed.
        /// </summary>
        internal static string IsTransformed_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("IsTransformed_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Layers_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Layers_16", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Layers_32 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Layers_32", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The model has neither an area of interest nor a boundary..
        /// </summary>
        internal static string NoAoiOrBoundary {
            get {
                return ResourceManager.GetString("NoAoiOrBoundary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap NonAccessible {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("NonAccessible", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No transformation is available from the coordinate system {0} / {1} of the file..
        /// </summary>
        internal static string NoTransformationAvailable {
            get {
                return ResourceManager.GetString("NoTransformationAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A unique temporary folder could not be made..
        /// </summary>
        internal static string NoUniqueTemp {
            get {
                return ResourceManager.GetString("NoUniqueTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orthophoto paths.
        /// </summary>
        internal static string OrthophotoPathsPropertyCaption {
            get {
                return ResourceManager.GetString("OrthophotoPathsPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The folders searched for orthophotos..
        /// </summary>
        internal static string OrthophotoPathsPropertyDescription {
            get {
                return ResourceManager.GetString("OrthophotoPathsPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap OrthophotoTask_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("OrthophotoTask_16", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cache path.
        /// </summary>
        internal static string OrthophotoTaskCachePathPropertyCaption {
            get {
                return ResourceManager.GetString("OrthophotoTaskCachePathPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The folder the orthophotos are cached in..
        /// </summary>
        internal static string OrthophotoTaskCachePathPropertyDescription {
            get {
                return ResourceManager.GetString("OrthophotoTaskCachePathPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Model id.
        /// </summary>
        internal static string OrthophotoTaskModelGuidPropertyCaption {
            get {
                return ResourceManager.GetString("OrthophotoTaskModelGuidPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The id of the orthophoto model..
        /// </summary>
        internal static string OrthophotoTaskModelGuidPropertyDescription {
            get {
                return ResourceManager.GetString("OrthophotoTaskModelGuidPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target objects.
        /// </summary>
        internal static string OrthophotoTaskTargetFeaturesPropertyCaption {
            get {
                return ResourceManager.GetString("OrthophotoTaskTargetFeaturesPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The objects the orthophoto is draped on..
        /// </summary>
        internal static string OrthophotoTaskTargetFeaturesPropertyDescription {
            get {
                return ResourceManager.GetString("OrthophotoTaskTargetFeaturesPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adds orthophotos to the model..
        /// </summary>
        internal static string OrthophotoTaskTypeDescription {
            get {
                return ResourceManager.GetString("OrthophotoTaskTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orthophoto.
        /// </summary>
        internal static string OrthophotoTaskTypeName {
            get {
                return ResourceManager.GetString("OrthophotoTaskTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh the orthophoto data now?.
        /// </summary>
        internal static string OrthophotoToolRefreshDataMessage {
            get {
                return ResourceManager.GetString("OrthophotoToolRefreshDataMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh data.
        /// </summary>
        internal static string OrthophotoToolRefreshDataTitle {
            get {
                return ResourceManager.GetString("OrthophotoToolRefreshDataTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The path can be reached..
        /// </summary>
        internal static string PathAccessibleTooltipDescription {
            get {
                return ResourceManager.GetString("PathAccessibleTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The path cannot be reached..
        /// </summary>
        internal static string PathNonAccessibleTooltipDescription {
            get {
                return ResourceManager.GetString("PathNonAccessibleTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} - 2D preview.
        /// </summary>
        internal static string Preview2DWindow {
            get {
                return ResourceManager.GetString("Preview2DWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} - 3D preview.
        /// </summary>
        internal static string Preview3DWindow {
            get {
                return ResourceManager.GetString("Preview3DWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Quadri API 2.0 program is not installed.{0}Install it and try again.{1}.
        /// </summary>
        internal static string Quadri20APIMissing {
            get {
                return ResourceManager.GetString("Quadri20APIMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap QuadriDcmPreview_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("QuadriDcmPreview_16", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cache id.
        /// </summary>
        internal static string QuadriDcmPreview_CacheId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreview_CacheId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The id of the preview's cache..
        /// </summary>
        internal static string QuadriDcmPreview_CacheId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreview_CacheId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview query.
        /// </summary>
        internal static string QuadriDcmPreview_PreviewQuery_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreview_PreviewQuery_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The query choosing the objects previewed..
        /// </summary>
        internal static string QuadriDcmPreview_PreviewQuery_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreview_PreviewQuery_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL.
        /// </summary>
        internal static string QuadriDcmPreview_Url_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreview_Url_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The address of the model server..
        /// </summary>
        internal static string QuadriDcmPreview_Url_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreview_Url_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previews a model from the model server..
        /// </summary>
        internal static string QuadriDcmPreviewTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("QuadriDcmPreviewTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Model server preview.
        /// </summary>
        internal static string QuadriDcmPreviewTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("QuadriDcmPreviewTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string Reference_SettingsButton {
            get {
                return ResourceManager.GetString("Reference_SettingsButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap ReferenceModel_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ReferenceModel_16", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File format.
        /// </summary>
        internal static string RefModelAdapterFilterPropertyCaption {
            get {
                return ResourceManager.GetString("RefModelAdapterFilterPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The filter of the format the file is read with..
        /// </summary>
        internal static string RefModelAdapterFilterPropertyDescription {
            get {
                return ResourceManager.GetString("RefModelAdapterFilterPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The options the file is read with..
        /// </summary>
        internal static string RefModelAdapterOptionsDescription {
            get {
                return ResourceManager.GetString("RefModelAdapterOptionsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read options.
        /// </summary>
        internal static string RefModelAdapterOptionsPropertyCaption {
            get {
                return ResourceManager.GetString("RefModelAdapterOptionsPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The name of the reference model..
        /// </summary>
        internal static string RefModelNameDescription {
            get {
                return ResourceManager.GetString("RefModelNameDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Model name.
        /// </summary>
        internal static string RefModelNamePropertyCaption {
            get {
                return ResourceManager.GetString("RefModelNamePropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File path.
        /// </summary>
        internal static string RefModelTaskFilePathPropertyCaption {
            get {
                return ResourceManager.GetString("RefModelTaskFilePathPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file read into the reference model..
        /// </summary>
        internal static string RefModelTaskFilePathPropertyDescription {
            get {
                return ResourceManager.GetString("RefModelTaskFilePathPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adds a file as a reference model..
        /// </summary>
        internal static string RefModelTaskTypeDescription {
            get {
                return ResourceManager.GetString("RefModelTaskTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference model.
        /// </summary>
        internal static string RefModelTaskTypeName {
            get {
                return ResourceManager.GetString("RefModelTaskTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap select_files_32 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("select_files_32", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select connection.
        /// </summary>
        internal static string SelectConnection_PopupHeading {
            get {
                return ResourceManager.GetString("SelectConnection_PopupHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select files.
        /// </summary>
        internal static string SelectFileButtonText {
            get {
                return ResourceManager.GetString("SelectFileButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select files.
        /// </summary>
        internal static string SelectFileButtonToolTip {
            get {
                return ResourceManager.GetString("SelectFileButtonToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose the files read into the reference model..
        /// </summary>
        internal static string SelectFileToolTipDescription {
            get {
                return ResourceManager.GetString("SelectFileToolTipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string SelectFormatSettingsTooltip {
            get {
                return ResourceManager.GetString("SelectFormatSettingsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Settings_32 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Settings_32", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings of the reference model..
        /// </summary>
        internal static string SettingsTooltipDescription {
            get {
                return ResourceManager.GetString("SettingsTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No map selected.
        /// </summary>
        internal static string TmsSettingsMapLabelNoMapSelected {
            get {
                return ResourceManager.GetString("TmsSettingsMapLabelNoMapSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No project selected.
        /// </summary>
        internal static string TmsSettingsProjectLabelNoProjectSelected {
            get {
                return ResourceManager.GetString("TmsSettingsProjectLabelNoProjectSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap TmsTask_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("TmsTask_16", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layers.
        /// </summary>
        internal static string TmsTaskLayersPropertyCaption {
            get {
                return ResourceManager.GetString("TmsTaskLayersPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The TMS layers shown..
        /// </summary>
        internal static string TmsTaskLayersPropertyDescription {
            get {
                return ResourceManager.GetString("TmsTaskLayersPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target objects.
        /// </summary>
        internal static string TmsTaskTargetFeaturesPropertyCaption {
            get {
                return ResourceManager.GetString("TmsTaskTargetFeaturesPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The objects the map is draped on..
        /// </summary>
        internal static string TmsTaskTargetFeaturesPropertyDescription {
            get {
                return ResourceManager.GetString("TmsTaskTargetFeaturesPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drapes a TMS map over the chosen objects..
        /// </summary>
        internal static string TmsTaskTypeDescription {
            get {
                return ResourceManager.GetString("TmsTaskTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMS.
        /// </summary>
        internal static string TmsTaskTypeName {
            get {
                return ResourceManager.GetString("TmsTaskTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMS URL.
        /// </summary>
        internal static string TmsTaskUrlPropertyCaption {
            get {
                return ResourceManager.GetString("TmsTaskUrlPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The address of the TMS server..
        /// </summary>
        internal static string TmsTaskUrlPropertyDescription {
            get {
                return ResourceManager.GetString("TmsTaskUrlPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The transformed model was copied into the reference model..
        /// </summary>
        internal static string TransformedModelCopiedIntoReference {
            get {
                return ResourceManager.GetString("TransformedModelCopiedIntoReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The transformed model could not be copied into the reference model..
        /// </summary>
        internal static string UnableToCopyTransformedModelIntoReference {
            get {
                return ResourceManager.GetString("UnableToCopyTransformedModelIntoReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to get the connection to {0}..
        /// </summary>
        internal static string UnableToGetConnection {
            get {
                return ResourceManager.GetString("UnableToGetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh the map data now?.
        /// </summary>
        internal static string WmsDataSettingsRibbonControl_RefreshDataButton_Message {
            get {
                return ResourceManager.GetString("WmsDataSettingsRibbonControl_RefreshDataButton_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh data.
        /// </summary>
        internal static string WmsDataSettingsRibbonControl_RefreshDataButton_Title {
            get {
                return ResourceManager.GetString("WmsDataSettingsRibbonControl_RefreshDataButton_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load more....
        /// </summary>
        internal static string WmsDataSettingsSelectCrsComboPlaceHolderLoadMoreText {
            get {
                return ResourceManager.GetString("WmsDataSettingsSelectCrsComboPlaceHolderLoadMoreText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select coordinate system.
        /// </summary>
        internal static string WmsDataSettingsSelectCrsComboPlaceHolderText {
            get {
                return ResourceManager.GetString("WmsDataSettingsSelectCrsComboPlaceHolderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading....
        /// </summary>
        internal static string WmsLayerSelectionFormLoading {
            get {
                return ResourceManager.GetString("WmsLayerSelectionFormLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select layers.
        /// </summary>
        internal static string WmsLayerSelectionFormTitle {
            get {
                return ResourceManager.GetString("WmsLayerSelectionFormTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The WMS layer {0} stored in the task does not exist on the server..
        /// </summary>
        internal static string WMSLayerStoredInTaskDoesntExist {
            get {
                return ResourceManager.GetString("WMSLayerStoredInTaskDoesntExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server answered with an error..
        /// </summary>
        internal static string WmsServerExceptionText {
            get {
                return ResourceManager.GetString("WmsServerExceptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server error.
        /// </summary>
        internal static string WmsServerExceptionTitle {
            get {
                return ResourceManager.GetString("WmsServerExceptionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server answered in an unexpected format ({0})..
        /// </summary>
        internal static string WmsServerInvalidFormatText {
            get {
                return ResourceManager.GetString("WmsServerInvalidFormatText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid format.
        /// </summary>
        internal static string WmsServerInvalidFormatTitle {
            get {
                return ResourceManager.GetString("WmsServerInvalidFormatTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server did not answer in time..
        /// </summary>
        internal static string WmsServerTimeOutText {
            get {
                return ResourceManager.GetString("WmsServerTimeOutText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time out.
        /// </summary>
        internal static string WmsServerTimeOutTitle {
            get {
                return ResourceManager.GetString("WmsServerTimeOutTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected error: {0}.
        /// </summary>
        internal static string WmsServerUnexpectedErrorText {
            get {
                return ResourceManager.GetString("WmsServerUnexpectedErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected error.
        /// </summary>
        internal static string WmsServerUnexpectedErrorTitle {
            get {
                return ResourceManager.GetString("WmsServerUnexpectedErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No layers selected.
        /// </summary>
        internal static string WmsSettingsLayersLabelNoLayersSelected {
            get {
                return ResourceManager.GetString("WmsSettingsLayersLabelNoLayersSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layers.
        /// </summary>
        internal static string WmsSettingsLayersLabelSuperTooltipTitle {
            get {
                return ResourceManager.GetString("WmsSettingsLayersLabelSuperTooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap WmsTask_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("WmsTask_16", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate system.
        /// </summary>
        internal static string WmsTaskCrsPropertyCaption {
            get {
                return ResourceManager.GetString("WmsTaskCrsPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The coordinate system the map is asked in..
        /// </summary>
        internal static string WmsTaskCrsPropertyDescription {
            get {
                return ResourceManager.GetString("WmsTaskCrsPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate system.
        /// </summary>
        internal static string WmsTaskCrsSetPropertyCaption {
            get {
                return ResourceManager.GetString("WmsTaskCrsSetPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The coordinate system the map is asked in..
        /// </summary>
        internal static string WmsTaskCrsSetPropertyDescription {
            get {
                return ResourceManager.GetString("WmsTaskCrsSetPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layers.
        /// </summary>
        internal static string WmsTaskLayersPropertyCaption {
            get {
                return ResourceManager.GetString("WmsTaskLayersPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The WMS layers shown..
        /// </summary>
        internal static string WmsTaskLayersPropertyDescription {
            get {
                return ResourceManager.GetString("WmsTaskLayersPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target objects.
        /// </summary>
        internal static string WmsTaskTargetFeaturesPropertyCaption {
            get {
                return ResourceManager.GetString("WmsTaskTargetFeaturesPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The objects the map is draped on..
        /// </summary>
        internal static string WmsTaskTargetFeaturesPropertyDescription {
            get {
                return ResourceManager.GetString("WmsTaskTargetFeaturesPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drapes a WMS map over the chosen objects..
        /// </summary>
        internal static string WmsTaskTypeDescription {
            get {
                return ResourceManager.GetString("WmsTaskTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WMS.
        /// </summary>
        internal static string WmsTaskTypeName {
            get {
                return ResourceManager.GetString("WmsTaskTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WMS URL.
        /// </summary>
        internal static string WmsTaskUrlPropertyCaption {
            get {
                return ResourceManager.GetString("WmsTaskUrlPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The address of the WMS server..
        /// </summary>
        internal static string WmsTaskUrlPropertyDescription {
            get {
                return ResourceManager.GetString("WmsTaskUrlPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No layer selected.
        /// </summary>
        internal static string WmtsSettingNoLayerSelected {
            get {
                return ResourceManager.GetString("WmtsSettingNoLayerSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Style.
        /// </summary>
        internal static string WmtsSettingsLayerStylePropertyCaption {
            get {
                return ResourceManager.GetString("WmtsSettingsLayerStylePropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The style of the WMTS layer..
        /// </summary>
        internal static string WmtsSettingsLayerStylePropertyDescription {
            get {
                return ResourceManager.GetString("WmtsSettingsLayerStylePropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No server selected.
        /// </summary>
        internal static string WmtsSettingsProjectLabelNoProjectSelected {
            get {
                return ResourceManager.GetString("WmtsSettingsProjectLabelNoProjectSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select format.
        /// </summary>
        internal static string WmtsSettingsSelectFormat {
            get {
                return ResourceManager.GetString("WmtsSettingsSelectFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select style.
        /// </summary>
        internal static string WmtsSettingsSelectStyle {
            get {
                return ResourceManager.GetString("WmtsSettingsSelectStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (no name).
        /// </summary>
        internal static string WmtsStyleWithNoName {
            get {
                return ResourceManager.GetString("WmtsStyleWithNoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap WmtsTask_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("WmtsTask_16", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format.
        /// </summary>
        internal static string WmtsTaskFormatPropertyCaption {
            get {
                return ResourceManager.GetString("WmtsTaskFormatPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The picture format of the tiles..
        /// </summary>
        internal static string WmtsTaskFormatPropertyDescription {
            get {
                return ResourceManager.GetString("WmtsTaskFormatPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layer.
        /// </summary>
        internal static string WmtsTaskLayerPropertyCaption {
            get {
                return ResourceManager.GetString("WmtsTaskLayerPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The WMTS layer shown..
        /// </summary>
        internal static string WmtsTaskLayerPropertyDescription {
            get {
                return ResourceManager.GetString("WmtsTaskLayerPropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drapes a WMTS map over the chosen objects..
        /// </summary>
        internal static string WmtsTaskTypeDescription {
            get {
                return ResourceManager.GetString("WmtsTaskTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WMTS.
        /// </summary>
        internal static string WmtsTaskTypeName {
            get {
                return ResourceManager.GetString("WmtsTaskTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WMTS URL.
        /// </summary>
        internal static string WmtsTaskUrlPropertyCaption {
            get {
                return ResourceManager.GetString("WmtsTaskUrlPropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The address of the WMTS server..
        /// </summary>
        internal static string WmtsTaskUrlPropertyDescription {
            get {
                return ResourceManager.GetString("WmtsTaskUrlPropertyDescription", resourceCulture);
            }
        }
    }
}
