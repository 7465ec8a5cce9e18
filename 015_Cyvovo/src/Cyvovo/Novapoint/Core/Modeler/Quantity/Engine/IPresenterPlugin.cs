using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// A plug-in that writes a quantity result to a report file and returns the file's path.
	/// </summary>
	public interface IPresenterPlugin : IPlugin
	{
		void SetWarningMessage(List<MessageHandler> messages);

		string Run(QuantityResultModel model, string templateFilePath);

		string Run(QuantityResultModel model, string templateFilePath, string taskName);
	}
}
