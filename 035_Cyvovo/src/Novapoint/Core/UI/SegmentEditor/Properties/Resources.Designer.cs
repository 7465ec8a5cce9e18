namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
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
        ///   Looks up a localized string similar to Select features.
        /// </summary>
        internal static string SelectFeatures {
            get {
                return ResourceManager.GetString("SelectFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        internal static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot set value to column.
        /// </summary>
        internal static string CannotSetValueToColumn {
            get {
                return ResourceManager.GetString("CannotSetValueToColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common.
        /// </summary>
        internal static string Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chainage values.
        /// </summary>
        internal static string ChainageValues {
            get {
                return ResourceManager.GetString("ChainageValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task group.
        /// </summary>
        internal static string TaskGroup {
            get {
                return ResourceManager.GetString("TaskGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To station.
        /// </summary>
        internal static string ToStation {
            get {
                return ResourceManager.GetString("ToStation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From station.
        /// </summary>
        internal static string FromStation {
            get {
                return ResourceManager.GetString("FromStation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature name col.
        /// </summary>
        internal static string FeatureNameCol {
            get {
                return ResourceManager.GetString("FeatureNameCol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature type name col.
        /// </summary>
        internal static string FeatureTypeNameCol {
            get {
                return ResourceManager.GetString("FeatureTypeNameCol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to String is not a number: {0}.
        /// </summary>
        internal static string StringIsNotANumber {
            get {
                return ResourceManager.GetString("StringIsNotANumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to String is not a date time: {0}.
        /// </summary>
        internal static string StringIsNotADateTime {
            get {
                return ResourceManager.GetString("StringIsNotADateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo tooltip.
        /// </summary>
        internal static string UndoTooltip {
            get {
                return ResourceManager.GetString("UndoTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo tool tip title.
        /// </summary>
        internal static string UndoToolTipTitle {
            get {
                return ResourceManager.GetString("UndoToolTipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ref link part readonly.
        /// </summary>
        internal static string RefLinkPartReadonly {
            get {
                return ResourceManager.GetString("RefLinkPartReadonly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference type of measurement.
        /// </summary>
        internal static string DifferenceTypeOfMeasurement {
            get {
                return ResourceManager.GetString("DifferenceTypeOfMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter srl squery.
        /// </summary>
        internal static string EnterSRLSquery {
            get {
                return ResourceManager.GetString("EnterSRLSquery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show link.
        /// </summary>
        internal static string ShowLink {
            get {
                return ResourceManager.GetString("ShowLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show divider between link seq.
        /// </summary>
        internal static string ShowDividerBetweenLinkSeq {
            get {
                return ResourceManager.GetString("ShowDividerBetweenLinkSeq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show object state icon.
        /// </summary>
        internal static string ShowObjectStateIcon {
            get {
                return ResourceManager.GetString("ShowObjectStateIcon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show feature la.
        /// </summary>
        internal static string ShowFeatureLA {
            get {
                return ResourceManager.GetString("ShowFeatureLA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide historical feature.
        /// </summary>
        internal static string HideHistoricalFeature {
            get {
                return ResourceManager.GetString("HideHistoricalFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show position as meter.
        /// </summary>
        internal static string ShowPositionAsMeter {
            get {
                return ResourceManager.GetString("ShowPositionAsMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rows.
        /// </summary>
        internal static string Rows {
            get {
                return ResourceManager.GetString("Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit feature tool modus.
        /// </summary>
        internal static string EditFeatureToolModus {
            get {
                return ResourceManager.GetString("EditFeatureToolModus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap locked {
            get {
                object obj = ResourceManager.GetObject("locked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Child link seq table edit.
        /// </summary>
        internal static string ChildLinkSeqTable_Edit {
            get {
                return ResourceManager.GetString("ChildLinkSeqTable_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Segment editor objects edit.
        /// </summary>
        internal static string SegmentEditorObjects_Edit {
            get {
                return ResourceManager.GetString("SegmentEditorObjects_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Segment editor network edit.
        /// </summary>
        internal static string SegmentEditorNetwork_Edit {
            get {
                return ResourceManager.GetString("SegmentEditorNetwork_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Child link seq table view.
        /// </summary>
        internal static string ChildLinkSeqTable_View {
            get {
                return ResourceManager.GetString("ChildLinkSeqTable_View", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link sequence table view.
        /// </summary>
        internal static string LinkSequenceTable_View {
            get {
                return ResourceManager.GetString("LinkSequenceTable_View", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create new setting.
        /// </summary>
        internal static string CreateNewSetting {
            get {
                return ResourceManager.GetString("CreateNewSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage setting.
        /// </summary>
        internal static string ManageSetting {
            get {
                return ResourceManager.GetString("ManageSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create route tool modus.
        /// </summary>
        internal static string CreateRouteToolModus {
            get {
                return ResourceManager.GetString("CreateRouteToolModus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap unlocked {
            get {
                object obj = ResourceManager.GetObject("unlocked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove selection ask.
        /// </summary>
        internal static string RemoveSelectionAsk {
            get {
                return ResourceManager.GetString("RemoveSelectionAsk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Topologgy nunbering need route.
        /// </summary>
        internal static string TopologgyNunberingNeedRoute {
            get {
                return ResourceManager.GetString("TopologgyNunberingNeedRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Need object tool.
        /// </summary>
        internal static string NeedObjectTool {
            get {
                return ResourceManager.GetString("NeedObjectTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route def empty.
        /// </summary>
        internal static string RouteDefEmpty {
            get {
                return ResourceManager.GetString("RouteDefEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to parse: {0}.
        /// </summary>
        internal static string UnableToParse {
            get {
                return ResourceManager.GetString("UnableToParse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point on not selected link seq.
        /// </summary>
        internal static string PointOnNotSelectedLinkSeq {
            get {
                return ResourceManager.GetString("PointOnNotSelectedLinkSeq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BackArrow {
            get {
                object obj = ResourceManager.GetObject("BackArrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Route_16 {
            get {
                object obj = ResourceManager.GetObject("Route_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddLink_16 {
            get {
                object obj = ResourceManager.GetObject("AddLink_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ChainageNumber {
            get {
                object obj = ResourceManager.GetObject("ChainageNumber", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Settings_16 {
            get {
                object obj = ResourceManager.GetObject("Settings_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ForwardArrow {
            get {
                object obj = ResourceManager.GetObject("ForwardArrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SwapView_16 {
            get {
                object obj = ResourceManager.GetObject("SwapView_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NewFeature_16 {
            get {
                object obj = ResourceManager.GetObject("NewFeature_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VersionNew_16 {
            get {
                object obj = ResourceManager.GetObject("VersionNew_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VersionEdit_16 {
            get {
                object obj = ResourceManager.GetObject("VersionEdit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NetworkEditSmall_16 {
            get {
                object obj = ResourceManager.GetObject("NetworkEditSmall_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NetworkPutHistorically_16 {
            get {
                object obj = ResourceManager.GetObject("NetworkPutHistorically_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AutoNumber_16 {
            get {
                object obj = ResourceManager.GetObject("AutoNumber_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Apply_16 {
            get {
                object obj = ResourceManager.GetObject("Apply_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numbering delstrekning.
        /// </summary>
        internal static string NumberingDelstrekning {
            get {
                return ResourceManager.GetString("NumberingDelstrekning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numbering sekvens.
        /// </summary>
        internal static string NumberingSekvens {
            get {
                return ResourceManager.GetString("NumberingSekvens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot modify read only object.
        /// </summary>
        internal static string CannotModifyReadOnlyObject {
            get {
                return ResourceManager.GetString("CannotModifyReadOnlyObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From selected feature type.
        /// </summary>
        internal static string FromSelectedFeatureType {
            get {
                return ResourceManager.GetString("FromSelectedFeatureType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From segment feature type.
        /// </summary>
        internal static string FromSegmentFeatureType {
            get {
                return ResourceManager.GetString("FromSegmentFeatureType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property sets.
        /// </summary>
        internal static string PropertySets {
            get {
                return ResourceManager.GetString("PropertySets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        internal static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property set feature type.
        /// </summary>
        internal static string PropertySetFeatureType {
            get {
                return ResourceManager.GetString("PropertySetFeatureType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap documentmap_16x16 {
            get {
                object obj = ResourceManager.GetObject("documentmap_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid station number.
        /// </summary>
        internal static string InvalidStationNumber {
            get {
                return ResourceManager.GetString("InvalidStationNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link seq name.
        /// </summary>
        internal static string LinkSeqName {
            get {
                return ResourceManager.GetString("LinkSeqName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link lane header.
        /// </summary>
        internal static string Link_Lane_Header {
            get {
                return ResourceManager.GetString("Link_Lane_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Side pos.
        /// </summary>
        internal static string SidePos {
            get {
                return ResourceManager.GetString("SidePos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attr from pset.
        /// </summary>
        internal static string AttrFromPset {
            get {
                return ResourceManager.GetString("AttrFromPset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smaller than min val: {0}, {1}.
        /// </summary>
        internal static string SmallerThanMinVal {
            get {
                return ResourceManager.GetString("SmallerThanMinVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Greater than max val: {0}, {1}.
        /// </summary>
        internal static string GreaterThanMaxVal {
            get {
                return ResourceManager.GetString("GreaterThanMaxVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not an enum value: {0}.
        /// </summary>
        internal static string NotAnEnumValue {
            get {
                return ResourceManager.GetString("NotAnEnumValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elements.
        /// </summary>
        internal static string Elements {
            get {
                return ResourceManager.GetString("Elements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid template name.
        /// </summary>
        internal static string InvalidTemplateName {
            get {
                return ResourceManager.GetString("InvalidTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete template ask.
        /// </summary>
        internal static string DeleteTemplateAsk {
            get {
                return ResourceManager.GetString("DeleteTemplateAsk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Def template name.
        /// </summary>
        internal static string DefTemplateName {
            get {
                return ResourceManager.GetString("DefTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap close_16x16 {
            get {
                object obj = ResourceManager.GetObject("close_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap deletegroupfooter_16x16 {
            get {
                object obj = ResourceManager.GetObject("deletegroupfooter_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap addgroupfooter_16x16 {
            get {
                object obj = ResourceManager.GetObject("addgroupfooter_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap namemanager_16x16 {
            get {
                object obj = ResourceManager.GetObject("namemanager_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property editor view.
        /// </summary>
        internal static string PropertyEditorView {
            get {
                return ResourceManager.GetString("PropertyEditorView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View content for.
        /// </summary>
        internal static string ViewContentFor {
            get {
                return ResourceManager.GetString("ViewContentFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items.
        /// </summary>
        internal static string Items {
            get {
                return ResourceManager.GetString("Items", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In.
        /// </summary>
        internal static string In {
            get {
                return ResourceManager.GetString("In", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All items.
        /// </summary>
        internal static string AllItems {
            get {
                return ResourceManager.GetString("AllItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap template_16x16 {
            get {
                object obj = ResourceManager.GetObject("template_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap template_32x32 {
            get {
                object obj = ResourceManager.GetObject("template_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot modify predefined template.
        /// </summary>
        internal static string CannotModifyPredefinedTemplate {
            get {
                return ResourceManager.GetString("CannotModifyPredefinedTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create property set feature.
        /// </summary>
        internal static string CannotCreatePropertySetFeature {
            get {
                return ResourceManager.GetString("CannotCreatePropertySetFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select attr col.
        /// </summary>
        internal static string SelectAttrCol {
            get {
                return ResourceManager.GetString("SelectAttrCol", resourceCulture);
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
        ///   Looks up a localized string similar to Select int attr col.
        /// </summary>
        internal static string SelectIntAttrCol {
            get {
                return ResourceManager.GetString("SelectIntAttrCol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mergecenter_16x16 {
            get {
                object obj = ResourceManager.GetObject("mergecenter_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mergecenter_32x32 {
            get {
                object obj = ResourceManager.GetObject("mergecenter_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap GroupFeatures {
            get {
                object obj = ResourceManager.GetObject("GroupFeatures", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap inserttreeview {
            get {
                object obj = ResourceManager.GetObject("inserttreeview", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap savepagesetup_16x16 {
            get {
                object obj = ResourceManager.GetObject("savepagesetup_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap savepagesetup_32x32 {
            get {
                object obj = ResourceManager.GetObject("savepagesetup_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap namemanager_32x32 {
            get {
                object obj = ResourceManager.GetObject("namemanager_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap filter_16x16 {
            get {
                object obj = ResourceManager.GetObject("filter_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap filter_32x32 {
            get {
                object obj = ResourceManager.GetObject("filter_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap clearfilter_16x16 {
            get {
                object obj = ResourceManager.GetObject("clearfilter_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap clearfilter_32x32 {
            get {
                object obj = ResourceManager.GetObject("clearfilter_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap insertrows_16x16 {
            get {
                object obj = ResourceManager.GetObject("insertrows_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap insertrows_32x32 {
            get {
                object obj = ResourceManager.GetObject("insertrows_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap selectall2_16x16 {
            get {
                object obj = ResourceManager.GetObject("selectall2_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap selectall2_32x32 {
            get {
                object obj = ResourceManager.GetObject("selectall2_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap deletetablerows_16x16 {
            get {
                object obj = ResourceManager.GetObject("deletetablerows_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap deletetablerows_32x32 {
            get {
                object obj = ResourceManager.GetObject("deletetablerows_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap pictureshapefillcolor_16x16 {
            get {
                object obj = ResourceManager.GetObject("pictureshapefillcolor_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap pictureshapefillcolor_32x32 {
            get {
                object obj = ResourceManager.GetObject("pictureshapefillcolor_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap splitappointment_16x16 {
            get {
                object obj = ResourceManager.GetObject("splitappointment_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap splitappointment_32x32 {
            get {
                object obj = ResourceManager.GetObject("splitappointment_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap pastespecial_16x16 {
            get {
                object obj = ResourceManager.GetObject("pastespecial_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap pastespecial_32x32 {
            get {
                object obj = ResourceManager.GetObject("pastespecial_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap copy_16x16 {
            get {
                object obj = ResourceManager.GetObject("copy_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap copy_32x32 {
            get {
                object obj = ResourceManager.GetObject("copy_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task name.
        /// </summary>
        internal static string TaskName {
            get {
                return ResourceManager.GetString("TaskName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drag to copy.
        /// </summary>
        internal static string DragToCopy {
            get {
                return ResourceManager.GetString("DragToCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature type available.
        /// </summary>
        internal static string FeatureTypeAvailable {
            get {
                return ResourceManager.GetString("FeatureTypeAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select feature type error.
        /// </summary>
        internal static string SelectFeatureTypeError {
            get {
                return ResourceManager.GetString("SelectFeatureTypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Need correct version link to edit.
        /// </summary>
        internal static string NeedCorrectVersionLinkToEdit {
            get {
                return ResourceManager.GetString("NeedCorrectVersionLinkToEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Need correct version to edit.
        /// </summary>
        internal static string NeedCorrectVersionToEdit {
            get {
                return ResourceManager.GetString("NeedCorrectVersionToEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Append ref link select ref link.
        /// </summary>
        internal static string AppendRefLinkSelectRefLink {
            get {
                return ResourceManager.GetString("AppendRefLinkSelectRefLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Append ref link select ref link added.
        /// </summary>
        internal static string AppendRefLinkSelectRefLinkAdded {
            get {
                return ResourceManager.GetString("AppendRefLinkSelectRefLinkAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create feature tool tip.
        /// </summary>
        internal static string CreateFeatureToolTip {
            get {
                return ResourceManager.GetString("CreateFeatureToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link from header.
        /// </summary>
        internal static string Link_From_Header {
            get {
                return ResourceManager.GetString("Link_From_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link to header.
        /// </summary>
        internal static string Link_To_Header {
            get {
                return ResourceManager.GetString("Link_To_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overlap ref link part: {0}, {1}.
        /// </summary>
        internal static string OverlapRefLinkPart {
            get {
                return ResourceManager.GetString("OverlapRefLinkPart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add feature type.
        /// </summary>
        internal static string AddFeatureType {
            get {
                return ResourceManager.GetString("AddFeatureType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove feature type.
        /// </summary>
        internal static string RemoveFeatureType {
            get {
                return ResourceManager.GetString("RemoveFeatureType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add attribute type.
        /// </summary>
        internal static string AddAttributeType {
            get {
                return ResourceManager.GetString("AddAttributeType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove attribute type.
        /// </summary>
        internal static string RemoveAttributeType {
            get {
                return ResourceManager.GetString("RemoveAttributeType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move up.
        /// </summary>
        internal static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move down.
        /// </summary>
        internal static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting col without name.
        /// </summary>
        internal static string SettingColWithoutName {
            get {
                return ResourceManager.GetString("SettingColWithoutName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting col.
        /// </summary>
        internal static string SettingCol {
            get {
                return ResourceManager.GetString("SettingCol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link setting.
        /// </summary>
        internal static string LinkSetting {
            get {
                return ResourceManager.GetString("LinkSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        internal static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link measure method header.
        /// </summary>
        internal static string Link_MeasureMethod_Header {
            get {
                return ResourceManager.GetString("Link_MeasureMethod_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link measure date header.
        /// </summary>
        internal static string Link_MeasureDate_Header {
            get {
                return ResourceManager.GetString("Link_MeasureDate_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start date.
        /// </summary>
        internal static string StartDate {
            get {
                return ResourceManager.GetString("StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End date.
        /// </summary>
        internal static string EndDate {
            get {
                return ResourceManager.GetString("EndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attribute of f type.
        /// </summary>
        internal static string AttributeOfFType {
            get {
                return ResourceManager.GetString("AttributeOfFType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknow error.
        /// </summary>
        internal static string UnknowError {
            get {
                return ResourceManager.GetString("UnknowError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save empty setting error.
        /// </summary>
        internal static string SaveEmptySettingError {
            get {
                return ResourceManager.GetString("SaveEmptySettingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature type is read only: {0}.
        /// </summary>
        internal static string FeatureTypeIsReadOnly {
            get {
                return ResourceManager.GetString("FeatureTypeIsReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mother feature is read only.
        /// </summary>
        internal static string MotherFeatureIsReadOnly {
            get {
                return ResourceManager.GetString("MotherFeatureIsReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter valid start number.
        /// </summary>
        internal static string EnterValidStartNumber {
            get {
                return ResourceManager.GetString("EnterValidStartNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select only one col.
        /// </summary>
        internal static string SelectOnlyOneCol {
            get {
                return ResourceManager.GetString("SelectOnlyOneCol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order number need more rows.
        /// </summary>
        internal static string OrderNumberNeedMoreRows {
            get {
                return ResourceManager.GetString("OrderNumberNeedMoreRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching attribute.
        /// </summary>
        internal static string SearchingAttribute {
            get {
                return ResourceManager.GetString("SearchingAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attribute type available.
        /// </summary>
        internal static string AttributeTypeAvailable {
            get {
                return ResourceManager.GetString("AttributeTypeAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Add32 {
            get {
                object obj = ResourceManager.GetObject("Add32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Remove32 {
            get {
                object obj = ResourceManager.GetObject("Remove32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Down32 {
            get {
                object obj = ResourceManager.GetObject("Down32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Up32 {
            get {
                object obj = ResourceManager.GetObject("Up32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close16 {
            get {
                object obj = ResourceManager.GetObject("Close16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OK16 {
            get {
                object obj = ResourceManager.GetObject("OK16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global template text.
        /// </summary>
        internal static string GlobalTemplateText {
            get {
                return ResourceManager.GetString("GlobalTemplateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap turn_direction_16 {
            get {
                object obj = ResourceManager.GetObject("turn_direction_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link group header.
        /// </summary>
        internal static string Link_Group_Header {
            get {
                return ResourceManager.GetString("Link_Group_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link sequence header.
        /// </summary>
        internal static string LinkSequence_Header {
            get {
                return ResourceManager.GetString("LinkSequence_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link header.
        /// </summary>
        internal static string Link_Header {
            get {
                return ResourceManager.GetString("Link_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link l header.
        /// </summary>
        internal static string Link_L_Header {
            get {
                return ResourceManager.GetString("Link_L_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Need in show link mode.
        /// </summary>
        internal static string NeedInShowLinkMode {
            get {
                return ResourceManager.GetString("NeedInShowLinkMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot delete current template.
        /// </summary>
        internal static string CannotDeleteCurrentTemplate {
            get {
                return ResourceManager.GetString("CannotDeleteCurrentTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting name invalid.
        /// </summary>
        internal static string SettingNameInvalid {
            get {
                return ResourceManager.GetString("SettingNameInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting name exists.
        /// </summary>
        internal static string SettingNameExists {
            get {
                return ResourceManager.GetString("SettingNameExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No ref link part.
        /// </summary>
        internal static string NoRefLinkPart {
            get {
                return ResourceManager.GetString("NoRefLinkPart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot find sporsegment2 split.
        /// </summary>
        internal static string CannotFindSporsegment2Split {
            get {
                return ResourceManager.GetString("CannotFindSporsegment2Split", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sporsegment is readonly.
        /// </summary>
        internal static string SporsegmentIsReadonly {
            get {
                return ResourceManager.GetString("SporsegmentIsReadonly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero length ref link part: {0}, {1}.
        /// </summary>
        internal static string ZeroLengthRefLinkPart {
            get {
                return ResourceManager.GetString("ZeroLengthRefLinkPart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of selected object exceed maxinum allowed.
        /// </summary>
        internal static string NumberOfSelectedObjectExceedMaxinumAllowed {
            get {
                return ResourceManager.GetString("NumberOfSelectedObjectExceedMaxinumAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add attribute type group.
        /// </summary>
        internal static string AddAttributeTypeGroup {
            get {
                return ResourceManager.GetString("AddAttributeTypeGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove attribute type group.
        /// </summary>
        internal static string RemoveAttributeTypeGroup {
            get {
                return ResourceManager.GetString("RemoveAttributeTypeGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attribute type group col.
        /// </summary>
        internal static string AttributeTypeGroupCol {
            get {
                return ResourceManager.GetString("AttributeTypeGroupCol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attribute type group total col.
        /// </summary>
        internal static string AttributeTypeGroup_TotalCol {
            get {
                return ResourceManager.GetString("AttributeTypeGroup_TotalCol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group missing attribute: {0}.
        /// </summary>
        internal static string GroupMissingAttribute {
            get {
                return ResourceManager.GetString("GroupMissingAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P set extent: {0}, {1}.
        /// </summary>
        internal static string PSet_Extent {
            get {
                return ResourceManager.GetString("PSet_Extent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From chainage smaller than to.
        /// </summary>
        internal static string FromChainageSmallerThanTo {
            get {
                return ResourceManager.GetString("FromChainageSmallerThanTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No feture are updated.
        /// </summary>
        internal static string NoFetureAreUpdated {
            get {
                return ResourceManager.GetString("NoFetureAreUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Num feature are updated.
        /// </summary>
        internal static string NumFeatureAreUpdated {
            get {
                return ResourceManager.GetString("NumFeatureAreUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attr type not supported.
        /// </summary>
        internal static string AttrTypeNotSupported {
            get {
                return ResourceManager.GetString("AttrTypeNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement method enum missing short value.
        /// </summary>
        internal static string MeasurementMethodEnumMissingShortValue {
            get {
                return ResourceManager.GetString("MeasurementMethodEnumMissingShortValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lane values is not valid: {0}.
        /// </summary>
        internal static string LaneValuesIsNotValid {
            get {
                return ResourceManager.GetString("LaneValuesIsNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lane code duplicate.
        /// </summary>
        internal static string LaneCodeDuplicate {
            get {
                return ResourceManager.GetString("LaneCodeDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slrs title.
        /// </summary>
        internal static string SLRSTitle {
            get {
                return ResourceManager.GetString("SLRSTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slrs aligment.
        /// </summary>
        internal static string SLRSAligment {
            get {
                return ResourceManager.GetString("SLRSAligment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot paste to readonly feature.
        /// </summary>
        internal static string CannotPasteToReadonlyFeature {
            get {
                return ResourceManager.GetString("CannotPasteToReadonlyFeature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste loc same net element.
        /// </summary>
        internal static string PasteLocSameNetElement {
            get {
                return ResourceManager.GetString("PasteLocSameNetElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature overlap extent: {0}, {1}, {2}, {3}.
        /// </summary>
        internal static string FeatureOverlapExtent {
            get {
                return ResourceManager.GetString("FeatureOverlapExtent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Minu_16 {
            get {
                object obj = ResourceManager.GetObject("Minu_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Add_16 {
            get {
                object obj = ResourceManager.GetObject("Add_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter split station number label.
        /// </summary>
        internal static string EnterSplitStationNumberLabel {
            get {
                return ResourceManager.GetString("EnterSplitStationNumberLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter split station number des label.
        /// </summary>
        internal static string EnterSplitStationNumberDesLabel {
            get {
                return ResourceManager.GetString("EnterSplitStationNumberDesLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter split station value form name.
        /// </summary>
        internal static string EnterSplitStationValueForm_Name {
            get {
                return ResourceManager.GetString("EnterSplitStationValueForm_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Station number on: {0}.
        /// </summary>
        internal static string StationNumberOn {
            get {
                return ResourceManager.GetString("StationNumberOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick point on ref link.
        /// </summary>
        internal static string PickPointOnRefLink {
            get {
                return ResourceManager.GetString("PickPointOnRefLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick chainage value.
        /// </summary>
        internal static string PickChainageValue {
            get {
                return ResourceManager.GetString("PickChainageValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Segment editor window title.
        /// </summary>
        internal static string SegmentEditorWindowTitle {
            get {
                return ResourceManager.GetString("SegmentEditorWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property tool text.
        /// </summary>
        internal static string PropertyToolText {
            get {
                return ResourceManager.GetString("PropertyToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property tool tooltip desc.
        /// </summary>
        internal static string PropertyToolTooltipDesc {
            get {
                return ResourceManager.GetString("PropertyToolTooltipDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selections of recently modified tasks.
        /// </summary>
        internal static string RecentlyModifiedTasks {
            get {
                return ResourceManager.GetString("RecentlyModifiedTasks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add properties.
        /// </summary>
        internal static string AddPropertyToolText {
            get {
                return ResourceManager.GetString("AddPropertyToolText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adds property set features to the selected features and edits them in the property editor.
        /// </summary>
        internal static string AddPropertyToolTooltipDesc {
            get {
                return ResourceManager.GetString("AddPropertyToolTooltipDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last modified features.
        /// </summary>
        internal static string LastModifiedFeatures {
            get {
                return ResourceManager.GetString("LastModifiedFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The features the tool changed last.
        /// </summary>
        internal static string LastModifiedFeaturesDesc {
            get {
                return ResourceManager.GetString("LastModifiedFeaturesDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SegmentEditor_32 {
            get {
                object obj = ResourceManager.GetObject("SegmentEditor_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon topologynumbering1 {
            get {
                object obj = ResourceManager.GetObject("topologynumbering1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No numbering tool.
        /// </summary>
        internal static string NoNumberingTool {
            get {
                return ResourceManager.GetString("NoNumberingTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No numbering route.
        /// </summary>
        internal static string NoNumberingRoute {
            get {
                return ResourceManager.GetString("NoNumberingRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sub section ordering.
        /// </summary>
        internal static string SubSectionOrdering {
            get {
                return ResourceManager.GetString("SubSectionOrdering", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sequence ordering.
        /// </summary>
        internal static string SequenceOrdering {
            get {
                return ResourceManager.GetString("SequenceOrdering", resourceCulture);
            }
        }
    }
}
