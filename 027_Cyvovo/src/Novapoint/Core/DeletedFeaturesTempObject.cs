#nullable disable annotations

using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The temporary object that stands for the features deleted from a model since it was opened (kept until they
    /// are shared), so that views can show them as gone.
    /// </summary>
    public class DeletedFeaturesTempObject : TemporaryBaseObjectItem
    {
        public DeletedFeaturesTempObject(QuadriModel model)
            : base(model)
        {
        }

        /// <summary>
        /// Ids of the features deleted from the model's project.
        /// </summary>
        public ICollection<int> DeletedFeatureIds
        {
            get
            {
                return Model.Project.NativeData.DeletedFeatureIds;
            }
        }

        /// <summary>
        /// Deleted features keep no geometry, so the object has no box.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                return null;
            }
        }

        public override bool IsInsideQuery(IQuery query)
        {
            return query is TemporaryModelQuery;
        }
    }
}
