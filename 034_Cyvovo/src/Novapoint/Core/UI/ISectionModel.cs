using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// The sections cut across or along a base line, and the items each object is cut into in each of them.
    /// </summary>
    public interface ISectionModel
    {
        /// <summary>The number of sections.</summary>
        uint NumSections();

        /// <summary>The number of items <paramref name="obj"/> is cut into in a section.</summary>
        uint NumItemsByObject(IObjectItem obj, uint sectionIndex);

        /// <summary>An item <paramref name="obj"/> is cut into in a section.</summary>
        ISectionItemWrapper GetSectionItemFor(IObjectItem obj, uint sectionIndex, uint sectionItemIndex);

        /// <summary>The base line the sections are cut across or along.</summary>
        BaseLineObjectItem BaseLineItem { get; }
    }
}
