/*
 * Implements the workspace markup interface without storing anything. Every add method ignores the
 * markups it receives and returns a new empty list. Every get method returns a new empty list, and
 * both remove methods complete at once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;

namespace Cyvovo.Beldalio.Extensions.ConnectApplications
{
    internal class MarkupApi : IMarkupApi
    {
        /// <summary>
        /// Callers get an empty list back, not the markups they passed in, so no added markup is
        /// echoed back to the page.
        /// </summary>
        public Task<List<MeasurementMarkup>> AddMeasurementMarkups(List<MeasurementMarkup> markups)
        {
            return Task.FromResult(new List<MeasurementMarkup>());
        }

        public Task<List<MeasurementMarkup>> GetMeasurementMarkups()
        {
            return Task.FromResult(new List<MeasurementMarkup>());
        }

        public Task<List<ArrowMarkup>> AddArrowMarkups(List<ArrowMarkup> markups)
        {
            return Task.FromResult(new List<ArrowMarkup>());
        }

        public Task<List<ArrowMarkup>> GetArrowMarkups()
        {
            return Task.FromResult(new List<ArrowMarkup>());
        }

        public Task<List<LineMarkup>> AddLineMarkups(List<LineMarkup> markups)
        {
            return Task.FromResult(new List<LineMarkup>());
        }

        public Task<List<LineMarkup>> GetLineMarkups()
        {
            return Task.FromResult(new List<LineMarkup>());
        }

        public Task<List<TextMarkup>> AddTextMarkup(List<TextMarkup> markups)
        {
            return Task.FromResult(new List<TextMarkup>());
        }

        public Task<List<TextMarkup>> GetTextMarkups()
        {
            return Task.FromResult(new List<TextMarkup>());
        }

        public Task<List<CloudMarkup>> AddCloudMarkup(List<CloudMarkup> markups)
        {
            return Task.FromResult(new List<CloudMarkup>());
        }

        public Task<List<CloudMarkup>> GetCloudMarkups()
        {
            return Task.FromResult(new List<CloudMarkup>());
        }

        /// <summary>
        /// Both overloads, with or without ids, return an already completed task and remove
        /// nothing, since nothing is kept.
        /// </summary>
        public Task RemoveMarkups(List<int> ids)
        {
            return Task.CompletedTask;
        }

        public Task RemoveMarkups()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Point markups follow the same pattern: the input is ignored and a new empty list is
        /// returned.
        /// </summary>
        public Task<List<PointMarkup>> AddSinglePointMarkups(List<PointMarkup> pointMarkups)
        {
            return Task.FromResult(new List<PointMarkup>());
        }

        public Task<List<PointMarkup>> GetSinglePointMarkups()
        {
            return Task.FromResult(new List<PointMarkup>());
        }
    }
}
