/*
 * Builds the argument objects used to read and write drawing rule trees. Each object carries a
 * lambda that turns a branch alias into a theme file path through NovapointConfiguration. Read
 * arguments are checked against the accepted rule types and named after the type, and write
 * arguments resolve paths for the user save location.
 */
using System;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.ObjectRenderSystem;
using System.Collections.Generic;
using log4net;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.Toolkits
{
    public static class DrawingRuleToolkit
    {
        /// <summary>
        /// Passes no project rule folders. How a null folder list is handled is left to
        /// FindDrawingRuleThemeFile.
        /// </summary>
        public static DrawingRuleTreeReadArgs CreateDrawingRuleTreeReadArgs(DrawingRuleType drawingRuleType)
        {
            return CreateDrawingRuleTreeReadArgs(drawingRuleType, null);
        }

        /// <summary>
        /// Only the five listed rule types, and the render rules the KML presentation reads, are accepted. Any other
        /// value throws before any settings are built.
        /// </summary>
        public static DrawingRuleTreeReadArgs CreateDrawingRuleTreeReadArgs(DrawingRuleType drawingRuleType, List<string> projectRuleFolders)
        {
            switch (drawingRuleType)
            {
                case DrawingRuleType.TwoDeeObject:
                case DrawingRuleType.ThreeDeeObject:
                case DrawingRuleType.TwoDeeNetElement:
                case DrawingRuleType.ThreeDeeNetElement:
                case DrawingRuleType.User:
                case DrawingRuleType.Render:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("drawingRuleType");
            }


            // The lambda captures the rule type and folder list, so path lookup runs later for
            // each alias read, not here. WindowName is the enum name, for example "Render".
            var args = new DrawingRuleTreeReadArgs
            {
                BranchFilePathProvider = alias => NovapointConfiguration.FindDrawingRuleThemeFile(drawingRuleType, alias, projectRuleFolders),
                WindowName = drawingRuleType.ToString()
            };

            return args;
        }

        /// <summary>
        /// The path provider ignores rule type and always resolves the user save location.
        /// </summary>
        public static RuleTreeWriteArgsBase CreateRuleTreeWriteArgs(bool embedBranches)
        {
            var args = new RuleTreeWriteArgsBase
            {
                EmbedBranches = embedBranches,
                BranchFilePathProvider = alias => NovapointConfiguration.GetThemeFileNameAndPathUserSave(alias)
            };

            return args;
        }
    }
}
