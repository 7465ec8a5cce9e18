using Cyvovo.Beldalio.Core.Modeler.Quantity.Model;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
    internal class PDFReportPlugin : BasePlugin, IPresenterPlugin
    {
		/// <summary>
		/// Placeholder presenter: it ignores the model and template and returns a fixed file name
		/// without writing anything.
		/// </summary>
		public PDFReportPlugin() : base("PDF", PluginType.Presenter, true)
		{
		}

		public virtual string Run(QuantityResultModel model, string templateFilePath)
		{
			string fileName = "file.pdf";
			return fileName;
		}
	}
}
