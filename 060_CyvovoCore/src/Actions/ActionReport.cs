/*
 * Turns an action's full id into an analytics usage event: the first two dot-separated segments
 * are dropped to form the event action, and the last remaining segment becomes the category. The
 * view-group variant first looks the id up as a sub action of the ViewGroupAction entry and, for
 * views holding topics, sends the topics type as value with fixed label and property names.
 * Nothing is sent when the service is null.
 */
using System;
using System.Linq;
using AnalyticsReporter;
using AnalyticsReporter.Interfaces;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;

namespace Cyvovo.Core.Actions
{
    public static class ActionReport
    {
        public static void InitiateUsageReport(IAnalyticsService analyticService, string fullId, string actionLabel = "", string customProperty = "", string actionValue = "")
        {
            if(analyticService == null)
                return;

	        var adjustedFullId = RemoveNamespaceFromFullId(fullId);
	        analyticService.UsageReportEvent(new EventParams()
	        {
		        EventAction = adjustedFullId,
		        EventCategory = GetLastPartFromFullId(adjustedFullId),
		        EventLabel = actionLabel,
		        CustomProperty = customProperty,
		        EventValue = actionValue
	        });
        }

        public static void InitiateViewGroupUsageReport(IAnalyticsService analyticService, string fullId)
        {
	        var actionValue = "";

            // The key is the ViewGroupAction type's full name, a colon and fullId, so
            // ActionManager.Find resolves it through the parent's GetSubAction.
            var viewGroupAction = ApplicationBase.Instance.ActionManager.Find(typeof(ViewGroupAction).ToString() + ":" + fullId);
            if(viewGroupAction != null)
            {
                if(viewGroupAction is ActivateViewAction activateViewAction)
                {
                    if(activateViewAction.View is ITopicsViewContainer topicsContainer)
                    {
	                    actionValue = topicsContainer.TopicsType.ToString();

	                    InitiateUsageReport(analyticService, fullId, "Topics", "TopicsType", actionValue);
						return;
                    }
                }
            }

	        InitiateUsageReport(analyticService, fullId);
        }

		/// <summary>
		/// Example: "C.D" gives "D"; a dot at position 0 or as the last character returns the input
		/// unchanged.
		/// </summary>
		private static string GetLastPartFromFullId(string fullId)
		{
			var lastIndexOfDot = fullId.LastIndexOf('.');
			if(lastIndexOfDot > 0 && lastIndexOfDot + 1 < fullId.Count())
				return fullId.Substring(lastIndexOfDot + 1);
			return fullId;
		}

        private static string GetFirstPartFromFullId(string fullId)
        {
	        var lastIndexOfDot = fullId.LastIndexOf('.');
	        if(lastIndexOfDot > 0 && lastIndexOfDot + 1 < fullId.Count())
		        return fullId.Substring(0, lastIndexOfDot);
	        return fullId;
        }

        /// <summary>
        /// Example: "A.B.C.D" gives "C.D"; "A.B" is returned whole, while "A" or "A." gives an
        /// empty string.
        /// </summary>
        private static string RemoveNamespaceFromFullId(string fullId)
        {
	        var firstDot = fullId.IndexOf('.', 0);
	        if(firstDot < 0 || fullId.Length <= firstDot + 1)
		        return string.Empty;

	        var secondDot = fullId.IndexOf('.', firstDot + 1);
	        if(secondDot < 0 || fullId.Length <= secondDot + 1)
		        return fullId;

	        return fullId.Substring(secondDot + 1);
        }
    }
}
