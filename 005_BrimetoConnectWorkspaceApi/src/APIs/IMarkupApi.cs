/*
 * Declares the viewer's markup calls: for each markup kind, an Add that takes a list and returns a
 * list of that kind, and a Get that reads them back. Two RemoveMarkups overloads remove either
 * markups by integer id or all of them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Markups shown in the viewer.
    /// </summary>
    public interface IMarkupApi
    {
        Task<List<MeasurementMarkup>> AddMeasurementMarkups(List<MeasurementMarkup> markups);

        Task<List<MeasurementMarkup>> GetMeasurementMarkups();

        Task<List<ArrowMarkup>> AddArrowMarkups(List<ArrowMarkup> markups);

        Task<List<ArrowMarkup>> GetArrowMarkups();

        Task<List<LineMarkup>> AddLineMarkups(List<LineMarkup> markups);

        Task<List<LineMarkup>> GetLineMarkups();

        Task<List<TextMarkup>> AddTextMarkup(List<TextMarkup> markups);

        Task<List<TextMarkup>> GetTextMarkups();

        Task<List<CloudMarkup>> AddCloudMarkup(List<CloudMarkup> markups);

        Task<List<CloudMarkup>> GetCloudMarkups();

        Task RemoveMarkups(List<int> ids);

        /// <summary>
        /// Has the same name as the id overload, so the client has to tell the two apart by the
        /// arguments sent.
        /// </summary>
        Task RemoveMarkups();

        Task<List<PointMarkup>> AddSinglePointMarkups(List<PointMarkup> pointMarkups);

        Task<List<PointMarkup>> GetSinglePointMarkups();
    }
}
