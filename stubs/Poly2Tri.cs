// Stand-ins for the three Poly2Tri types that src/Scripts/Poly2Tri/Triangulatable.cs names (Poly2Tri is not
// served by any registry). Empty: nothing in the game triangulates; one sits in Poly2Tri.Triangulation.Sets
// so that the file's using resolves.
namespace Poly2Tri.Triangulation
{
	public class TriangulationContext { }
}

namespace Poly2Tri.Triangulation.Delaunay
{
	public class DelaunayTriangle { }
}

namespace Poly2Tri.Triangulation.Sets
{
	public class TriangulationPoint { }
}
