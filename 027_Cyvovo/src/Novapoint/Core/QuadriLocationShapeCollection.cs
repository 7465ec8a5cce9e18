using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The location shapes of a query.
    /// </summary>
    public class QuadriLocationShapeCollection : List<QuadriLocationShapeBase>
    {
    }
}
