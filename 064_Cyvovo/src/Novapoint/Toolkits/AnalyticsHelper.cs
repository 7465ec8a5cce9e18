/*
 * Builds usage-analytics reports for imports, exports, inserts, connectors, tools, client
 * connections, application startup and exceptions, and sends them to the analytics service held by
 * Novapoint.Instance.ActionManager. The methods use one of two reporting paths. The ...Deprecated
 * methods, InitiateInsertUsageReports and InitiateExceptionReport pass positional strings to
 * ActionReport.InitiateUsageReport: a category text, a label from a Set...ActionLabel helper, a
 * key and a value normalised by SetValue. The other reporting methods call CustomReportEvent with
 * an event name from the ...Event constants and a property dictionary keyed by the other
 * constants. No state is kept: the service is fetched again on every call, and
 * InitiateUsageReports composes the connector and format reports in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Actions;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Toolkits
{
    public static class AnalyticsHelper
    {
        /// <summary>
        /// Event names, passed as the first argument to CustomReportEvent, one per kind of reported
        /// activity.
        /// </summary>
        public const string ToolInUseEvent = "Tool_In_Use";
        public const string ExportFormatEvent = "Export_Format";
        public const string ExportToConnectorEvent = "Export_To_Connector";
        public const string ImportFromConnectorEvent = "Import_From_Connector";
        public const string ImportFormatEvent = "Import_Format";
        public const string DesktopApplicationStartupEvent = "Desktop_Application_Startup";

        /// <summary>
        /// Dictionary keys and EventCategory values for the property bags. Some constants serve as
        /// both, e.g. ServiceToolInUse is the category and also a key in the same service-tool
        /// event.
        /// </summary>
        public const string EventAction = "EventAction";
        public const string EventCategory = "EventCategory";
        public const string ToolInUse = "ToolInUse";
        public const string ConnectorInUse = "ConnectorInUse";
        public const string GeneralDesignToolInUse = "GeneralDesignToolInUse";
        public const string ServiceToolInUse = "ServiceToolInUse";
        public const string ServiceConnectorInUse = "ServiceConnectorInUse";
        public const string ExportFormatInUse = "ExportFormatInUse";
        public const string ExportConnectorInUse = "ExportConnectorInUse";
        public const string ImportFormatInUse = "ImportFormatInUse";
        public const string ImportConnectorInUse = "ImportConnectorInUse";
        public const string FormatInUse = "FormatInUse";
        public const string ImportExport = "ImportExport";
        public const string Export = "Export";
        public const string ExportFormat = "ExportFormat";
        public const string Import = "Import";
        public const string ImportFormat = "ImportFormat";
        public const string ApplicationStartup = "ApplicationStartup";
        public const string Application = "Application";

        /// <summary>
        /// Sends the selected import format on every call and the service provider only when one is
        /// set. With a null format, the category text is just the prefix, because C# concatenates
        /// null as empty, and the label and value are empty.
        /// </summary>
        public static void InitiateUsageReportsDeprecated(OpenFileToolOptions fileOptions)
        {
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(),
                 "..Tools.ImportProcessComprehensiveTool.SelectedFormat:" + fileOptions.Format, SetFormatActionLabel(fileOptions.Format), "SelectedImportFormat", SetValue(fileOptions.Format));

            // A local file import has no provider, so the second report is skipped.
            if (string.IsNullOrEmpty(fileOptions.ConnectedServiceProvider))
            {
                return;
            }
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(),
                "..Tools.ImportProcessComprehensiveTool.ConnectedServiceProvider:" + fileOptions.ConnectedServiceProvider, SetServiceProviderActionLabel(fileOptions.ConnectedServiceProvider), "ImportServiceProvider", SetValue(fileOptions.ConnectedServiceProvider));
        }

        /// <summary>
        /// The connector event is sent first and only when a provider is set. The format event is
        /// always sent afterwards and does not check the format, so an empty format still produces
        /// an Import_Format event.
        /// </summary>
        public static void InitiateUsageReports(OpenFileToolOptions fileOptions)
        {
            if (!string.IsNullOrEmpty(fileOptions.ConnectedServiceProvider))
            {
                InitiateImportConnectorReport(fileOptions.ConnectedServiceProvider, fileOptions.Format);
            }
            InitiateImportFormatReport(fileOptions.Format);
        }

        /// <summary>
        /// Sends nothing when the format is empty, even when a provider is given. The caller's
        /// format report then still runs.
        /// </summary>
        public static void InitiateImportConnectorReport(string connectedServiceProvider, string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return;
            }

            // A missing analytics service is not an error: the report is dropped silently.
            var analytics = Novapoint.Instance.ActionManager.GetAnalyticsService();
            if (analytics == null)
            {
                return;
            }
            analytics.CustomReportEvent(ImportFromConnectorEvent,
                new Dictionary<string, string>
                {
                    {EventAction, "..Tools.ExportProcessComprehensiveTool.ConnectedServiceProvider:" + format  },
                    {EventCategory, ImportConnectorInUse },
                    {ConnectorInUse, connectedServiceProvider },
                    {FormatInUse, format  }
                });
        }

        /// <summary>
        /// Checks the Novapoint instance before dereferencing it, so the method can be called
        /// before the application object exists.
        /// </summary>
        public static void InitiateImportFormatReport(string format)
        {
            if (Novapoint.Instance == null)
            {
                return;
            }

            var analytics = Novapoint.Instance.ActionManager.GetAnalyticsService();
            if (analytics == null)
            {
                return;
            }
            analytics.CustomReportEvent(ImportFormatEvent,
                new Dictionary<string, string>
                {
                    {EventAction, "..Tools.ImportProcessComprehensiveTool.SelectedFormat:" + format  },
                    {EventCategory, ImportFormat },
                    {FormatInUse, format  }
                });
        }

        /// <summary>
        /// Reports the product name and the license mode, written as the enum member's name by
        /// ToString, under the literal key "LicenseMode".
        /// </summary>
        public static void InitiateStartupReport(string productName, Core.Licensing.NovapointLicenseModeEnum licenseModeEnum)
        {
            var analytics = Novapoint.Instance.ActionManager.GetAnalyticsService();
            if (analytics == null)
            {
                return;
            }
            analytics.CustomReportEvent(DesktopApplicationStartupEvent,
                new Dictionary<string, string>
                {
                    {EventAction, "Cyvovo.Novapoint.OnStart"},
                    {EventCategory, ApplicationStartup},
                    {Application, productName},
                    {"LicenseMode", licenseModeEnum.ToString()}
                });
        }

        /// <summary>
        /// Insert counterpart of the import format report. The category is
        /// "..Insert.SelectedFormat:" followed by the format, and the key is "InsertFormat".
        /// </summary>
        public static void InitiateInsertUsageReports(OpenFileToolOptions fileOptions)
        {
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(),
                 "..Insert.SelectedFormat:" + fileOptions.Format, SetInsertActionLabel(fileOptions.Format), "InsertFormat", SetValue(fileOptions.Format));
        }

        /// <summary>
        /// Returns when there is no Novapoint instance. Otherwise it reports the export format
        /// through ActionReport with the "SelectedExportFormat" key.
        /// </summary>
        public static void InitiateExportFormatReportDeprecated(string format)
        {
            if (Novapoint.Instance == null)
            {
                return;
            }
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(),
                 "..Tools.ExportProcessComprehensiveTool.SelectedFormat:" + format, SetExportFormatActionLabel(format), "SelectedExportFormat", SetValue(format));
        }

        /// <summary>
        /// Property-bag version of the export format report. It sends nothing when the instance or
        /// the service is missing, but it does send an empty format.
        /// </summary>
        public static void InitiateExportFormatReport(string format)
        {
            if (Novapoint.Instance == null)
            {
                return;
            }

            var analytics = Novapoint.Instance.ActionManager.GetAnalyticsService();
            if (analytics == null)
            {
                return;
            }
            analytics.CustomReportEvent(ExportFormatEvent,
                new Dictionary<string, string>
                {
                    {EventAction, "..Tools.ExportProcessComprehensiveTool.SelectedFormat:" + format  },
                    {EventCategory, ExportFormat },
                    {FormatInUse, format  }
                });
        }

        /// <summary>
        /// Reports an exception under the fixed category "Crash.SmileyCrash" with an empty label.
        /// The exception text goes under "ExceptionId".
        /// </summary>
        public static void InitiateExceptionReport(string exceptionInfo)
        {
            if (Novapoint.Instance == null)
            {
                return;
            }
            // A null exception text is replaced by an empty string before it is reported.
            if (exceptionInfo == null)
            {
                exceptionInfo = "";
            }
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(),
                 "Crash.SmileyCrash", "", "ExceptionId", SetValue(exceptionInfo));
        }


        /// <summary>
        /// Reports the export service provider, and only when one is given.
        /// </summary>
        public static void InitiateExportConnectorReportDeprecated(string connectedServiceProvider)
        {
            if (string.IsNullOrEmpty(connectedServiceProvider))
            {
                return;
            }
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(), "..Tools.ExportProcessComprehensiveTool.ConnectedServiceProvider:" + connectedServiceProvider, SetExportServiceProviderActionLabel(connectedServiceProvider), "ExportServiceProvider", SetValue(connectedServiceProvider));
        }

        /// <summary>
        /// The guard is on the format, not the provider, so a null or empty provider is still sent
        /// when a format exists.
        /// </summary>
        public static void InitiateExportConnectorReport(string connectedServiceProvider, string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return;
            }

            var analytics = Novapoint.Instance.ActionManager.GetAnalyticsService();
            if (analytics == null)
            {
                return;
            }
            analytics.CustomReportEvent(ExportToConnectorEvent,
                new Dictionary<string, string>
                {
                    {EventAction, "..Tools.ExportProcessComprehensiveTool.ConnectedServiceProvider:" + connectedServiceProvider  },
                    {EventCategory, ExportConnectorInUse },
                    {ConnectorInUse, connectedServiceProvider },
                    {FormatInUse, format  }
                });
        }

        /// <summary>
        /// Reports only the last dot-separated segment of the provider id as the label and value.
        /// The full id is kept as the category text.
        /// </summary>
        public static void InitiateServiceConnectorReportDeprecated(string connectedServiceProvider)
        {
            if (string.IsNullOrEmpty(connectedServiceProvider))
            {
                return;
            }

            // Blank segments are dropped before the last one is taken. "A.B.Tool." splits into
            // "A", "B", "Tool", "" and gives "Tool". An id made only of dots gives null, which the
            // label and value helpers turn into empty strings.
            string lastName = connectedServiceProvider.Split('.').Where(x => !string.IsNullOrWhiteSpace(x)).LastOrDefault();
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(),
                connectedServiceProvider ?? "", SetConnectorServiceProviderActionLabel(lastName), ConnectorInUse, SetValue(lastName));
        }

        /// <summary>
        /// Sends a Tool_In_Use event that carries the same last segment under the generic ToolInUse
        /// key and the specific ServiceConnectorInUse key.
        /// </summary>
        public static void InitiateServiceConnectorReport(string connectedServiceProvider)
        {
            if (string.IsNullOrEmpty(connectedServiceProvider))
            {
                return;
            }

            // Same segment rule as above. Here a null result goes into the dictionary unchanged,
            // because no SetValue is applied.
            string lastName = connectedServiceProvider.Split('.').Where(x => !string.IsNullOrWhiteSpace(x)).LastOrDefault();

            var analytics = Novapoint.Instance.ActionManager.GetAnalyticsService();
            if (analytics == null)
            {
                return;
            }
            analytics.CustomReportEvent(ToolInUseEvent,
                new Dictionary<string, string>
                {
                    {EventAction, connectedServiceProvider ?? "" },
                    {EventCategory, ServiceConnectorInUse },
                    {ToolInUse, lastName },
                    {ServiceConnectorInUse, lastName }
                });
        }

        /// <summary>
        /// Like the service connector report, but labelled "ToolInUse:" and keyed ToolInUse.
        /// </summary>
        public static void InitiateServiceToolReportDeprecated(string connectedServiceProvider)
        {
            if (string.IsNullOrEmpty(connectedServiceProvider))
            {
                return;
            }

            string lastName = connectedServiceProvider.Split('.').Where(x => !string.IsNullOrWhiteSpace(x)).LastOrDefault();
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(),
                connectedServiceProvider ?? "", SetToolActionLabel(lastName), ToolInUse, SetValue(lastName));
        }

        /// <summary>
        /// Tool_In_Use event with category ServiceToolInUse. The last segment is stored under both
        /// ToolInUse and ServiceToolInUse.
        /// </summary>
        public static void InitiateServiceToolReport(string connectedServiceProvider)
        {
            if (string.IsNullOrEmpty(connectedServiceProvider))
            {
                return;
            }

            string lastName = connectedServiceProvider.Split('.').Where(x => !string.IsNullOrWhiteSpace(x)).LastOrDefault();

            var analytics = Novapoint.Instance.ActionManager.GetAnalyticsService();
            if (analytics == null)
            {
                return;
            }
            analytics.CustomReportEvent(ToolInUseEvent,
                new Dictionary<string, string>
                {
                    {EventAction, connectedServiceProvider ?? "" },
                    {EventCategory, ServiceToolInUse },
                    {ToolInUse, lastName },
                    {ServiceToolInUse, lastName }
                });
        }

        /// <summary>
        /// Keeps the tool label built from the last segment, but reports ext_id as the value under
        /// "GeneralDesignTool".
        /// </summary>
        public static void InitiateServiceToolReportForGeneralDesignTaskDeprecated(string connectedServiceProvider, string ext_id)
        {
            if (string.IsNullOrEmpty(connectedServiceProvider))
            {
                return;
            }
            string lastName = connectedServiceProvider.Split('.').Where(x => !string.IsNullOrWhiteSpace(x)).LastOrDefault();
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(),
                connectedServiceProvider ?? "", SetToolActionLabel(lastName), "GeneralDesignTool", SetValue(ext_id));
        }

        /// <summary>
        /// ToolInUse still carries the last segment of the provider id. The GeneralDesignToolInUse
        /// key carries ext_id instead, so two identifiers arrive in one event.
        /// </summary>
        public static void InitiateServiceToolReportForGeneralDesignTask(string connectedServiceProvider, string ext_id)
        {
            if (string.IsNullOrEmpty(connectedServiceProvider))
            {
                return;
            }

            string lastName = connectedServiceProvider.Split('.').Where(x => !string.IsNullOrWhiteSpace(x)).LastOrDefault();

            var analytics = Novapoint.Instance.ActionManager.GetAnalyticsService();
            if (analytics == null)
            {
                return;
            }
            analytics.CustomReportEvent(ToolInUseEvent,
                new Dictionary<string, string>
                {
                    {EventAction, connectedServiceProvider ?? "" },
                    {EventCategory, GeneralDesignToolInUse },
                    {ToolInUse, lastName },
                    {GeneralDesignToolInUse, ext_id }
                });
        }

        /// <summary>
        /// A missing process name becomes "Unknown", so this report is never skipped for lack of
        /// input.
        /// </summary>
        public static void InitiateConnectedClientReportDeprecated(string processName)
        {
            if (string.IsNullOrEmpty(processName))
            {
                processName = "Unknown";
            }
            ActionReport.InitiateUsageReport(Novapoint.Instance.ActionManager.GetAnalyticsService(),
                "Cyvovo.Novapoint.NovapointServer.ClientConnection." + processName, SetConnectorActionLabel(processName), ConnectorInUse, SetValue(processName));
        }

        /// <summary>
        /// Reports a client connection as a Tool_In_Use event with category ConnectorInUse. The
        /// category text is the fixed client-connection prefix followed by the process name.
        /// </summary>
        public static void InitiateConnectedClientReport(string processName)
        {
            if (string.IsNullOrEmpty(processName))
            {
                processName = "Unknown";
            }

            var analytics = Novapoint.Instance.ActionManager.GetAnalyticsService();
            if (analytics == null)
            {
                return;
            }

            analytics.CustomReportEvent(ToolInUseEvent,
                new Dictionary<string, string>
                {
                    {EventAction, "Cyvovo.Novapoint.NovapointServer.ClientConnection." + processName },
                    {EventCategory, ConnectorInUse },
                    {ToolInUse, processName  }
                });
        }

        /// <summary>
        /// Maps null to an empty string and returns any other input unchanged, so ActionReport
        /// never receives null as the value.
        /// </summary>
        public static string SetValue(string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return string.Empty;
            }
            return format;
        }

        /// <summary>
        /// Label helpers: each returns an empty string for null or empty input, otherwise a fixed
        /// prefix, a colon and the input, e.g. "XML" gives "SelectedImportFormat:XML".
        /// </summary>
        public static string SetFormatActionLabel(string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return string.Empty;
            }
            return "SelectedImportFormat:" + format;
        }

        /// <summary>
        /// Gives "InsertFormat:" followed by the format, used only by the insert report.
        /// </summary>
        public static string SetInsertActionLabel(string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return string.Empty;
            }
            return "InsertFormat:" + format;
        }

        /// <summary>
        /// Label for the import service provider in the deprecated import report.
        /// </summary>
        public static string SetServiceProviderActionLabel(string connectedProvider)
        {
            if (string.IsNullOrEmpty(connectedProvider))
            {
                return string.Empty;
            }
            return "ImportServiceProvider:" + connectedProvider;
        }

        /// <summary>
        /// Label for the export format, paired with the "SelectedExportFormat" key.
        /// </summary>
        public static string SetExportFormatActionLabel(string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return string.Empty;
            }
            return "SelectedExportFormat:" + format;
        }

        /// <summary>
        /// Used for client connections. It produces the same "ConnectorInUse:" prefix as
        /// SetConnectorServiceProviderActionLabel.
        /// </summary>
        public static string SetConnectorActionLabel(string connector)
        {
            if (string.IsNullOrEmpty(connector))
            {
                return string.Empty;
            }
            return "ConnectorInUse:" + connector;
        }

        /// <summary>
        /// Despite the parameter name, it labels tools: it receives the last segment of a service
        /// tool id.
        /// </summary>
        public static string SetToolActionLabel(string connector)
        {
            if (string.IsNullOrEmpty(connector))
            {
                return string.Empty;
            }
            return "ToolInUse:" + connector;
        }

        /// <summary>
        /// Label for the export service provider in the deprecated export connector report.
        /// </summary>
        public static string SetExportServiceProviderActionLabel(string connectedProvider)
        {
            if (string.IsNullOrEmpty(connectedProvider))
            {
                return string.Empty;
            }
            return "ExportServiceProvider:" + connectedProvider;
        }

        /// <summary>
        /// Receives the last segment of a service connector id, not the full provider id.
        /// </summary>
        public static string SetConnectorServiceProviderActionLabel(string connectedProvider)
        {
            if (string.IsNullOrEmpty(connectedProvider))
            {
                return string.Empty;
            }
            return "ConnectorInUse:" + connectedProvider;
        }

        private static string RemoveFirstTwo(string toolId)
        {
            var index = toolId.IndexOf('.');
            if (index < 0 || toolId.Length <= index + 1)
            {
                return string.Empty;
            }

            index = toolId.IndexOf('.', index + 1);
            if (index < 0 || toolId.Length <= index + 1)
            {
                return toolId;
            }

            return toolId.Substring(index + 1);
        }
    }
}
