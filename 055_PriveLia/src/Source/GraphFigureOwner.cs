/*
 * Contract for owners of tunnel and road figure arrays, a value range and dependency warnings.
 */
namespace PriveLia.Source
{
    public interface GraphFigureOwner
    {
        GraphFigure[] TunnelItemList { set; get; }

        /// <summary>
        /// Read-only, unlike the tunnel list.
        /// </summary>
        GraphFigure[] RoadItemList { get; }

        int InsertTunnelItem(GraphFigure tI);

        int DeleteTunnelItem(GraphFigure tI);

        double MinValue { get; }

        double MaxValue { get; }

        System.Collections.Generic.List<DependencyWarning> DependencyWarnings { get; }
    }
}
