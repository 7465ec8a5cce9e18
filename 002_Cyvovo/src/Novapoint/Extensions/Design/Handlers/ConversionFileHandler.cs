/*
 * Copies two conversion-file settings, the file used to make the result and the file used to get
 * input, between a conversion-file serializer and the ConversionFileToolOptions given at
 * construction. InitializeOptions loads both into the options, and StoreOptions writes them back
 * through the serializer's Apply methods.
 */
using System;
using log4net;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Handlers
{
    public class ConversionFileHandler
    {
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ConversionFileToolOptions m_Options;

        public ConversionFileHandler(ConversionFileToolOptions options)
        {
            if (options == null) throw new ArgumentNullException("options");
            m_Options = options;
        }

        public void InitializeOptions(IConversionFileSerializer serializer)
        {
            if (serializer == null) throw new ArgumentNullException("serializer");
            // Both values are set between BeginUpdate and EndUpdate so the options receive them as
            // one batched change.
            m_Options.BeginUpdate();
            m_Options.ConversionFileToMakeResult = serializer.ConversionFileToMakeResult;
            m_Options.ConversionFileToGetInput = serializer.ConversionFileToGetInput;
            m_Options.EndUpdate();
        }

        public void StoreOptions(IConversionFileSerializer serializer)
        {
            if (serializer == null) throw new ArgumentNullException("serializer");
            // Logs both file settings before they are handed to the serializer.
            m_Log.Debug("StoreOptions [ConversionFiles:"+this.m_Options.ConversionFileToMakeResult + ", "+ this.m_Options.ConversionFileToGetInput);
            serializer.ApplyConversionFileToMakeResult(m_Options.ConversionFileToMakeResult);
            serializer.ApplyConversionFileToGetInput(m_Options.ConversionFileToGetInput);

        }
    }
}
