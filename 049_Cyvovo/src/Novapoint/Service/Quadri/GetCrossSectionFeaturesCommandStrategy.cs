using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;
using Novapoint.Core.QuadriModel;
using Cyvovo.Novapoint.Novapoint;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core;
using ResultFeatureFormat = Cyvovo.Novapoint.Service.Commands.GetCrossSectionFeaturesCommand.ResultFeatureFormat;
using ResultFeatureClassification = Cyvovo.Novapoint.Service.Commands.GetCrossSectionFeaturesCommand.ResultFeatureClassification;
using CrossSectionPresentationTaskResultFunction = Cyvovo.Novapoint.Service.Commands.GetCrossSectionFeaturesCommand.CrossSectionPresentationTaskResultFunction;
using XmlSerializerOption = Cyvovo.Novapoint.Service.Commands.GetCrossSectionFeaturesCommand.XmlSerializerOption;
using GeomType = Cyvovo.Novapoint.Service.Commands.GetCrossSectionFeaturesCommand.GeomType;
using SpatialFeatureExport = Cyvovo.Novapoint.Service.Commands.GetCrossSectionFeaturesCommand.SpatialFeatureExport;
using WritePermissions = Cyvovo.Novapoint.Service.Commands.GetCrossSectionFeaturesCommand.WritePermissions;
using ByteOrderType = Cyvovo.Novapoint.Service.Commands.GetCrossSectionFeaturesCommand.ByteOrderType;
using Cyvovo.Core.Sql;
using log4net;
using Cyvovo.Core.Runtime;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Service.Quadri
{
    /// <summary>
    /// The using aliases above name types nested in GetCrossSectionFeaturesCommand, so they can be
    /// used without the command prefix. Renaming a nested type there means updating its alias here.
    /// </summary>
    public class GetCrossSectionFeaturesCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetCrossSectionFeaturesCommandStrategy()
            : base()
        {
            // The logger is named after this type and resolved once at construction.
            m_log = LogManager.GetLogger(typeof(GetCrossSectionFeaturesCommandStrategy));
        }
    }
}
