/*
 * A presenter plugin named PDF that writes nothing: both Run overloads return the fixed name
 * "file.pdf", and the three-argument one ignores taskName and delegates.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
    internal class PDFReportPlugin : BasePlugin, IPresenterPlugin
    {
		public PDFReportPlugin() : base("PDF", PluginType.Presenter, true)
		{
		}

		/// <summary>
		/// The PDF report shows no warnings.
		/// </summary>
		public virtual void SetWarningMessage(List<MessageHandler> messages)
		{
		}

		public virtual string Run(QuantityResultModel model, string templateFilePath, string taskName)
		{
			return Run(model, templateFilePath);
		}

		public virtual string Run(QuantityResultModel model, string templateFilePath)
		{
			string fileName = "file.pdf";
			return fileName;
		}
	}
}
