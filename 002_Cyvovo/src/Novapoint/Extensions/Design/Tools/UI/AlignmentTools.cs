/*
 * Enumerations for alignment tool settings and modes, plus a small interface, declared across two
 * namespaces. SettingType and AlignmentToolModes use default numbering from zero in declaration
 * order, so inserting a member shifts every later value.
 */
#pragma warning disable 1591

using Ionic.Zip;
using System.Xml.Linq;
using System.Xml.XPath;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Templates;
using Cyvovo.Core;
using System.Windows.Forms;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using UI = Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Cyvovo.Novapoint.ImportExport.DWG;
using v = Cyvovo.Core;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Core.CoordinateOperations;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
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
    public enum AlignmentToolModes
    {
        /// <summary>
        /// As the first member it is the zero value, which a default enum field takes.
        /// </summary>
        Invalid,
        NewFromFeatureTemplate,
        NewFromSelectedFeatureType,
        NewConnectToExistingFeature,
        Edit,
        Upgrade
    }
    public enum CopyFromCalculationBaseId
    {
        Trench,
        Basis
    }

    /// <summary>
    /// Gives any implementer a uniform way to expose its conversion file options; the property is
    /// read-only.
    /// </summary>
    public interface IConversionFileContainer
    {
        ConversionFileToolOptions ConversionFileToolOptions { get; }
    }
}
