using System;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    /// <summary>
    /// A message of the volume computation for the user's log: what went wrong, how bad it is and the
    /// value (feature or attribute type id) it is about.
    /// </summary>
    public class LogInformationWrapper
    {
        public enum LogType
        {
            MESHSTATUS_ERR,
            MESHSTATUS_FEATURETYPE_ERR,
            MESHSTATUS_SPTYPE_ERR,
            MESHSTATUS_ATTYPE_ERR,
            // Files of other versions name some values by other names: those stand for the same value.
            CorruptedTin = MESHSTATUS_ERR,
            FctFeatureNotExist = MESHSTATUS_FEATURETYPE_ERR,
            FctSpatialAttributeNotExist = MESHSTATUS_SPTYPE_ERR,
            FctAttributeNotExist = MESHSTATUS_ATTYPE_ERR
        }

        public enum Level
        {
            LOG_LEVEL_INFORMATION,
            LOG_LEVEL_WARNING,
            LOG_LEVEL_ERROR,
            // Files of other versions name some values by other names: those stand for the same value.
            Info = LOG_LEVEL_INFORMATION,
            Warn = LOG_LEVEL_WARNING,
            Error = LOG_LEVEL_ERROR
        }

        public LogInformationWrapper(LogType infoType, Level logLevel, Int64 value)
        {
            InfoType = infoType;
            LogLevel = logLevel;
            Value = value;
        }

        public LogType InfoType { get; private set; }

        public Level LogLevel { get; private set; }

        public Int64 Value { get; private set; }
    }
}
