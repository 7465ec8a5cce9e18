// Stand-in for the model server client library (QuadriBIMClientAPI): what a task type selects of its model.
namespace QuadriBIMClientAPI.Model
{
    public class SelectionCriteria
    {
        public SelectionCriteria()
        {
            AreaOfInterest = new Polygon2DListOfPoints();
        }

        /// <summary>The coordinate system of the area of interest.</summary>
        public CoordRefSystem CoordRefSys { get; set; }

        public Polygon2D AreaOfInterest { get; set; }
    }
}
