using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The location shapes of a query.
    /// </summary>
    public class QuadriLocationShapeCollection : List<QuadriLocationShapeBase>
    {
        /// <summary>
        /// Adds <paramref name="shape"/> as the last shape, numbered by its place.
        /// </summary>
        public new void Add(QuadriLocationShapeBase shape)
        {
            shape.Index = Count;
            base.Add(shape);
        }
    }
}
