/*
 * String constants naming the XML elements and the attribute read from interaction handler
 * configuration files.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools.Configuration;

namespace Cyvovo.Core.Interaction.Configuration
{
	//------------------------------------------------------------------
	// The tags used in XML files
	//------------------------------------------------------------------
	internal static class InteractionHandlersConfigurationXmlTags
	{
        /// <summary>
        /// XML names are case sensitive, so these values must match the tags in the files exactly.
        /// </summary>
        public const string TAG_INTERACTIONHANDLERS = "InteractionHandlers";
        public const string TAG_FSMINTERACTIONHANDLER = "FSMInteractionHandler";		
        public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
    }
}
