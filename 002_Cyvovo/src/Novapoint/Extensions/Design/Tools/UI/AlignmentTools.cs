#pragma warning disable 1591

using Ionic.Zip;
using System.Xml.Linq;
using System.Xml.XPath;
using Cyvovo.Novapoint.ModelMasterData;
using Novapoint.CommonTools;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Templates;
using Cyvovo.Novapoint.ModelMasterData.Queries.SpQl;
using Novapoint.Core.IO.ConversionFileInfo;
using Novapoint.Core.IO.TaskSerializers;
using Novapoint.Core.IO.VolumeDefinitionFileUtil;
using Novapoint.Novapoint;
using Novapoint.Novapoint.Dialogs;
using Novapoint.Novapoint.Forms;
using Novapoint.Core;
using ConversionFileOptions = Novapoint.Core.IO.ConversionFileDomain.ConversionFileOptions;
using Constants = Novapoint.CommonTools.Constants;
using Cyvovo.Core;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.Windows;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Novapoint.ExcelWorker;
using Cyvovo.Novapoint.Extensions.Design.Filters;
using VolumeDefinitionRows = Cyvovo.Core.IO.Quadri.VolumeDefinitionFileInfo.VolumeDefinitionRows;
using UI = Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using UI_ADP = Cyvovo.Novapoint.Extensions.Design.AlignmentDynamicProfile.UI;
using Cyvovo.Novapoint.ImportExport.DWG;
using Cyvovo.Novapoint.Extensions.Design.AlignmentDynamicProfile;
using Cyvovo.Novapoint.Extensions.Design.AlignmentDynamicProfile.Geometry;
using Cyvovo.Novapoint.Extensions.Design.DiffFiles;
using Cyvovo.Novapoint.Extensions.Design.Filters.Json;
using v = Cyvovo.Core;
using NovapointUI = Novapoint.Novapoint;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI.SelectionRequest;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI.SelectionRequest.Dialogs;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Extensions.Design.Tools.Dialogs;
using Novapoint.Core.UI.ReportWindows;
using Dialogs = Cyvovo.Novapoint.Extensions.Design.Tools.Dialogs;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Design.Volumes.Filter;
using Novapoint.Core.Modeler.Quantity;
using Cyvovo.Core.IO.Quadri.XmlImport;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Core.CoordinateOperations;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    /// <summary>
    /// Values are implicit and follow declaration order from 0, so inserting a member shifts every
    /// later value.
    /// </summary>
    public enum SettingType
    {
        OnlyPhase,
        PhaseGeneralAndPriority,
        PhaseGeneral,
        OnlyPriority,
        SpatialAndPriority,
        SpatialGeneralAndPriority,
    }
}

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Invalid is first, so it has the value 0 and is the default of an unassigned field or
    /// default(AlignmentToolModes).
    /// </summary>
    public enum AlignmentToolModes
    {
        Invalid,
        NewFromFeatureTemplate,
        NewFromSelectedFeatureType,
        NewConnectToExistingFeature,
        Edit,
        Upgrade
    }
    /// <summary>
    /// Implicit values: Trench is 0 and therefore the default, and Basis is 1. Reordering swaps
    /// them.
    /// </summary>
    public enum CopyFromCalculationBaseId
    {
        Trench,
        Basis
    }

    /// <summary>
    /// Exposes the options read-only, so callers can reach them without knowing the implementing
    /// type.
    /// </summary>
    public interface IConversionFileContainer
    {
        ConversionFileToolOptions ConversionFileToolOptions { get; }
    }
}
