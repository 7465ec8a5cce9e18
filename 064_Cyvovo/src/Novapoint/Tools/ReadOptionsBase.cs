using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cyvovo.Novapoint.Tools
{
    public class ReadOptionsBase : ImExNovapoint.ImExNovapointFormatAdapterOptionsBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public enum AttributeOrigns
        {
            UserDefined = 0, FormatDefined = 1, Undefined = 2,
            // The names the format readers and the task serializer use for the same origins.
            AttrFromUsers = UserDefined, Interface = UserDefined, ReadSettings = UserDefined, FromQualityAttributes = UserDefined,
            FromResource = FormatDefined, FromUserOptions = FormatDefined
        }

        public ReadOptionsBase()
        {
            Reset();
        }

        /// <summary>
        /// This does not call Reset, so the flat fields keep their defaults until
        /// UpdateSettingsFromSubOptions runs.
        /// </summary>
        public ReadOptionsBase(ReadOptionsBase other)
        {
            Assign(other);
        }
        public override void Dispose()
        {
        }
        /// <summary>
        /// The sub-options are copied into this instance's existing objects rather than shared, but
        /// the flat m_ fields are not updated. Call UpdateSettingsFromSubOptions afterwards if they
        /// must match. A null other throws.
        /// </summary>
        public void Assign(ReadOptionsBase other)
        {
            m_LifeCycleStateOption.Assign(other.m_LifeCycleStateOption);
            m_UndefinedElevationOption.Assign(other.m_UndefinedElevationOption);
            m_FormatDependentOption.Assign(other.m_FormatDependentOption);
            m_ReImportOption.Assign(other.m_ReImportOption);
            SerializedAdapterSpecificOptions = other.SerializedAdapterSpecificOptions;
        }

        /// <summary>
        /// The sub-options must be reset before UpdateSettingsFromSubOptions, which copies their
        /// values into the flat fields.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            m_LifeCycleStateOption.Reset();
            m_UndefinedElevationOption.Reset();
            m_FormatDependentOption.Reset();
            m_ReImportOption.Reset();
            UpdateSettingsFromSubOptions();
            m_AlignmentInfoList = null;
            UseReImportOptions = true;
        }


        #region VirtualMethod

        public virtual void GetLastReaderSettings() { }

        #endregion

        /// <summary>
        /// The format name is not used here. Every format reads the shared flag, while
        /// SetShowMergeWindowSetting writes a flag for each format.
        /// </summary>
        public bool GetShowMergeWindowSetting(string supportedFormatName)
        {
            return Properties.Settings.Default.ReaderSettings_ShowMergeDialogAtFinish;
        }

        /// <summary>
        /// A format name not listed here is ignored. "Corridor" maps to the DMI keys and
        /// "QuadriModel" to the QUADRI keys.
        /// </summary>
        public void SetShowMergeWindowSetting(bool value, string supportedFormatName)
        {
            switch (supportedFormatName)
            {
                case "Corridor":
                    Properties.Settings.Default.ReaderSettings_DMI_ShowMergeDialogAtFinish = value;
                    break;
                case "DWG":
                    Properties.Settings.Default.ReaderSettings_DWG_ShowMergeDialogAtFinish = value;
                    break;
                case "QuadriModel":
                    Properties.Settings.Default.ReaderSettings_QUADRI_ShowMergeDialogAtFinish = value;
                    break;
                case "LandXML":
                    Properties.Settings.Default.ReaderSettings_LANDXML_ShowMergeDialogAtFinish = value;
                    break;
                case "VIPS":
                    Properties.Settings.Default.ReaderSettings_VIPS_ShowMergeDialogAtFinish = value;
                    break;
                case "SOSI":
                    Properties.Settings.Default.ReaderSettings_SOSI_ShowMergeDialogAtFinish = value;
                    break;
                case "DGN":
                    Properties.Settings.Default.ReaderSettings_DGN_ShowMergeDialogAtFinish = value;
                    break;
                case "IFC":
                    Properties.Settings.Default.ReaderSettings_IFC_ShowMergeDialogAtFinish = value;
                    break;
                case "GML":
                    Properties.Settings.Default.ReaderSettings_GML_ShowMergeDialogAtFinish = value;
                    break;
                case "DANDAS":
                    Properties.Settings.Default.ReaderSettings_DANDAS_ShowMergeDialogAtFinish = value;
                    break;
            }
        }

        public void GetLastReaderSettings(string format)
        {
            // The start date is logged before Reset and before loading, so it shows the value held
            // before this call.
            m_Log.InfoFormat("Reading settings for " + format + " format. Start date = " + m_StartDate.ToString());
            // Reset runs first. A format with no case here returns from the default branch with
            // defaults in place, and "GeoPackage" changes only Preview, the dates and the
            // elevations.
            Reset();

            m_Preview = Properties.Settings.Default.ReaderSettings_Preview;
            DateTime formatStartDate;
            DateTime formatEndDate;
            string formatUndefinedElevation;

            switch (format)
            {
                case "DWG":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_DWG_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_DWG_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_DWG_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_DWG_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_DWG_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_DWG_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_DWG_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_DWG_HasDepthOnly;

                        // An unreadable or empty stored origin falls back to Undefined instead of
                        // throwing. Matching is case-insensitive.
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DWG_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_DWG_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_DWG_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_DWG_HorizontalMeasureMethod;
                        // A nullable value is stored as a value plus a "_Defined" flag. When the
                        // flag is false, the stored number is ignored and the value is null.
                        if (Properties.Settings.Default.ReaderSettings_DWG_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_DWG_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_DWG_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_DWG_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_DWG_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DWG_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_DWG_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;
                        if (Properties.Settings.Default.ReaderSettings_DWG_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_DWG_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_DWG_ShowMergeDialogAtFinish;
                        // If the stored re-import method cannot be parsed, UpdatePartial is used.
                        // The parse ignores case.
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DWG_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        // If the stored merge method cannot be parsed, Merge is used.
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DWG_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                case "SOSI":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_SOSI_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_SOSI_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_SOSI_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_SOSI_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_SOSI_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_SOSI_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_SOSI_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_SOSI_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_SOSI_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_SOSI_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_SOSI_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_SOSI_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_SOSI_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_SOSI_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_SOSI_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_SOSI_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_SOSI_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_SOSI_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_SOSI_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_SOSI_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_SOSI_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_SOSI_ShowMergeDialogAtFinish;
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_SOSI_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_SOSI_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                // QuadriG1, DSFL, DelimitedText, KOF, GSD, the Esri formats, RUT and Laser Data do
                // not load re-import settings, so m_ReImportOption keeps its reset values for
                // these formats.
                case "QuadriG1":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_QuadriG1_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_QuadriG1_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_QuadriG1_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_QuadriG1_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_QuadriG1_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_QuadriG1_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_QuadriG1_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_QuadriG1_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_QuadriG1_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_QuadriG1_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_QuadriG1_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_QuadriG1_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_QuadriG1_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_QuadriG1_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_QuadriG1_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_QuadriG1_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_QuadriG1_Tolerance;
                        else
                            m_Tolerance = null;
                        break;
                    }
                case "DSFL":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_DSFL_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_DSFL_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_DSFL_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_DSFL_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_DSFL_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_DSFL_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_DSFL_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_DSFL_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DSFL_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_DSFL_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_DSFL_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_DSFL_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DSFL_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_DSFL_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_DSFL_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_DSFL_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_DSFL_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DSFL_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_DSFL_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_DSFL_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_DSFL_Tolerance;
                        else
                            m_Tolerance = null;
                        break;
                    }
                case "DelimitedText":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_DelimitedText_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_DelimitedText_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_DelimitedText_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_DelimitedText_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_DelimitedText_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_DelimitedText_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_DelimitedText_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_DelimitedText_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DelimitedText_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_DelimitedText_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_DelimitedText_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_DelimitedText_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DelimitedText_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_DelimitedText_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_DelimitedText_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_DelimitedText_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_DelimitedText_Tolerance;
                        else
                            m_Tolerance = null;
                        break;
                    }
                case "KOF":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_KOF_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_KOF_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_KOF_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_KOF_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_KOF_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_KOF_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_KOF_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_KOF_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_KOF_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_KOF_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_KOF_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_KOF_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_KOF_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_KOF_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_KOF_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_KOF_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_KOF_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_KOF_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_KOF_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_KOF_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_KOF_Tolerance;
                        else
                            m_Tolerance = null;
                        break;
                    }
                case "GSD":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_GSD_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_GSD_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_GSD_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_GSD_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_GSD_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_GSD_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_GSD_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_GSD_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_GSD_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_GSD_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_GSD_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_GSD_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_GSD_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_GSD_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_GSD_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_GSD_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_GSD_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_GSD_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_GSD_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_GSD_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_GSD_Tolerance;
                        else
                            m_Tolerance = null;
                        break;
                    }
                case "ESRI ASCII GRID":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Tolerance;
                        else
                            m_Tolerance = null;
                        break;
                    }
                case "Esri Shape":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_EsriShape_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_EsriShape_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_EsriShape_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_EsriShape_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_EsriShape_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_EsriShape_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_EsriShape_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_EsriShape_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_EsriShape_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_EsriShape_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_EsriShape_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_EsriShape_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_EsriShape_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_EsriShape_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_EsriShape_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_EsriShape_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_EsriShape_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_EsriShape_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_EsriShape_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_EsriShape_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_EsriShape_Tolerance;
                        else
                            m_Tolerance = null;
                        break;
                    }
                case "LandXML":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_LandXML_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_LandXML_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_LandXML_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_LandXML_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_LandXML_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_LandXML_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_LandXML_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_LandXML_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_LandXML_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_LandXML_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_LandXML_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_LandXML_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_LandXML_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_LandXML_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_LandXML_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_LandXML_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_LandXML_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_LandXML_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_LandXML_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_LandXML_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_LandXML_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_LANDXML_ShowMergeDialogAtFinish;
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_LANDXML_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_LANDXML_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                case "RUT":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_RUT_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_RUT_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_RUT_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_RUT_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_RUT_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_RUT_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_RUT_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_RUT_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_RUT_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_RUT_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_RUT_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_RUT_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_RUT_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_RUT_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_RUT_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_RUT_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_RUT_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_RUT_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_RUT_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_RUT_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_RUT_Tolerance;
                        else
                            m_Tolerance = null;
                        break;
                    }
                // "GeoPackage" reads its dates and elevations from the LaserData settings. Because
                // of the Reset above, its other fields keep their defaults.
                case "GeoPackage":
                    {
                        formatStartDate = Properties.Settings.Default.ReaderSettings_LaserData_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_LaserData_EndDate;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_LaserData_UndefinedElevation;
                        break;
                    }
                case "Laser Data":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_LaserData_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_LaserData_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_LaserData_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_LaserData_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_LaserData_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_LaserData_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_LaserData_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_LaserData_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_LaserData_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_LaserData_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_LaserData_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_LaserData_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_LaserData_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_LaserData_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_LaserData_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_LaserData_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_LaserData_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_LaserData_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_LaserData_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_LaserData_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_LaserData_Tolerance;
                        else
                            m_Tolerance = null;
                        break;
                    }
                case "QuadriModel":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_QuadriModel_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_QuadriModel_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_QuadriModel_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_QuadriModel_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_QuadriModel_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_QuadriModel_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_QuadriModel_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_QuadriModel_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_QuadriModel_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_QuadriModel_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_QuadriModel_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_QuadriModel_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_QuadriModel_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_QuadriModel_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_QuadriModel_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_QuadriModel_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_QuadriModel_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_QUADRI_ShowMergeDialogAtFinish;
                        // Only QuadriModel loads and saves InsertSelectedTasksToImportFolder.
                        m_ReImportOption.InsertSelectedTasksToImportFolder = Properties.Settings.Default.ReaderSettings_QUADRI_InsertSelectedTasksIntoFolder;
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_QUADRI_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_QUADRI_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                case "VIPS":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_VIPS_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_VIPS_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_VIPS_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_VIPS_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_VIPS_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_VIPS_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_VIPS_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_VIPS_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_VIPS_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_VIPS_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_VIPS_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_VIPS_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_VIPS_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_VIPS_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_VIPS_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_VIPS_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_VIPS_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_VIPS_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_VIPS_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_VIPS_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_VIPS_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_VIPS_ShowMergeDialogAtFinish;
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_VIPS_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_VIPS_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                case "Corridor":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_DMI_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_DMI_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_DMI_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_DMI_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_DMI_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_DMI_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_DMI_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_DMI_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DMI_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_DMI_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_DMI_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_DMI_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DMI_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_DMI_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_DMI_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_DMI_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_DMI_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DMI_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_DMI_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_DMI_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_DMI_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_DMI_ShowMergeDialogAtFinish;
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DMI_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DMI_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                case "DANDAS":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_DANDAS_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_DANDAS_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_DANDAS_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_DANDAS_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_DANDAS_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_DANDAS_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_DANDAS_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_DANDAS_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DANDAS_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_DANDAS_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_DANDAS_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_DANDAS_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DANDAS_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_DANDAS_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_DANDAS_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_DANDAS_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_DANDAS_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DANDAS_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_DANDAS_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_DANDAS_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_DANDAS_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_DANDAS_ShowMergeDialogAtFinish;
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DANDAS_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DANDAS_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                case "GML":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_GML_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_GML_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_GML_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_GML_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_GML_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_GML_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_GML_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_GML_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_GML_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_GML_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_GML_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_GML_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_GML_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_GML_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_GML_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_GML_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_GML_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_GML_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_GML_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_GML_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_GML_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_GML_ShowMergeDialogAtFinish;
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_GML_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_GML_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                case "IFC":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_IFC_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_IFC_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_IFC_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_IFC_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_IFC_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_IFC_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_IFC_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_IFC_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_IFC_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_IFC_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_IFC_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_IFC_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_IFC_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_IFC_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_IFC_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_IFC_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_IFC_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_IFC_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_IFC_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_IFC_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_IFC_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_IFC_ShowMergeDialogAtFinish;
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_IFC_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_IFC_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                case "DGN":
                    {
                        m_FeatureExistance = Properties.Settings.Default.ReaderSettings_DGN_FeatureExistance;
                        m_Phase = Properties.Settings.Default.ReaderSettings_DGN_Phase;
                        formatStartDate = Properties.Settings.Default.ReaderSettings_DGN_StartDate;
                        formatEndDate = Properties.Settings.Default.ReaderSettings_DGN_EndDate;
                        m_IsEndDateSet = Properties.Settings.Default.ReaderSettings_DGN_IsEndDateSet;
                        formatUndefinedElevation = Properties.Settings.Default.ReaderSettings_DGN_UndefinedElevation;
                        m_ElevationDelta = Properties.Settings.Default.ReaderSettings_DGN_ElevationDelta;
                        m_HasDepthsOnly = Properties.Settings.Default.ReaderSettings_DGN_HasDepthOnly;

                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DGN_AttributeOrign, true, out m_AttributeOrign))
                        {
                            m_AttributeOrign = AttributeOrigns.Undefined;
                        }

                        m_Medium = Properties.Settings.Default.ReaderSettings_DGN_Medium;
                        m_HeightReference = Properties.Settings.Default.ReaderSettings_DGN_HeightReference;
                        m_HorizontalMeasureMethod = Properties.Settings.Default.ReaderSettings_DGN_HorizontalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DGN_HorizontalAccuracy_Defined)
                            m_HorizontalAccuracy = Properties.Settings.Default.ReaderSettings_DGN_HorizontalAccuracy;
                        else
                            m_HorizontalAccuracy = null;
                        m_Visibility = Properties.Settings.Default.ReaderSettings_DGN_Visibility;
                        m_VerticalSameAsHorizontal = Properties.Settings.Default.ReaderSettings_DGN_VerticalSameAsHorizontal;
                        m_VerticalMeasureMethod = Properties.Settings.Default.ReaderSettings_DGN_VerticalMeasureMethod;
                        if (Properties.Settings.Default.ReaderSettings_DGN_VerticalAccuracy_Defined)
                            m_VerticalAccuracy = Properties.Settings.Default.ReaderSettings_DGN_VerticalAccuracy;
                        else
                            m_VerticalAccuracy = null;

                        if (Properties.Settings.Default.ReaderSettings_DGN_Tolerance_Defined)
                            m_Tolerance = Properties.Settings.Default.ReaderSettings_DGN_Tolerance;
                        else
                            m_Tolerance = null;

                        m_ReImportOption.DoShowMergeDialog = Properties.Settings.Default.ReaderSettings_DGN_ShowMergeDialogAtFinish;
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DGN_ReImportFileFeaturesMethod, true, out ImportProcessTaskSerializer.ReImportReadMethod reImportMethod))
                        {
                            m_ReImportOption.ReImportMethod = ImportProcessTaskSerializer.ReImportReadMethod.UpdatePartial;
                        }
                        else
                        {
                            m_ReImportOption.ReImportMethod = reImportMethod;
                        }
                        if (!Enum.TryParse(Properties.Settings.Default.ReaderSettings_DGN_ReImportExistingAttributeMergeMethod, true, out ImportProcessTaskSerializer.MergeAttributeMethod mergeAttribute))
                        {
                            m_ReImportOption.MergeAttributeMethod = ImportProcessTaskSerializer.MergeAttributeMethod.Merge;
                        }
                        else
                        {
                            m_ReImportOption.MergeAttributeMethod = mergeAttribute;
                        }
                        break;
                    }
                // An unknown format returns before the date clamping and elevation parsing below.
                // The options are left as Reset made them, apart from Preview.
                default: return;
            }

            // Start dates stored before 1 January 2000 are raised to that date, so a missing or
            // zero setting never reaches the options as a year-one date. Example: a stored
            // 1999-06-15 loads as 2000-01-01.
            if (formatStartDate < new DateTime(2000, 1, 1))
                formatStartDate = new DateTime(2000, 1, 1);
            m_StartDate = formatStartDate;

            // End dates are never loaded in the past. An end date stored before today is replaced
            // by today, so a saved end date moves forward each day it is read. Example: a stored
            // date one week ago loads as today.
            if (formatEndDate < DateTime.Today)
                formatEndDate = DateTime.Today;
            m_EndDate = formatEndDate;

            // This parses the stored elevation list, where ';' and ',' both count as separators. A
            // value is only taken when a separator follows it, so the text needs a trailing
            // separator. Example: "-999,0," gives -999 and 0, but "-999,0" gives only -999.
            char seperator = ';';
            int fuellength = formatUndefinedElevation.Length;
            int jOld = 0;
            for (int i = 0; i < fuellength; i++)
                if (formatUndefinedElevation[i] == seperator || formatUndefinedElevation[i] == ',')
                {
                    // This appends to the list that Reset took from UndefinedElevationOption
                    // through UpdateSettingsFromSubOptions, so whatever values that list already
                    // held stay in front of the parsed ones. Convert.ToInt32 throws on text that
                    // is not an integer, and on an empty piece such as the one between ",,".
                    m_UndefinedElevation.Add(Convert.ToInt32(formatUndefinedElevation.Substring(jOld, i - jOld)));
                    jOld = i + 1;
                }
        }

        #region VirtualMethod

        public virtual void StoreReaderSettings() { }

        #endregion

        public void StoreReaderSettings(string format)
        {
            m_Log.InfoFormat("Storing settings for " + format + " format. Start date = " + m_StartDate.ToString());
            string formatUndefinedElevation = "";
            // Each elevation is truncated toward zero and written with a trailing comma, which is
            // the form the load loop expects. Example: -999.7 and 0.4 are stored as "-999,0,".
            // Fractions are lost when the settings are saved.
            foreach (double element in m_UndefinedElevation)
                formatUndefinedElevation += ((int)(element)).ToString() + ",";

            // Preview is a single setting shared by every format and is written even when the
            // format is not recognised.
            Properties.Settings.Default.ReaderSettings_Preview = m_Preview;

            switch (format)
            {
                case "DWG":
                    {
                        Properties.Settings.Default.ReaderSettings_DWG_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_DWG_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_DWG_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_DWG_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_DWG_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_DWG_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_DWG_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_DWG_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_DWG_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_DWG_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_DWG_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_DWG_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DWG_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DWG_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            // When the value is null, 0 is written with the flag set to false. The
                            // load side ignores that 0 because of the flag.
                            Properties.Settings.Default.ReaderSettings_DWG_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DWG_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_DWG_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_DWG_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_DWG_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DWG_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DWG_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DWG_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DWG_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DWG_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_DWG_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DWG_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_DWG_Tolerance_Defined = false;
                        }


                        Properties.Settings.Default.ReaderSettings_DWG_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_DWG_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_DWG_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();
                        break;
                    }
                case "SOSI":
                    {
                        Properties.Settings.Default.ReaderSettings_SOSI_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_SOSI_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_SOSI_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_SOSI_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_SOSI_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_SOSI_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_SOSI_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_SOSI_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_SOSI_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_SOSI_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_SOSI_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_SOSI_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_SOSI_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_SOSI_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_SOSI_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_SOSI_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_SOSI_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_SOSI_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_SOSI_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_SOSI_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_SOSI_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_SOSI_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_SOSI_VerticalAccuracy_Defined = false;
                        }

                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_SOSI_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_SOSI_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_SOSI_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_SOSI_Tolerance_Defined = false;
                        }


                        Properties.Settings.Default.ReaderSettings_SOSI_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_SOSI_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_SOSI_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();
                        break;
                    }
                case "QuadriG1":
                    {
                        Properties.Settings.Default.ReaderSettings_QuadriG1_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_QuadriG1_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_QuadriG1_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriG1_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_QuadriG1_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriG1_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_QuadriG1_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_QuadriG1_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_QuadriG1_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriG1_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_QuadriG1_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriG1_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_QuadriG1_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "DSFL":
                    {
                        Properties.Settings.Default.ReaderSettings_DSFL_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_DSFL_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_DSFL_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_DSFL_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_DSFL_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_DSFL_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_DSFL_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_DSFL_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_DSFL_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_DSFL_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_DSFL_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_DSFL_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DSFL_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DSFL_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DSFL_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DSFL_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_DSFL_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_DSFL_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_DSFL_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DSFL_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DSFL_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DSFL_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DSFL_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DSFL_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_DSFL_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DSFL_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_DSFL_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "DelimitedText":
                    {
                        Properties.Settings.Default.ReaderSettings_DelimitedText_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_DelimitedText_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_DelimitedText_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DelimitedText_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DelimitedText_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DelimitedText_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DelimitedText_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_DelimitedText_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DelimitedText_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DelimitedText_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_DelimitedText_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DelimitedText_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_DelimitedText_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "KOF":
                    {
                        Properties.Settings.Default.ReaderSettings_KOF_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_KOF_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_KOF_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_KOF_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_KOF_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_KOF_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_KOF_HasDepthOnly = m_HasDepthsOnly;
                        Properties.Settings.Default.ReaderSettings_KOF_ElevationDelta = m_ElevationDelta;

                        Properties.Settings.Default.ReaderSettings_KOF_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_KOF_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_KOF_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_KOF_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_KOF_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_KOF_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_KOF_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_KOF_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_KOF_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_KOF_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_KOF_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_KOF_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_KOF_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_KOF_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_KOF_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_KOF_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_KOF_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_KOF_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_KOF_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "GSD":
                    {
                        Properties.Settings.Default.ReaderSettings_GSD_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_GSD_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_GSD_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_GSD_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_GSD_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_GSD_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_GSD_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_GSD_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_GSD_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_GSD_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_GSD_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_GSD_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_GSD_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_GSD_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_GSD_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_GSD_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_GSD_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_GSD_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_GSD_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_GSD_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_GSD_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_GSD_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_GSD_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_GSD_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_GSD_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_GSD_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_GSD_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "ESRI ASCII GRID":
                    {
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_EsriAsciiGrid_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "Esri Shape":
                    {
                        Properties.Settings.Default.ReaderSettings_EsriShape_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_EsriShape_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_EsriShape_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_EsriShape_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_EsriShape_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_EsriShape_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_EsriShape_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_EsriShape_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_EsriShape_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_EsriShape_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_EsriShape_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_EsriShape_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_EsriShape_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_EsriShape_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_EsriShape_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_EsriShape_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_EsriShape_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_EsriShape_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_EsriShape_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_EsriShape_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_EsriShape_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_EsriShape_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_EsriShape_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_EsriShape_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_EsriShape_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_EsriShape_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_EsriShape_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "LandXML":
                    {
                        Properties.Settings.Default.ReaderSettings_LandXML_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_LandXML_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_LandXML_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_LandXML_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_LandXML_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_LandXML_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_LandXML_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_LandXML_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_LandXML_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_LandXML_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_LandXML_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_LandXML_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_LandXML_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_LandXML_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_LandXML_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_LandXML_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_LandXML_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_LandXML_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_LandXML_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_LandXML_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_LandXML_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_LandXML_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_LandXML_VerticalAccuracy_Defined = false;
                        }

                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_LandXML_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_LandXML_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_LandXML_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_LandXML_Tolerance_Defined = false;
                        }


                        Properties.Settings.Default.ReaderSettings_LANDXML_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_LANDXML_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_LANDXML_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();

                        break;
                    }
                case "RUT":
                    {
                        Properties.Settings.Default.ReaderSettings_RUT_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_RUT_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_RUT_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_RUT_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_RUT_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_RUT_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_RUT_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_RUT_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_RUT_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_RUT_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_RUT_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_RUT_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_RUT_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_RUT_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_RUT_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_RUT_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_RUT_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_RUT_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_RUT_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_RUT_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_RUT_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_RUT_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_RUT_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_RUT_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_RUT_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_RUT_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_RUT_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "Laser Data":
                    {
                        Properties.Settings.Default.ReaderSettings_LaserData_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_LaserData_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_LaserData_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_LaserData_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_LaserData_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_LaserData_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_LaserData_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_LaserData_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_LaserData_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_LaserData_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_LaserData_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_LaserData_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_LaserData_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_LaserData_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_LaserData_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_LaserData_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_LaserData_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_LaserData_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_LaserData_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_LaserData_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_LaserData_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_LaserData_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_LaserData_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_LaserData_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_LaserData_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_LaserData_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_LaserData_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "QuadriModel":
                    {
                        Properties.Settings.Default.ReaderSettings_QuadriModel_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_QuadriModel_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_QuadriModel_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriModel_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_QuadriModel_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriModel_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_QuadriModel_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_QuadriModel_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_QuadriModel_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriModel_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_QuadriModel_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_QuadriModel_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_QuadriModel_Tolerance_Defined = false;
                        }


                        Properties.Settings.Default.ReaderSettings_QUADRI_InsertSelectedTasksIntoFolder = m_ReImportOption.InsertSelectedTasksToImportFolder;
                        Properties.Settings.Default.ReaderSettings_QUADRI_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_QUADRI_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_QUADRI_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();
                        break;
                    }
                // "Sketchup" is written here but has no case in GetLastReaderSettings, so its
                // values are saved but never loaded back by this class. Its origin key is spelled
                // "AttributeOrigin", unlike the other formats.
                case "Sketchup":
                    {
                        Properties.Settings.Default.ReaderSettings_Sketchup_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_Sketchup_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_Sketchup_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_Sketchup_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_Sketchup_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_Sketchup_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_Sketchup_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_Sketchup_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_Sketchup_AttributeOrigin = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_Sketchup_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_Sketchup_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_Sketchup_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_Sketchup_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_Sketchup_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_Sketchup_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_Sketchup_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_Sketchup_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_Sketchup_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_Sketchup_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_Sketchup_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_Sketchup_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_Sketchup_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_Sketchup_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_Sketchup_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_Sketchup_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_Sketchup_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_Sketchup_Tolerance_Defined = false;
                        }
                        break;
                    }
                case "VIPS":
                    {
                        Properties.Settings.Default.ReaderSettings_VIPS_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_VIPS_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_VIPS_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_VIPS_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_VIPS_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_VIPS_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_VIPS_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_VIPS_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_VIPS_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_VIPS_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_VIPS_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_VIPS_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_VIPS_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_VIPS_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_VIPS_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_VIPS_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_VIPS_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_VIPS_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_VIPS_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_VIPS_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_VIPS_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_VIPS_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_VIPS_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_VIPS_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_VIPS_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_VIPS_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_VIPS_Tolerance_Defined = false;
                        }


                        Properties.Settings.Default.ReaderSettings_VIPS_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_VIPS_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_VIPS_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();
                        break;
                    }
                case "Corridor":
                    {
                        Properties.Settings.Default.ReaderSettings_DMI_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_DMI_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_DMI_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_DMI_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_DMI_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_DMI_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_DMI_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_DMI_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_DMI_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_DMI_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_DMI_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_DMI_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DMI_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DMI_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DMI_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DMI_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_DMI_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_DMI_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_DMI_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DMI_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DMI_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DMI_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DMI_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DMI_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_DMI_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DMI_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_DMI_Tolerance_Defined = false;
                        }


                        Properties.Settings.Default.ReaderSettings_DMI_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_DMI_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_DMI_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();
                        break;
                    }
                // For DANDAS only the re-import settings are written, although
                // GetLastReaderSettings reads all the other DANDAS keys.
                case "DANDAS":
                    {
                        Properties.Settings.Default.ReaderSettings_DANDAS_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_DANDAS_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_DANDAS_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();
                        break;
                    }
                case "GML":
                    {
                        Properties.Settings.Default.ReaderSettings_GML_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_GML_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_GML_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_GML_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_GML_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_GML_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_GML_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_GML_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_GML_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_GML_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_GML_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_GML_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_GML_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_GML_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_GML_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_GML_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_GML_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_GML_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_GML_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_GML_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_GML_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_GML_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_GML_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_GML_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_GML_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_GML_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_GML_Tolerance_Defined = false;
                        }


                        Properties.Settings.Default.ReaderSettings_GML_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_GML_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_GML_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();
                        break;
                    }
                case "IFC":
                    {
                        Properties.Settings.Default.ReaderSettings_IFC_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_IFC_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_IFC_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_IFC_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_IFC_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_IFC_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_IFC_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_IFC_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_IFC_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_IFC_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_IFC_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_IFC_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_IFC_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_IFC_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_IFC_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_IFC_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_IFC_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_IFC_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_IFC_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_IFC_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_IFC_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_IFC_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_IFC_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_IFC_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_IFC_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_IFC_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_IFC_Tolerance_Defined = false;
                        }


                        Properties.Settings.Default.ReaderSettings_IFC_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_IFC_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_IFC_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();
                        break;
                    }
                case "DGN":
                    {
                        Properties.Settings.Default.ReaderSettings_DGN_FeatureExistance = m_FeatureExistance;
                        Properties.Settings.Default.ReaderSettings_DGN_Phase = m_Phase;
                        Properties.Settings.Default.ReaderSettings_DGN_StartDate = m_StartDate;
                        Properties.Settings.Default.ReaderSettings_DGN_EndDate = m_EndDate;
                        Properties.Settings.Default.ReaderSettings_DGN_IsEndDateSet = m_IsEndDateSet;
                        Properties.Settings.Default.ReaderSettings_DGN_UndefinedElevation = formatUndefinedElevation;
                        Properties.Settings.Default.ReaderSettings_DGN_ElevationDelta = m_ElevationDelta;
                        Properties.Settings.Default.ReaderSettings_DGN_HasDepthOnly = m_HasDepthsOnly;

                        Properties.Settings.Default.ReaderSettings_DGN_AttributeOrign = m_AttributeOrign.ToString();

                        Properties.Settings.Default.ReaderSettings_DGN_Medium = m_Medium;
                        Properties.Settings.Default.ReaderSettings_DGN_HeightReference = m_HeightReference;
                        Properties.Settings.Default.ReaderSettings_DGN_HorizontalMeasureMethod = m_HorizontalMeasureMethod;
                        if (m_HorizontalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DGN_HorizontalAccuracy = m_HorizontalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DGN_HorizontalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DGN_HorizontalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DGN_HorizontalAccuracy_Defined = false;
                        }
                        Properties.Settings.Default.ReaderSettings_DGN_Visibility = m_Visibility;

                        Properties.Settings.Default.ReaderSettings_DGN_VerticalSameAsHorizontal = m_VerticalSameAsHorizontal;
                        Properties.Settings.Default.ReaderSettings_DGN_VerticalMeasureMethod = m_VerticalMeasureMethod;
                        if (m_VerticalAccuracy.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DGN_VerticalAccuracy = m_VerticalAccuracy.Value;
                            Properties.Settings.Default.ReaderSettings_DGN_VerticalAccuracy_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DGN_VerticalAccuracy = 0;
                            Properties.Settings.Default.ReaderSettings_DGN_VerticalAccuracy_Defined = false;
                        }
                        if (m_Tolerance.HasValue)
                        {
                            Properties.Settings.Default.ReaderSettings_DGN_Tolerance = m_Tolerance.Value;
                            Properties.Settings.Default.ReaderSettings_DGN_Tolerance_Defined = true;
                        }
                        else
                        {
                            Properties.Settings.Default.ReaderSettings_DGN_Tolerance = 0;
                            Properties.Settings.Default.ReaderSettings_DGN_Tolerance_Defined = false;
                        }


                        Properties.Settings.Default.ReaderSettings_DGN_ShowMergeDialogAtFinish = ReImportOption.DoShowMergeDialog;
                        Properties.Settings.Default.ReaderSettings_DGN_ReImportFileFeaturesMethod = ReImportOption.ReImportMethod.ToString();
                        Properties.Settings.Default.ReaderSettings_DGN_ReImportExistingAttributeMergeMethod = ReImportOption.MergeAttributeMethod.ToString();
                        break;
                    }
            }
            // The last used start date is only updated when the start date is neither
            // default(DateTime) nor LifeCycleStateOptions.DefaultStartDate, so leaving the default
            // in place does not overwrite it.
            if (m_StartDate != default(DateTime) && m_StartDate != LifeCycleStateOptions.DefaultStartDate)
            {
                Properties.Settings.Default.LastUsedStartDate = m_StartDate;   // Store Last Used Start Date
            }
        }
        public LifeCycleStateOptions LifeCycleStateOption { get { return m_LifeCycleStateOption; } }
        protected LifeCycleStateOptions m_LifeCycleStateOption = new LifeCycleStateOptions();
        public UndefinedElevationOptions UndefinedElevationOption { get { return m_UndefinedElevationOption; } }
        protected UndefinedElevationOptions m_UndefinedElevationOption = new UndefinedElevationOptions();
        public FormatDependentOptions FormatDependentOption { get { return m_FormatDependentOption; } }
        protected FormatDependentOptions m_FormatDependentOption = new FormatDependentOptions();
        public ReImportOptions ReImportOption { get { return m_ReImportOption; } }
        protected ReImportOptions m_ReImportOption = new ReImportOptions();

        /// <summary>
        /// The flat fields are copied from the sub-options in one direction only. Later changes to
        /// the flat fields do not flow back into them. UndefinedElevation is assigned by reference,
        /// so both share one list.
        /// </summary>
        public void UpdateSettingsFromSubOptions()
        {
            m_FeatureExistance = LifeCycleStateOption.FeatureExistance;
            m_Phase = LifeCycleStateOption.Phase;
            m_StartDate = LifeCycleStateOption.StartDate;
            m_EndDate = LifeCycleStateOption.EndDate;
            m_IsEndDateSet = LifeCycleStateOption.IsEndDateSet;

            m_UndefinedElevation = UndefinedElevationOption.UndefinedElevation;
            m_ElevationDelta = UndefinedElevationOption.ElevationDelta;
            m_HasDepthsOnly = UndefinedElevationOption.HasDepthOnly;

            m_AttributeOrign = FormatDependentOption.AttributeOrign;

            m_Medium = FormatDependentOption.Medium;
            m_HeightReference = FormatDependentOption.HeightReference;
            m_HorizontalMeasureMethod = FormatDependentOption.HorizontalMeasureMethod;
            m_HorizontalAccuracy = FormatDependentOption.HorizontalAccuracy;
            m_Visibility = FormatDependentOption.Visibility;

            m_VerticalSameAsHorizontal = FormatDependentOption.VerticalSameAsHorizontal;
            m_VerticalMeasureMethod = FormatDependentOption.VerticalMeasureMethod;
            m_VerticalAccuracy = FormatDependentOption.VerticalAccuracy;

            m_Tolerance = FormatDependentOption.Tolerance;

            m_ReImportMethod = ReImportOption.ReImportMethod;
            m_MergeAttributeMethod = ReImportOption.MergeAttributeMethod;
        }

        /// <summary>
        /// The comparison stops at the first sub-option that differs. Only the sub-options and
        /// SerializedAdapterSpecificOptions are compared, not the flat m_ fields.
        /// </summary>
        public bool IsEqual(ReadOptionsBase other)
        {
            if (other == null)
                return false;

            bool res = false;
            if (FormatDependentOption != null)
            {
                res = FormatDependentOption.IsEqual(other.FormatDependentOption);
                if (!res)
                    return res;
            }


            if (UndefinedElevationOption != null)
            {
                res = UndefinedElevationOption.IsEqual(other.UndefinedElevationOption);
                if (!res)
                    return res;
            }

            if (LifeCycleStateOption != null)
            {
                res = LifeCycleStateOption.IsEqual(other.LifeCycleStateOption);
                if (!res)
                    return res;
            }

            if (ReImportOption != null)
            {
                res = ReImportOption.IsEqual(other.ReImportOption);
                if (!res)
                    return res;
            }

            // When SerializedAdapterSpecificOptions is null, the result comes from the last
            // sub-option that was compared.
            if (SerializedAdapterSpecificOptions != null && SerializedAdapterSpecificOptions != null)
                res = SerializedAdapterSpecificOptions.Equals(other.SerializedAdapterSpecificOptions);
            return res;
        }

        private bool m_Preview;

        public bool Preview
        {
            get { return m_Preview; }
            set { m_Preview = value; }
        }

        private bool m_FeatureExistance;

        public bool FeatureExistance
        {
            get { return m_FeatureExistance; }
            set { m_FeatureExistance = value; }
        }

        private string m_Phase;

        public string Phase
        {
            get { return m_Phase; }
            set { m_Phase = value; }
        }

        private DateTime m_StartDate;

        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }

        private DateTime m_EndDate;

        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        private bool m_IsEndDateSet;

        public bool IsEndDateSet
        {
            get { return m_IsEndDateSet; }
            set { m_IsEndDateSet = value; }
        }

        private List<double> m_UndefinedElevation;

        public List<double> UndefinedElevation
        {
            get { return m_UndefinedElevation; }
            set { m_UndefinedElevation = value; }
        }
        private double m_ElevationDelta;

        public double ElevationDelta
        {
            get { return m_ElevationDelta; }
            set { m_ElevationDelta = value; }
        }

        private bool m_HasDepthsOnly;

        public bool HasDepthsOnly
        {
            get { return m_HasDepthsOnly; }
            set { m_HasDepthsOnly = value; }
        }

        private AttributeOrigns m_AttributeOrign;

        public AttributeOrigns AttributeOrign
        {
            get { return m_AttributeOrign; }
            set { m_AttributeOrign = value; }
        }

        private long m_Medium;

        public long Medium
        {
            get { return m_Medium; }
            set { m_Medium = value; }
        }

        private long m_HeightReference;

        public long HeightReference
        {
            get { return m_HeightReference; }
            set { m_HeightReference = value; }
        }

        private long m_HorizontalMeasureMethod;

        public long HorizontalMeasureMethod
        {
            get { return m_HorizontalMeasureMethod; }
            set { m_HorizontalMeasureMethod = value; }
        }

        private long? m_HorizontalAccuracy;

        public long? HorizontalAccuracy
        {
            get { return m_HorizontalAccuracy; }
            set { m_HorizontalAccuracy = value; }
        }

        private long m_Visibility;

        public long Visibility
        {
            get { return m_Visibility; }
            set { m_Visibility = value; }
        }

        private bool m_VerticalSameAsHorizontal;

        public bool VerticalSameAsHorizontal
        {
            get { return m_VerticalSameAsHorizontal; }
            set { m_VerticalSameAsHorizontal = value; }
        }

        private long m_VerticalMeasureMethod;

        public long VerticalMeasureMethod
        {
            get { return m_VerticalMeasureMethod; }
            set { m_VerticalMeasureMethod = value; }
        }

        private long? m_VerticalAccuracy;

        public long? VerticalAccuracy
        {
            get { return m_VerticalAccuracy; }
            set { m_VerticalAccuracy = value; }
        }

        private long? m_Tolerance;

        public long? Tolerance
        {
            get { return m_Tolerance; }
            set { m_Tolerance = value; }
        }

        private List<string> m_PhaseValueList = null;

        /// <summary>
        /// The setter also passes the same list to LifeCycleStateOption, so both hold one shared
        /// list.
        /// </summary>
        public List<string> PhaseValueList
        {
            get { return m_PhaseValueList; }
            set
            {
                m_PhaseValueList = value;
                m_LifeCycleStateOption.PhaseValueList = m_PhaseValueList;
            }
        }

        private string m_DisplayName;

        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        private List<AlignmentInfo> m_AlignmentInfoList = null;

        public virtual List<AlignmentInfo> AlignmentInfoList { get => m_AlignmentInfoList; set => m_AlignmentInfoList = value; }

        private ImportProcessTaskSerializer.ReImportReadMethod m_ReImportMethod;

        private ImportProcessTaskSerializer.MergeAttributeMethod m_MergeAttributeMethod;

        public ImportProcessTaskSerializer.ReImportReadMethod ReImportMethod { get => m_ReImportMethod; set => m_ReImportMethod = value; }

        /// <summary>
        /// Reset sets this to true.
        /// </summary>
        public bool UseReImportOptions { get; set; }

        public virtual List<AlignmentInfo> GetAlignmentInfos(string filePath)
        {
            return null;
        }
    }
}
