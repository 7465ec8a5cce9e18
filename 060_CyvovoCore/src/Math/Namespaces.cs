// Namespaces of the math and geometry layer that files import, without needing a type from
// them today. Declaring them lets those imports resolve.

namespace Cyvovo.Core.Geometry { }
namespace Cyvovo.Core.Geometry.Coordinates { }
namespace Cyvovo.Core.Geometry.Crs { }
namespace Cyvovo.Core.Geometry.CrsLibrary { }
namespace Cyvovo.Core.Geometry.CyvoVo.CoordinateSystems.Cad { }
namespace Cyvovo.Core.Geometry.NullSpatialModel { }
namespace Cyvovo.Core.Geometry.PointDescriptors { }
namespace Cyvovo.Core.Math.Analytic { }
namespace Cyvovo.Core.Math.Calculus { }
namespace Cyvovo.Core.Math.Curves { }
namespace Cyvovo.Core.Math.DataTypes { }
namespace Cyvovo.Core.Math.Exceptions { }
namespace Cyvovo.Core.Math.FunctionFit { }
namespace Cyvovo.Core.Math.Geometry { }
namespace Cyvovo.Core.Math.Geometry.Curves { }
namespace Cyvovo.Core.Math.Geometry.Interpolation { }
namespace Cyvovo.Core.Math.MathEx { }
namespace Cyvovo.Core.Math.Query { }
namespace Cyvovo.Core.Math.Spatial { }
namespace Cyvovo.Core.Math.SpatialClipper { }
namespace Cyvovo.Core.Math.SpatialProcessor { }
namespace Cyvovo.Core.Math.SpatialSearching { }
namespace Cyvovo.Core.Math.Topology { }
namespace Cyvovo.Core.Math.Transaction { }
namespace Cyvovo.Core.Math.TriangleNetCalculator { }
namespace Cyvovo.Beldalio.Core.Math { }
namespace Cyvovo.Novapoint.Core.Math { }
namespace Cyvovo.Novapoint.Core.Math.Geometry { }
namespace Cyvovo.Novapoint.Core.Math.ParameterCloud { }
namespace Cyvovo.Novapoint.Core.Math.QuadriProcessing { }
namespace Cyvovo.Novapoint.Core.Math.QuadriProcessing.Serialize { }
namespace Cyvovo.Novapoint.Core.Math.SpatialClipper { }
namespace Cyvovo.Core.Math3D { }
namespace Cyvovo.Core.Mathematics { }
namespace Cyvovo.Core.Mathematics.LinearAlgebra { }
